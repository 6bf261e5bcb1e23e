/*
 * Effect settings for the tip popup. They add a sound and the tip amount, which GameManager writes
 * into Value before each spawn.
 */
using UnityEngine;
using CyleBex;

[CreateAssetMenu(fileName = "Tip Effect Settings", menuName = "Data/Effects/Tip Settings")]
public class TipEffectSettings : EffectSettings
{
    [Tooltip("The sound effect to play when this effect appears")]
    public PooledAudioResource SoundEffect;

    [HideInInspector]
    public int Value;
}
