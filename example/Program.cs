// The start: does Unity's part. Registers the two scenes, loads the splash, runs frames and reads
// commands from standard input, one a line, each done before the next is read:
//   wait S                      run S seconds of frames (60 a second)
//   hold S Action[=value] ...   hold those Rewired actions (a bare action means 1) for S seconds, then release them
//   click NAME [#N]             pointer click on the Button of the Nth (default first) active object named NAME
//   scroll V NAME               set the vertical normalized position of the ScrollRect on the object named NAME
//   show                        print every active UI Text and every active renderer, and the state a player
//                               sees or hears beside them (sounds, gauge, toggles, mixer, vignette, time scale,
//                               HUD shake and tilt, skid marks laid, high-score badge...), then "end"
// Blank lines and lines starting with # are ignored. The end of input ends the program (exit 0).
// Saves (PlayerPrefs) go to the folder named by the environment variable GAME_SAVE_DIR
// (else ./saves), so each run can keep its own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using BuildingShader = Constants.Shaders.Crazy.TilingSpriteAtlas.Unlit;

public static class Program
{
	public const int Seed = 12345;
	// The phone screen the root canvases are sized to (portrait).
	public static readonly Vector2 ScreenSize = new Vector2(1080f, 1920f);

	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	public static int Main(string[] args)
	{
		UnityEngine.Random.InitState(Seed);
		// The project's user layer for obstacles (walls, building sides).
		LayerMask.SetLayerName(MainScene.ObstacleLayer, MainScene.ObstacleLayerName);

		SceneManager.RegisterScene(Constants.GetSceneName(Constants.Scene.Splash), SplashScene.Build);
		SceneManager.RegisterScene(Constants.GetSceneName(Constants.Scene.Classic), MainScene.Build);

		SceneManager.LoadScene(Constants.GetSceneName(Constants.Scene.Splash));

		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			try
			{
				Execute(line.Trim());
			}
			catch (FormatException e)
			{
				Error(e.Message + " (" + line.Trim() + ")");
			}
			catch (ArgumentException e)
			{
				Error(e.Message);
			}
			catch (Exception e)
			{
				Error(e.ToString());
			}
			Console.Out.Flush();
		}
		return 0;
	}

	static void Execute(string line)
	{
		if (line.Length == 0 || line.StartsWith("#"))
			return;

		string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		string cmd = parts[0];
		string rest = line.Substring(cmd.Length).Trim();

		switch (cmd)
		{
			case "wait":
				if (parts.Length != 2) { Error("usage: wait SECONDS"); return; }
				Engine.Run(ParseFloat(parts[1]));
				break;
			case "hold":
				Hold(parts);
				break;
			case "click":
				Click(rest);
				break;
			case "scroll":
				Scroll(parts, rest);
				break;
			case "show":
				Show();
				break;
			default:
				Error("unknown command: " + line);
				break;
		}
	}

	static void Error(string message)
	{
		Console.Out.WriteLine("error: " + message);
	}

	static float ParseFloat(string s)
	{
		return float.Parse(s, NumberStyles.Float, Inv);
	}

	// The frame in which a hold last released each action.
	static readonly Dictionary<string, int> releasedAt = new Dictionary<string, int>();

	static void Hold(string[] parts)
	{
		if (parts.Length < 3) { Error("usage: hold SECONDS Action[=value] ..."); return; }
		float seconds = ParseFloat(parts[1]);
		var names = new List<string>();
		var values = new List<float>();
		for (int i = 2; i < parts.Length; i++)
		{
			string name = parts[i];
			float value = 1f;
			int eq = name.IndexOf('=');
			if (eq >= 0)
			{
				value = ParseFloat(name.Substring(eq + 1));
				name = name.Substring(0, eq);
			}
			names.Add(name);
			values.Add(value);
		}
		// A press of an action released with no frame since waits one frame: the game sees the button up first.
		int frame;
		if (names.Exists(n => releasedAt.TryGetValue(n, out frame) && frame == Time.frameCount))
			Engine.Step();
		var held = new List<string>();
		try
		{
			for (int i = 0; i < names.Count; i++)
			{
				Rewired.ReInput.SetActionValue(names[i], values[i]);
				held.Add(names[i]);
			}
			Engine.Run(seconds);
		}
		finally
		{
			foreach (var name in held)
			{
				Rewired.ReInput.SetActionValue(name, 0f);
				releasedAt[name] = Time.frameCount;
			}
		}
	}

	// The T on "NAME" or "NAME #N", the Nth (1-based) active object of that name; else prints why, for the
	// command, and gives null.
	static T FindActive<T>(string command, string spec) where T : Component
	{
		string name = spec;
		int n = 1;
		int hash = spec.LastIndexOf(" #", StringComparison.Ordinal);
		if (hash >= 0)
		{
			int parsed;
			if (int.TryParse(spec.Substring(hash + 2).Trim(), NumberStyles.Integer, Inv, out parsed) && parsed >= 1)
			{
				n = parsed;
				name = spec.Substring(0, hash).Trim();
			}
		}
		int seen = 0;
		foreach (var go in ActiveObjects())
		{
			if ((go.name == name || go.name.Replace("\n", "\\n") == name) && ++seen == n)
			{
				var component = go.GetComponent<T>();
				if (component == null)
					Console.Out.WriteLine(command + ": " + spec + " has no " + typeof(T).Name);
				return component;
			}
		}
		Console.Out.WriteLine(command + ": no active object " + spec);
		return null;
	}

	static void Click(string spec)
	{
		if (spec.Length == 0) { Error("usage: click NAME [#N]"); return; }
		var button = FindActive<Button>("click", spec);
		if (button != null)
			button.OnPointerClick(null);
	}

	static void Scroll(string[] parts, string rest)
	{
		if (parts.Length < 3) { Error("usage: scroll VALUE NAME"); return; }
		float value = ParseFloat(parts[1]);
		var scroll = FindActive<ScrollRect>("scroll", rest.Substring(parts[1].Length).Trim());
		if (scroll != null)
			scroll.verticalNormalizedPosition = value;
	}

	// Every object active in the hierarchy, roots in creation order, each followed by its children in order.
	static IEnumerable<GameObject> ActiveObjects()
	{
		var roots = new List<GameObject>(Engine.RootObjects);
		foreach (var root in roots)
		{
			if (root == null || !root.activeInHierarchy)
				continue;
			foreach (var go in Walk(root.transform))
				yield return go;
		}
	}

	static IEnumerable<GameObject> Walk(Transform t)
	{
		yield return t.gameObject;
		for (int i = 0; i < t.childCount; i++)
		{
			var child = t.GetChild(i);
			if (!child.gameObject.activeInHierarchy)
				continue;
			foreach (var go in Walk(child))
				yield return go;
		}
	}

	static void Show()
	{
		var sb = new StringBuilder();
		foreach (var go in new List<GameObject>(ActiveObjects()))
		{
			foreach (var text in go.GetComponents<Text>())
			{
				if (text.enabled && !string.IsNullOrEmpty(text.text))
					sb.Append("text ").Append(go.name).Append(": ").Append(text.text.Replace("\r", "").Replace("\n", "\\n")).Append('\n');
			}
			foreach (var renderer in go.GetComponents<Renderer>())
			{
				if (!renderer.enabled)
					continue;
				string kind = renderer is SpriteRenderer ? "sprite"
					: renderer is LineRenderer ? "line"
					: renderer is MeshRenderer ? "mesh"
					: "renderer";
				Vector3 p = go.transform.position;
				sb.Append(kind).Append(' ').Append(go.name).Append(" (")
					.Append(p.x.ToString("0.00", Inv)).Append(", ")
					.Append(p.y.ToString("0.00", Inv)).Append(")");
				// A sprite whose art is not named after its object shows the art's name.
				var sr = renderer as SpriteRenderer;
				if (sr != null && sr.sprite != null && sr.sprite.name != go.name)
					sb.Append(" = ").Append(sr.sprite.name);
				// A mesh shows its mesh's name when it differs (a swapped model).
				var filter = renderer is MeshRenderer ? go.GetComponent<MeshFilter>() : null;
				if (filter != null && filter.sharedMesh != null && !string.IsNullOrEmpty(filter.sharedMesh.name) && filter.sharedMesh.name != go.name)
					sb.Append(" = ").Append(filter.sharedMesh.name);
				// The target building's flash and swell (its shader properties) while they animate.
				var mat = filter != null ? renderer.sharedMaterial : null;
				if (mat != null && mat.shader == BuildingShader.Shader)
				{
					float flash = mat.GetFloat(BuildingShader.Properties.FlashAmount);
					var swell = new Vector3(mat.GetFloat(BuildingShader.Properties.BuildingScaleX),
						mat.GetFloat(BuildingShader.Properties.BuildingScaleY), mat.GetFloat(BuildingShader.Properties.BuildingScaleZ));
					if (flash > 0f || swell != Vector3.zero)
						sb.Append(" flash ").Append(flash.ToString("0.00", Inv)).Append(" swell (").Append(swell.x.ToString("0.00", Inv))
							.Append(", ").Append(swell.y.ToString("0.00", Inv)).Append(", ").Append(swell.z.ToString("0.00", Inv)).Append(')');
				}
				sb.Append('\n');
			}
			// Emitting particle systems (wheel dust, effects).
			foreach (var particles in go.GetComponents<ParticleSystem>())
			{
				if (particles.isEmitting)
					sb.Append("particles ").Append(go.name).Append('\n');
			}
			// What is heard: every playing source, by clip, with its volume and pitch.
			foreach (var source in go.GetComponents<AudioSource>())
			{
				if (source.enabled && source.isPlaying && source.clip != null)
					sb.Append("sound ").Append(source.clip.name).Append(" (")
						.Append(source.volume.ToString("0.00", Inv)).Append(", ")
						.Append(source.pitch.ToString("0.00", Inv)).Append(")\n");
			}
			// Icon buttons (no text of their own) by name, and faded groups by their alpha.
			var button = go.GetComponent<Button>();
			if (button != null && button.enabled && go.GetComponentInChildren<Text>() == null)
				sb.Append("button ").Append(go.name).Append('\n');
			var group = go.GetComponent<CanvasGroup>();
			if (group != null && group.alpha > 0.005f)
				sb.Append("group ").Append(go.name).Append(" alpha ").Append(group.alpha.ToString("0.00", Inv)).Append('\n');
			// The game view's brightness (the game renderer's material, dimmed under overlays).
			var gm = go.GetComponent<GameManager>();
			if (gm != null && gm.GameRenderer != null)
			{
				float h, sat, v;
				Color.RGBToHSV(gm.GameRenderer.material.color, out h, out sat, out v);
				sb.Append("screen lightness ").Append(v.ToString("0.00", Inv)).Append('\n');
				// The fumes vignette and the game's time scale (0 during a hit-frame freeze).
				sb.Append("vignette ").Append(gm.PPP.vignette.settings.intensity.ToString("0.00", Inv))
					.Append(" time scale ").Append(Time.timeScale.ToString("0.00", Inv)).Append('\n');
			}
			// The dashboard's crash shake (offset from its place) and tilt (degrees).
			var vfx = go.GetComponent<UIVisualEffects>();
			if (vfx != null)
			{
				float tilt = Mathf.DeltaAngle(0f, vfx.CarHUD.rotation.eulerAngles.z);
				sb.Append("hud (").Append(vfx.CarHUD.anchoredPosition.x.ToString("0.00", Inv)).Append(", ")
					.Append(vfx.CarHUD.anchoredPosition.y.ToString("0.00", Inv)).Append(") tilt ").Append(tilt.ToString("0.0", Inv)).Append('\n');
			}
			// The skid-mark mesh always holds every quad; the laid ones have their triangles set.
			var marks = go.GetComponent<Skidmarks>() != null ? go.GetComponent<MeshFilter>() : null;
			if (marks != null && marks.sharedMesh != null && marks.sharedMesh.triangles != null)
			{
				int[] tris = marks.sharedMesh.triangles;
				int laid = 0;
				for (int i = 0; i + 5 < tris.Length; i += 6)
					if (tris[i + 1] != 0) laid++;
				sb.Append("skidmarks ").Append(laid).Append('\n');
			}
			// The out-of-gas title's new-high-score badge.
			var outta = go.GetComponent<OuttaGasScoreboard>();
			if (outta != null && outta.HighScoreDisplay.activeInHierarchy)
				sb.Append("badge New High Score\n");
			// UI state that is neither text nor renderer: toggles, swipe hints, badges, skin colours and art.
			UiBuilder.Show(sb, go);
			// The dashboard's fuel gauge: the fuel level's height and the needle's angle.
			var fuel = go.GetComponent<FuelDisplay>();
			if (fuel != null)
				sb.Append("gauge fuel ").Append(fuel.Fuel.sizeDelta.y.ToString("0", Inv))
					.Append(" needle ").Append(fuel.Needle.rotation.eulerAngles.z.ToString("0", Inv))
					.Append(fuel.GasLight.gameObject.activeInHierarchy ? " light on" : " light off").Append('\n');
		}
		// The main mixer's exposed volumes (dB) and master pitch, once the AudioManager has it.
		var mixer = AudioAssets.Mixer;
		sb.Append("mixer");
		foreach (var param in new[] { "MasterVolume", "MusicVolume", "SFXVolume", "MasterPitch" })
		{
			float v;
			if (mixer.GetFloat(param, out v))
				sb.Append(' ').Append(param).Append('=').Append(v.ToString("0.##", Inv));
		}
		sb.Append('\n');
		sb.Append("end\n");
		Console.Out.Write(sb.ToString());
	}

	// Sizes every root canvas of the scene just built to the screen, as the device would.
	public static void SizeRootCanvases()
	{
		foreach (var root in Engine.RootObjects)
		{
			if (root == null || root.GetComponent<Canvas>() == null)
				continue;
			var rt = root.GetComponent<RectTransform>();
			if (rt != null)
				rt.sizeDelta = ScreenSize;
		}
	}
}
