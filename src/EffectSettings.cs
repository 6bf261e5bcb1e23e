using UnityEngine;

/// <summary>
/// Encapsulates settings that can be passed into the effect spawner when intializing a new effect.
/// This base class is an abstract asset with no tiebacks to a particular Effect or implementation.
/// Each Effect will implement generate an instance of its own EffectSettings and use it to initialize
/// when it's spawned (see ParticleEffect's ParticleEffectSettings for an example).
/// </summary>
public abstract class EffectSettings : ScriptableObject
{
}
