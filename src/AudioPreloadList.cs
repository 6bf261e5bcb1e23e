using UnityEngine;

[CreateAssetMenu(fileName = "Audio Preload List", menuName = "Audio/Preload List")]
/// <summary>
/// Encapsulates an asset list of audio resources to preload.
/// </summary>
public class AudioPreloadList : ScriptableObject
{
    /// <summary>
    /// Typed as the base class, so single and multiple clip resources can share one list.
    /// </summary>
    [Tooltip("The resources to preload")]
    public PooledAudioResourceBase[] Resources;
}
