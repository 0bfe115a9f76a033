/*
 * Keeps the game's fixed list of bonuses, answers gameplay queries about their combined effects,
 * builds the action each buy button runs, and saves the changes. Start builds the list from
 * Player's saved data, so every other method depends on Start having run. The list order fixes the
 * indices used by GetBonusIndex and the panel animation. Effect queries pick the bonuses whose
 * title contains a given text and sum feature × level. The sum then becomes a multiplier directly
 * or goes through the halving curve in GetImprovement.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using AnalyticsEvents;

public class Bonuses : Singleton<Bonuses>
{
    [HideInInspector]
    public List<Bonus> bonuses;

    /// <summary>
    /// This is shared with Player from Start onward. SaveBonus and AddBonusToEarningsTime hand the
    /// edited object back to Player for saving.
    /// </summary>
    BonusesData bonusesData;

    //DON'T TAKE THESE STRINGS FROM THE BONUS OBJECTS BECAUSE OF NULL REFERENCE EXCEPTIONS
    public const string bonusToEarnings = "Bonus do zarobków";
    /// <summary>
    /// These titles are switch labels in CanBuy and GetUnityActionForBuyButton. A title given in
    /// Start must match them exactly to get the special handling.
    /// </summary>
    const string bonusToEarningsFor1h = "Bonus do zarobków na 1h";
    const string bonusToEarningsFor4h = "Bonus do zarobków na 4h";
    const string bonusToEarningsFor8h = "Bonus do zarobków na 8h";
    const string earningsFor1h = "Zarobek za 1h";
    const string earningsFor3h = "Zarobek za 3h";
    const string earningsFor6h = "Zarobek za 6h";
    const string storehouseImprovement = "Ulepszenie magazynu";
    public const string FASTER_CAR_SELLING_BONUS_KEY = "Szybsza sprzedaż samochodów - permanentnie";
    public const string FASTER_WORKERS_BONUS_KEY = "Szybsi pracownicy - permanentnie";

    /// <summary>
    /// Divisor used in test mode: 2 hours / 1000 = 0.002 h, which is about 7.2 seconds.
    /// </summary>
    double addBonusToEarningsTime = 1000;

    /// <summary>
    /// Used only by GetBonusToEarningsPrice; GetIncome applies a fixed factor of 2.
    /// </summary>
    [HideInInspector]
    public int bonusToEarningsMultiplier = 2;

    public DateTime timeWhenBonusToEarningsWillFinish
    {
        get
        {
            return bonusesData.timeWhenBonusToEarningsWillFinish;
        }
    }

    public bool CanBuy(Bonus bonus)
    {
        switch (bonus.title)
        {
            case bonusToEarnings:
            case bonusToEarningsFor1h:
            case bonusToEarningsFor4h:
            case bonusToEarningsFor8h:
                {
                    // A timed earnings bonus can be bought again only after its own end date has
                    // passed. The one-off earnings payouts are always allowed.
                    return bonus.endDate < DateTime.UtcNow;
                }
            case earningsFor1h:
            case earningsFor3h:
            case earningsFor6h:
                {
                    return true;
                }
        }

        // A capped bonus stays buyable below its cap. At or above the cap, isMaxLevel is true
        // because a cap exists, so the result is false; an uncapped bonus returns true. Example:
        // maxLevel 10 and level 10 give false.
        if (bonus.maxLevel.HasValue && bonus.level < bonus.maxLevel.Value) return true;

        return !bonus.isMaxLevel;
    }

    public long GetBonusToEarningsPrice(long price)
    {
        // Example: price 500 while the earnings bonus runs, with multiplier 2, gives 1000.
        return price * (BonusToEarningsIsOn() ? bonusToEarningsMultiplier : 1);
    }

    void Start()
    {
        // Each Bonus constructor below also reads its saved level and end date from Player, so
        // Player must already hold its data.
        bonusesData = Player.Instance.bonusesData;
        bonuses = new List<Bonus>();

        // Argument order: title, description, type, price type, base price, max level (null when
        // uncapped), feature per level or hours, price step.
        bonuses.Add(new Bonus(bonusToEarnings, "Zwiększ zarobki o 100% przez 4 godziny (maks. 8h)", BonusType.BonusToEarnings, BonusPriceType.Advertisement, 0, 1, 100, 0));
        bonuses.Add(new Bonus("Bonus do zarobków - permanentnie", "Zwiększ zarobki o: /1/", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded, 1, null, 5, 2.5f));
        bonuses.Add(new Bonus("Szybsza linia produkcyjna - permanentnie", "Przyspieszenie linii produkcyjnej o: /1/", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded, 1, null, 5, 2));
        bonuses.Add(new Bonus("Czas przygotowania magazynu - permanentnie", "Kupno zmniejsza czas przygotowania produktu", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded, 1, null, -5, 2));
        bonuses.Add(new Bonus(FASTER_CAR_SELLING_BONUS_KEY, "Przyspieszenie sprzedaży o: /1/", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded, 1, null, 5, 2.2f));
        bonuses.Add(new Bonus(FASTER_WORKERS_BONUS_KEY, "Przyspieszenie pracowników o: /1/", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded, 1, null, 5, 2.4f));
        bonuses.Add(new Bonus("Efektywniejsi pracownicy - permanentnie", "Zwiększenie efektywności pracowników o: /1/", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded, 1, null, 15, 3));
        bonuses.Add(new Bonus("Mnożnik combo zostanie zwiększony - permanentnie", "Zwiększenie mnożnika combo o: /1/", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded, 1, null, 2, 2.8f));
        bonuses.Add(new Bonus("Podwójna sprzedaż samochodów - permanentnie", "Sprzedawaj dwa samochody na raz", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded, 4000, 1, 1, 0));
        bonuses.Add(new Bonus("Szybsza budowa budynków - permanentnie", "Buduj budynki szybciej o: /1/", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded, 1, null, 5, 2.6f));

        bonuses.Add(new Bonus("Siła kliknięć gracza - do prestiżu", "Kupno zwiększa bonus o: +0.5 kliknięcie", BonusType.Integer, BonusPriceType.EachSubsequentAmountOfCrystalsIsMultiplied, 15, 10, 0.5f, 1.5f));
        bonuses.Add(new Bonus("Siła kliknięć gracza - permanentnie", "Kupno zwiększa bonus o: +0.5 kliknięcie", BonusType.Integer, BonusPriceType.EachSubsequentAmountOfCrystalsIsMultiplied, 60, 10, 0.5f, 1.5f));
        bonuses.Add(new Bonus("Zwiększenie jakości stanowisk - do prestiżu", "Kupno zwiększa bonus o: +5%", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsMultiplied, 10, 20, 5, 1.3f));
        bonuses.Add(new Bonus("Zwiększenie jakości stanowisk - permanentnie", "Kupno zwiększa bonus o: +5%", BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsMultiplied, 40, 20, 5, 1.3f));

        bonuses.Add(new Bonus(bonusToEarningsFor1h, "Zwiększ zarobki o 100% przez 1 godzinę", BonusType.BonusToEarnings, BonusPriceType.FixedNumberOfCrystals, 10, 1, 1, 0));
        bonuses.Add(new Bonus(bonusToEarningsFor4h, "Zwiększ zarobki o 100% przez 4 godziny", BonusType.BonusToEarnings, BonusPriceType.FixedNumberOfCrystals, 50, 1, 4, 0));
        bonuses.Add(new Bonus(bonusToEarningsFor8h, "Zwiększ zarobki o 100% przez 8 godzin", BonusType.BonusToEarnings, BonusPriceType.FixedNumberOfCrystals, 110, 1, 8, 0));
    }

    /// <summary>
    /// Matches by substring, so one query can return several entries. The bonusToEarnings text
    /// matches the permanent earnings bonus and the three timed ones as well.
    /// </summary>
    List<Bonus> GetBonusIndices(string text)
    {
        return bonuses.Where(b => b.title.Contains(text)).ToList();
    }

    float GetBonusesImprovement(List<Bonus> listOfBonuses)
    {
        float value = 0;

        for (int i = 0; i < listOfBonuses.Count; i++)
        {
            value += listOfBonuses[i].GetImprovement();
        }

        return value;
    }

    /// <summary>
    /// Each full 100 halves the base, then the remainder interpolates toward half of that base. A
    /// value of 0 gives 1, 50 gives 0.75, and 150 gives Lerp(0.5, 0.25, 0.5) = 0.375. Mathf.Lerp
    /// clamps t to 0..1, so a negative sum, such as from the negative storehouse feature, yields 1.
    /// </summary>
    public static float GetImprovement(float value)
    {
        int index = 0;
        float halfVal = 1;

        while (value >= 100)
        {
            index++;
            value -= 100;
            halfVal /= 2;
        }

        return Mathf.Lerp(halfVal, halfVal / 2, value / 100);
    }

    public float GetBonusToEarnings()
    {
        // Turns a percent sum into a multiplier: a total of 10 gives 1.1.
        return (100 + GetBonusesImprovement(GetBonusIndices(bonusToEarnings))) / 100;
    }

    public int GetExtraCar()
    {
        return Convert.ToInt32(GetBonusesImprovement(GetBonusIndices("Podwójna sprzedaż samochodów")));
    }

    public long GetIncome(int hours)
    {
        CarInformation car = Production.Instance.GetMostExpensiveCar();

        float carTime = 3600;

        // Example: 3 hours with a 60-second construction time give 10800 / 60 = 180 cars, rounded
        // to a whole number by Convert.ToInt64.
        long numberOfCars = Convert.ToInt64((hours * carTime) / car.GetCarConstructionTime());

        // The income doubles while the shared earnings bonus is running.
        return car.MinPrice() * numberOfCars * (BonusToEarningsIsOn() ? 2 : 1);
    }

    public int GetComboMultiplier()
    {
        // The feature is 2 per level, so level 3 gives 6.
        return Convert.ToInt32(GetBonusesImprovement(GetBonusIndices("Mnożnik combo zostanie zwiększony")));
    }

    public UnityAction GetUnityActionForBuyButton(Bonus bonus)
    {
        // Each returned delegate captures this bonus, so pressing the button changes that same
        // instance's level or end date in place.
        switch (bonus.title)
        {
            case bonusToEarnings:
                {
                    return delegate
                    {
                        // Hours added per ad. In test mode, shorterTime divides this by
                        // addBonusToEarningsTime.
                        double time = 2;

                        if (Testing.Instance != null && Testing.Instance.shorterTime)
                        {
                            time /= addBonusToEarningsTime;
                        }

                        // The shared finish time is extended first. The bonus's own end date is
                        // then extended separately, either from now or from its existing future
                        // end.
                        AddBonusToEarningsTime(time);

                        // Restarting from now keeps a long-expired end date from using up the
                        // newly added hours.
                        if (bonus.endDate < DateTime.UtcNow)
                        {
                            bonus.endDate = DateTime.UtcNow;
                        }

                        bonus.endDate = bonus.endDate.AddHours(time);

                        EventsManagerMethods.OnBonusWasBought(bonusToEarnings);
                        EventsManagerMethods.OnAdWasWatched("Zakładka bonusy - Bonus do zarobków");

                        BonusesPanel.Instance.OnBonusToEarningsAdWasShown();

                        SaveBonus(bonus);
                    };
                }
            case bonusToEarningsFor1h:
            case bonusToEarningsFor4h:
            case bonusToEarningsFor8h:
                {
                    return delegate
                    {
                        // The feature holds the hours (1, 4 or 8). Unlike the ad bonus, the end
                        // date here is set from now instead of being extended; CanBuy permits this
                        // only after the previous end date has passed.
                        double time = bonus.feature;

                        if (Testing.Instance != null && Testing.Instance.shorterTime)
                        {
                            time /= addBonusToEarningsTime;
                        }

                        AddBonusToEarningsTime(time);

                        bonus.endDate = DateTime.UtcNow.AddHours(time);

                        SaveBonus(bonus);
                    };
                }
            case earningsFor1h:
            case earningsFor3h:
            case earningsFor6h:
                {
                    return delegate
                    {
                        // Pays the bonus's moneyPrice through Player.AddMoney, which runs as a
                        // coroutine on this component.
                        StartCoroutine(Player.AddMoney(0.7f, bonus.moneyPrice));
                    };
                }
        }

        return delegate
        {
            if (bonus.title.Contains(storehouseImprovement))
            {
                ProductionController.Instance.UpdateQuickButtonsForAllStands();
            }

            // The level rises before saving so the stored value matches. The panel then finds the
            // bonus by its list index.
            bonus.level++;

            SaveBonus(bonus);

            BonusesPanel.Instance.AddBonusToAnimate(bonuses.IndexOf(bonus));
        };
    }

    #region SAVE_BONUSES

    void SaveBonus(Bonus bonus)
    {
        // Leveled bonuses are stored by title in the levels map, and all others by title in the
        // end-date map. A repeated title overwrites the earlier entry.
        if (bonus.type == BonusType.Integer || bonus.type == BonusType.Percent)
        {
            if (!bonusesData.bonusesWithLevels.ContainsKey(bonus.title))
            {
                bonusesData.bonusesWithLevels.Add(bonus.title, bonus.level);
            }
            else
            {
                bonusesData.bonusesWithLevels[bonus.title] = bonus.level;
            }
        }
        else
        {
            if (!bonusesData.bonusesWithEndDate.ContainsKey(bonus.title))
            {
                bonusesData.bonusesWithEndDate.Add(bonus.title, bonus.endDate);
            }
            else
            {
                bonusesData.bonusesWithEndDate[bonus.title] = bonus.endDate;
            }
        }

        // Saves the whole data object, not only this entry.
        Player.Instance.SaveBonuses(bonusesData);
    }

    #endregion

    public void ResetNonPermanentBonuses()
    {
        foreach (var singleBonus in bonuses)
        {
            // Non-permanent leveled bonuses drop to level 0. In every other case, a future end
            // date is cleared to DateTime(0), which ends any running timed bonus, permanent or
            // not.
            if (singleBonus.level != 0 && !singleBonus.isPermanent)
            {
                singleBonus.level = 0;
                SaveBonus(singleBonus);
            }
            else if (singleBonus.endDate > DateTime.UtcNow)
            {
                singleBonus.endDate = new DateTime(0);
                SaveBonus(singleBonus);
            }
        }

        // This also stops the shared earnings multiplier, because BonusToEarningsIsOn compares
        // this time with now.
        bonusesData.timeWhenBonusToEarningsWillFinish = new DateTime(0);

        Player.Instance.SaveBonuses(bonusesData);
    }

    #region CAR_PRODUCTION_BONUSES

    public float GetReduceConstrucionTime()
    {
        // Uses the same curve as the other time reducers: a total of 50 gives 0.75.
        return GetImprovement(GetBonusesImprovement(GetBonusIndices("Szybsza budowa budynków")));
    }

    public float GetSpeedingUpCarSales()
    {
        return GetImprovement(GetBonusesImprovement(GetBonusIndices("Szybsza sprzedaż samochodów")));
    }

    public float GetProductionLineSpeed()
    {
        // Inverts the curve into a speed factor: a curve value of 0.75 gives 1.25, and having no
        // bonus gives 1.
        return 1 + (1 - GetImprovement(GetBonusesImprovement(GetBonusIndices("Szybsza linia produkcyjna"))));
    }

    public int GetBonusIndex(string title)
    {
        // Returns -1 when no title matches exactly.
        return bonuses.FindIndex(x => x.title == title);
    }

    public float GetReduceTimeOfProductPreparationInStorehouse()
    {
        return GetImprovement(GetBonusesImprovement(GetBonusIndices("Czas przygotowania magazynu")));
    }

    public float GetFasterWorkersMultiplier()
    {
        return GetImprovement(GetBonusesImprovement(GetBonusIndices("Szybsi pracownicy")));
    }

    public float GetStrongerWorkersMultiplier()
    {
        // Feature 15 at level 2 gives 30, so the multiplier is 1.3.
        return (100 + GetBonusesImprovement(GetBonusIndices("Efektywniejsi pracownicy"))) / 100;
    }

    #endregion

    #region BONUS_TO_EARNINGS

    public void AddBonusToEarningsTime(double time)
    {
        // An expired finish time restarts from now, so hours are never added onto a past moment. A
        // running bonus is extended instead: 1 hour left plus 2 hours gives 3.
        if (timeWhenBonusToEarningsWillFinish < DateTime.UtcNow)
        {
            this.bonusesData.timeWhenBonusToEarningsWillFinish = DateTime.UtcNow;
        }

        this.bonusesData.timeWhenBonusToEarningsWillFinish = timeWhenBonusToEarningsWillFinish.AddHours(time);

        // The countdown coroutine starts only when the panel reports that the remaining time
        // should be shown.
        if (BonusesPanel.Instance.ShouldShowBonusToEarningsTimeLeft())
        {
            StartCoroutine(BonusesPanel.Instance.UpdateBonusToEarningsTimeLeft());
        }

        Player.Instance.SaveBonuses(this.bonusesData);
    }

    public bool BonusToEarningsIsOn()
    {
        return timeWhenBonusToEarningsWillFinish >= DateTime.UtcNow;
    }

    #endregion

    //ONLY PLAYER'S TAPING TAKES THIS ONLY
    public float GetPlayersTapingPower()
    {
        // Sums both tapping-power entries: levels 2 and 3 at 0.5 each give 2.5.
        return GetBonusesImprovement(GetBonusIndices("Siła kliknięć gracza"));
    }

    public int GetAddedWorkStationQuality()
    {
        // The cast truncates toward zero; levels 1 and 2 at feature 5 give 15.
        return (int)GetBonusesImprovement(GetBonusIndices("Zwiększenie jakości stanowisk"));
    }
}
