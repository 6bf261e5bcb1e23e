/*
 * Serializable tuning data for one difficulty level, edited in the Unity inspector. It sets the
 * plate count at which the level starts, the round time, the top speed, and the largest pickup and
 * delivery distances. Each of four separate flags says whether its value is interpolated toward
 * the next level according to plates delivered.
 */
using System;
using UnityEngine;

[Serializable]
public struct DynamicDifficultyLevel
{
    [Tooltip("Minimum number of plates delivered for this level")]
    public int MinPlates;
    [Tooltip("Time to pick up and deliver a plate, displayed as gas")]
    public float RoundTime;
    [Tooltip("The max speed for the player at this level")]
    public float Speed;
    [Tooltip("The max distance between last pickup and next delivery")]
    public float DeliveryDist;
    [Tooltip("The max distance between last delivery and next pickup")]
    public float PickupDist;
    [Tooltip("Whether to interpolate between this level's round time and the next level based on plates delivered")]
    public bool InterpolateRoundTime;
    [Tooltip("Whether to interpolate between this level's speed and the next level based on plates delivered")]
    public bool InterpolateSpeed;
    [Tooltip("Whether to interpolate between this level's distance and the next one based on plates delivered")]
    public bool InterpolateDeliveryDist;
    [Tooltip("Whether to interpolate between this level's distance and the next one based on plates delivered")]
    public bool InterpolatePickupDist;
}
