using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

// The gameplay jobs (shared/JOBS.md J2-J9, J16, J17 and issue 4's horn and mute), each driven from
// the start as a player would, checked on what the program prints.
public class JobsGameplayTests
{
	// Boot, start a round with the horn, and page through the first round's tutorial.
	static readonly string[] Start =
	{
		"wait 4", "hold 0.2 Horn", "hold 0.1 TutorialNext", "wait 0.3", "hold 0.1 TutorialNext",
	};

	// From the start: turn right into the pickup building's zone, bounce back up the road and
	// deliver at the building north-west of the start (found by driving; the session repeats).
	static readonly string[] Deliver =
	{
		"hold 0.65 Horizontal=1", "wait 1.1", "hold 0.3 Horizontal=1", "wait 2.5",
	};

	static string[] Join(params string[][] parts)
	{
		var all = new System.Collections.Generic.List<string>();
		foreach (var p in parts) all.AddRange(p);
		return all.ToArray();
	}

	// The last printed position of the named renderer.
	static Vector Position(string output, string name)
	{
		var ms = Regex.Matches(output, Regex.Escape(name) + @" \((-?[\d.]+), (-?[\d.]+)\)");
		Assert.True(ms.Count > 0, name + " not shown in:\n" + output);
		var m = ms[ms.Count - 1];
		return new Vector(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture));
	}

	// The last printed (volume, pitch) of a playing sound.
	static Vector Sound(string output, string clip)
	{
		return Position(output, "sound " + clip);
	}

	struct Vector
	{
		public float X, Y;
		public Vector(float x, float y) { X = x; Y = y; }
	}

	[Fact]
	public void J2_SteerOrHornStartsTheRound()
	{
		using (var game = new GameProcess())
		{
			string output = game.Send("wait 4", "hold 0.2 Horn");
			GameProcess.AssertHas(output, "[Analytics] game_start");
			GameProcess.AssertHas(output, "Round time reset to 20 seconds.");
			GameProcess.AssertHas(output, "sound Gear Shift (");
			GameProcess.AssertHas(output, "group UI_Turn Buttons alpha 1.00");
			Assert.DoesNotContain("Steer or honk to start", output);
			// The pickup target is one of the buildings next to the start.
			var zone = Position(output, "sprite Target Zone");
			Assert.True(System.Math.Abs(zone.X) == 5f && System.Math.Abs(zone.Y) == 5f, "target at " + zone.X + ", " + zone.Y);
			// Past the tutorial, the HUD pause button shows.
			GameProcess.AssertHas(game.Send("hold 0.1 TutorialNext", "wait 0.3", "hold 0.1 TutorialNext", "wait 0.2"), "button UI_Button Pause");
		}
	}

	[Fact]
	public void J3_TheCarSpeedsUpAndTurns()
	{
		using (var game = new GameProcess())
		{
			game.Send(Start);
			string straight = game.Send("wait 0.5");
			var p = Position(straight, "sprite Car Outline");
			Assert.True(p.X > 1f && p.Y == 0f, "car at " + p.X + ", " + p.Y);
			Assert.True(Sound(straight, "Engine").Y > 1f, "engine pitch rises with speed");
			string turning = game.Send("hold 0.3 Horizontal=1");
			Assert.True(Sound(turning, "Screech").X > 0.5f, "screech follows the turn");
			var q = Position(turning, "sprite Car Outline");
			Assert.True(q.Y < -0.1f, "steering right turns south: " + q.X + ", " + q.Y);
		}
	}

	[Fact]
	public void J3_TheHornStopsOnRelease()
	{
		using (var game = new GameProcess())
		{
			game.Send(Start);
			GameProcess.AssertHas(game.Send("hold 0.3 Horn"), "sound Horn (");
			Assert.DoesNotContain("sound Horn", game.Send("wait 0.1"));
		}
	}

	[Fact]
	public void J4_PickUpThenDeliver()
	{
		using (var game = new GameProcess())
		{
			game.Send(Start);
			string pickedUp = game.Send("hold 0.65 Horizontal=1", "wait 0.7");
			GameProcess.AssertHas(pickedUp, "sound Pickup (");
			GameProcess.AssertHas(pickedUp, "= Target Arrow Deliver");
			GameProcess.AssertHas(pickedUp, "sprite Plate Arrow");
			GameProcess.AssertHas(pickedUp, "sprite Target Zone (-5.00, 5.00)");
			string delivered = game.Send("wait 0.4", "hold 0.3 Horizontal=1", "wait 2.5");
			GameProcess.AssertHas(delivered, "sound Delivery (");
			GameProcess.AssertHas(delivered, "text UI_Text Platez: 1");
			GameProcess.AssertHas(delivered, "text Tip Text: + 10");
			GameProcess.AssertHas(delivered, "Round time reset to 18.33");
			GameProcess.AssertHas(delivered, "= Target Arrow Pickup");
		}
	}

	[Fact]
	public void J5_FuelRunsOutAndTheRoundEnds()
	{
		using (var game = new GameProcess())
		{
			game.Send(Start);
			// Pick up, idle along the south road, then head for the drop-off with little time left.
			string fumes = game.Send("hold 0.65 Horizontal=1", "wait 0.7", "wait 15.6", "hold 0.5 Horizontal=1", "wait 2.8");
			GameProcess.AssertHas(fumes, "light on");
			Assert.True(Sound(fumes, "Main Loop").Y > 1.05f, "music speeds up");
			// Runnin' on fumes: the vignette deepens from 0.20 and everything slows to 0.3.
			GameProcess.AssertHas(fumes, "vignette 0.37");
			GameProcess.AssertHas(fumes, "MasterPitch=0.3\n");
			var a = Position(fumes, "sprite Car Outline");
			var b = Position(game.Send("wait 0.1"), "sprite Car Outline");
			Assert.True(System.Math.Abs(b.Y - a.Y) < 0.3f, "the car crawls: " + a.Y + " to " + b.Y);
			GameProcess.AssertHas(game.Send("wait 0.4"), "text UI_Text Platez: 1");
			// After the delivery a gas can refills the timer once before the fuel runs out.
			string empty = game.Send("wait 34");
			GameProcess.AssertHas(empty, "[Analytics] game_over score=1");
			GameProcess.AssertHas(empty, "text UI_Text Outta Gas: Outta gas!");
			GameProcess.AssertHas(empty, "text UI_Text Score: 1");
			GameProcess.AssertHas(empty, "badge New High Score");
			GameProcess.AssertHas(empty, "MasterPitch=1\n");
			GameProcess.AssertHas(game.Send("hold 0.2 Horn"), "[Analytics] game_start");
		}
	}

	[Fact]
	public void J6_DrivingThroughAGasCanRefills()
	{
		using (var game = new GameProcess())
		{
			game.Send(Start);
			string before = game.Send("wait 2.4", "hold 0.4 Horizontal=-1", "wait 1.5");
			GameProcess.AssertHas(before, "sprite Gas Can(Clone) (20.00, 10.00)");
			string refilled = game.Send("wait 1");
			GameProcess.AssertHas(refilled, "sound Gas Pickup (");
			GameProcess.AssertHas(refilled, "Round time reset to 20 seconds.");
			GameProcess.AssertHas(refilled, "= Gas Effect");
			Assert.DoesNotContain("sprite Gas Can(Clone) (20.00, 10.00)", refilled);
			// Pick up and deliver: the count of cans (2) is made up again.
			string one = game.Send("wait 1.5", "hold 0.6 Horizontal=-1", "wait 1.2", "hold 0.3 Horizontal=1", "wait 3");
			Assert.Single(Regex.Matches(one, "sprite Gas Can"));
			string delivered = game.Send("wait 1");
			GameProcess.AssertHas(delivered, "text UI_Text Platez: 1");
			Assert.Equal(2, Regex.Matches(delivered, "sprite Gas Can").Count);
		}
	}

	[Fact]
	public void J7_HittingTheWallBounces()
	{
		using (var game = new GameProcess())
		{
			game.Send(Start);
			// Shown within the hit-frame freeze: time stands still, the dashboard shakes and tilts.
			string hit = game.Send("wait 3.53");
			GameProcess.AssertHas(hit, "[Haptic] LightImpact");
			GameProcess.AssertHas(hit, "[Vibration] player 0");
			Assert.Matches(@"sound Collision \d", hit);
			GameProcess.AssertHas(hit, "time scale 0.00");
			Assert.Matches(@"hud \((?!0\.00, 0\.00)[^)]*\) tilt -?[2-5]\.", hit);
			string after = game.Send("wait 0.07");
			GameProcess.AssertHas(after, "time scale 1.00");
			var p = Position(after, "sprite Car Outline");
			Assert.True(p.X < 21.5f, "bounced off the east wall: " + p.X);
			GameProcess.AssertHas(game.Send("wait 0.3"), "hud (0.00, 0.00) tilt 0.0");
		}
	}

	[Fact]
	public void J8_GrassPropAndSlowZone()
	{
		using (var game = new GameProcess())
		{
			GameProcess.AssertHas(game.Send(Start), "skidmarks 0\n");
			string grass = game.Send("wait 0.8");
			GameProcess.AssertHas(grass, "particles Wheel Front Left");
			Assert.Matches(@"skidmarks [1-9]", grass);
			string knocked = game.Send("wait 1");
			GameProcess.AssertHas(knocked, "= Traffic Cone Knocked");
			GameProcess.AssertHas(knocked, "sound Prop Hit (");
			GameProcess.AssertHas(knocked, "particles [Dust]");
			// The slow zone at x = 17 halves the speed: the engine pitch drops while in it.
			string slowed = game.Send("wait 0.95");
			Assert.True(Sound(slowed, "Engine").Y < 1.3f, "slowed in the slow zone");
			// Half of the 8 units a second: about 1 unit in a quarter second.
			float dx = Position(game.Send("wait 0.25"), "sprite Car Outline").X - Position(slowed, "sprite Car Outline").X;
			Assert.True(dx > 0.8f && dx < 1.2f, "moved " + dx);
			GameProcess.AssertHas(game.Send("wait 3.75"), "mesh Traffic Cone (11.00, 0.00)\n");
		}
	}

	[Fact]
	public void J9_PauseSettingsCloseAndRestart()
	{
		using (var game = new GameProcess())
		{
			game.Send(Start);
			string paused = game.Send("wait 0.5", "click UI_Button Pause", "wait 0.5");
			GameProcess.AssertHas(paused, "text UI_Text Title: Paused");
			var at = Position(paused, "sprite Car Outline");
			GameProcess.AssertHas(game.Send("click UI_Button Settings #2"), "text UI_Text Title: Settings");
			string resumed = game.Send("click UI_Button Close", "click UI_Button Close");
			Assert.DoesNotContain("Title: Paused", resumed);
			Assert.Equal(at.X, Position(resumed, "sprite Car Outline").X);
			Assert.True(Position(game.Send("wait 0.5"), "sprite Car Outline").X > at.X + 1f, "car drives again");
			// Each hold of the pause key is a press of its own, even with no frame between the two.
			GameProcess.AssertHas(game.Send("hold 0.1 Pause"), "text UI_Text Title: Paused");
			Assert.DoesNotContain("Title: Paused", game.Send("hold 0.1 Pause"));
			string restarted = game.Send("hold 1.2 Restart");
			GameProcess.AssertHas(restarted, "[Analytics] game_over");
			GameProcess.AssertHas(restarted, "Steer or honk to start");
		}
	}

	// The number that follows the given start of a line (the last one printed).
	static float Number(string output, string start)
	{
		var ms = Regex.Matches(output, "^" + Regex.Escape(start) + @" \(?(-?[\d.]+)", RegexOptions.Multiline);
		Assert.True(ms.Count > 0, start + " not shown in:\n" + output);
		return float.Parse(ms[ms.Count - 1].Groups[1].Value, CultureInfo.InvariantCulture);
	}

	[Fact]
	public void J16_IndicatorGlowDimAndAnimations()
	{
		// A save that owns and wears the police skin, whose car has a lightbar.
		using (var game = new GameProcess(JobsMenuTests.SaveDir("i police 1", "s activeSkin police")))
		{
			// On the title the start hint blinks, the logo squashes and the background drifts.
			string title = game.Send("wait 4");
			string later = game.Send("wait 0.5");
			GameProcess.AssertHas(title, "alpha UI_Text Start Hint 1.00");
			GameProcess.AssertHas(later, "alpha UI_Text Start Hint 0.00");
			Assert.NotEqual(Number(title, "scale UI_Image Logo"), Number(later, "scale UI_Image Logo"));
			Assert.True(Number(later, "uv UI_Tiled Background") > Number(title, "uv UI_Tiled Background"), "background drifts");
			string tutorial = game.Send("hold 0.2 Horn", "wait 0.5");
			GameProcess.AssertHas(tutorial, "screen lightness 0.35");
			// The next step's text fades in.
			float fade = Number(game.Send("hold 0.1 TutorialNext", "wait 0.1"), "alpha UI_Text Tutorial");
			Assert.True(fade > 0f && fade < 1f, "tutorial text alpha " + fade);
			string driving = game.Send("wait 0.2", "hold 0.1 TutorialNext", "wait 0.5");
			GameProcess.AssertHas(driving, "screen lightness 1.00");
			var zone = Position(driving, "sprite Target Zone");
			var glow = Position(driving, "line Glow Outer");
			Assert.Equal(zone.X, glow.X);
			Assert.Equal(zone.Y, glow.Y);
			// The arrow sits between the car and the target.
			var car = Position(driving, "sprite Car Outline");
			var arrow = Position(driving, "sprite Target Arrow");
			Assert.True((arrow.X - car.X) * (zone.X - car.X) + (arrow.Y - car.Y) * (zone.Y - car.Y) > 0, "arrow points at the target");
			// Only the target building flashes and swells.
			var flashing = Regex.Matches(driving, @"^mesh Building \d Model \((.*)\) = Building flash ([\d.]+) swell", RegexOptions.Multiline);
			Assert.Single(flashing);
			Assert.Equal(zone.X.ToString("0.00", CultureInfo.InvariantCulture) + ", " + zone.Y.ToString("0.00", CultureInfo.InvariantCulture), flashing[0].Groups[1].Value);
			Assert.True(float.Parse(flashing[0].Groups[2].Value, CultureInfo.InvariantCulture) > 0f);
			// The lightbar's red and blue lights take turns, one lit at a time.
			bool red = driving.Contains("sprite Red Light");
			string next = driving;
			for (int i = 0; i < 4 && next.Contains("sprite Red Light") == red; i++)
			{
				Assert.True(next.Contains("sprite Red Light") != next.Contains("sprite Blue Light"), "one light at a time:\n" + next);
				next = game.Send("wait 0.1");
			}
			Assert.True(next.Contains("sprite Red Light") != red && next.Contains("sprite Blue Light") == red, "the lights swap:\n" + next);
		}
	}

	[Fact]
	public void J17_ScoreTipsAndTutorialSurviveARestart()
	{
		string dir = GameProcess.NewSaveDir();
		string first = GameProcess.Run(dir, Join(Start, Deliver));
		GameProcess.AssertHas(first, "text UI_Text Platez: 1");
		string second = GameProcess.Run(dir, "wait 6");
		GameProcess.AssertHas(second, "text UI_Text High Score: 1");
		GameProcess.AssertHas(second, "text UI_Text Tips: 10");
		string started = GameProcess.Run(dir, "wait 6", "hold 0.2 Horn", "wait 0.5");
		Assert.DoesNotContain("UI_Text Tutorial", started);
	}

	[Fact]
	public void MutingSoundInSettingsSetsTheMixerAndIsKept()
	{
		string dir = GameProcess.NewSaveDir();
		string muted = GameProcess.Run(dir, "wait 6", "click UI_Button Settings", "click UI_Toggle Button", "click UI_Button Close");
		GameProcess.AssertHas(muted, "MasterVolume=-100");
		string again = GameProcess.Run(dir, "wait 6", "click UI_Button Settings");
		GameProcess.AssertHas(again, "MasterVolume=-100");
		GameProcess.AssertHas(again, "toggle UI_Toggle Button off");
	}
}
