using UnityEngine;
using UnityEngine.Audio;
using CyleBex;
using CyleBex.Events;
using CyleBex.Utility;

/// <summary>
/// Values are explicit; Unity stores enum fields by number.
/// </summary>
public enum AudioPoolType
{
	Music			= 0,
	System			= 1,
	CarEngine		= 2,
	PlayerSFX		= 3,
	EnvironmentSFX	= 4
}

/// <summary>
/// Implicit values 0 to 2; inserting members renumbers later ones.
/// </summary>
public enum AudioMixerType
{
	Main,
	Music,
	SFX
}

/// <summary>
/// Plays every sound of the game through pools of AudioSources, one pool per AudioPoolType, on an
/// object that survives scene loads. A sound's handle (PooledAudioSource) is valid until the sound
/// ends or is stopped; then its onComplete runs and the source goes back to its pool.
/// </summary>
public class AudioManager : MonoBehaviour
{
	private static AudioManager instance;

	/// <summary>
	/// Made on first use, on a new object kept across scene loads. It plays nothing until
	/// Initialize.
	/// </summary>
	public static AudioManager Instance
	{
		get
		{
			// Unity's == also treats a destroyed manager as missing, so a new one is made.
			if (instance == null)
			{
				GameObject managerObject = new GameObject("AudioManager");
				DontDestroyOnLoad(managerObject);
				instance = managerObject.AddComponent<AudioManager>();
			}
			return instance;
		}
	}

	public bool IsInitialized { get; private set; }
	public AudioMixer Mixer { get; private set; }

	/// <summary>
	/// Indexed by AudioPoolType value.
	/// </summary>
	private PooledAudioSource[][] pools;

	/// <summary>
	/// Makes the pools, sized by settings.PoolSizes (one entry per AudioPoolType value), keeps the
	/// mixer and applies the saved mute settings.
	/// </summary>
	public void Initialize(AudioManagerSettings settings)
	{
		if (IsInitialized)
		{
			Debug.LogWarning("[AudioManager] Initialize called, but the AudioManager is already initialized!");
			return;
		}

		Mixer = settings.Mixer;

		AudioPoolType[] poolTypes = (AudioPoolType[])System.Enum.GetValues(typeof(AudioPoolType));
		pools = new PooledAudioSource[poolTypes.Length][];
		for (int i = 0; i < poolTypes.Length; i++)
		{
			int index = (int)poolTypes[i];
			GameObject poolObject = new GameObject(poolTypes[i] + " Pool");
			poolObject.transform.SetParent(transform, false);

			// Play needs at least one source to take over, so an empty or missing size gives one.
			uint size = index < settings.PoolSizes.Length ? settings.PoolSizes[index] : 0;
			pools[index] = new PooledAudioSource[size > 0 ? size : 1];
			for (int j = 0; j < pools[index].Length; j++)
				pools[index][j] = new PooledAudioSource(poolObject.AddComponent<AudioSource>());
		}

		EventDispatcher.AddListener<MuteEvent>(Event_OnMute);
		SetMute(AudioMixerType.Main, Global.Bool.MuteSound);
		SetMute(AudioMixerType.Music, Global.Bool.MuteMusic);

		IsInitialized = true;
	}

	/// <summary>
	/// Loads the audio data of every resource in the list.
	/// </summary>
	public void Preload(AudioPreloadList list)
	{
		for (int i = 0; i < list.Resources.Length; i++)
			list.Resources[i].Preload();
	}

	/// <summary>
	/// Plays the resource from its pool, through its mixer group, at its volume and pitch times
	/// the given ones; it loops when either the resource or loop says so. Never null: when the pool
	/// is busy, its longest-playing sound is stopped and its source taken over.
	/// </summary>
	public PooledAudioSource Play(PooledAudioResourceBase resource, float volume = 1f, float pitch = 1f, bool loop = false, float delay = 0f, System.Action onComplete = null)
	{
		return PlayFromPool(resource, volume, pitch, loop || resource.Loop, delay, onComplete);
	}

	/// <summary>
	/// Plays the resource once, without a handle; a multiple-clip resource gives its next clip.
	/// </summary>
	public void PlayOneShot(PooledAudioResourceBase resource, float volume = 1f, float pitch = 1f, float delay = 0f)
	{
		PlayFromPool(resource, volume, pitch, false, delay, null);
	}

	private PooledAudioSource PlayFromPool(PooledAudioResourceBase resource, float volume, float pitch, bool loop, float delay, System.Action onComplete)
	{
		PooledAudioSource pooled = TakeSource(pools[(int)resource.Pool]);
		AudioSource source = pooled.Source;
		source.clip = resource.Clip;
		source.outputAudioMixerGroup = resource.MixerGroup;
		source.volume = resource.Volume * volume;
		source.pitch = resource.Pitch * pitch;
		source.loop = loop;

		pooled.Begin(onComplete);
		pooled.Play(delay);
		return pooled;
	}

	/// <summary>
	/// A free source, or else the longest-playing one after stopping it. Stopping runs its
	/// onComplete, which may itself play into this pool, so the search repeats until a source is
	/// free.
	/// </summary>
	private static PooledAudioSource TakeSource(PooledAudioSource[] pool)
	{
		while (true)
		{
			PooledAudioSource longest = null;
			for (int i = 0; i < pool.Length; i++)
			{
				if (!pool[i].InUse)
					return pool[i];
				if (longest == null || pool[i].StartTime < longest.StartTime)
					longest = pool[i];
			}
			longest.Stop();
		}
	}

	/// <summary>
	/// Hands back every sound that has ended. The pools never change size, so a completion that
	/// plays another sound does not disturb the loop.
	/// </summary>
	private void Update()
	{
		if (!IsInitialized)
			return;

		for (int i = 0; i < pools.Length; i++)
		{
			for (int j = 0; j < pools[i].Length; j++)
			{
				if (pools[i][j].HasEnded)
					pools[i][j].Complete();
			}
		}
	}

	private void Event_OnMute(MuteEvent e)
	{
		SetMute(e.MixerType, e.Muted);
	}

	/// <summary>
	/// Sets the mixer group's volume parameter to the mute level or back to 0 dB. Main and Music
	/// are recorded in the globals (saved with them) so the settings show them and the next start
	/// applies them; SFX is only muted for a while (the tutorial) and is not recorded.
	/// </summary>
	private void SetMute(AudioMixerType mixerType, bool muted)
	{
		float level = muted ? Constants.MixerMuteLevel : 0f;
		switch (mixerType)
		{
			case AudioMixerType.Main:
				Mixer.SetFloat(Constants.MainMixer.MixerGroups.Master.Volume, level);
				Global.Bool.MuteSound = muted;
				break;
			case AudioMixerType.Music:
				Mixer.SetFloat(Constants.MainMixer.MixerGroups.Master.Music.Volume, level);
				Global.Bool.MuteMusic = muted;
				break;
			case AudioMixerType.SFX:
				Mixer.SetFloat(Constants.MainMixer.MixerGroups.Master.SFX.Volume, level);
				break;
		}
	}
}

/// <summary>
/// One AudioSource of an AudioManager pool, handed out by AudioManager.Play. After the sound ends
/// or is stopped the source returns to its pool and may be handed out again, so a caller should
/// drop its handle in onComplete.
/// </summary>
public class PooledAudioSource
{
	private System.Action onComplete;
	private bool paused;
	private float delayEnd;

	public PooledAudioSource(AudioSource source)
	{
		Source = source;
	}

	public AudioSource Source { get; private set; }

	/// <summary>
	/// True from Play until the sound ends or is stopped.
	/// </summary>
	internal bool InUse { get; private set; }

	/// <summary>
	/// Real time at which the current sound was last started.
	/// </summary>
	internal float StartTime { get; private set; }

	/// <summary>
	/// Finished playing on its own: in use, not paused, past any start delay and no longer
	/// playing.
	/// </summary>
	internal bool HasEnded
	{
		get { return InUse && !paused && Time.realtimeSinceStartup >= delayEnd && !Source.isPlaying; }
	}

	/// <summary>
	/// Takes the source out of its pool for a new sound.
	/// </summary>
	internal void Begin(System.Action onComplete)
	{
		InUse = true;
		this.onComplete = onComplete;
	}

	/// <summary>
	/// Starts the sound from the beginning after delay seconds, also when paused.
	/// </summary>
	public void Play(float delay)
	{
		if (!InUse)
			return;

		paused = false;
		StartTime = Time.realtimeSinceStartup;
		delayEnd = StartTime + delay;
		if (delay > 0f)
			Source.PlayDelayed(delay);
		else
			Source.Play();
	}

	/// <summary>
	/// Holds the sound where it is; the source stays taken and onComplete does not run.
	/// </summary>
	public void Pause()
	{
		if (!InUse)
			return;

		paused = true;
		Source.Pause();
	}

	/// <summary>
	/// Stops the sound, runs onComplete and returns the source to its pool.
	/// </summary>
	public void Stop()
	{
		if (!InUse)
			return;

		Source.Stop();
		Complete();
	}

	/// <summary>
	/// Returns the source to its pool, then runs onComplete once. The source is free before the
	/// callback, so the callback may play a follow-up sound (it may get this same source).
	/// </summary>
	internal void Complete()
	{
		System.Action callback = onComplete;
		onComplete = null;
		paused = false;
		InUse = false;
		if (callback != null)
			callback();
	}
}
