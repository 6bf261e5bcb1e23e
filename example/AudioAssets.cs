// The start's audio assets, shared by both scenes as project assets are: the main mixer with its
// groups, the AudioManager settings, and the pooled audio resources (silent clips of set lengths).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using Groups = Constants.MainMixer.MixerGroups;

public static class AudioAssets
{
	/// <summary>
	/// Made on the first read of Mixer and kept. The Unity null check means a destroyed mixer is
	/// rebuilt on the next read.
	/// </summary>
	static AudioMixer mixer;
	static AudioManagerSettings settings;
	/// <summary>
	/// The cache for both Resource and Multiple, keyed by resource name. Because both kinds share
	/// it, a name maps to one resource whatever its type.
	/// </summary>
	static readonly Dictionary<string, PooledAudioResourceBase> resources = new Dictionary<string, PooledAudioResourceBase>();

	// Every group of the main mixer, by path below Master.
	public static readonly string[] GroupPaths =
	{
		Groups.Master.Name,
		Groups.Master.Music.Name,
		Groups.Master.SFX.Name,
		Groups.Master.SFX.Car.Name,
		Groups.Master.SFX.Car.Engine.Name,
		Groups.Master.SFX.Car.Horn.Name,
		Groups.Master.SFX.Car.Screech.Name,
		Groups.Master.SFX.Environment.Name,
		Groups.Master.SFX.GearShift.Name,
		Groups.Master.SFX.System.Name,
	};

	public static AudioMixer Mixer
	{
		get
		{
			if (mixer == null)
				mixer = MakeMixer();
			return mixer;
		}
	}

	static AudioMixer MakeMixer()
	{
		// The mixer is built with every path in GroupPaths, so Group can resolve each group name
		// used by the resources below.
		var m = AudioMixer.Create(Constants.MainMixer.Path, GroupPaths);
		// The exposed parameters at their defaults.
		m.SetFloat(Groups.Master.Volume, 0f);
		// Volumes start at 0 and pitches at 1. The SFX group gets only a volume and no pitch.
		m.SetFloat(Groups.Master.Pitch, 1f);
		m.SetFloat(Groups.Master.Music.Volume, 0f);
		m.SetFloat(Groups.Master.Music.Pitch, 1f);
		m.SetFloat(Groups.Master.SFX.Volume, 0f);
		return m;
	}

	/// <summary>
	/// Resolves a path to a single group. Among the matches, one whose name equals the path exactly
	/// wins. Otherwise the first match is used, and null is returned when nothing matches; SetBase
	/// stores even that null as the resource's group.
	/// </summary>
	public static AudioMixerGroup Group(string path)
	{
		var found = Mixer.FindMatchingGroups(path);
		for (int i = 0; i < found.Length; i++)
			if (found[i].name == path)
				return found[i];
		return found.Length > 0 ? found[0] : null;
	}

	// Pool sizes for every AudioPoolType, and the mixer.
	public static AudioManagerSettings Settings
	{
		get
		{
			if (settings == null)
			{
				// Built once on first read. Reading it also creates the mixer, which the settings
				// hold.
				settings = ScriptableObject.CreateInstance<AudioManagerSettings>();
				settings.name = "Audio Manager Settings";
				// One size per AudioPoolType value, indexed by the enum's integer value. Any type
				// not set below keeps size 0.
				var sizes = new uint[System.Enum.GetValues(typeof(AudioPoolType)).Length];
				sizes[(int)AudioPoolType.Music] = 4;
				sizes[(int)AudioPoolType.System] = 8;
				sizes[(int)AudioPoolType.CarEngine] = 8;
				sizes[(int)AudioPoolType.PlayerSFX] = 16;
				sizes[(int)AudioPoolType.EnvironmentSFX] = 8;
				settings.PoolSizes = sizes;
				settings.Mixer = Mixer;
			}
			return settings;
		}
	}

	// A resource with one silent clip of the given length, made once per name.
	public static PooledAudioResource Resource(string name, AudioPoolType pool, string group, float seconds,
		bool loop = false, float volume = 1f, float pitch = 1f)
	{
		PooledAudioResourceBase existing;
		// A destroyed entry fails the Unity null check and is remade. An entry cached by Multiple
		// under the same name makes this cast throw InvalidCastException.
		if (resources.TryGetValue(name, out existing) && existing != null)
			return (PooledAudioResource)existing;
		var r = ScriptableObject.CreateInstance<PooledAudioResource>();
		r.name = name;
		// The clip takes the resource's name and seconds*44100 samples; for example, Engine's 0.15
		// s gives 6615. Assets caches clips by name, so asking again with another length returns
		// the first clip.
		Inspector.Set(r, "_clip", Assets.Clip(name, seconds));
		SetBase(r, pool, group, loop, volume, pitch);
		resources[name] = r;
		return r;
	}

	// A resource with several silent clips, picked at random.
	public static PooledAudioResourceMultiple Multiple(string name, AudioPoolType pool, string group, float seconds, int count)
	{
		PooledAudioResourceBase existing;
		if (resources.TryGetValue(name, out existing) && existing != null)
			return (PooledAudioResourceMultiple)existing;
		var r = ScriptableObject.CreateInstance<PooledAudioResourceMultiple>();
		r.name = name;
		var clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
			clips[i] = Assets.Clip(name + " " + (i + 1), seconds);
		Inspector.Set(r, "_clips", clips);
		Inspector.Set(r, "_randomizeClips", true);
		SetBase(r, pool, group, false, 1f, 1f);
		resources[name] = r;
		return r;
	}

	/// <summary>
	/// The base fields are written through Inspector.Set, which throws MissingFieldException if a
	/// name is on neither the type nor its bases. The group path goes through Group, which creates
	/// the mixer if it does not exist yet.
	/// </summary>
	static void SetBase(PooledAudioResourceBase r, AudioPoolType pool, string group, bool loop, float volume, float pitch)
	{
		Inspector.Set(r, "_pool", pool);
		Inspector.Set(r, "_mixerGroup", Group(group));
		Inspector.Set(r, "_volume", volume);
		Inspector.Set(r, "_pitch", pitch);
		Inspector.Set(r, "_loop", loop);
	}

	// The resources both scenes use.
	public static PooledAudioResource Splash { get { return Resource("Splash", AudioPoolType.System, Groups.Master.SFX.System.Name, 2f); } }
	public static PooledAudioResource GearShift { get { return Resource("Gear Shift", AudioPoolType.System, Groups.Master.SFX.GearShift.Name, 0.6f); } }
	public static PooledAudioResource IntroRiser { get { return Resource("Intro Riser", AudioPoolType.Music, Groups.Master.Music.Name, 2f); } }
	/// <summary>
	/// MainLoop, Screech and Horn are the only looping resources; every other one is made with loop
	/// false.
	/// </summary>
	public static PooledAudioResource MainLoop { get { return Resource("Main Loop", AudioPoolType.Music, Groups.Master.Music.Name, 8f, true); } }
	public static PooledAudioResource Pickup { get { return Resource("Pickup", AudioPoolType.PlayerSFX, Groups.Master.SFX.Name, 0.5f); } }
	public static PooledAudioResource Delivery { get { return Resource("Delivery", AudioPoolType.PlayerSFX, Groups.Master.SFX.Name, 0.8f); } }
	public static PooledAudioResourceMultiple Collisions { get { return Multiple("Collision", AudioPoolType.PlayerSFX, Groups.Master.SFX.Car.Name, 0.4f, 3); } }
	public static PooledAudioResource Screech { get { return Resource("Screech", AudioPoolType.CarEngine, Groups.Master.SFX.Car.Screech.Name, 1f, true); } }
	public static PooledAudioResource Horn { get { return Resource("Horn", AudioPoolType.PlayerSFX, Groups.Master.SFX.Car.Horn.Name, 0.5f, true); } }
	public static PooledAudioResource Engine { get { return Resource("Engine", AudioPoolType.CarEngine, Groups.Master.SFX.Car.Engine.Name, 0.15f); } }
	public static PooledAudioResource GasPickup { get { return Resource("Gas Pickup", AudioPoolType.EnvironmentSFX, Groups.Master.SFX.Environment.Name, 0.5f); } }
	public static PooledAudioResource PropHit { get { return Resource("Prop Hit", AudioPoolType.EnvironmentSFX, Groups.Master.SFX.Environment.Name, 0.4f); } }
	public static PooledAudioResource PropSwap { get { return Resource("Prop Swap", AudioPoolType.EnvironmentSFX, Groups.Master.SFX.Environment.Name, 0.3f); } }
	public static PooledAudioResource Tip { get { return Resource("Tip", AudioPoolType.System, Groups.Master.SFX.System.Name, 0.5f); } }

	/// <summary>
	/// Builds a new array on each read. Its fourteen elements are the cached resources, so repeated
	/// reads hold the same objects.
	/// </summary>
	public static PooledAudioResourceBase[] All
	{
		get
		{
			return new PooledAudioResourceBase[]
			{
				Splash, GearShift, IntroRiser, MainLoop, Pickup, Delivery, Collisions, Screech, Horn, Engine,
				GasPickup, PropHit, PropSwap, Tip,
			};
		}
	}
}
