/*
 * Serializable reward step: a fraction of time remaining, from 0 to 1, and the tip it earns.
 */
using System;
using UnityEngine;

[Serializable]
public struct TipRewardLevel
{
    [Tooltip("Scalar value representing percentage of time left")]
    [Range(0f, 1f)] public float TimeRemaining;
    [Tooltip("The tip to give for this reward level")]
    public int TipReward;
}
