/*
 * Starts the game in its own process, waits set stretches of time and checks the printed lines,
 * once from the splash to the title and once from the intro riser to the main loop.
 */
using Xunit;

// J1 and issue 4's music hand-over, from the start as a player sees and hears them.
public class BootTests
{
	[Fact]
	public void SplashPlaysItsSoundsThenHandsOnToTheTitle()
	{
		using (var game = new GameProcess())
		{
			string early = game.Send("wait 0.4");
			GameProcess.AssertHas(early, "sprite Splash Logo");
			GameProcess.AssertHas(early, "sound Splash (");
			GameProcess.AssertHas(game.Send("wait 1.2"), "sound Gear Shift (");
			// The waits add up to 0.4 + 1.2 + 4.4 = 6 seconds, so by then the splash logo must be
			// gone.
			string title = game.Send("wait 4.4");
			GameProcess.AssertHas(title, "text UI_Text Title: Platez!");
			GameProcess.AssertHas(title, "Steer or honk to start");
			Assert.DoesNotContain("Splash Logo", title);
		}
	}

	[Fact]
	public void IntroRiserHandsOverToTheMainLoop()
	{
		using (var game = new GameProcess())
		{
			string intro = game.Send("wait 3");
			GameProcess.AssertHas(intro, "sound Intro Riser (");
			Assert.DoesNotContain("sound Main Loop", intro);
			string loop = game.Send("wait 3");
			GameProcess.AssertHas(loop, "sound Main Loop (");
			Assert.DoesNotContain("sound Intro Riser", loop);
		}
	}
}
