using UnityEngine;

[CreateAssetMenu(fileName = "Multiple Pooled Audio Resource", menuName = "Audio/Multiple Pooled Audio Resource")]
/// <summary>
/// Encapsulates an audio asset to be played by the AudioManager.
/// This  type of PooledAudioResource exists to encapsulate audio resources containing multiple clips.
/// Randomization will be enabled if clips are not unique and should be played back randomly.
/// </summary>
public class PooledAudioResourceMultiple : PooledAudioResourceBase
{
    [Tooltip("The audio clips for this resource")]
    [SerializeField]
    private AudioClip[] _clips;

    [Tooltip("Whether or not to randomize clips when they're used")]
    [SerializeField]
    private bool _randomizeClips = true;

    private int _current;

    public AudioClip[] Clips { get { return _clips; } }
    public override AudioClip Clip
    {
        get
        {
            // The int overload excludes the max, so the index is 0 to Length-1; the same clip may
            // repeat back to back.
            if (_randomizeClips)
                return _clips[Random.Range(0, _clips.Length)];

            // Wraps before reading: with 3 clips the order is 0, 1, 2, 0. An empty array is not
            // supported here.
            if (_current == _clips.Length)
                _current = 0;

            return _clips[_current++];
        }
    }

    public override void Preload()
    {
        // Every entry must be a non-null clip.
        for (int i = 0; i < _clips.Length; i++)
            if (this._clips[i].loadState != AudioDataLoadState.Loaded)
                _clips[i].LoadAudioData();
    }
}
