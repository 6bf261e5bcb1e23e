/*
 * Checks core helpers inside the test process. The tests cover the event dispatcher's listener
 * list during a dispatch, and Global's PlayerPrefs save and load across two separate loads of the
 * Game assembly. They also cover MathHelper's Fact and LoopRad, the fixed-size list and queue,
 * nested pausing, and the frame-by-frame values of Timer and LerpOverTime. Tests that change
 * shared statics, such as listeners, the pause count or the save-folder variable, restore them in
 * finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using CyleBex;
using CyleBex.Events;
using CyleBex.Utility;
using UnityEngine;
using Xunit;

public class RulesCoreTests
{
	class ProbeEvent : MSEvent { }

	[Fact]
	public void DispatchWhileListenersRemoveThemselvesAndOthers()
	{
		var calls = new List<string>();
		EventDispatcher.EventDelegate<ProbeEvent> a = e => calls.Add("A");
		EventDispatcher.EventDelegate<ProbeEvent> c = e => calls.Add("C");
		EventDispatcher.EventDelegate<ProbeEvent> d = e => calls.Add("D");
		EventDispatcher.EventDelegate<ProbeEvent> added = e => calls.Add("E");
		EventDispatcher.EventDelegate<ProbeEvent> b = null;
		// As ChangeCarScreen's listener: runs, then removes itself (and here also a later one and
		// adds a new one) in the middle of the dispatch.
		b = e =>
		{
			calls.Add("B");
			EventDispatcher.RemoveListener(b);
			EventDispatcher.RemoveListener(c);
			EventDispatcher.AddListener(added);
		};
		foreach (var l in new[] { a, b, c, d })
			EventDispatcher.AddListener(l);
		try
		{
			EventDispatcher.Dispatch(new ProbeEvent());
			// In the first dispatch, b's removal of c takes effect at once, so C is skipped, but
			// the added E runs only from the next dispatch. In the second dispatch, b is gone,
			// which gives A D E.
			Assert.Equal("A B D", string.Join(" ", calls));

			calls.Clear();
			EventDispatcher.Dispatch(new ProbeEvent());
			Assert.Equal("A D E", string.Join(" ", calls));
		}
		finally
		{
			// The dispatcher is used through static methods, so its listeners would outlive this
			// test if they were not removed here.
			foreach (var l in new[] { a, b, c, d, added })
				EventDispatcher.RemoveListener(l);
		}
	}

	// Loads Game and Stubs afresh, as a new start of the program would: Global's values load once,
	// on first use, from the PlayerPrefs file.
	sealed class FreshStart : AssemblyLoadContext
	{
		/// <summary>
		/// Passing true makes the context collectible, so the Unload calls in the finally block can
		/// release it.
		/// </summary>
		public FreshStart() : base(true) { }

		protected override Assembly Load(AssemblyName name)
		{
			// Only Game and Stubs are loaded anew from the test folder. Returning null for any
			// other assembly leaves it to the default context.
			if (name.Name == "Game" || name.Name == "Stubs")
				return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
			return null;
		}

		public Type Global(string nested)
		{
			// Nested types use the runtime name form Global+Int, and throwOnError set to true
			// fails the test if the type is missing.
			Type t = LoadFromAssemblyName(new AssemblyName("Game")).GetType(nested == null ? "Global" : "Global+" + nested, true);
			// Running the static constructor now makes the values load while GAME_SAVE_DIR points
			// at the test folder.
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			return t;
		}
	}

	static object Get(Type t, string field) { return t.GetField(field).GetValue(null); }

	[Fact]
	public void GlobalsSaveUnderThePlayerPrefsKeysAndLoadAtTheNextStart_ScoreIsNotSaved()
	{
		string old = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
		// A unique temp folder means no earlier save is read. GAME_SAVE_DIR sends the save there,
		// and the file is read back below.
		string dir = Path.Combine(Path.GetTempPath(), "game-rules-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_SAVE_DIR", dir);
		var first = new FreshStart();
		// second is created now, but its Global is first touched only after the save, so its
		// static constructor reads the file that first wrote.
		var second = new FreshStart();
		try
		{
			// Nothing saved yet: the keys' defaults.
			Type i1 = first.Global("Int"), b1 = first.Global("Bool");
			Assert.Equal(0, Get(i1, "HighScore"));
			Assert.Equal(true, Get(b1, "ShowTutorial"));
			Assert.Equal(true, Get(b1, "HapticsEnabled"));
			Assert.Equal(false, Get(b1, "MuteSound"));

			i1.GetField("HighScore").SetValue(null, 42);
			i1.GetField("Tips").SetValue(null, 7);
			// Score is set too, but it is not among the saved keys, so it reads 0 in the second
			// load.
			i1.GetField("Score").SetValue(null, 5);
			b1.GetField("ShowTutorial").SetValue(null, false);
			b1.GetField("MuteMusic").SetValue(null, true);
			first.Global(null).GetMethod("SaveGlobals").Invoke(null, null);

			var saved = new List<string>();
			foreach (string line in File.ReadAllLines(Path.Combine(dir, "playerprefs.txt")))
				saved.Add(line.Split('\t')[1]);
			saved.Sort(StringComparer.Ordinal);
			var keys = new List<string>
			{
				Constants.PlayerPrefs.HighScore.Key, Constants.PlayerPrefs.Tips.Key,
				Constants.PlayerPrefs.HapticsEnabled.Key, Constants.PlayerPrefs.MuteMusic.Key,
				Constants.PlayerPrefs.MuteSound.Key, Constants.PlayerPrefs.ShowTutorial.Key,
				Constants.PlayerPrefs.ShowSkinTutorial.Key, Constants.PlayerPrefs.ShowCreditTutorial.Key,
			};
			keys.Sort(StringComparer.Ordinal);
			Assert.Equal(keys, saved);

			Type i2 = second.Global("Int"), b2 = second.Global("Bool");
			Assert.NotSame(i1, i2);
			// i1 differs from the test's own compiled Global.Int, so the values come from a
			// separate load and not from this process's statics.
			Assert.NotSame(typeof(Global.Int), i1);
			Assert.Equal(42, Get(i2, "HighScore"));
			Assert.Equal(7, Get(i2, "Tips"));
			Assert.Equal(0, Get(i2, "Score"));
			Assert.Equal(false, Get(b2, "ShowTutorial"));
			Assert.Equal(true, Get(b2, "MuteMusic"));
			Assert.Equal(false, Get(b2, "MuteSound"));
			Assert.Equal(true, Get(b2, "ShowSkinTutorial"));
		}
		finally
		{
			first.Unload();
			second.Unload();
			Environment.SetEnvironmentVariable("GAME_SAVE_DIR", old);
		}
	}

	[Theory]
	[InlineData(1)]
	[InlineData(3)]
	public void FactCountsTheUnorderedPairsOfSpawners(int spawners)
	{
		// Fact(spawners - 1) must equal n(n-1)/2: with 1 spawner, Fact(0) is 0, and with 3
		// spawners, Fact(2) is 3.
		Assert.Equal(spawners * (spawners - 1) / 2, MathHelper.Fact(spawners - 1));
	}

	[Theory]
	[InlineData((float)(-Math.PI / 2), (float)(3 * Math.PI / 2))]
	[InlineData((float)(5 * Math.PI), (float)Math.PI)]
	[InlineData(-1e-7f, 0f)]
	public void LoopRadWrapsIntoZeroToTwoPi(float radians, float expected)
	{
		// -pi/2 wraps to 3pi/2 and 5pi wraps to pi. The tiny negative -1e-7 must give 0 rather
		// than a value just under 2pi, which InRange's upper bound excludes.
		float looped = MathHelper.LoopRad(radians);
		Assert.InRange(looped, 0f, (float)(2 * Math.PI) - 1e-7f);
		Assert.Equal(expected, looped, 4);
	}

	[Theory]
	[InlineData(0, "20 30 40")]
	[InlineData(1, "10 30 40")]
	[InlineData(3, "10 20 30")]
	public void FixedListRemoveAtGivesTheItemAndKeepsTheOrder(int index, string rest)
	{
		var list = new FixedList<int>(4);
		foreach (int v in new[] { 10, 20, 30, 40 })
			list.Add(v);

		// RemoveAt returns the removed value (index 1 gives 20) and shifts later items down. Only
		// indexes 0 to 2 stay valid afterwards, so reading index 3 throws.
		Assert.Equal((index + 1) * 10, list.RemoveAt(index));
		var left = new List<int>();
		for (int i = 0; i < list.Elements; i++)
			left.Add(list[i]);
		Assert.Equal(rest, string.Join(" ", left));
		Assert.Throws<ArgumentOutOfRangeException>(() => list[3]);
		// The freed slot takes a new item.
		list.Add(50);
		Assert.Equal(50, list[3]);
	}

	[Fact]
	public void FixedQueueIsFirstInFirstOutAcrossItsEnd_AndRefusesOverAndUnderflow()
	{
		var queue = new FixedQueue<int>(3);
		queue.Enqueue(1);
		queue.Enqueue(2);
		queue.Enqueue(3);
		// With capacity 3, a fourth Enqueue throws. After one Dequeue, the next item fits by
		// wrapping past the buffer's end, and the order stays 2, 3, 4.
		Assert.Throws<InvalidOperationException>(() => queue.Enqueue(4));
		Assert.Equal(1, queue.Dequeue());
		queue.Enqueue(4);
		Assert.Equal(new[] { 2, 3, 4 }, new[] { queue.Dequeue(), queue.Dequeue(), queue.Dequeue() });
		Assert.Equal(0, queue.Elements);
		Assert.Throws<InvalidOperationException>(() => queue.Dequeue());
	}

	[Fact]
	public void PauseNestsAndSendsEventsOnlyOnFirstPauseAndLastUnpause()
	{
		PauseManager pm = Singleton<PauseManager>.Instance;
		// ForceUnpause first, so a pause left behind by another test does not count here.
		pm.ForceUnpause();
		int pauses = 0, unpauses = 0;
		EventDispatcher.EventDelegate<PauseEvent> onPause = e => pauses++;
		EventDispatcher.EventDelegate<UnpauseEvent> onUnpause = e => unpauses++;
		EventDispatcher.AddListener(onPause);
		EventDispatcher.AddListener(onUnpause);
		try
		{
			// Pauses nest as a count: only the pause from 0 to 1 sends PauseEvent, and only the
			// unpause from 1 to 0 sends UnpauseEvent.
			pm.Pause();
			pm.Pause();
			Assert.Equal(1, pauses);
			pm.Unpause();
			Assert.True(pm.IsPaused);
			Assert.Equal(0, unpauses);
			pm.Unpause();
			Assert.False(pm.IsPaused);
			Assert.Equal(1, unpauses);

			// An extra Unpause is ignored: the next Pause is a first pause again.
			pm.Unpause();
			Assert.Equal(1, unpauses);
			pm.Pause();
			Assert.Equal(2, pauses);
			pm.Pause();
			pm.Pause();

			// ForceUnpause drops two nested pauses at once and sends a single UnpauseEvent. When
			// nothing is paused, it sends none.
			pm.ForceUnpause();
			Assert.False(pm.IsPaused);
			Assert.Equal(2, unpauses);
			pm.ForceUnpause();
			Assert.Equal(2, unpauses);
		}
		finally
		{
			EventDispatcher.RemoveListener(onPause);
			EventDispatcher.RemoveListener(onUnpause);
			pm.ForceUnpause();
		}
	}

	static void NormalSpeedFrames()
	{
		// The time-based tests below read their frame time after this reset to normal speed and
		// one engine step.
		Time.timeScale = 1f;
		Engine.Step();
	}

	[Fact]
	public void TimerCountsScaledTimeAndClampsAtZero()
	{
		NormalSpeedFrames();
		Timer timer = Timer.Start(2f);
		for (int i = 0; i < 60; i++)
			timer.Update(0.5f);
		// 60 updates at a 0.5 scale take off 0.5 s of the 2 s, which fits a step of 1/60 s: 1.5 s
		// is left, and 1.5/2 gives 0.75.
		Assert.Equal(1.5f, timer.TimeLeft, 3);
		Assert.Equal(0.75f, timer.TimeLeftScalar, 3);

		bool finished = false;
		for (int i = 0; i < 100; i++)
			finished = timer.Update();
		Assert.True(finished);
		Assert.Equal(0f, timer.TimeLeft);
		Assert.Equal(0f, timer.TimeLeftScalar);

		// Reset refills the full 2 s. A zero-length timer reports a scalar of 0.
		timer.Reset();
		Assert.Equal(2f, timer.TimeLeft);
		Assert.Equal(0f, Timer.Start(0f).TimeLeftScalar);
	}

	[Fact]
	public void FumesLerpRunsFromOneToTheModifier_ReversesBack_AndResets()
	{
		NormalSpeedFrames();
		// As GameManager.InitTimer makes it: 1 down to FumesSpeedModifier over FumesLerpInTime.
		var lerp = new LerpOverTime(0.5f, 1f, 0.25f);
		// Before Start, Update leaves the value at its starting 1.
		lerp.Update();
		Assert.Equal(1f, lerp.Value);

		lerp.Start();
		for (int i = 0; i < 15; i++)
			lerp.Update();
		// 15 frames are 0.25 s, half of the 0.5 s, so the value is halfway: 1 - 0.5 × 0.75 =
		// 0.625.
		Assert.Equal(0.625f, lerp.Value, 3);
		Assert.False(lerp.Finished);
		for (int i = 0; i < 30; i++)
			lerp.Update();
		Assert.Equal(0.25f, lerp.Value, 3);
		Assert.True(lerp.Finished);

		// Fumes over: back toward 1 from where it is, and no further.
		lerp.Reverse();
		for (int i = 0; i < 15; i++)
			lerp.Update();
		// Reversing from 0.25 runs back at the same rate, so after 15 frames the value is 0.625
		// again, and it then stops at 1.
		Assert.Equal(0.625f, lerp.Value, 3);
		for (int i = 0; i < 60; i++)
			lerp.Update();
		Assert.Equal(1f, lerp.Value, 3);

		lerp.Reset();
		Assert.False(lerp.Active);
		Assert.False(lerp.Finished);
		Assert.Equal(1f, lerp.Value);
	}
}
