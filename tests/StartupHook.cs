using System;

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
		}
	}
}
