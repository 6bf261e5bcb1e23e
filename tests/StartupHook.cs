using System;
using System.Reflection;
using CyleBex.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

// Loaded into the start's own process by DOTNET_STARTUP_HOOKS when a test asks for it (see
// GameProcess), so a test can set up what only a test may: the scenario named by GAME_TEST_SCENARIO.
internal class StartupHook
{
	public static void Initialize()
	{
		switch (Environment.GetEnvironmentVariable("GAME_TEST_SCENARIO"))
		{
			case "refuse-sign-in":
				UnityEngine.SocialPlatforms.LocalPlatform.RefuseSignIn = true;
				break;
			case "leaderboard-best-7":
				// The player's best of 7 is already on the leaderboard (from another device).
				Social.localUser.Authenticate(ok => { });
				Social.ReportScore(7, Constants.PlatformLeaderboards.PlatezDelivered.ID, ok => { });
				break;
			case "dev-tools":
				SceneManager.sceneLoaded += (scene, mode) =>
				{
					if (scene.name == Constants.GetSceneName(Constants.Scene.Classic))
						BuildDevTools(UnityEngine.Object.FindObjectOfType<CrazyUIManager>());
				};
				break;
		}
	}

	const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

	// What CrazyUIManager builds itself when Constants.DevMode is on (BuildScreens, BuildHUDButtons,
	// AddEventListeners), done with the same calls on the scene's own manager; DevMode stays off.
	static void BuildDevTools(CrazyUIManager manager)
	{
		Type type = typeof(CrazyUIManager);
		var screensCanvas = (RectTransform)manager.NonRTCanvas.Find("UI_Screens Canvas");
		var buttonsCanvas = (RectTransform)manager.ShakeGroup.Find("UI_Buttons Canvas");

		var form = UnityEngine.Object.Instantiate(manager.FeedbackPrefab);
		form.VersionText.text += " " + Application.version;
		type.GetField("feedbackForm", Private).SetValue(manager, form);
		var devTools = new DevToolsScreen(manager, screensCanvas, 269.0f);
		devTools.BuildComponent();
		type.GetField("devToolsScreen", Private).SetValue(manager, devTools);
		manager.HideDevToolsScreen();

		var reportBug = (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), manager, "ReportBug_OnClicked");
		type.GetMethod("MakeHUDButton", Private).Invoke(manager, new object[]
		{
			"UI_Button Report Bug", "Bug", new Vector2(117.89f, -25.75f), new Vector2(40.11f, 40.11f), buttonsCanvas, reportBug, 5f
		});

		// UIHiddenDevToolsButton is internal to the game, so its type is named as the inspector names it.
		Type hiddenType = type.Assembly.GetType("UIHiddenDevToolsButton", true);
		MethodInfo create = null;
		foreach (MethodInfo m in typeof(UIManager).GetMethods())
		{
			if (m.Name == "CreateButton" && m.IsGenericMethodDefinition && m.GetParameters().Length == 4 && m.GetParameters()[0].ParameterType == typeof(string))
				create = m.MakeGenericMethod(hiddenType);
		}
		var hidden = (UIButton)create.Invoke(manager, new object[] { "Invisible", buttonsCanvas, "UI_Button Dev Tools", null });
		hiddenType.GetField("DevToolsScreen").SetValue(hidden, devTools.Screen);
		hidden.RectTransform.SetAnchors(AnchorType.BottomLeft);
		hidden.RectTransform.anchoredPosition = new Vector2(36.5f, 7.16f);
		hidden.RectTransform.SetSize(29.47f, 9f);

		form.OnFormOpened.AddListener(manager.ShowPauseScreen);
	}
}
