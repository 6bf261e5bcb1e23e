using UnityEngine;

/// <summary>
/// Encapsulates settings that can be passed into the effect spawner when intializing a new particle effect.
/// This scriptable object overrides EffectSettings, because we can can't pass in expanded parameters into EffectManager (easily).
/// </summary>
public class ParticleEffectSettings : EffectSettings
{
    /// <summary>
    /// The position in the world space to spawn the effect at.
    /// </summary>
    public Vector2 Position;

    /// <summary>
    /// Leaves Position at (0, 0).
    /// </summary>
    public ParticleEffectSettings() { }

    /// <summary>
    /// Position holds only X and Y; depth is left to the effect.
    /// </summary>
    public ParticleEffectSettings(Vector2 position)
    {
        this.Position = position;
    }
}
