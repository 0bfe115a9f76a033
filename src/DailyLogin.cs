/*
 * Runs a six-slot daily login reward cycle that is saved on the player. Start loads the saved
 * table, or builds a fresh one where each slot unlocks one interval after the previous one,
 * beginning at PeriodOfTime's evening time. UpdateDataInRewardsTable marks slots whose time has
 * come as collectable, restarts the cycle when more than one is pending, and saves. CollectReward
 * takes the first collectable slot, starts a new cycle after the final slot, and refreshes the
 * panel, which closes after a delay.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class DailyLogin : Singleton<DailyLogin>
{
	public DailyLoginReward[] rewards { get { return data.rewards; } }
	[HideInInspector] public DateTime nearestTimeWhenPlayerCanCollectReward;

	DailyLoginData data;

	private const int amountOfRewards = 6;
	private readonly WaitForSeconds waitAfterCollectingAllRewards = new WaitForSeconds(3.5f);
	private double timeForNextReward;

	private void Start()
	{
		if (Singleton<Player>.Instance.dailyLoginData == null)
		{
			AddNewDataToRewardsTable(false);
		}
		else
		{
			data = Singleton<Player>.Instance.dailyLoginData;
			// If a day or more has passed since the last slot's unlock time, the saved cycle is
			// stale and is rebuilt with the first slot moved back one interval.
			double nextRewardTimer = (Player.DateTimeUtcNow() - data.rewards.Last().nearestTimeWhenPlayerCanCollectReward).TotalDays;
			if (nextRewardTimer >= 1)
			{
				AddNewDataToRewardsTable(true);
			}
		}

		UpdateNearestTimeAfterPlayerCanAcceptReward();
	}

	public double GetTimeInSecondsWhenPlayerCanCollectReward()
	{
		UpdateNearestTimeAfterPlayerCanAcceptReward(false);
		return (nearestTimeWhenPlayerCanCollectReward - Player.DateTimeUtcNow()).TotalSeconds;
	}

	public void AddNewDataToRewardsTable(bool resetDataWithTimer, DateTime timeWhenToShowAllTicks = new DateTime())
	{
		timeForNextReward = 1;
		if (Singleton<Testing>.Instance != null && Singleton<Testing>.Instance.dailyLoginShorterTime)
		{
			// Shortens the interval between slots so a whole cycle passes in minutes while
			// testing.
			timeForNextReward = 0.00075;
		}

		data = new DailyLoginData();
		data.rewards = new DailyLoginReward[amountOfRewards];
		data.timeWhenToShowAllTicks = timeWhenToShowAllTicks;
		for (int i = 0; i < amountOfRewards; i++)
		{
			rewards[i] = new DailyLoginReward();
			if (i == 0)
			{
				rewards[i].nearestTimeWhenPlayerCanCollectReward = PeriodOfTime.GetEveningDateTime();
				if (resetDataWithTimer)
				{
					// Moving slot 0 back also moves every later slot, because each slot's time is
					// built from the one before it.
					rewards[i].nearestTimeWhenPlayerCanCollectReward = rewards[i].nearestTimeWhenPlayerCanCollectReward.AddDays(-timeForNextReward);
				}
			}
			else
			{
				// For example, with an interval of 1, slot 5 unlocks five days after slot 0.
				rewards[i].nearestTimeWhenPlayerCanCollectReward = rewards[i - 1].nearestTimeWhenPlayerCanCollectReward.AddDays(timeForNextReward);
			}
		}

		SetPrices(rewards);

		Singleton<Player>.Instance.SaveDailyLogin(data);
	}

	public static void SetPrices(DailyLoginReward[] rewardsToPrice)
	{
		// The array must hold at least six entries, or this throws IndexOutOfRangeException.
		rewardsToPrice[0].moneyPrizeMultiplier = 1;
		rewardsToPrice[1].moneyPrizeMultiplier = 2;
		rewardsToPrice[2].crystalsPrize = 25;
		rewardsToPrice[3].moneyPrizeMultiplier = 3;
		rewardsToPrice[4].moneyPrizeMultiplier = 4;
		rewardsToPrice[5].crystalsPrize = 100;
	}

	public bool AllRewardsWereCollected()
	{
		// This stays true until the time passed in when the final slot was collected, which is one
		// day after that slot's unlock time.
		return data.timeWhenToShowAllTicks > DateTime.UtcNow;
	}

	public void UpdateNearestTimeAfterPlayerCanAcceptReward(bool refreshPanel = true)
	{
		DailyLoginReward nearestReward = rewards[0];
		// The first slot that WillCanCollect is used. If there is none, the first collectable slot
		// is used, and if that is also missing, slot 0.
		if (!rewards.Any(reward => reward.WillCanCollect()))
		{
			if (rewards.Any(reward => reward.state == RewardState.CanCollect))
			{
				nearestReward = rewards.First(q => q.state == RewardState.CanCollect);
			}
		}
		else
		{
			nearestReward = rewards.First(r => r.WillCanCollect());
		}

		nearestTimeWhenPlayerCanCollectReward = nearestReward.nearestTimeWhenPlayerCanCollectReward;

		// A past time is pushed forward one day so the countdown stays positive. For example, an
		// unlock two hours ago becomes one 22 hours from now.
		if (nearestTimeWhenPlayerCanCollectReward < Player.DateTimeUtcNow())
		{
			nearestTimeWhenPlayerCanCollectReward = nearestTimeWhenPlayerCanCollectReward.AddDays(1);
		}

		if (refreshPanel)
		{
			StartCoroutine(Singleton<DailyLoginPanel>.Instance.Refresh((float)(nearestTimeWhenPlayerCanCollectReward - Player.DateTimeUtcNow()).TotalSeconds));
		}
	}

	#region CollectingReward

	public bool CanRewardBeCollected()
	{
		return rewards.Any(reward => reward.state == RewardState.CanCollect);
	}

	private bool RewardWasNotCollectedInTime()
	{
		return rewards.Count(reward => reward.state == RewardState.CanCollect) > 1;
	}

	public bool FinalRewardWasCollected()
	{
		return rewards[rewards.Length - 1].state == RewardState.Collected;
	}

	public void CollectReward()
	{
		foreach (var reward in rewards)
		{
			if (reward.state == RewardState.CanCollect)
			{
				reward.Collect();
				StartCoroutine(ClosePanel());
				// The break means each call collects exactly one slot, and only the earliest
				// collectable one.
				break;
			}
		}

		if (FinalRewardWasCollected())
		{
			// Starts a new cycle and records when the "all collected" state ends.
			AddNewDataToRewardsTable(false, rewards.Last().nearestTimeWhenPlayerCanCollectReward.AddDays(1));
		}

		UpdateDataInRewardsTable();
		Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.DailyLogin);
	}

	private IEnumerator ClosePanel()
	{
		yield return waitAfterCollectingAllRewards;
		Singleton<PanelManager>.Instance.TryToClosePanel(Panel.DailyLogin);
	}
	public void UpdateDataInRewardsTable()
	{
		for (int i = 0; i < amountOfRewards; i++)
		{
			if (rewards[i].CanCollect())
			{
				rewards[i].SetState(RewardState.CanCollect);
			}
		}

		if (RewardWasNotCollectedInTime())
		{
			// More than one pending slot means a day was missed, so the cycle restarts and slot 0
			// can be collected at once.
			AddNewDataToRewardsTable(true);
			rewards[0].SetState(RewardState.CanCollect);
		}

		Singleton<Player>.Instance.SaveDailyLogin(data);
	}

	#endregion
}
