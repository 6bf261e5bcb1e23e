/*
 * Maps the number of plates delivered to a set of difficulty values, using an ordered array of
 * levels that each have a plate threshold. SetPlatesDelivered must be called with the running
 * count so the level index moves forward. The public getters then read the current level. When
 * that level's matching interpolate flag is set and a further level exists, they blend toward the
 * next level instead.
 */
using UnityEngine;
using CyleBex;

[CreateAssetMenu(fileName = "DDA Settings", menuName = "Data/DDA Settings")]
public class DynamicDifficultySettings : ScriptableObject
{
    public DynamicDifficultyLevel[] Levels;
    int currentLevelIndex = 0;
    /// <summary>
    /// This is the fraction of the way from the current level's MinPlates to the next level's. For
    /// example, thresholds of 5 and 10 with 7 plates delivered give (7 - 5) / 5 = 0.4. It is only
    /// read in getter branches that have already checked hasNextLevel.
    /// </summary>
    float interpolant
    {
        get
        {
            return (platesDelivered - currentLevel.MinPlates) / (float)(nextLevel.MinPlates - currentLevel.MinPlates);
        }
    }
    /// <summary>
    /// Holds the count given to the last SetPlatesDelivered call and feeds the interpolant.
    /// </summary>
    int platesDelivered = 0;

    public float RoundTime
    {
        get
        {
            return currentLevel.InterpolateRoundTime && hasNextLevel ?
                Mathf.Lerp(currentLevel.RoundTime, nextLevel.RoundTime, interpolant) :
                currentLevel.RoundTime;
        }
    }

    public float MaxSpeed
    {
        get
        {
            return currentLevel.InterpolateSpeed && hasNextLevel ?
                Mathf.Lerp(currentLevel.Speed, nextLevel.Speed, interpolant) :
                currentLevel.Speed;
        }
    }

    public float DeliveryDistance
    {
        get
        {
            return currentLevel.InterpolateDeliveryDist && hasNextLevel ?
                Mathf.Lerp(currentLevel.DeliveryDist, nextLevel.DeliveryDist, interpolant) :
                currentLevel.DeliveryDist;
        }
    }

    public float PickupDistance
    {
        get
        {
            return currentLevel.InterpolatePickupDist && hasNextLevel ?
                Mathf.Lerp(currentLevel.PickupDist, nextLevel.PickupDist, interpolant) :
                currentLevel.PickupDist;
        }
    }

    DynamicDifficultyLevel currentLevel
    {
        get
        {
            return Levels[currentLevelIndex];
        }
    }

    DynamicDifficultyLevel nextLevel
    {
        get
        {
            // With no further level this returns the current level, so the index never goes past
            // the end of the array.
            return Levels[currentLevelIndex + (hasNextLevel ? 1 : 0)];
        }
    }

    bool hasNextLevel
    {
        get
        {
            return currentLevelIndex + 1 < Levels.Length;
        }
    }

    public void SetPlatesDelivered(int plates)
    {
        platesDelivered = plates;

        // Zero plates returns to the first level from any index. Any other count can only raise
        // the index, never lower it.
        if (plates == 0)
        {
            currentLevelIndex = 0;
        }
        else if (hasNextLevel)
        {
            // Advances at most one level per call. With thresholds of 5 and 10, a jump from 4 to
            // 12 plates leaves the index on the level at 5.
            if (plates >= nextLevel.MinPlates)
            {
                currentLevelIndex++;
            }
        }
    }

    public void Reset()
    {
        SetPlatesDelivered(0);
    }
}
