// The start's `splash` scene, built in code as Unity would load it: the SplashManager with its audio
// settings, splash and gear-shift sounds, timings, the next scene, an animator and a preload list.
using UnityEngine;

public static class SplashScene
{
	public static void Build()
	{
		var camera = new GameObject("Splash Camera");
		var cam = camera.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 5f;
		camera.transform.position = new Vector3(0f, 0f, -10f);

		var logo = new GameObject("Splash Logo");
		var logoRenderer = logo.AddComponent<SpriteRenderer>();
		logoRenderer.sprite = Assets.Sprite("Splash Logo");
		var animator = logo.AddComponent<Animator>();

		var preload = ScriptableObject.CreateInstance<AudioPreloadList>();
		preload.name = "Audio Preload List";
		preload.Resources = AudioAssets.All;

		var go = new GameObject("Splash Manager");
		var splash = go.AddComponent<SplashManager>();
		splash.AudioSettings = AudioAssets.Settings;
		splash.Splash = AudioAssets.Splash;
		splash.GearShift = AudioAssets.GearShift;
		splash.SyncDelay = 0.25f;
		splash.SplashLength = 2f;
		splash.GearShiftTime = 1.2f;
		splash.NextScene = Constants.Scene.Classic;
		splash.SplashAnimator = animator;
		splash.PreloadList = preload;
	}
}
