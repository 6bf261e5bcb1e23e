/*
 * Runs the game as a separate process through GameProcess, sends it scripted input lines (waits,
 * holds, clicks, scrolls) and checks the text it prints. After each process ends, the test reads
 * back the playerprefs.txt left in its saves folder. SaveDir writes a starting prefs file before
 * the first start, Prefs reads the file afterwards, and Count tallies exact whole-line matches in
 * the output. Several tests start the game a second time on the same folder to check what was
 * kept.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// The menu jobs (shared/JOBS.md J10-J15, issue 8, and issue 5's sign-in checks), each driven from the
// start as a player would, checked on what the program prints.
public class JobsMenuTests
{
	// A saves folder holding these PlayerPrefs lines (type, key, value): a test's starting data.
	internal static string SaveDir(params string[] prefs)
	{
		// The prefs file is written before any game runs on this folder, so the first start reads
		// these values.
		string dir = GameProcess.NewSaveDir();
		var sb = new System.Text.StringBuilder();
		// Each space becomes a tab, so "i tipsCount 60" is written as the line i, tab, tipsCount,
		// tab, 60, the same form the tests later look for with Contains.
		foreach (string p in prefs)
			sb.Append(p.Replace(' ', '\t')).Append('\n');
		// Each entry ends with a newline, and WriteAllText replaces any prefs file already in the
		// folder.
		File.WriteAllText(Path.Combine(dir, "playerprefs.txt"), sb.ToString());
		return dir;
	}

	/// <summary>
	/// Returns the whole file as one string, so callers match tab-separated entries as substrings
	/// rather than as whole lines.
	/// </summary>
	internal static string Prefs(string dir)
	{
		return File.ReadAllText(Path.Combine(dir, "playerprefs.txt"));
	}

	internal static int Count(string output, string line)
	{
		// The text is escaped and anchored with ^ and $ under Multiline, so only lines equal to
		// line are counted; "toggle UI_Toggle Button on" does not count a line that has more text
		// after it.
		return Regex.Matches(output, "^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Count;
	}

	const string Tutorial1 = "text UI_Text Tutorial: Steer left and right to turn.";
	const string Tutorial2 = "text UI_Text Tutorial: Deliver it to the next building";

	[Fact]
	public void J10_TheFirstRoundOpensTheTutorial()
	{
		// A new save folder has no prefs, so the first round shows the tutorial. While it is up,
		// the output shows SFX at -100 and the screen dimmed to 0.35, and both return to normal
		// once it is dismissed.
		string dir = GameProcess.NewSaveDir();
		using (var game = new GameProcess(dir))
		{
			string first = game.Send("wait 4", "hold 0.2 Horn", "wait 0.5");
			GameProcess.AssertHas(first, Tutorial1);
			GameProcess.AssertHas(first, "text UI_Text Tutorial Button: Next");
			GameProcess.AssertHas(first, "SFXVolume=-100");
			GameProcess.AssertHas(first, "screen lightness 0.35");
			// Captures the printed fuel text, for example "gauge fuel 73". The checks append a
			// space, so "gauge fuel 7 " cannot match a line reading "gauge fuel 73".
			string gauge = Regex.Match(first, "gauge fuel \\d+").Value;
			// The game is paused meanwhile: the fuel stays where it is.
			GameProcess.AssertHas(game.Send("wait 1"), gauge + " ");

			string second = game.Send("click UI_Button Tutorial Next", "wait 0.2");
			GameProcess.AssertHas(second, Tutorial2);
			GameProcess.AssertHas(second, "text UI_Text Tutorial Button: Start!");

			// The second page is closed with a held TutorialNext input rather than with the button
			// click used for the first page.
			string started = game.Send("hold 0.1 TutorialNext", "wait 1");
			Assert.DoesNotContain("text UI_Text Tutorial", started);
			GameProcess.AssertHas(started, "SFXVolume=0 ");
			GameProcess.AssertHas(started, "screen lightness 1.00");
			// Once the round runs, the fuel drains, so the gauge text captured while paused must
			// no longer appear.
			Assert.DoesNotContain(gauge + " ", started);
		}
		// The showTutorial 0 entry written at exit is what the second start below reads.
		Assert.Contains("i\tshowTutorial\t0", Prefs(dir));
		// Seen once: the next start's first round has none.
		Assert.DoesNotContain("text UI_Text Tutorial", GameProcess.Run(dir, "wait 4", "hold 0.2 Horn", "wait 0.5"));
	}

	[Fact]
	public void J11_SettingsTogglesButtonsAndMuteInputs()
	{
		string dir = GameProcess.NewSaveDir();
		using (var game = new GameProcess(dir))
		{
			// The mute inputs toggle the same mixers.
			GameProcess.AssertHas(game.Send("wait 4", "hold 0.1 MuteAll", "hold 0.1 MuteMusic", "hold 0.1 MuteSFX"),
				"mixer MasterVolume=-100 MusicVolume=-100 SFXVolume=-100");
			// Holding each input a second time toggles it back, so all three mixers return to 0.
			GameProcess.AssertHas(game.Send("hold 0.1 MuteAll", "hold 0.1 MuteMusic", "hold 0.1 MuteSFX"),
				"mixer MasterVolume=0 MusicVolume=0 SFXVolume=0");

			string settings = game.Send("click UI_Button Settings");
			GameProcess.AssertHas(settings, "text UI_Text Title: Settings");
			// The three settings toggles share one printed name and are addressed by their #1 to
			// #3 suffixes. With a new save, all three start on.
			Assert.Equal(3, Count(settings, "toggle UI_Toggle Button on"));
			string flipped = game.Send("click UI_Toggle Button #1", "click UI_Toggle Button #2", "click UI_Toggle Button #3");
			Assert.Equal(3, Count(flipped, "toggle UI_Toggle Button off"));
			// Turning all three off mutes master and music but leaves SFX at 0. The prefs checked
			// below show that the third toggle is haptics.
			GameProcess.AssertHas(flipped, "mixer MasterVolume=-100 MusicVolume=-100 SFXVolume=0");

			GameProcess.AssertHas(game.Send("click UI_Button Trophy"), "text UI_Text Message: Coming soon!");
			GameProcess.AssertHas(game.Send("click UI_Button OK", "click UI_Button Leaderboard"), "Leaderboard ");
			string credits = game.Send("click UI_Button Info");
			GameProcess.AssertHas(credits, "text UI_Text Title: Credits");
			// Close #2 is used on the screens opened from Settings, and the final plain Close
			// leaves no Settings title in the output.
			GameProcess.AssertHas(game.Send("click UI_Button Close #2", "click UI_Button Change Car"), "text UI_Text Title: Change Car");
			string closed = game.Send("click UI_Button Close #2", "click UI_Button Close");
			Assert.DoesNotContain("text UI_Text Title: Settings", closed);
		}
		string prefs = Prefs(dir);
		Assert.Contains("i\tmuteSound\t1", prefs);
		Assert.Contains("i\tmuteMusic\t1", prefs);
		Assert.Contains("i\thaptics\t0", prefs);
		// Kept across a restart: the mixers start muted and the toggles show it.
		string again = GameProcess.Run(dir, "wait 4", "click UI_Button Settings");
		Assert.Equal(3, Count(again, "toggle UI_Toggle Button off"));
		GameProcess.AssertHas(again, "mixer MasterVolume=-100 MusicVolume=-100");
	}

	[Fact]
	public void J12_BuyActivateAndKeepASkin()
	{
		// 100 tips is enough for Taxi at 50 but not for Police at 150, and showTutorial 0 keeps
		// the tutorial from opening.
		string dir = SaveDir("i tipsCount 100", "i showTutorial 0");
		using (var game = new GameProcess(dir))
		{
			string list = game.Send("wait 4", "click UI_Button Settings", "click UI_Button Change Car");
			// This expected text spans several lines, so it also fixes their order: Taxi's name,
			// its price and its buy badge, then Police's name and price with no badge.
			GameProcess.AssertHas(list, "text UI_Text: Taxi\ntext UI_Text: 50\nbadge UI_Button Buy Taxi\ntext UI_Text: Police\ntext UI_Text: 150\n");
			GameProcess.AssertHas(list, "hint UI_Image Touch Tutorial in UI_Screen Change Car");
			// The Settings button carries a badge as well. After the purchase, no badge line is
			// printed anywhere.
			GameProcess.AssertHas(list, "badge UI_Button Settings");

			// Too dear: nothing happens; affordable: bought.
			string bought = game.Send("click UI_Button Buy Police", "click UI_Button Buy Taxi", "wait 2");
			// 100 minus Taxi's 50 leaves 50 tips, because the Police click spent nothing. Taxi's
			// own price line is gone, so the 50 seen is only the tips counter.
			GameProcess.AssertHas(bought, "text UI_Text Dropshadow: 50");
			Assert.DoesNotContain("text UI_Text: 50", bought);
			Assert.DoesNotContain("badge ", bought);
			// Buying does not switch skins: the body is still Classic until Activate is clicked.
			GameProcess.AssertHas(bought, "= Classic Car Body");

			// A single Activate click changes the car tint, body, sign sprite, dashboard parts,
			// menu colours and background together. Each change is checked on its own printed
			// line.
			string taxi = game.Send("click UI_Button Activate Taxi", "wait 0.2");
			GameProcess.AssertHas(taxi, "car tint #FFD91A");
			GameProcess.AssertHas(taxi, "= Taxi Car Body");
			GameProcess.AssertHas(taxi, "sprite Taxi Sign");
			GameProcess.AssertHas(taxi, "dashboard Taxi Dash Background, Taxi Dash Border #FFCC1A, Taxi Wheel, Taxi Gas Needle, Taxi Fuel Tank, extra Taxi Sign HUD");
			GameProcess.AssertHas(taxi, "colours UI_Screen Change Car #FFCC1A #B28C0D");
			GameProcess.AssertHas(taxi, "colours UI_Button Settings #FFCC1A #B28C0D");
			GameProcess.AssertHas(taxi, "background Taxi Background");

			// Scrolling the skins list hides the touch hint, and the restart below shows that it
			// stays hidden.
			string scrolled = game.Send("scroll 0.5 UI_Scroll View Skins", "wait 3");
			GameProcess.AssertHas(scrolled, "scroll UI_Scroll View Skins 0.50");
			Assert.DoesNotContain("hint ", scrolled);
			game.Send("click UI_Button Close #2", "click UI_Button Close");
		}
		// The active skin is stored as a string entry (type s) under activeSkin.
		Assert.Contains("s\tactiveSkin\ttaxi", Prefs(dir));
		string again = GameProcess.Run(dir, "wait 4", "click UI_Button Settings", "click UI_Button Change Car");
		GameProcess.AssertHas(again, "= Taxi Car Body");
		GameProcess.AssertHas(again, "colours UI_Screen Change Car #FFCC1A");
		Assert.DoesNotContain("hint ", again);
		// Taxi is still owned after the restart, so its price is not listed again.
		Assert.DoesNotContain("text UI_Text: 50", again);

		// A saved skin that no skin has any more: the default skin is put on and saved.
		File.WriteAllText(Path.Combine(dir, "playerprefs.txt"), Prefs(dir).Replace("s\tactiveSkin\ttaxi", "s\tactiveSkin\tgone"));
		// The folder's prefs file is the one edited above, so this start meets the unknown skin
		// name and falls back.
		GameProcess.AssertHas(GameProcess.Run(dir, "wait 4"), "background Classic Background");
		Assert.Contains("s\tactiveSkin\tdefault", Prefs(dir));
	}

	[Fact]
	public void J13_CreditsScrollAndTheHintGoes()
	{
		string dir = GameProcess.NewSaveDir();
		using (var game = new GameProcess(dir))
		{
			// A new save opens the credits scrolled to 1.00 with the touch hint shown. Scrolling
			// to 0.40 removes the hint and saves showCreditTutorial as 0, so the later start shows
			// no hint.
			string credits = game.Send("wait 4", "click UI_Button Settings", "click UI_Button Info", "wait 1");
			GameProcess.AssertHas(credits, "text UI_Text: Developed By");
			GameProcess.AssertHas(credits, "text UI_Text: Skyler Gray");
			GameProcess.AssertHas(credits, "scroll UI_Scroll View Credits 1.00");
			GameProcess.AssertHas(credits, "hint UI_Image Touch Tutorial in UI_Screen Credits");
			string scrolled = game.Send("scroll 0.4 UI_Scroll View Credits", "wait 3");
			GameProcess.AssertHas(scrolled, "scroll UI_Scroll View Credits 0.40");
			Assert.DoesNotContain("hint ", scrolled);
		}
		Assert.Contains("i\tshowCreditTutorial\t0", Prefs(dir));
		Assert.DoesNotContain("hint ", GameProcess.Run(dir, "wait 4", "click UI_Button Settings", "click UI_Button Info", "wait 1"));
	}

	[Fact]
	public void J14_SignedInScoresReachTheLeaderboard()
	{
		using (var game = new GameProcess())
		{
			// Without a launch option, sign-in succeeds as Local Player.
			GameProcess.AssertHas(game.Send("wait 4"), "Signed in as Local Player");
			// One delivery (JobsGameplayTests' route), then hold Restart to end the round.
			string round = game.Send("hold 0.2 Horn", "hold 0.1 TutorialNext", "wait 0.3", "hold 0.1 TutorialNext",
				"hold 0.65 Horizontal=1", "wait 1.1", "hold 0.3 Horizontal=1", "wait 2.5", "hold 1.2 Restart", "wait 1");
			// The single delivery gives score 1, which the leaderboard then lists in first place.
			GameProcess.AssertHas(round, "game_over score=1");
			GameProcess.AssertHas(game.Send("click UI_Button Settings", "click UI_Button Leaderboard"), "1. Local Player 1");
		}
		// A higher score already on the leaderboard raises the local best.
		using (var game = new GameProcess(null, "leaderboard-best-7"))
			GameProcess.AssertHas(game.Send("wait 4"), "text UI_Text High Score: 7");
	}

	[Fact]
	public void J14_RefusedSignInShowsItsMessage()
	{
		// The refuse-sign-in option makes sign-in fail at start, and the leaderboard then shows a
		// not-signed-in message instead of the board.
		using (var game = new GameProcess(null, "refuse-sign-in"))
		{
			GameProcess.AssertHas(game.Send("wait 4"), "text UI_Text Message: Sign-in failed. Sign-in refused");
			string board = game.Send("click UI_Button OK", "click UI_Button Settings", "click UI_Button Leaderboard");
			GameProcess.AssertHas(board, "text UI_Text Message: Not signed in! Sign in to see the leaderboard.");
			Assert.DoesNotContain("Leaderboard ", board);
		}
	}

	[Fact]
	public void J15_DevToolsButtonsDoTheirWork()
	{
		// Starts with high score 9, with Taxi owned and active and default owned. The game is
		// launched with the dev-tools option.
		string dir = SaveDir("i showTutorial 0", "i highScore 9", "s activeSkin taxi", "i taxi 1", "i default 1");
		using (var game = new GameProcess(dir, "dev-tools"))
		{
			const string Tap = "click UI_Button Dev Tools";
			const string Title = "text UI_Text Title: Dev Tools";
			game.Send("wait 4", Tap, Tap, Tap, Tap, Tap, "wait 1");
			// Five taps, a pause, then nine more: the count started over.
			Assert.DoesNotContain(Title, game.Send(Tap, Tap, Tap, Tap, Tap, Tap, Tap, Tap, Tap));
			// The nine taps above did not open the panel, and this tenth tap does, so ten quick
			// taps are needed. The ten taps in the round below rely on the same count.
			string open = game.Send(Tap);
			GameProcess.AssertHas(open, Title);
			GameProcess.AssertHas(open, "toggle UI_Toggle Button Tutorial off");

			GameProcess.AssertHas(game.Send("click UI_Button Add 5000 tips", "wait 3"), "text UI_Text Dropshadow: 5000");
			// These resets bring tips and high score to 0 and put the Classic body back. The prefs
			// read at the end show taxi unowned and tipsCount 0.
			string reset = game.Send("click UI_Button Reset Tips", "click UI_Button Reset Score", "click UI_Button UI_Button Reset Skins", "wait 3");
			GameProcess.AssertHas(reset, "text UI_Text Dropshadow: 0");
			GameProcess.AssertHas(reset, "text UI_Text High Score: 0");
			GameProcess.AssertHas(reset, "= Classic Car Body");
			// The debug switches are locked in this build (ConstantsDebugger.Enabled is false).
			string toggles = game.Send("click UI_Toggle Button Tutorial", "click UI_Toggle Button Infinite Gas");
			GameProcess.AssertHas(toggles, "toggle UI_Toggle Button Tutorial off");
			GameProcess.AssertHas(toggles, "toggle UI_Toggle Button Infinite Gas off");
			Assert.DoesNotContain(Title, game.Send("click UI_Button Close"));

			// In a round: plates +1, then restart the game.
			game.Send("hold 0.2 Horn", "wait 0.5");
			game.Send(Tap, Tap, Tap, Tap, Tap, Tap, Tap, Tap, Tap, Tap);
			// One tap on this button raises the delivered count to 1, and the restart then ends
			// the round with that count as its score.
			GameProcess.AssertHas(game.Send("click UI_Button +\\nplatez delivered", "wait 0.5"), "text UI_Text Platez: 1");
			string restarted = game.Send("click UI_Button Restart Game", "wait 1");
			GameProcess.AssertHas(restarted, "game_over score=1");
			GameProcess.AssertHas(restarted, "text UI_Text Start Hint: Steer or honk to start");

			// Report Bug opens the feedback form and the Paused screen together.
			string bug = game.Send("click UI_Button Report Bug");
			GameProcess.AssertHas(bug, "[Feedback] form opened");
			GameProcess.AssertHas(bug, "text UI_Text Title: Paused");
		}
		string prefs = Prefs(dir);
		Assert.Contains("i\ttaxi\t0", prefs);
		Assert.Contains("i\ttipsCount\t0", prefs);
	}
}
