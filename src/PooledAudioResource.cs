using UnityEngine;

[CreateAssetMenu(fileName = "New Pooled Audio Resource", menuName = "Audio/Pooled Audio Resource")]
/// <summary>
/// Encapsulates an audio asset to be played by the AudioManager. Encapsulating audio assets in a scriptable
/// object gives us an easy way to reference an individual audio asset from anywhere in the scene
/// by just referencing the asset (easy!) and also ensures unique audio assets
/// can be played by the AudioManger (e.g. a segment count of a car engine being played back at different pitches depending on how fast the car is going).
/// Assets must be an AudioResource object, but I figured this would be easier than trying to encapsulate this in AudioClips, which can't be derived from.
/// </summary>
public class PooledAudioResource : PooledAudioResourceBase
{
    [Tooltip("The audio clip for this resource")]
    [SerializeField]
    private AudioClip _clip;

    public PooledAudioResource() { }

    /// <summary>
    /// Always returns the same clip, unlike the multiple clip variant.
    /// </summary>
    public override AudioClip Clip { get { return _clip; } }

    public override void Preload()
    {
        // Requires _clip to be assigned; data already loaded is not requested again.
        if (this._clip.loadState != AudioDataLoadState.Loaded)
            this._clip.LoadAudioData();
    }
}
