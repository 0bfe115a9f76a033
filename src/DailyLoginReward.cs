/*
 * Models one daily login reward whose state and prizes serialize with Newtonsoft.Json, while its
 * scene objects are skipped. CanCollect and WillCanCollect compare the unlock time with
 * Player.DateTimeUtcNow, and only while the state is CantCollectYet. Collect marks the reward
 * collected, pays any positive money and crystal prizes with animations, refreshes the tick and
 * frame, and counts a DailyLogin achievement.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

public class DailyLoginReward
{
    public RewardState state;
    public int moneyPrizeMultiplier;
    public long crystalsPrize;
    public long fansPrize;

    public DateTime nearestTimeWhenPlayerCanCollectReward;

    /// <summary>
    /// These are left out of JSON, so they must be assigned again before UpdateAppearance runs.
    /// </summary>
    [JsonIgnore] public GameObject frame;
    [JsonIgnore] public GameObject tick;

    public void SetState(RewardState newState)
    {
        state = newState;
    }

    public bool CanCollect()
    {
        // The check uses <=, so a reward becomes collectible exactly at its unlock time;
        // WillCanCollect covers the strictly later case.
        return state == RewardState.CantCollectYet && nearestTimeWhenPlayerCanCollectReward <= Player.DateTimeUtcNow();
    }

    public bool WillCanCollect()
    {
        return state == RewardState.CantCollectYet && nearestTimeWhenPlayerCanCollectReward > Player.DateTimeUtcNow();
    }

    public void Collect()
    {
        SetState(RewardState.Collected);

        long sum = Money();
        if (sum > 0)
        {
            // This is called before each payout, so that payout's default payment animation is
            // skipped.
            Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();

            Player.AddMoney(sum, 0f);

            Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(sum,
                PositionsConverter.GetMousePosition(), CurrencyAnimType.Money, CanvasType.AboveUI);
        }

        if (crystalsPrize > 0)
        {
            Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();

            Player.AddCrystals(crystalsPrize, AnalyticsEvents.SourceOfCrystalEarnings.DailyLogin);

            Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(crystalsPrize,
                PositionsConverter.GetMousePosition(), CurrencyAnimType.Crystals, CanvasType.AboveUI);
        }

        UpdateAppearance();

        Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.DailyLogin);
    }

    public void UpdateAppearance()
    {
        // The tick also shows on every reward once the DailyLogin singleton reports that all
        // rewards were collected.
        tick.SetActive(state == RewardState.Collected || Singleton<DailyLogin>.Instance.AllRewardsWereCollected());
        frame.SetActive(state == RewardState.CanCollect);
    }

    public bool IsRewardMoney()
    {
        // A multiplier of zero means the reward pays no money.
        return moneyPrizeMultiplier != 0;
    }

    public long Money()
    {
        long perk = Singleton<Player>.Instance.GetPrestige();

        long salesPriceOfMostExpensiveCarInPlayersInventory = Singleton<Production>.Instance
            .GetPriceOfDevelopmentOfMostExpensiveDevelopedCar();

        int salesStep = 5;
        long money = salesPriceOfMostExpensiveCarInPlayersInventory / salesStep;

        int prestigeBonus = 10;
        // For example, a car price of 1000, prestige 3 and multiplier 2 give 200, then (200 + 600
        // / 10) * 2 = 520.
        long moneyWithPrestigeBonus = (money + perk * money / prestigeBonus) * moneyPrizeMultiplier;

        return moneyWithPrestigeBonus;
    }
}
