using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Encapsulates settings for the AudioManager singleton: the pool sizes and the mixer.
/// This could be implemented via editor scripts, but this is more convenient and scales better in the long run.
/// </summary>
[CreateAssetMenu(fileName = "Audio Manager Settings", menuName = "Audio/Manager Settings")]
public class AudioManagerSettings : ScriptableObject
{
    /// <summary>
    /// HideInInspector only hides the field; it is still serialized with the asset.
    /// </summary>
    [HideInInspector]
    public uint[] PoolSizes;

    public AudioMixer Mixer;

    public AudioManagerSettings() { }
}
