using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Encapsulates an audio asset to be played by the AudioManager.
/// This base type of PooledAudioResource exists to encapsulate audio resources.
/// Inheritors of this class must implement accessing the AudioClip or its data.
/// </summary>
public abstract class PooledAudioResourceBase : ScriptableObject
{
    //~~~~~~~~~~~~~ Fields ~~~~~~~~~~~~~//
    [Tooltip("The audio pool this resource should be played from")]
    [SerializeField]
    private AudioPoolType _pool;

    [Tooltip("The mixer group this audio resource should be played via")]
    [SerializeField]
    private AudioMixerGroup _mixerGroup;

    /// <summary>
    /// Range clamps only Inspector edits: 1 keeps the clip's level, 2 doubles it.
    /// </summary>
    [Tooltip("The volume this resource should be played at")]
    [SerializeField]
    [Range(0f, 2f)]
    private float _volume = 1f;

    /// <summary>
    /// 1 plays at the original pitch, 2 an octave higher, 0 stops playback progress.
    /// </summary>
    [Tooltip("The pitch this resource should be played at ")]
    [SerializeField]
    [Range(0f, 2f)]
    private float _pitch = 1f;

    [Tooltip("Whether or not to loop this resource when played")]
    [SerializeField]
    private bool _loop;

    //~~~~~~~~~~~~~ Properties ~~~~~~~~~~~~~//
    public abstract AudioClip Clip { get; }
    /// <summary>
    /// Getters only, so callers cannot alter a shared asset's settings at runtime.
    /// </summary>
    public AudioPoolType Pool { get { return _pool; } }
    public AudioMixerGroup MixerGroup { get { return _mixerGroup; } }
    public float Volume { get { return _volume; } }
    public float Pitch { get { return _pitch; } }
    public bool Loop { get { return _loop; } }

    /// <summary>
    /// Inheritors must load every clip that Clip can return.
    /// </summary>
    public abstract void Preload();
}
