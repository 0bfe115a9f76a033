/*
 * Keeps the quick-upgrade catalog, spread over ten eras, and turns the levels bought so far into
 * gameplay modifiers, an era number and a piggy-bank crystal count. On Start it takes the shared
 * data object from the Player singleton. If the catalog size is not the expected 56, it rebuilds
 * the catalog and carries each saved level over by era, type and pay type. It then converts older
 * saves to the crystal counter, saves, and raises a loading-complete event. Other systems read
 * bonuses through GetUpgrade and progress through GetEra, while BuyLevel records each purchase,
 * saves, and for crystal-paid entries flies a crystal icon to the panel's safe.
 */
using AnalyticsEvents;
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class QuickUpgrades : Singleton<QuickUpgrades>
{
    public List<UpgradeSprite> upgradeSprites;

    /// <summary>
    /// Passed to CurvedPathAnimation.Animate as the flight time of each crystal icon.
    /// </summary>
    private float currencyAnimationTime = 1.0f;

    /// <summary>
    /// Ascending thresholds on GetSumOfUpgrades: a sum up to 35 is era 1, 36 to 115 is era 2, and
    /// so on. Above the last value, 745, GetEra returns 10, so nine values give eras 1 to 10.
    /// </summary>
    private readonly List<int> crystalsEraMaximums = new List<int>() { 35, 115, 215, 335, 440, 520, 540, 630, 745 };
    /// <summary>
    /// Tweens started by AddCrystalsToPiggyBankAnim; entries stay here until KillAllAnims completes
    /// them and clears the list.
    /// </summary>
    private List<Tween> tweens = new List<Tween>();

    /// <summary>
    /// Equals the highest value GetEra can return, one more than the count of thresholds.
    /// </summary>
    public const int maxEra = 10;

    private int _missingUpgradesForNextEra;
    /// <summary>
    /// Written only as a side effect of GetEra, so it reflects the sum at the latest GetEra call.
    /// It is zero or negative once the sum passes the last threshold.
    /// </summary>
    public int missingUpgradesForNextEra
    {
        get { return _missingUpgradesForNextEra; }
        private set { _missingUpgradesForNextEra = value; }
    }

    /// <summary>
    /// Shared with the Player singleton and assigned in Start; every member that reads it needs
    /// Start to have run first.
    /// </summary>
    private QuickUpgradesData quickUpgradesData { get; set; }

    [SerializeField]
    private CurrencyAnimationImage _currencyAnimationImagePrefab;
    [SerializeField]
    private Sprite _crystalsCurrencySprite;
        
    /// <summary>
    /// Collects the rebuilt catalog during Start; once assigned, it is the same list object as
    /// quickUpgradesData.upgrades.
    /// </summary>
    private List<QuickUpgradeData> newUpgrades = new List<QuickUpgradeData>();

    public QuickUpgradeData GetUpgradeData(int index)
    {
        // After a rebuild, the index follows the AddUpgrade order in Start; an out-of-range index
        // throws ArgumentOutOfRangeException.
        return quickUpgradesData.upgrades[index];
    }

    public int GetSumOfUpgrades()
    {
        // Counts only levels bought with money, so crystal-paid levels never advance the era
        // thresholds used by GetEra.
        return quickUpgradesData.upgrades.Where(e => e.payButtonType != PayButtonType.Crystals).Sum(e => e.level);
    }

    public int GetCrystalsReward()
    {
        // Counter that BuyLevel increments and ResetPiggyBankCollectedCrystals sets to zero.
        return quickUpgradesData.collectedCrystals;
    }

    public float GetUpgrade(QuickUpgradeType type, bool isDecrease = false, bool needToBeNegative = false)
    {
        // Percent entries become a multiplier below, except ComboMultiplier and SuperPlaneChances,
        // which come back as raw sums even when marked Percent.
        bool isPercentLogic = quickUpgradesData.upgrades.Any(e => e.type == type && e.featureType == QuickUpgradeFeatureType.Percent && type != QuickUpgradeType.ComboMultiplier
        && type != QuickUpgradeType.SuperPlaneChances);

        // Adds the current feature value of every entry of this type across all eras and both pay
        // types; a type with no entries gives 0 and skips the percent step.
        float result = quickUpgradesData.upgrades.Where(e => e.type == type).Sum(e => e.GetCurrentFeature(e.level));


        // isDecrease drops the sign before needToBeNegative flips it, so passing both flags gives
        // a value of zero or below before the percent step.
        if (isDecrease)
            result = Math.Abs(result);

        if (needToBeNegative)
            result *= -1;

        // Example: entries summing to 5 give 1.05; entries summing to -3 with both flags set go to
        // 3, then -3, then 0.97.
        if (isPercentLogic)
            return 1 + (result / 100);

        return result;
    }

    private void Start()
    {
        // Shared reference, so the changes made below land in the Player's data that Save hands
        // back.
        quickUpgradesData = Singleton<Player>.Instance.quickUpgradesData;

        // 56 is the number of AddUpgrade calls below, so any other count, an empty list included,
        // rebuilds the whole catalog. During the rebuild quickUpgradesData.upgrades still holds
        // the old list, which AddUpgrade searches for saved levels.
        if (quickUpgradesData.upgrades.Count != 56)
        {
            // Each era lists its money-paid entries and then one crystal-paid IncomeMultiplier
            // entry. Eras 1 to 6 have five money entries and eras 7 to 10 have four, giving 6×6 +
            // 4×5 = 56.
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 1, "Zwiększ zarobek o: /1/", "+1%", 25, 500, 1.2f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.PlayersTapingPower, 1, "Zwiększ siłę kliknięć o: /1/", "0.1", 10, 550, 1.5f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.ProductionLine, 1, "Szybsza linia produkcyjna o: /1/", "-1%", 10, 500, 1.5f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.RawMaterialPrices, 1, "Niższe ceny surowców o: /1/", "-2%", 15, 700, 1.25f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.SellTime, 1, "Szybsza sprzedaż o: /1/", "-1%", 15, 500, 1.3f, PayButtonType.Money));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 1, "Zwiększ zarobek o: /1/", "+1%", 20, 1, 1, PayButtonType.Crystals));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 2, "Zwiększ zarobek o: /1/", "+2%", 25, 3000, 1.2f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.FinalStandControlTime, 2, "Przyspiesz czas oceny auta o: /1/", "-2%", 10, 1000, 1.7f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.SuperPlaneMoney, 2, "Zwiększ zarobek z super samolotu o: /1/", "+2%", 20, 800, 1.3f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.ComboTime, 2, "Zwiększ czas trwania combo o: /1/", "+1s", 10, 1500, 1.5f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.StorehouseUpgradeTime, 2, "Skróć czas rozbudowy magazynu", "-1%", 20, 600, 1.25f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 2, "Zwiększ zarobek o: /1/", "+2%", 20, 1, 1, PayButtonType.Crystals));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 3, "Zwiększ zarobek o: /1/", "+3%", 25, 4000, 1.25f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.ParkingUpgradeTime, 3, "Skróć czas rozbudowy parkingu", "-2%", 20, 3000, 1.25f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.CarDevelopmentTime, 3, "Skróć wynalezienie nowego auta o: /1/", "-2%", 10, 15000, 1.4f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.ProductionLine, 3, "Szybsza linia produkcyjna o: /1/", "-1%", 30, 4600, 1.15f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.PrestigeMoney, 3, "Ilość $ na start po prestiżu", "+5000", 15, 15000, 1.2f, PayButtonType.Money));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 3, "Zwiększ zarobek o: /1/", "+1%", 20, 1, 1, PayButtonType.Crystals));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.ComboMultiplier, 4, "Zwiększ maksymalny mnożnik w combo o: /1/", "+2%", 50, 8500, 1.15f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 4, "Zwiększ zarobek o: /1/", "+2%", 50, 2000, 1.15f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.CarDevelopmentPrice, 4, "Zmniejsz koszt wynalezienia auta o: /1/", "-1.5%", 15, 18000, 1.3f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.StandUpgradeTime, 4, "Skróć czas rozbudowy stanowisk", "-2%", 15, 13000, 1.4f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.PlayersTapingPower, 4, "Zwiększ siłę kliknięć o: /1/", "0.1", 10, 17000, 1.5f, PayButtonType.Money));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 4, "Zwiększ zarobek o: /1/", "+3%", 20, 1, 1, PayButtonType.Crystals));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 5, "Zwiększ zarobek o: /1/", "+5%", 25, 300000, 1.15f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.CarDevelopmentPrice, 5, "Zmniejsz koszt wynalezienia auta o: /1/", "-2%", 15, 100000, 1.3f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.FinalStandControlTime, 5, "Przyspiesz czas oceny auta o: /1/", "-3%", 15, 200000, 1.25f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.SellTime, 5, "Szybsza sprzedaż o: /1/", "-2%", 20, 150000, 1.15f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.ProductionLine, 5, "Szybsza linia produkcyjna o: /1/", "-1.5%", 30, 120000, 1.1f, PayButtonType.Money));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 5, "Zwiększ zarobek o: /1/", "+4%", 20, 1, 1, PayButtonType.Crystals));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 6, "Zwiększ zarobek o: /1/", "+5%", 30, 800000, 1.15f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.StorehouseWorkTime, 6, "Skróć czas przygotowywania surowca z magazynu o: /1/", "-1%", 20, 1000000, 1.15f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.SuperPlaneChances, 6, "Zwiększ szansę na super samolot o: /1/", "+1%", 20, 1000000, 1.1f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.StorehouseCapacity, 6, "Zwiększ pojemność magazynu o: /1/", "+20", 50, 300000, 1.05f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.Gnome, 6, "Zwiększ szansę na pojawienie się skrzata o: /1/", "+1%", 15, 1500000, 1.2f, PayButtonType.Money));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 6, "Zwiększ zarobek o: /1/", "+5%", 20, 1, 1, PayButtonType.Crystals));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.PlayersTapingPower, 7, "Zwiększ siłę kliknięć o: /1/", "0.1", 10, 50000000, 1.2f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.RawMaterialPrices, 7, "Niższe ceny surowców o: /1/", "-1%", 20, 5000000, 1.2f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.SellMultipleCarsAtOnce, 7, "Sprzedaż auta + 1 slot", "1", 1, 2000000000, 1f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.FinalStandControlTime, 7, "Przyspiesz czas oceny auta o: /1/", "-1%", 20, 25000000, 1.15f, PayButtonType.Money));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 7, "Zwiększ zarobek o: /1/", "+6%", 20, 1, 1, PayButtonType.Crystals));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.CarDevelopmentPrice, 8, "Zmniejsz koszt wynalezienia auta o: /1/", "-1%", 25, 250000000, 1.15f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.SellTime, 8, "Szybsza sprzedaż o: /1/", "-1%", 25, 150000000, 1.2f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.SuperPlaneMoney, 8, "Zwiększ zarobek z super samolotu o: /1/", "+2%", 20, 200000000, 1.25f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.ComboTime, 8, "Zwiększ czas trwania combo o: /1/", "+1s", 20, 80000000, 1.3f, PayButtonType.Money));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 8, "Zwiększ zarobek o: /1/", "+7%", 20, 1, 1, PayButtonType.Crystals));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 9, "Zwiększ zarobek o: /1/", "+5%", 35, 800000000, 1.15f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.ParkingUpgradeTime, 9, "Skróć czas rozbudowy parkingu", "-1%", 30, 1000000000, 1.15f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.StorehouseWorkTime, 9, "Skróć czas przygotowywania surowca z magazynu o: /1/", "-1%", 20, 1300000000, 1.3f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.SuperPlaneChances, 9, "Zwiększ szansę na super samolot o: /1/", "+1%", 30, 750000000, 1.2f, PayButtonType.Money));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 9, "Zwiększ zarobek o: /1/", "+3%", 20, 1, 1, PayButtonType.Crystals));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.StandUpgradeTime, 10, "Skróć czas rozbudowy stanowisk", "-1%", 25, 35000000000, 1.2f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.ComboMultiplier, 10, "Zwiększ maksymalny mnożnik w combo o: /1/", "+2%", 50, 15000000000, 1.1f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.SellMultipleCarsAtOnce, 10, "Sprzedaż auta + 1 slot", "1", 1, 12000000000000, 1f, PayButtonType.Money));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.CarDevelopmentTime, 10, "Skróć wynalezienie nowego auta o: /1/", "-1%", 25, 27000000000, 1.25f, PayButtonType.Money));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 10, "Zwiększ zarobek o: /1/", "+4%", 20, 1, 1, PayButtonType.Crystals));


            // The rebuilt list is swapped in only after every lookup, because AddUpgrade reads the
            // old one.
            quickUpgradesData.upgrades = newUpgrades;
        }

        // Runs after the rebuild so the money-level sum used in the conversion includes
        // carried-over levels; the following Save stores both the catalog and the counter.
        TryConvertDataToNewCrystalsCountingLogic();
        Save();

        // Raised last so listeners see the final catalog and counter.
        EventManager.TriggerEvent("quickUpgradesLoadingCompleted");


    }

    /// <summary>
    /// DOTween's Kill(true) completes each tween before killing it, so icons end at their final
    /// state instead of stopping mid-path; the list is then emptied.
    /// </summary>
    public void KillAllAnims()
    {
        for (int i = 0; i < tweens.Count; i++)
            tweens[i].Kill(true);

        tweens.Clear();
    }

    private void TryConvertDataToNewCrystalsCountingLogic()
    {
        // isInited marks a save that is already converted; converting again would overwrite the
        // counter with a value recomputed from levels.
        if (quickUpgradesData.isInited == true)
            return;

        bool needToConverteData = quickUpgradesData.isInited == false;

        if (needToConverteData)
        {
            // Example: money levels summing to 50 with collectedReward 20 set the counter to 30;
            // the result is negative if collectedReward exceeds the sum.
            int crystalsToSet = GetSumOfUpgrades() - quickUpgradesData.collectedReward;
            quickUpgradesData.collectedCrystals = crystalsToSet;
            quickUpgradesData.isInited = true;
        }
    }

    public void ResetPiggyBankCollectedCrystals()
    {
        // Zeroes the value GetCrystalsReward reports and saves at once.
        quickUpgradesData.collectedCrystals = 0;
        Save();
    }

    public int GetEra()
    {
        int sumOfUpgrades = GetSumOfUpgrades();
        int result = 0;

        // Each threshold the sum exceeds moves one era on, and the first threshold at or above the
        // sum stops the loop.
        for (int i = 0; i < crystalsEraMaximums.Count; i++)
        {
            // Set before the test, so after the loop it holds the gap to the threshold that
            // stopped it, or to the last threshold if none did.
            missingUpgradesForNextEra = crystalsEraMaximums[i] - sumOfUpgrades + 1;

            if (crystalsEraMaximums[i] >= sumOfUpgrades)
                break;
            else
                result += 1;
        }
        // Example: a sum of 120 passes 35 and 115, stops at 215 with 96 missing, and returns era
        // 3. A sum of 35 gives era 1 with 1 missing, and a sum of 800 passes all nine and returns
        // 10.
        return result + 1;
    }

    public int UpgradesInEra(int era)
    {
        // Counts entries of the given era across both pay types, leaving out the three listed
        // types; an era with no entries gives 0.
        return quickUpgradesData.upgrades.Count(
            e => e.era == era
            && e.type != QuickUpgradeType.RawMaterialPrices
            && e.type != QuickUpgradeType.StorehouseCapacity
            && e.type != QuickUpgradeType.FinalStandControlTime
            );
    }

    private void Save()
    {
        // Hands the whole shared object to Player for persistence.
        Singleton<Player>.Instance.SaveQuickUpgrades(quickUpgradesData);
    }
    
    private void AddUpgrade(QuickUpgradeData upgradeData)
    {
        // An entry is identified by era, type and pay type, matched against the saved list, which
        // is still the old one during Start.
        var upgrade = quickUpgradesData.upgrades.Any(e => e.era == upgradeData.era && e.type == upgradeData.type && e.payButtonType == upgradeData.payButtonType);
        if (upgrade)
        {
            var upg = quickUpgradesData.upgrades.First(e => e.era == upgradeData.era && e.type == upgradeData.type && e.payButtonType == upgradeData.payButtonType);

            // Carries saved progress into the new entry; an entry with no match keeps the level
            // its constructor set.
            upgradeData.level = upg.level;
        }

        newUpgrades.Add(upgradeData);
    }


    /// <summary>
    /// The level change reaches the save only if quickUpgrade is an entry of the live catalog, such
    /// as one returned by GetUpgradeData.
    /// </summary>
    public void BuyLevel(QuickUpgradeData quickUpgrade)
    {
        quickUpgrade.level++;
        // The counter grows by one on every purchase, whatever the pay type; only crystal-paid
        // purchases also play the icon animation.
        quickUpgradesData.collectedCrystals++;
        Save();

        if (quickUpgrade.payButtonType == PayButtonType.Crystals)
            AddCrystalsToPiggyBankAnim();

        // Combo recalculates its percent immediately so the new ComboMultiplier level takes
        // effect.
        if (quickUpgrade.type == QuickUpgradeType.ComboMultiplier)
            Singleton<Combo>.Instance.UpdatePercent();

        // The analytics name ends with the era, e.g. an era-2 ComboTime purchase reports its title
        // followed by " era 2".
        EventsManagerMethods.OnQuickUpgradeWasBought(GetUpgradeEventTitle(quickUpgrade) + " era " + quickUpgrade.era.ToString());
    }

    private string GetUpgradeEventTitle(QuickUpgradeData quickUpgrade)
    {
        // Within an era the money and crystal IncomeMultiplier entries share a title, so the pay
        // type name is appended to tell them apart.
        if (quickUpgrade.type != QuickUpgradeType.IncomeMultiplier)
            return quickUpgrade.title;

        return quickUpgrade.title + " " + quickUpgrade.payButtonType.ToString();

    }

    private void AddCrystalsToPiggyBankAnim()
    {
        CurrencyAnimationImage animationHolder = GetCurrencyAnimationImageFromPool();

        // The icon flies from the mouse position to the panel's safe with InOutCubic easing; the
        // tween is kept so KillAllAnims can finish it.
        tweens.Add(CurvedPathAnimation.Animate(animationHolder.transform, Singleton<QuickUpgradesPanel>.Instance.GetSafeTransform(), currencyAnimationTime, () => FinishCrystalsAnim(animationHolder), 0.2f, Ease.InOutCubic));
    }

    private CurrencyAnimationImage GetCurrencyAnimationImageFromPool()
    {
        // Taken from the pool on the AboveUI canvas; FinishCrystalsAnim returns it.
        CurrencyAnimationImage animationHolder = _currencyAnimationImagePrefab.GetPooledInstance<CurrencyAnimationImage>(CanvasType.AboveUI);
        animationHolder.transform.position = PositionsConverter.GetMousePosition();
        animationHolder.SetSprite(_crystalsCurrencySprite);

        return animationHolder;
    }

    private void FinishCrystalsAnim(CurrencyAnimationImage animationHolder)
    {
        // Releases the icon first, then refreshes the panel, so the sum display and the safe pulse
        // follow the icon's arrival.
        animationHolder.ReturnToPool();

        Singleton<QuickUpgradesPanel>.Instance.UpdateSumOfUpgrades();
        Singleton<QuickUpgradesPanel>.Instance.PulseSafe();
    }

}
