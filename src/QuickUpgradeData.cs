/*
 * Models one buyable quick upgrade. The constructor parses a feature string such as "15%", "3s" or
 * "0.5" into a per-level value and a display kind. The query methods then derive text, price and
 * progress from that value and the mutable level. GetTitle and GetUpgradeReward format the gain of
 * a single level, while the public GetProgressDescription formats the total gain at the current
 * level; both go through the private overload, which scales the value with GetCurrentFeature.
 * GetPrice compounds the start price once per owned level, and CanBuyLevel and GetProgress compare
 * level with maxLevel.
 */
using System;
using System.Globalization;
using I2.Loc;
using UnityEngine;

public class QuickUpgradeData
{
    public QuickUpgradeType type;
    public int era;
    public string title;
    public string description;
    /// <summary>
    /// Gain for one level; the total at level n is feature * n.
    /// </summary>
    public float feature;
    public QuickUpgradeFeatureType featureType;
    public int level;
    public int maxLevel;
    public long startPrice;
    /// <summary>
    /// Multiplied in each level when multipliyPrice is true, otherwise added each level.
    /// </summary>
    public float priceMultiplierOrAddend;
    public bool multipliyPrice;
    public PayButtonType payButtonType;

    public QuickUpgradeData()
    {
    }

    /// <summary>
    /// The number is parsed with the invariant culture, so "1.5" reads the same on any device
    /// locale; text that is not a number once its suffix is removed makes float.Parse throw.
    /// </summary>
    public QuickUpgradeData(QuickUpgradeType type, int era, string title, string feature, int maxLevel, long startPrice, float priceMultiplierOrAddend, PayButtonType payButtonType)
    {
        this.type = type;
        this.era = era;
        this.title = title;
        description = title;
        // "%" is tested before "s", so the first matching suffix sets the kind; for example "15%"
        // gives Percent with feature 15.
        if (feature.Contains("%"))
        {
            featureType = QuickUpgradeFeatureType.Percent;
            this.feature = float.Parse(feature.Replace("%", string.Empty), CultureInfo.InvariantCulture);
        }
        else if (feature.Contains("s"))
        {
            featureType = QuickUpgradeFeatureType.Seconds;
            this.feature = float.Parse(feature.Replace("s", string.Empty), CultureInfo.InvariantCulture);
        }
        else if (type == QuickUpgradeType.PlayersTapingPower)
        {
            featureType = QuickUpgradeFeatureType.NumberWithAFraction;
            this.feature = float.Parse(feature, CultureInfo.InvariantCulture);
        }
        else
        {
            featureType = QuickUpgradeFeatureType.Integer;
            this.feature = float.Parse(feature, CultureInfo.InvariantCulture);
        }
        this.maxLevel = maxLevel;
        this.startPrice = startPrice;
        this.priceMultiplierOrAddend = priceMultiplierOrAddend;
        this.payButtonType = payButtonType;
        // Money prices grow by a factor each level; any other pay button type adds a fixed amount.
        multipliyPrice = payButtonType == PayButtonType.Money;
    }

    private string GetProgressDescription(int forLevel)
    {
        string postfix = string.Empty;
        if(featureType == QuickUpgradeFeatureType.Percent)
        {
            postfix = "%";
        }
        else if(featureType == QuickUpgradeFeatureType.Seconds)
        {
            postfix = "s";
        }

        float currentFeature = GetCurrentFeature(forLevel);
        if(featureType == QuickUpgradeFeatureType.NumberWithAFraction)
        {
            // For example, feature 0.5 at level 3 gives "+1.5". The "+" depends on the sign of the
            // base feature.
            return (feature > 0f ? "+" : string.Empty) + currentFeature.ToString("0.0#");
        }

        // For example, Percent 15 at level 2 gives "+30%".
        return (feature > 0f ? "+" : string.Empty)  + (featureType == QuickUpgradeFeatureType.Integer ? DisplayedAmount.GetDisplayedAmount(Convert.ToUInt64(currentFeature)) : currentFeature.ToString()) + postfix;
    }

    public string GetTitle()
    {
        string title = "<color=#0552FF>" + GetUpgradeReward() + "</color>";
        string titleTranslation = LocalizationManager.GetTextTranslation(this.title);
        titleTranslation = titleTranslation.Replace("$", Sprites.moneySprite);

        // A "/1/" placeholder puts the reward inside the sentence; without one, the reward follows
        // a colon.
        if (titleTranslation.Contains("/1/"))
            return titleTranslation.Replace("/1/", title);

        return titleTranslation + ": " + title;
    }

    public string GetProgressDescription()
    {
        // At level 0 nothing is owned, so no total is shown.
        if (level == 0)
            return string.Empty;

        return GetProgressDescription(level);
    }

    public long GetPrice()
    {
        long price = startPrice;
        // Each owned level applies one step. Start 100 with factor 1.5 gives 150, then 225; an
        // addend of 50 gives 150, then 200.
        for (int i = 0; i < level; i++)
        {
            price = Convert.ToInt64(multipliyPrice ? price * priceMultiplierOrAddend : price + priceMultiplierOrAddend);
        }
        
        return price;
    }

    public string GetUpgradeReward()
    {
        return GetProgressDescription(1);
    }

    public float GetProgress()
    {
        // Share of maxLevel reached, for example 3 of 10 gives 0.3.
        return (float)level / (float)maxLevel;
    }

    public bool CanBuyLevel()
    {
        return level < maxLevel;
    }

    public float GetCurrentFeature(int level)
    {
        return feature * level;
    }
}
