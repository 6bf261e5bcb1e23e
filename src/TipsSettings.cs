/*
 * Maps time left at delivery to a tip amount through a list of reward levels.
 */
using UnityEngine;
using CyleBex;
using System.Linq;

[CreateAssetMenu(fileName = "Tips Settings", menuName = "Data/Tips Settings")]
public class TipsSettings : ScriptableObject
{
    public TipRewardLevel[] RewardLevels;

    void Awake()
    {
        if(RewardLevels != null)
        {
            // Sorting highest threshold first makes GetTipReward return the first level the time
            // clears. With thresholds 0.5 and 0.2 and 0.3 left, the 0.2 level pays. Below every
            // threshold, the reward is 0.
            RewardLevels = RewardLevels.OrderByDescending((l) => l.TimeRemaining).ToArray();
        }
    }

    public int GetTipReward(float timeLeft)
    {
        for(int i = 0; i < RewardLevels.Length; i++)
        {
            if(timeLeft >= RewardLevels[i].TimeRemaining)
            {
                return RewardLevels[i].TipReward;
            }
        }
        return 0;
    }
}
