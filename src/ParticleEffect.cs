using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]

/// <summary>
/// Encapsulates particle effects.
/// </summary>
public class ParticleEffect : Effect
{
    /// <summary>
    /// Checks whether or not the particle effect has been played.
    /// </summary>
    public override bool IsFinished
    {
        // True once emission stops, even while particles are still alive; deactivating then
        // removes those. A looping system never reports finished.
        get { return !ParticleSystem.isEmitting; }
    }

    /// <summary>
    /// RequireComponent ensures one exists, but this field must still be assigned.
    /// </summary>
    [Tooltip("The attached Particle System")]
    public ParticleSystem ParticleSystem;

    [Tooltip("Whether or not to override the Z component of the position provided when spawned")]
    public bool OverrideZ = true;

    public ParticleEffect() { }

    /// <summary>
    /// Called any time a particle effect is dequeued / re-enabled. Repositions the GameObject prior to spawning.
    /// </summary>
    /// <param name="position">The position of the effect in World Space.</param>
    public override void Initialize(Vector3 position, EffectSettings settings)
    {
        // Keeps the effect's own depth: spawning at (3, 4, 0) with the effect at z = -1 gives (3,
        // 4, -1).
        if (OverrideZ)
            position.z = transform.position.z;

        // Settings are ignored; only the position is applied.
        transform.position = position;
    }
}
