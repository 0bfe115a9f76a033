/*
 * Describes one purchasable upgrade and works out its price, its current effect and whether it can
 * still level up. Each instance reads its saved level and end date from the Player singleton while
 * it is being built, so that singleton must exist first. After that, Bonuses changes the level and
 * end date in place and saves them. The price depends on the price type: a fixed amount, a base
 * plus a linear step per level, or a base times a power of the step. BonusesData holds the saved
 * levels, end dates and the shared finish time of the earnings bonus.
 */
using System.Collections.Generic;
using System;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;

public class Bonus
{
    public readonly string title;
    public readonly string description;
    public readonly BonusType type;
    public readonly BonusPriceType priceType;
    public readonly int price;
    /// <summary>
    /// Bonuses raises this by one on each level purchase and sets it to 0 for non-permanent bonuses
    /// on reset.
    /// </summary>
    public int level;
    public readonly int? maxLevel;
    /// <summary>
    /// This is true whenever any maxLevel is given, whatever the current level is; MaxLevel() is
    /// what checks the actual cap.
    /// </summary>
    public bool isMaxLevel;
    public DateTime endDate;
    public long moneyPrice;
    public readonly float feature;
    public readonly bool isPermanent;
    readonly bool displayImprovementIsPercent;
    readonly bool displayImprovementRemainingTime;
    float priceIncrement;

    public Bonus(string title, string description, BonusType type, BonusPriceType priceType, int price, int? maxLevel, float feature, float priceIncrement = 0f)
    {
        this.title = title;
        this.description = description;
        this.type = type;
        this.priceType = priceType;
        this.price = price;
        level = Singleton<Player>.Instance.GetBonusLevel(this);
        this.maxLevel = maxLevel;
        isMaxLevel = maxLevel != null ? true : false;
        endDate = Singleton<Player>.Instance.GetBonusEndDate(this);
        this.feature = feature;
        // Both flags are read from the description text, and a "/1/" placeholder sets both of
        // them. So a feature of 5 at level 2 displays as "+10%".
        displayImprovementIsPercent = description.Contains("+") || description.Contains("/1/");
        displayImprovementRemainingTime = description.Contains("%") || description.Contains("/1/") || description.Contains("czas przygotowania produktu");
        isPermanent = title.Contains("permanentnie");
        this.priceIncrement = priceIncrement;
    }

    int GetPrice(float priceIncrement)
    {
        if (MaxLevel())
            return 1;

        // Example: price 15, step 1.5 and level 2 give 15 × 2.25 = 33.75, which converts to 34.
        // Level 0 gives the base price.
        return Convert.ToInt32(price * Math.Pow(priceIncrement, level));
    }

    public string GetDescriptionOfAddedImprovement(bool isActualImprovement = true)
    {
        string displayedImprovement = string.Empty;
        displayedImprovement += displayImprovementIsPercent ? "+" : string.Empty;
        displayedImprovement += feature * (isActualImprovement ? level : 1);
        displayedImprovement += displayImprovementRemainingTime ? "%" : string.Empty;

        return displayedImprovement;
    }

    public int GetPrice()
    {
        if (priceType == BonusPriceType.EachSubsequentAmountOfCrystalsIsMultiplied)
            return GetPrice(priceIncrement);
        if (priceType == BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded)
            return Convert.ToInt32(price + level * priceIncrement);
        return price;
    }

    public bool ShouldDisplayDescriptionOfAddedImprovement()
    {
        return (type == BonusType.Integer || type == BonusType.Percent) && level > 0;
    }

    public bool ShouldDisplayRemainingTime()
    {
        return type == BonusType.BonusToEarnings && endDate >= System.DateTime.UtcNow;
    }


    public float GetImprovement()
    {
        // Total effect over all bought levels; for example, feature 0.5 at level 3 gives 1.5.
        return feature * level;
    }

    public bool MaxLevel()
    {
        // Only Integer and Percent bonuses can reach the cap. With maxLevel 10, a level of 10 or
        // more counts as maxed.
        if (isMaxLevel && (type == BonusType.Integer || type == BonusType.Percent) && maxLevel != null && level >= maxLevel)
            return true;

        return false;
    }
}

public class BonusesData
{
    public DateTime timeWhenBonusToEarningsWillFinish;
    public Dictionary<string, int> bonusesWithLevels = new Dictionary<string, int>();
    public Dictionary<string, DateTime> bonusesWithEndDate = new Dictionary<string, DateTime>();
}
