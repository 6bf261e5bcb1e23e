/*
 * Serializable entry pairing an effect type with its prefab, pool size and optional parent
 * transform.
 */
using System;
using UnityEngine;

[Serializable]
public struct EffectDefinition
{
    public EffectType Type;
    public int PoolSize;
    public Effect EffectPrefab;
    [Tooltip("The parent of the particle, leave empty to use the pool object")]
    public Transform Parent;
}
