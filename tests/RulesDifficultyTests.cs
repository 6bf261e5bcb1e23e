/*
 * Unit tests for the difficulty, tip and out-of-gas rules. Each test builds its own
 * ScriptableObject or inactive GameObject, drives it through public members or reflection, and
 * destroys it in a finally block. Level and Dda build a difficulty asset whose four values all
 * derive from one number, so every assertion can be traced back to that number. The gas test saves
 * the shared Global.Int.Score and restores it afterwards.
 */
using System.Reflection;
using CyleBex.Utility;
using UnityEngine;
using Xunit;

public class RulesDifficultyTests
{
	/// <summary>
	/// Every value comes from value: Level(0, 30) gives round time 30, speed 60, delivery 90 and
	/// pickup 120. All flags default to false, so nothing blends unless a test asks for it.
	/// </summary>
	static DynamicDifficultyLevel Level(int minPlates, float value, bool rt = false, bool speed = false, bool delivery = false, bool pickup = false)
	{
		return new DynamicDifficultyLevel
		{
			MinPlates = minPlates,
			RoundTime = value,
			Speed = value * 2,
			DeliveryDist = value * 3,
			PickupDist = value * 4,
			InterpolateRoundTime = rt,
			InterpolateSpeed = speed,
			InterpolateDeliveryDist = delivery,
			InterpolatePickupDist = pickup,
		};
	}

	static DynamicDifficultySettings Dda(params DynamicDifficultyLevel[] levels)
	{
		var dda = ScriptableObject.CreateInstance<DynamicDifficultySettings>();
		dda.Levels = levels;
		return dda;
	}

	[Fact]
	public void LevelsStepOneAtATimeAtTheirMinPlates_AndResetGoesBackToTheFirst()
	{
		// The thresholds are 0, 5 and 10 plates, with round times of 30, 20 and 10.
		var dda = Dda(Level(0, 30), Level(5, 20), Level(10, 10));
		try
		{
			dda.SetPlatesDelivered(4);
			Assert.Equal(30f, dda.RoundTime);
			dda.SetPlatesDelivered(5);
			Assert.Equal(20f, dda.RoundTime);

			dda.Reset();
			Assert.Equal(30f, dda.RoundTime);
			// A jump past two thresholds moves up one level per call.
			dda.SetPlatesDelivered(12);
			Assert.Equal(20f, dda.RoundTime);
			dda.SetPlatesDelivered(13);
			Assert.Equal(10f, dda.RoundTime);
			dda.SetPlatesDelivered(14);
			Assert.Equal(10f, dda.RoundTime);

			dda.Reset();
			Assert.Equal(30f, dda.RoundTime);
			// 60 is the first level's Speed (30 × 2), so Reset restores speed as well as round
			// time.
			Assert.Equal(60f, dda.MaxSpeed);
		}
		finally { Object.DestroyImmediate(dda); }
	}

	[Theory]
	[InlineData(true, false, true, false)]
	[InlineData(false, true, false, true)]
	public void EachFlaggedValueBlendsTowardTheNextLevelByPlatesDelivered(bool rt, bool speed, bool delivery, bool pickup)
	{
		// 4 plates between MinPlates 0 and 10: interpolant 0.4, from 30 toward 20 gives 26.
		var dda = Dda(Level(0, 30, rt, speed, delivery, pickup), Level(10, 20));
		try
		{
			dda.SetPlatesDelivered(4);
			// The other rows blend the same way with 0.4: speed 60 toward 40 gives 52, delivery 90
			// toward 60 gives 78, and pickup 120 toward 80 gives 104. The last argument compares
			// to 3 decimal places.
			Assert.Equal(rt ? 26f : 30f, dda.RoundTime, 3);
			Assert.Equal(speed ? 52f : 60f, dda.MaxSpeed, 3);
			Assert.Equal(delivery ? 78f : 90f, dda.DeliveryDistance, 3);
			Assert.Equal(pickup ? 104f : 120f, dda.PickupDistance, 3);
		}
		finally { Object.DestroyImmediate(dda); }
	}

	[Fact]
	public void TheLastLevelDoesNotBlend()
	{
		// Only the last level sets its flags. Stepping one plate at a time reaches that level
		// exactly at its MinPlates of 10.
		var dda = Dda(Level(0, 30), Level(10, 20, true, true, true, true));
		try
		{
			// At its own MinPlates a blend would divide 0 by 0.
			for (int p = 1; p <= 10; p++)
				dda.SetPlatesDelivered(p);
			// All four values stay at the last level's own 20, 40, 60 and 80, with no blend.
			Assert.Equal(20f, dda.RoundTime);
			Assert.Equal(40f, dda.MaxSpeed);
			Assert.Equal(60f, dda.DeliveryDistance);
			Assert.Equal(80f, dda.PickupDistance);
		}
		finally { Object.DestroyImmediate(dda); }
	}

	[Theory]
	[InlineData(0.8f, 5)]
	[InlineData(0.6f, 3)]
	[InlineData(0.5f, 3)]
	[InlineData(0.3f, 1)]
	[InlineData(0.1f, 0)]
	public void TheBestTipLevelReachedWins_UnderEveryThresholdNone(float timeLeft, int tip)
	{
		var asset = ScriptableObject.CreateInstance<TipsSettings>();
		// The levels are out of order on purpose. At 0.8 every threshold is met and 5 wins; 0.5
		// meets 0.25 and 0.5, so 3 wins, which shows that equality counts; 0.3 meets only 0.25 and
		// gives 1; 0.1 meets none and gives 0.
		asset.RewardLevels = new[]
		{
			new TipRewardLevel { TimeRemaining = 0.25f, TipReward = 1 },
			new TipRewardLevel { TimeRemaining = 0.75f, TipReward = 5 },
			new TipRewardLevel { TimeRemaining = 0.5f, TipReward = 3 },
		};
		// CreateInstance wakes the asset before its fields are set; a copy wakes with them, as a
		// loaded asset does.
		TipsSettings tips = Object.Instantiate(asset);
		try
		{
			Assert.Equal(tip, tips.GetTipReward(timeLeft));
		}
		finally
		{
			Object.DestroyImmediate(asset);
			Object.DestroyImmediate(tips);
		}
	}

	/// <summary>
	/// With a start time of 4, 2 s left gives 2 / 4 = 0.5 and 4 s left gives 1. Infinite first gas
	/// keeps 1 only while the score is 0; at score 1 it falls back to 0.5. Fumes also hold the
	/// value at 1.
	/// </summary>
	[Theory]
	[InlineData(2f, false, 0, false, 0.5f)]
	[InlineData(4f, false, 0, false, 1f)]
	[InlineData(2f, true, 0, false, 1f)]
	[InlineData(2f, true, 1, false, 0.5f)]
	[InlineData(2f, false, 0, true, 1f)]
	public void OuttaGasScalesSpeedByTimeLeftUnderTheStartTime_NotOnFumesOrInfiniteGas(float timeLeft, bool infiniteFirstGas, int score, bool fumes, float expected)
	{
		var go = new GameObject("Game Manager");
		// Deactivated before AddComponent, so Unity does not wake the manager before its fields
		// are set.
		go.SetActive(false);
		var gm = go.AddComponent<GameManager>();
		int oldScore = Global.Int.Score;
		try
		{
			gm.OuttaGasStartTime = 4f;
			gm.InfiniteFirstGas = infiniteFirstGas;
			Global.Int.Score = score;
			gm.GameTimer = Timer.Start(timeLeft);
			// Fumes only begin inside a running round of the whole scene (near the drop-off with
			// food, under FumesActiveTime); the flag's private setter stands for that here.
			if (fumes)
				typeof(GameManager).GetProperty("RunninOnFumes").GetSetMethod(true).Invoke(gm, new object[] { true });

			Assert.Equal(expected, gm.OuttaGasSpeedMod, 4);
		}
		finally
		{
			Global.Int.Score = oldScore;
			Object.DestroyImmediate(go);
		}
	}
}
