// The start's asset store: blank placeholder art, silent clips, one font, materials and the prefab root.
using System.Collections.Generic;
using UnityEngine;

public static class Assets
{
	static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
	static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
	static Font font;
	static GameObject prefabRoot;

	// A blank 1x1 sprite named after its use, one per name.
	public static Sprite Sprite(string name)
	{
		Sprite s;
		if (sprites.TryGetValue(name, out s) && s != null)
			return s;
		var tex = new Texture2D(1, 1);
		tex.name = name;
		s = UnityEngine.Sprite.Create(tex, new Rect(0, 0, 1, 1), new Vector2(.5f, .5f));
		s.name = name;
		sprites[name] = s;
		return s;
	}

	// A silent clip of the given length, one per name.
	public static AudioClip Clip(string name, float seconds = 1f)
	{
		AudioClip c;
		if (clips.TryGetValue(name, out c) && c != null)
			return c;
		const int frequency = 44100;
		c = AudioClip.Create(name, Mathf.Max(1, (int)(seconds * frequency)), 1, frequency, false);
		clips[name] = c;
		return c;
	}

	public static Font Font
	{
		get
		{
			if (font == null)
			{
				font = new Font("Placeholder");
				font.name = "Placeholder";
			}
			return font;
		}
	}

	// A new material on the named shader.
	public static Material Material(string name, string shader = "Sprites/Default")
	{
		var m = new Material(Shader.Find(shader));
		m.name = name;
		return m;
	}

	// An inactive root under which prefabs are built, so they never wake. Recreated after a scene change destroys it.
	public static GameObject PrefabRoot
	{
		get
		{
			if (prefabRoot == null)
			{
				prefabRoot = new GameObject("Prefabs");
				prefabRoot.SetActive(false);
			}
			return prefabRoot;
		}
	}

	// A new GameObject under the prefab root.
	public static GameObject Prefab(string name)
	{
		var go = new GameObject(name);
		go.transform.SetParent(PrefabRoot.transform, false);
		return go;
	}
}
