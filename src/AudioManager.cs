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
