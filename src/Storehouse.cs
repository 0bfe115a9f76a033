using Assets.Scripts.Production_line.OfflineIncome;
using Firebase.Analytics;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AnalyticsEvents;

/// <summary>
/// Control storehouse, stock capacity. Access to rawMaterials for production
/// </summary>
public class Storehouse : Singleton<Storehouse>
{
    // public data
    [HideInInspector] public int maxLevel = 49;
    public StorehouseAppearance appearance;
    public Dictionary<int, RawMaterial> rawMaterials;

    [HideInInspector] public int maxCapacity;

    [HideInInspector] public List<int> maxCapacitiesOnEraChange;

    [HideInInspector] public long upgradingPrice;
    [HideInInspector] public int skipCrystalsMaxPrice;

    [HideInInspector] public PayButton payButton;

    public const float levelWorkTimeMultiplier = 0.98f;

    public static bool canAddMaterialsWithQuickButton = true;

    // private data
    private readonly List<int> capacityAdds = new List<int> { 10, 20, 50, 100, 200, 400, 750, 1000, 1500, 2000 };

    // grouped data
    public StorehouseData data;

    private bool _offlineTimeWasAdded;

    #region DataAccess

    /// <summary>
    /// How many materials are on stand in storehouse
    /// </summary>
    /// <param name="index">Material id</param>
    /// <returns></returns>
    public int GetMaterialsOnStand(int index)
    {
        return rawMaterials[index - 1].quantity;
    }

    /// <summary>
    /// Get price for selling materials
    /// </summary>
    /// <param name="index">Material id</param>
    /// <param name="count">How much materials want to sell</param>
    /// <returns></returns>
    public int GetPriceForSelingMaterials(int index, int count)
    {
        return rawMaterials[index - 1].PriceSell() * count;
    }

    /// <summary>
    /// Get price for buying materials
    /// </summary>
    /// <param name="index">Material id</param>
    /// <param name="count">Quantity of materials</param>
    /// <param name="withoutDiscounts">Whether the price skips the cheaper-materials powerup and quick upgrade</param>
    /// <returns></returns>
    public int GetPriceForBuyingMaterials(int index, int count, bool withoutDiscounts = false)
    {
        return rawMaterials[index - 1].GetPrice(withoutDiscounts) * count;
    }

    /// <summary>
    /// How many of the materials a subassembly needs are on the stand; nothing is taken (SubassemblyArrived took the subassembly's own)
    /// </summary>
    /// <param name="index">Material id</param>
    /// <param name="count">Quantity of materials needed</param>
    /// <returns></returns>
    public int GetRawMaterials(int index, int count)
    {
        return Mathf.Min(count, GetMaterialsOnStand(index));
    }

    /// <summary>
    /// Returns sum of materials in all storehouse containers 
    /// </summary>
    /// <returns></returns>
    private int GetSumOfMaterials()
    {
        var sum = 0;

        foreach (var item in rawMaterials)
        {
            sum += item.Value.quantity;
        }

        return sum;
    }

    public bool FirstMaterialsAreAvailable()
    {
        return IsThereEnoughMaterials(1);
    }

    public bool IsThereEnoughMaterials(int index)
    {
        return GetMaterialsOnStand(index) >= Singleton<ProductionController>.Instance.GetStand(index).materialsRequiredToBuildSubassembly;
    }

    /// <summary>
    /// Get storehouse add capacity for specific level
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetAddedCapacity(int level)
    {
        return capacityAdds[(level + 1) / 5];
    }

    public bool upgradingInProgress => data.upgradingInProgress;

    public int level => data.level;

    public int capacity => data.capacity;

    public float upgradingTimeInSeconds => data.upgradingTimeInSeconds;

    public float upgradingTimePassed => data.upgradingTimePassed;

    #endregion

    #region Getters methods

    /// <summary>
    /// Returns capacity for current storehouse level
    /// </summary>
    /// <returns></returns>
    private int GetCapacity(int level)
    {
        var capacity = this.capacity;

        for (var i = 0; i < this.level; i++)
        {
            capacity -= GetAddedCapacity(i);
        }

        for (var i = 0; i < level - 1; i++)
        {
            capacity += GetAddedCapacity(i);
        }

        return capacity;
    }

    #endregion

    #region Simple methods

    public long GetPriceOfMaterialsNeededToBuildCar(Dictionary<CarParams, int> numberOfWorkBoxes)
    {
        var price = 0L;

        price += GetPriceForBuyingMaterials(1, numberOfWorkBoxes[CarParams.FirstResource], true);
        price += GetPriceForBuyingMaterials(2, numberOfWorkBoxes[CarParams.SecondResource], true);
        price += GetPriceForBuyingMaterials(3, numberOfWorkBoxes[CarParams.ThirdResource], true);
        price += GetPriceForBuyingMaterials(4, numberOfWorkBoxes[CarParams.FourthResource], true);
        price += GetPriceForBuyingMaterials(5, numberOfWorkBoxes[CarParams.FifthResource], true);

        return price;
    }

    public void StartUpdateCanAddMaterialsWitQuickButton()
    {
        StartCoroutine(UpdateCanAddMaterials());
    }

    #endregion

    #region Complex methods

    /// <summary>
    /// Trying to subtract price from player, add materials in storehouse
    /// </summary>
    /// <param name="index">Material id</param>
    /// <param name="count">Add count</param>
    /// <param name="addMaterialPrice">Price of adding</param>
    public void AddRawMaterialsToStand(int index, int count, int addMaterialPrice)
    {
        Player.SubtractMoney(addMaterialPrice);
        rawMaterials[index - 1].Add(count);
    }

    public void SubstractRawMaterialsFromStand(int index, int count)
    {
        rawMaterials[index - 1].Substract(count, true);
        Singleton<PanelManager>.Instance.TryToRefreshInformationInPanel(Panel.RawMaterials);
    }
    #endregion

    #region Updating methods

    private IEnumerator UpdateAppearanceInNextFrame()
    {
        yield return null;
        appearance.UpdateAppearance();
    }

    private IEnumerator UpdateCanAddMaterials()
    {
        canAddMaterialsWithQuickButton = false;

        yield return new WaitForSeconds(0.1f);

        canAddMaterialsWithQuickButton = true;
    }

    /// <summary>
    /// Adds offline time to unfinished upgrading once, after optional delay
    /// </summary>
    /// <param name="delay">Seconds to wait before adding</param>
    /// <param name="offlineSeconds">Seconds spent offline</param>
    public IEnumerator TryToAddOfflineTimeForUpgrading(float delay, int offlineSeconds)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }

        if (upgradingInProgress && !_offlineTimeWasAdded)
        {
            data.upgradingTimePassed += offlineSeconds;
            _offlineTimeWasAdded = true;
        }
    }

    #endregion

    #region Upgrading methods

    public void StartUpgrading()
    {
        data.upgradingTimePassed = 0f;
        data.upgradingTimeInSeconds = Singleton<UpgradeTimeAndPrice>.Instance.GetParkingAndStorehouseUpgradeTime(level + 1, UpgradeBuildingType.Storehouse);
        data.upgradingInProgress = true;

        StartCoroutine(UpdateUpgrading());
        appearance.OnStartUpgrading();

        Player.SubtractMoney(upgradingPrice);
        Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingStarted);
    }

    public void UpgradingCompleted()
    {
        data.upgradingInProgress = false;
        data.capacity += GetAddedCapacity(level);
        data.level++;

        Singleton<Era>.Instance.TryToAddEra();
        Singleton<Player>.Instance.SaveStorehouse(data);
        Singleton<Forklift>.Instance.UpdateRouteEndAndLeftBoxPosition();
        appearance.OnFinishUpgrading();

        if (Singleton<Subassemblies>.Instance.upgradingIsInProgress)
        {
            StartCoroutine(Singleton<Subassemblies>.Instance.CreateNewSubassembly(0f));
        }

        Singleton<ProductionController>.Instance.UpdateQuickButtonsForAllStands();
        Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingFinished);
        Singleton<Achievements>.Instance.SetAmountForAchievement(data.level + 1, AchievementType.Storehouse);
        Singleton<Tasks>.Instance.BuidlingWasUpgraded();
    }

    /// <summary>
    /// Reduces remaining upgrading time by a part of full upgrading time
    /// </summary>
    public void ReduceUpgradeTime()
    {
        if (upgradingInProgress)
        {
            var part = 0.45f;

            data.upgradingTimePassed += part * upgradingTimeInSeconds;

            if (data.upgradingTimePassed > upgradingTimeInSeconds)
            {
                data.upgradingTimePassed = upgradingTimeInSeconds;
            }

            appearance.UpdateUpgradingTimeLeft();
        }
    }

    /// <summary>
    /// Finishes upgrading time by paying crystals
    /// </summary>
    public void SkipUpgradeTime()
    {
        if (upgradingInProgress)
        {
            data.upgradingTimePassed = upgradingTimeInSeconds;
            appearance.UpdateUpgradingTimeLeft();
        }

        Player.SubtractCrystals(payButton.price);
        EventsManagerMethods.BuildingOrUpgradingTimeWasSkippedByPayingCrystals();
    }

    /// <summary>
    /// Continues unfinished upgrading
    /// </summary>
    public void ContinueUpgrading()
    {
        StartCoroutine(UpdateUpgrading());
        appearance.OnStartUpgrading();
    }

    
    public bool IsAtMaxLevel()
    {
        return level >= maxLevel - 1;
    }
    #endregion


    #region Updating methods

    private IEnumerator UpdateUpgrading()
    {
        while (upgradingInProgress)
        {
            data.upgradingTimePassed += Singleton<ProductionController>.Instance.upgradeAndBuildFrequency;

            if (upgradingTimePassed >= upgradingTimeInSeconds)
            {
                UpgradingCompleted();
            }

            yield return new WaitForSeconds(Singleton<ProductionController>.Instance.upgradeAndBuildFrequency);

            Singleton<Player>.Instance.SaveStorehouse(data);
        }
    }

    #endregion

    #region Start and Awake

    private void Start()
    {
        data = Singleton<Player>.Instance.storehouseData;
        StartCoroutine(UpdateAppearanceInNextFrame());
        if (data.upgradingInProgress)
        {
            ContinueUpgrading();
        }
        maxCapacity = GetCapacity(maxLevel);

        maxCapacitiesOnEraChange = new List<int> { 0, 190, 940, 3940, 12690, 28190 };

        rawMaterials = new Dictionary<int, RawMaterial>();
    }

    #endregion

    #region Time left

    /// <summary>
    /// Returns upgradingTimeInSeconds - upgradingTimePassed
    /// </summary>
    /// <returns></returns>
    public float UpgradingTimeLeft()
    {
        return upgradingTimeInSeconds - upgradingTimePassed;
    }

    #endregion
}
