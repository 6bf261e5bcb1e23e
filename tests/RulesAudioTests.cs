/*
 * Checks AudioManager's pooled playback and mute handling inside the test process. Each test
 * builds a fresh manager with NewManager and tears it down with Done in a finally block.
 * NewManager destroys the object AudioManager.Instance currently holds, so the next Instance read
 * gives a new manager, which Initialize then sets up from new settings. Done destroys that object
 * again and clears both saved mute flags so that later tests start unmuted. Playback is advanced
 * with Engine.Step and Engine.Run.
 */
using CyleBex.Events;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class RulesAudioTests
{
	// A fresh AudioManager (the last one's object destroyed) with a System pool of two sources,
	// and a half-second resource played from that pool.
	static AudioManager NewManager(out PooledAudioResource half, out AudioMixer mixer)
	{
		// Normal speed, so the half-second clip ends within the one second that Engine.Run(1f)
		// advances.
		Time.timeScale = 1f;
		Object.DestroyImmediate(AudioManager.Instance.gameObject);
		var settings = ScriptableObject.CreateInstance<AudioManagerSettings>();
		// One size for each pool type. The System pool gets two sources, so a third Play has to
		// take over a busy one.
		settings.PoolSizes = new uint[] { 1, 2, 1, 1, 1 };
		settings.Mixer = mixer = AudioMixer.Create("Main Mixer", "Music", "SFX");
		AudioManager manager = AudioManager.Instance;
		manager.Initialize(settings);

		half = ScriptableObject.CreateInstance<PooledAudioResource>();
		// 22050 samples at 44100 Hz on one channel make 0.5 s of audio.
		Inspector.Set(half, "_clip", AudioClip.Create("half", 22050, 1, 44100, false));
		Inspector.Set(half, "_pool", AudioPoolType.System);
		return manager;
	}

	static void Done(AudioManager manager)
	{
		Object.DestroyImmediate(manager.gameObject);
		Global.Bool.MuteSound = false;
		Global.Bool.MuteMusic = false;
	}

	[Fact]
	public void ABusyPoolHandsOverItsLongestPlayingSource()
	{
		PooledAudioResource half;
		AudioMixer mixer;
		AudioManager manager = NewManager(out half, out mixer);
		try
		{
			int aDone = 0, bDone = 0, cDone = 0;
			// a starts one step before b, so when c finds both sources busy, it takes a, the one
			// that has played longest, and a's onComplete runs at that handover.
			PooledAudioSource a = manager.Play(half, onComplete: () => aDone++);
			Engine.Step();
			PooledAudioSource b = manager.Play(half, onComplete: () => bDone++);
			Engine.Step();
			PooledAudioSource c = manager.Play(half, onComplete: () => cDone++);

			Assert.NotNull(c);
			Assert.Same(a, c);
			Assert.NotSame(b, c);
			Assert.True(c.Source.isPlaying);
			Assert.Equal(1, aDone);
			Assert.Equal(0, bDone);

			// After one second, b and c have ended, and each callback has run exactly once.
			Engine.Run(1f);
			Assert.Equal(1, aDone);
			Assert.Equal(1, bDone);
			Assert.Equal(1, cDone);
		}
		finally { Done(manager); }
	}

	[Fact]
	public void OnCompleteRunsOnceOnEndOrStop_NotOnPause()
	{
		PooledAudioResource half;
		AudioMixer mixer;
		AudioManager manager = NewManager(out half, out mixer);
		try
		{
			int ended = 0, stopped = 0, paused = 0;
			PooledAudioSource s = manager.Play(half, onComplete: () => ended++);
			Engine.Run(1f);
			Assert.Equal(1, ended);
			// Stopping a source whose clip has already ended does not call onComplete a second
			// time.
			s.Stop();
			Assert.Equal(1, ended);

			s = manager.Play(half, onComplete: () => stopped++);
			s.Stop();
			Assert.Equal(1, stopped);
			Engine.Run(1f);
			Assert.Equal(1, stopped);

			s = manager.Play(half, onComplete: () => paused++);
			// A paused clip does not end during the second, so its onComplete waits for Stop.
			s.Pause();
			Engine.Run(1f);
			Assert.Equal(0, paused);
			s.Stop();
			Assert.Equal(1, paused);
		}
		finally { Done(manager); }
	}

	[Theory]
	[InlineData(AudioMixerType.Main, Constants.MainMixer.MixerGroups.Master.Volume)]
	[InlineData(AudioMixerType.Music, Constants.MainMixer.MixerGroups.Master.Music.Volume)]
	[InlineData(AudioMixerType.SFX, Constants.MainMixer.MixerGroups.Master.SFX.Volume)]
	public void MuteSetsTheMixerVolumeToTheMuteLevelAndBack(AudioMixerType type, string parameter)
	{
		PooledAudioResource half;
		AudioMixer mixer;
		AudioManager manager = NewManager(out half, out mixer);
		try
		{
			float level;
			// The mute reaches the manager only through this dispatched event, with no direct call
			// on the manager.
			EventDispatcher.Dispatch(EventCache.GetMuteEvent(type, true));
			Assert.True(mixer.GetFloat(parameter, out level));
			Assert.Equal(Constants.MixerMuteLevel, level);
			// Main and Music are kept in the saved settings; SFX is not.
			Assert.Equal(type == AudioMixerType.Main, Global.Bool.MuteSound);
			Assert.Equal(type == AudioMixerType.Music, Global.Bool.MuteMusic);

			EventDispatcher.Dispatch(EventCache.GetMuteEvent(type, false));
			mixer.GetFloat(parameter, out level);
			Assert.Equal(0f, level);
			Assert.False(Global.Bool.MuteSound || Global.Bool.MuteMusic);
		}
		finally { Done(manager); }
	}

	[Fact]
	public void InitializeAppliesTheSavedMuteSettings()
	{
		// The flags are set before NewManager, so Initialize applies them: music starts muted and
		// master stays at 0.
		Global.Bool.MuteSound = false;
		Global.Bool.MuteMusic = true;
		PooledAudioResource half;
		AudioMixer mixer;
		AudioManager manager = NewManager(out half, out mixer);
		try
		{
			float master, music;
			mixer.GetFloat(Constants.MainMixer.MixerGroups.Master.Volume, out master);
			mixer.GetFloat(Constants.MainMixer.MixerGroups.Master.Music.Volume, out music);
			Assert.Equal(0f, master);
			Assert.Equal(Constants.MixerMuteLevel, music);
		}
		finally { Done(manager); }
	}
}
