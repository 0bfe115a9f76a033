/*
 * Holds the player's persistent state: currency balances, prestige, one data object per game
 * system, and an in-game clock. Load runs when the saveGameLoadingCompleted event fires. It reads
 * each system from SaveGame, where it is kept as a Json.NET string under its own key, and a
 * missing key gives a fresh object. The static setters store a value, save it, refresh the top bar
 * and report to ApiManager. Money is kept as a magnitude plus a debt flag. Prestige and bankruptcy
 * delete the factory keys, so a later Load rebuilds those systems from defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public partial class Player
    : Singleton<Player>
{
    [HideInInspector]
    public string countryCode = null;

    [HideInInspector]
    public string company = null;

    /// <summary>
    /// Each data object from here to prestigeInformationData is replaced by Load from its own
    /// SaveGame key. It is written back when the matching Save method serializes it.
    /// </summary>
    [HideInInspector]
    public BonusesData bonusesData = null;

    [HideInInspector]
    public MailboxData mailboxData = null;

    [HideInInspector]
    public DailyLoginData dailyLoginData = null;

    [HideInInspector]
    public TasksData tasksData = null;

    [HideInInspector]
    public ProductionControllerData productionControllerData = null;

    [HideInInspector]
    public StorehouseData storehouseData = null;

    [HideInInspector]
    public EraData eraData;

    [HideInInspector]
    public HumanResourcesData humanResourcesData = null;

    [HideInInspector]
    public ProductionData productionData = null;

    [HideInInspector]
    public ParkingData parkingData = null;

    [HideInInspector]
    public CarSellerData carSellerData = null;

    [HideInInspector]
    public SubassembliesData subassembliesData = null;

    [HideInInspector]
    public MerchantData merchantData = null;

    /// <summary>
    /// In-game clock. UpdateDateTime advances it by acceleration times real time while the Game
    /// scene is active, and AddOflineTime adds offline seconds times acceleration.
    /// </summary>
    [HideInInspector]
    public DateTime dateTime;

    /// <summary>
    /// Start of the span counted for the Days achievement, which is the whole days between this
    /// time and dateTime.
    /// </summary>
    [HideInInspector]
    public DateTime startOrCollectedOfDaysAchievementDateTime;


    [HideInInspector]
    public TutorialData tutorialData = null;

    [HideInInspector]
    public BankruptcyData bankruptcyData = null;

    [HideInInspector]
    public AchievementsData achievementsData = null;

    [HideInInspector]
    public SettingsData settingsData = null;

    [HideInInspector]
    public DetectionOfCheatingData detectionOfCheatingData = null;

    [HideInInspector]
    public ReportProblemData reportProblemData = null;

    [HideInInspector]
    public RedeemCodeData redeemCodeData = null;

    [HideInInspector]
    public OfflineIncomeManagerData offlineIncomeManagerData = null;

    [HideInInspector]
    public NotificationsData notificationsData = null;

    [HideInInspector]
    public QuickUpgradesData quickUpgradesData = null;

    [HideInInspector]
    public BuyingCrystalsData buyingCrystalsData = null;

    [HideInInspector]
    public RawMaterialsData rawMaterialsData = null;

    [HideInInspector]
    public GreatOfferData greatOfferData = null;

    [HideInInspector]
    public ScientistsData scientistsData = null;

    [HideInInspector]
    public PrestigeInformationData prestigeInformationData = null;
    /// <summary>
    /// Game-time multiplier. Start divides the 60-second tick by it and UpdateDateTime multiplies
    /// it back, so with 4 the clock gains 60 game seconds every 15 real seconds.
    /// </summary>
    [HideInInspector]
    public float acceleration = 4f;

    /// <summary>
    /// Magnitude of the balance. When _hasNegativeAmountOfMoney is true it is the size of the debt,
    /// so 150 with the flag set means minus 150.
    /// </summary>
    [SerializeField]
    private Big_Integer _money = 0;

    /// <summary>
    /// Lifetime earnings. AddMoney raises this and _earnedMoneyCurrentPrestige, but only the second
    /// is zeroed on prestige or bankruptcy.
    /// </summary>
    [SerializeField]
    private Big_Integer _earnedMoney = 0;

    [SerializeField]
    private Big_Integer _earnedMoneyCurrentPrestige = 0;

    [SerializeField]
    private long _crystals = 0;

    [SerializeField]
    private long _fans = 0;

    [SerializeField]
    private int _prestige = 0;

    [SerializeField]
    private float _percentOfIncreasePriceOfCars = 0;

	[SerializeField]
	private bool _hasNegativeAmountOfMoney = false;

    /// <summary>
    /// Set once the clock coroutine starts, so later UpdateDateTime calls from Load or OnRegistered
    /// exit at once instead of running a second loop.
    /// </summary>
    private bool _isUpdatingDateTime = false;

    /// <summary>
    /// Balance granted on registration and after bankruptcy. _startCrystals is granted on
    /// registration only.
    /// </summary>
    private ulong _startMoney = 10000;
    private long _startCrystals = 45;

    /// <summary>
    /// Quick-upgrade crystals kept across ResetFactory deleting quickUpgrades, so the next Load
    /// passes them to QuickUpgradesData.Init.
    /// </summary>
    private int _amountOfCrystalsCollectedByQuickUpgradesAtStartGame = 0;

    /// <summary>
    /// Seconds added to device UTC by DateTimeUtcNow. InternetTimeSaver sets it from the server
    /// time or from the value it saved in PlayerPrefs.
    /// </summary>
    public static double serverTimeOffsetInSeconds = 0;

    public static MailModels mailModel;

	/// <summary>
	/// True only while the SetMoney(0) call in OnPrestigeAdded runs, so code reached from that call
	/// can tell a prestige reset from a normal change.
	/// </summary>
	[HideInInspector]
	public bool moneyWillBeReset = false;

	/// <summary>
	/// Protected, so only Player and derived classes can construct it with new.
	/// </summary>
	protected Player() { }

    private float _tickInSeconds = 0;
    void Start()
    {
        // 60 real seconds divided by acceleration gives 15 seconds per tick at the default 4.
        // Until Start runs, the tick length is 0.
        var time = 60f;
        _tickInSeconds = time / acceleration;
    }

    /// <summary>
    /// Device UTC shifted by the stored server offset. With an offset of 30, it returns a time 30
    /// seconds ahead of DateTime.UtcNow.
    /// </summary>
    public static DateTime DateTimeUtcNow()
    {
        return DateTime.UtcNow.AddSeconds(serverTimeOffsetInSeconds);
    }

    /// <summary>
    /// Bonuses are keyed by title, and a bonus missing from the dictionary has level 0.
    /// </summary>
    public int GetBonusLevel(Bonus bonus)
    {
        if (bonusesData.bonusesWithLevels.Keys.Contains(bonus.title))
            return bonusesData.bonusesWithLevels[bonus.title];

        return 0;
    }

    /// <summary>
    /// A bonus with no recorded end date gets new DateTime(), which is DateTime.MinValue, so it
    /// compares as earlier than any real date.
    /// </summary>
    public DateTime GetBonusEndDate(Bonus bonus)
    {
        if (bonusesData.bonusesWithEndDate.Keys.Contains(bonus.title))
            return bonusesData.bonusesWithEndDate[bonus.title];

        return new DateTime();
    }

    public int GetRawMaterialQuantity(int id)
    {
        if (storehouseData.rawMaterials.ContainsKey(id))
            return storehouseData.rawMaterials[id];

        return 0;
    }

    /// <summary>
    /// A stand missing from the dictionary gets a fresh StandData in the controller's default
    /// state. That object is not stored, so SaveStand must be called to keep it.
    /// </summary>
    public StandData GetStandData(int id)
    {
        if (productionControllerData.stands.ContainsKey(id))
            return productionControllerData.stands[id];

        return new StandData { state = Singleton<ProductionController>.Instance.GetDefaultStandState(id) };
    }

    /// <summary>
    /// Rebuilds every field from SaveGame; OnEnable hooks it to saveGameLoadingCompleted. Most
    /// sections fall back to a new object when their key is missing. dailyLoginData instead keeps
    /// its current value, eraData becomes default(EraData), and the two dates fall back to local
    /// DateTime.Now.
    /// </summary>
    public void Load()
    {
        nick = SaveGame.GetString("nick");
        countryCode = SaveGame.GetString("countryCode");
        company = SaveGame.GetString("company");

        // Scalar balances use getters with an explicit default, so a new player starts at 0 until
        // OnRegistered grants the start money.
        _money = SaveGame.GetBig_Integer("money", 0);
		_hasNegativeAmountOfMoney = SaveGame.GetBool("hasNegativeAmountOfMoney");
        _earnedMoney = SaveGame.GetBig_Integer("earnedMoney", 0);
        _earnedMoneyCurrentPrestige = SaveGame.GetBig_Integer("earnedMoneyCurrentPrestige", 0);

        _crystals = SaveGame.GetLong("crystals", 0);
        _fans = SaveGame.GetLong("fans", 0);
        _prestige = SaveGame.GetInt("prestige", 0);
        _percentOfIncreasePriceOfCars = SaveGame.GetFloat("percentOfIncreasePriceOfCars", 0);
        var bonusesDataJson = SaveGame.GetString("bonuses");
        bonusesData = bonusesDataJson != null ? JsonConvert.DeserializeObject<BonusesData>(bonusesDataJson) : new BonusesData();
        var mailBoxDataJson = SaveGame.GetString("mailbox");
        mailboxData = mailBoxDataJson != null ? JsonConvert.DeserializeObject<MailboxData>(mailBoxDataJson) : new MailboxData();
        var dailyLoginDataJson = SaveGame.GetString("dailyLogin");
        if (dailyLoginDataJson != null)
            dailyLoginData = JsonConvert.DeserializeObject<DailyLoginData>(dailyLoginDataJson);
        var tasksDataJson = SaveGame.GetString("tasks");
        tasksData = tasksDataJson != null ? JsonConvert.DeserializeObject<TasksData>(tasksDataJson) : new TasksData();
        var productionControllerJson = SaveGame.GetString("productionController");
        productionControllerData = productionControllerJson != null ? JsonConvert.DeserializeObject<ProductionControllerData>(productionControllerJson) : new ProductionControllerData();
        var storehouseJson = SaveGame.GetString("storehouse");
        storehouseData = storehouseJson != null ? JsonConvert.DeserializeObject<StorehouseData>(storehouseJson) : new StorehouseData();
        var eraJson = SaveGame.GetString("era");
        eraData = eraJson != null ? JsonConvert.DeserializeObject<EraData>(eraJson) : default(EraData);
        var humanResourcesJson = SaveGame.GetString("humanResources");
        // Also treats the literal string null as missing. Json.NET writes null for a null object,
        // and reading that back would give null instead of an empty HumanResourcesData.
        humanResourcesData = humanResourcesJson != null && humanResourcesJson != "null" ? JsonConvert.DeserializeObject<HumanResourcesData>(humanResourcesJson) : new HumanResourcesData();
        var productionJson = SaveGame.GetString("production");
        productionData = productionJson != null ? JsonConvert.DeserializeObject<ProductionData>(productionJson) : new ProductionData();
        var parkingJson = SaveGame.GetString("parking");
        parkingData = parkingJson != null ? JsonConvert.DeserializeObject<ParkingData>(parkingJson) : new ParkingData();
        var carSellerJson = SaveGame.GetString("carSeller");
        carSellerData = carSellerJson != null ? JsonConvert.DeserializeObject<CarSellerData>(carSellerJson) : new CarSellerData();
        var subassembliesJson = SaveGame.GetString("subassemblies");
        subassembliesData = subassembliesJson != null ? JsonConvert.DeserializeObject<SubassembliesData>(subassembliesJson) : new SubassembliesData();
        var merchantJson = SaveGame.GetString("merchant");
        merchantData = merchantJson != null ? JsonConvert.DeserializeObject<MerchantData>(merchantJson) : new MerchantData();
        var lastDateTimeJson = SaveGame.GetString("dateTime");
        dateTime = lastDateTimeJson != null ? JsonConvert.DeserializeObject<DateTime>(lastDateTimeJson) : DateTime.Now;
        // Also started in OnRegistered, and the _isUpdatingDateTime guard keeps it to one loop.
        StartCoroutine(UpdateDateTime(0.5f));
        var startOrCollectedOfDaysAchievementDateTimeJson = SaveGame.GetString("startOrCollectedOfDaysAchievementDateTime");
        startOrCollectedOfDaysAchievementDateTime = startOrCollectedOfDaysAchievementDateTimeJson != null ? JsonConvert.DeserializeObject<DateTime>(startOrCollectedOfDaysAchievementDateTimeJson) : DateTime.Now;
        var tutorialJson = SaveGame.GetString("tutorial");
        tutorialData = tutorialJson != null ? JsonConvert.DeserializeObject<TutorialData>(tutorialJson) : new TutorialData();
        var bankruptcyJson = SaveGame.GetString("bankruptcy");
        bankruptcyData = bankruptcyJson != null ? JsonConvert.DeserializeObject<BankruptcyData>(bankruptcyJson) : new BankruptcyData();
        var achievementsJson = SaveGame.GetString("achievements");
        achievementsData = achievementsJson != null ? JsonConvert.DeserializeObject<AchievementsData>(achievementsJson) : new AchievementsData();
        var settingsJson = SaveGame.GetString("settings");
        settingsData = settingsJson != null ? JsonConvert.DeserializeObject<SettingsData>(settingsJson) : new SettingsData();
        var detectionOfCheatingJson = SaveGame.GetString("detectionOfCheating");
        detectionOfCheatingData = detectionOfCheatingJson != null ? JsonConvert.DeserializeObject<DetectionOfCheatingData>(detectionOfCheatingJson) : new DetectionOfCheatingData();
        var reportProblemJson = SaveGame.GetString("reportProblem");
        reportProblemData = reportProblemJson != null ? JsonConvert.DeserializeObject<ReportProblemData>(reportProblemJson) : new ReportProblemData();
        var redeemCodeJson = SaveGame.GetString("redeemCode");
        redeemCodeData = redeemCodeJson != null ? JsonConvert.DeserializeObject<RedeemCodeData>(redeemCodeJson) : new RedeemCodeData();
        var offlineIncomeManagerJson = SaveGame.GetString("offlineIncomeManager");
        offlineIncomeManagerData = offlineIncomeManagerJson != null ? JsonConvert.DeserializeObject<OfflineIncomeManagerData>(offlineIncomeManagerJson) : new OfflineIncomeManagerData();
        // The upper-case key matches SaveNotifications, so the two must change together.
        var notificationsDataJson = SaveGame.GetString("NOTIFICATIONS");
        notificationsData = notificationsDataJson != null ? JsonConvert.DeserializeObject<NotificationsData>(notificationsDataJson) : new NotificationsData();
        var quickUpgradesDataJson = SaveGame.GetString("quickUpgrades");
        quickUpgradesData = quickUpgradesDataJson != null ? JsonConvert.DeserializeObject<QuickUpgradesData>(quickUpgradesDataJson) : new QuickUpgradesData();
        // When ResetFactory has recorded collected crystals, they are passed to Init on the object
        // just loaded or created.
        if(_amountOfCrystalsCollectedByQuickUpgradesAtStartGame > 0)
        	quickUpgradesData.Init(_amountOfCrystalsCollectedByQuickUpgradesAtStartGame);
        var buyingCrystalsDataJson = SaveGame.GetString("buyingCrystals");
        buyingCrystalsData = buyingCrystalsDataJson != null ? JsonConvert.DeserializeObject<BuyingCrystalsData>(buyingCrystalsDataJson) : new BuyingCrystalsData();
        var rawMaterialsDataJson = SaveGame.GetString("rawMaterials");
        rawMaterialsData = rawMaterialsDataJson != null ? JsonConvert.DeserializeObject<RawMaterialsData>(rawMaterialsDataJson) : new RawMaterialsData();
        var greatOfferJson = SaveGame.GetString("greatOffer");
        greatOfferData = greatOfferJson != null ? JsonConvert.DeserializeObject<GreatOfferData>(greatOfferJson) : new GreatOfferData();
        var scientistsDataJson = SaveGame.GetString("scientists");
        scientistsData = scientistsDataJson != null ? JsonConvert.DeserializeObject<ScientistsData>(scientistsDataJson) : new ScientistsData();
        var prestigeInformationDataJson = SaveGame.GetString("prestigeInformation");
        prestigeInformationData = prestigeInformationDataJson != null ? JsonConvert.DeserializeObject<PrestigeInformationData>(prestigeInformationDataJson) : new PrestigeInformationData();

        // Runs after all reads, so earnedMoney reflects the loaded current-prestige total.
        UpdateEarnedMoney();
        Firebase.Crashlytics.Crashlytics.SetCustomKey("username", nick);
    }

    /// <summary>
    /// Raises _earnedMoney to the largest of itself, the current-prestige earnings and a TotalCoins
    /// value in PlayerPrefs. It never lowers the value and does not save the result.
    /// </summary>
    private void UpdateEarnedMoney()
    {
        if(_earnedMoneyCurrentPrestige > _earnedMoney)
            _earnedMoney = _earnedMoneyCurrentPrestige;

        if(PlayerPrefs.HasKey("TotalCoins"))
        {
            // TotalCoins is parsed as ulong, so a non-numeric or negative string throws. For
            // example, earnedMoney 500 and TotalCoins 800 give 800.
            var oldTotalCoins = Convert.ToUInt64(PlayerPrefs.GetString("TotalCoins", "0"));
            if((Big_Integer)oldTotalCoins > _earnedMoney)
                _earnedMoney = (Big_Integer)oldTotalCoins;
        }
    }

    private void OnEnable()
    {
        // Load runs each time the save finishes loading. OnDisable removes both handlers, so
        // re-enabling does not register them twice.
        EventManager.AddListener("saveGameLoadingCompleted", Load);
        EventManager.AddListener<string, string>("registered", OnRegistered);
    }

    private void OnDisable()
    {
        EventManager.RemoveListener("saveGameLoadingCompleted", Load);
        EventManager.RemoveListener<string, string>("registered", OnRegistered);
    }

    public void SavePrestigeInformationData(PrestigeInformationData data)
    {
        SaveGame.SaveString("prestigeInformation", JsonConvert.SerializeObject(data));
    }

    public void SaveBonuses(BonusesData data)
    {
        SaveGame.SaveString("bonuses", JsonConvert.SerializeObject(data));
    }

    public void SaveMailbox(MailboxData data)
    {
        SaveGame.SaveString("mailbox", JsonConvert.SerializeObject(data));
    }

    public void SaveDailyLogin(DailyLoginData data)
    {
        SaveGame.SaveString("dailyLogin", JsonConvert.SerializeObject(data));
    }

    public void SaveTasks(TasksData data)
    {
        SaveGame.SaveString("tasks", JsonConvert.SerializeObject(data));
    }

    public void SaveProductionController(ProductionControllerData data)
    {
        SaveGame.SaveString("productionController", JsonConvert.SerializeObject(data));
    }

    /// <summary>
    /// Inserts or replaces the stand in ProductionController's own data, then saves that whole
    /// object under productionController.
    /// </summary>
    public void SaveStand(int id, StandData data)
    {
        if (Singleton<ProductionController>.Instance.data.stands.ContainsKey(id))
            Singleton<ProductionController>.Instance.data.stands[id] = data;
        else
            Singleton<ProductionController>.Instance.data.stands.Add(id, data);

        SaveGame.SaveString("productionController", JsonConvert.SerializeObject(Singleton<ProductionController>.Instance.data));
    }

    public void SaveStorehouse(StorehouseData data)
    {
        SaveGame.SaveString("storehouse", JsonConvert.SerializeObject(data));
    }

    public void SaveEra(EraData data)
    {
        SaveGame.SaveString("era", JsonConvert.SerializeObject(data));
    }

    public void SaveHumanResources(HumanResourcesData data)
    {
        SaveGame.SaveString("humanResources", JsonConvert.SerializeObject(data));
    }

    /// <summary>
    /// Static overload that saves HumanResources.data under the same key instead of a passed
    /// object.
    /// </summary>
    public static void SaveHumanResources()
    {
        SaveGame.SaveString("humanResources", JsonConvert.SerializeObject(HumanResources.data));
    }

    public void SaveProduction(ProductionData data)
    {
        SaveGame.SaveString("production", JsonConvert.SerializeObject(data));
    }

    public void SaveParking(ParkingData data)
    {
        SaveGame.SaveString("parking", JsonConvert.SerializeObject(data));
    }

    public void SaveCarSeller(CarSellerData data)
    {
        SaveGame.SaveString("carSeller", JsonConvert.SerializeObject(data));
    }

    public void SaveSubassemblies(SubassembliesData data)
    {
        SaveGame.SaveString("subassemblies", JsonConvert.SerializeObject(data));
    }

    public void SaveMerchant(MerchantData data)
    {
        SaveGame.SaveString("merchant", JsonConvert.SerializeObject(data));
    }

    /// <summary>
    /// Clearing the debt flag before SetMoney makes SetMoney save false together with the 10000
    /// start balance. Deleting the prestige key means the next Load reads prestige 0.
    /// </summary>
    public void OnBankruptcy()
    {
        _hasNegativeAmountOfMoney = false;
        SetMoney((Big_Integer)_startMoney, false);
        SetEarnedMoneyCurrentPrestige(0);
        SetFans(0);
        Singleton<SaveGame>.Instance.Remove("prestige");
        Singleton<Scientists>.Instance.OnResetFactory();
        ResetFactory();
    }

    /// <summary>
    /// Zeroes money and current-prestige earnings, wipes the factory, then grants the prestige
    /// rewards. The money reward goes through AddMoney, so it also counts toward earnedMoney,
    /// earnedMoneyCurrentPrestige and the Money achievement.
    /// </summary>
    public void OnPrestigeAdded(ulong money, long crystalsCount, float percentOfIncreasePriceOfCars)
    {
    	moneyWillBeReset = true;
    	SetMoney(0, false);
    	moneyWillBeReset = false;
        SetEarnedMoneyCurrentPrestige(0);
        Singleton<Scientists>.Instance.OnResetFactory();
        ResetFactory();
        // Called before each of the two reward calls below, since each of them shows a payment
        // animation.
        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
        AddMoney(money);
        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
        AddCrystals(crystalsCount, AnalyticsEvents.SourceOfCrystalEarnings.Prestige);
        AddPercentOfIncreasePriceOfCars(percentOfIncreasePriceOfCars);
    }

    /// <summary>
    /// Accumulates, so two prestiges of 5 percent give 10 in total.
    /// </summary>
    private void AddPercentOfIncreasePriceOfCars(float percent)
    {
        _percentOfIncreasePriceOfCars += percent;
        SaveGame.SaveFloat("percentOfIncreasePriceOfCars", _percentOfIncreasePriceOfCars);
    }

    /// <summary>
    /// Deletes the factory's saved sections, so a later Load recreates them as defaults.
    /// Currencies, settings, achievements, mailbox and permanent bonuses are kept.
    /// </summary>
    private void ResetFactory()
    {
        Singleton<Bonuses>.Instance.ResetNonPermanentBonuses();
        Singleton<SaveGame>.Instance.Remove("tasks");
        Singleton<SaveGame>.Instance.Remove("productionController");
        Singleton<SaveGame>.Instance.Remove("storehouse");
        Singleton<SaveGame>.Instance.Remove("era");
        Singleton<SaveGame>.Instance.Remove("humanResources");
        Singleton<SaveGame>.Instance.Remove("production");
        Singleton<SaveGame>.Instance.Remove("parking");
        Singleton<SaveGame>.Instance.Remove("carSeller");
        Singleton<SaveGame>.Instance.Remove("subassemblies");
        Singleton<SaveGame>.Instance.Remove("prestigeInformation");

        // Raw materials are wiped only when RawMaterials asks for it.
        if (Singleton<RawMaterials>.Instance.ShouldResetData())
            Singleton<SaveGame>.Instance.Remove("rawMaterials");

        // Read before quickUpgrades is deleted, because after that the in-memory object is the
        // only place the count remains.
        _amountOfCrystalsCollectedByQuickUpgradesAtStartGame = quickUpgradesData.collectedCrystals;
        Singleton<SaveGame>.Instance.Remove("quickUpgrades");
        // Resetting this lets the bankruptcy panel show again the next time.
        bankruptcyData.panelWasShown = false;
        SaveBankruptcy(bankruptcyData);
        Singleton<SaveGame>.Instance.Remove("hasNegativeAmountOfMoney");
    }

    private void SaveDateTime()
    {
        SaveGame.SaveString("dateTime", JsonConvert.SerializeObject(dateTime));
    }

    /// <summary>
    /// Saves the given time without changing the dateTime field.
    /// </summary>
    public void SaveDateTime(DateTime newDateTime)
    {
        SaveGame.SaveString("dateTime", JsonConvert.SerializeObject(newDateTime));
    }

    public void SaveStartOrCollectedOfDaysAchievementDateTime()
    {
        SaveGame.SaveString("startOrCollectedOfDaysAchievementDateTime", JsonConvert.SerializeObject(startOrCollectedOfDaysAchievementDateTime));
    }

    /// <summary>
    /// Fast-forwards the game clock for time spent away. For example, 100 offline seconds at
    /// acceleration 4 add 400 game seconds.
    /// </summary>
    public void AddOflineTime(long offlineTime)
    {
        dateTime = dateTime.AddSeconds(offlineTime * acceleration);
        SaveDateTime();
    }

    public void SaveTutorial(TutorialData data)
    {
        SaveGame.SaveString("tutorial", JsonConvert.SerializeObject(data));
    }

    public void SaveBankruptcy(BankruptcyData data)
    {
        SaveGame.SaveString("bankruptcy", JsonConvert.SerializeObject(data));
    }

    public void SaveAchievements(AchievementsData data)
    {
        SaveGame.SaveString("achievements", JsonConvert.SerializeObject(data));
    }

    public void SaveSettings(SettingsData data)
    {
        SaveGame.SaveString("settings", JsonConvert.SerializeObject(data));
    }

    public void SaveDetectionOfCheating(DetectionOfCheatingData data)
    {
        SaveGame.SaveString("detectionOfCheating", JsonConvert.SerializeObject(data));
    }

    public void SaveReportProblem(ReportProblemData data)
    {
        SaveGame.SaveString("reportProblem", JsonConvert.SerializeObject(data));
    }

    public void SaveRedeemCode(RedeemCodeData data)
    {
        SaveGame.SaveString("redeemCode", JsonConvert.SerializeObject(data));
    }

    public void SaveOfflineIncomeManager(OfflineIncomeManagerData data)
    {
        SaveGame.SaveString("offlineIncomeManager", JsonConvert.SerializeObject(data));
    }

    public void SaveNotifications(NotificationsData data)
    {
        SaveGame.SaveString("NOTIFICATIONS", JsonConvert.SerializeObject(data));
    }

    public void SaveQuickUpgrades(QuickUpgradesData data)
    {
        SaveGame.SaveString("quickUpgrades", JsonConvert.SerializeObject(data));
    }

    public void SaveBuyingCrystals(BuyingCrystalsData data)
    {
        SaveGame.SaveString("buyingCrystals", JsonConvert.SerializeObject(data));
    }

    public void SaveRawMaterials(RawMaterialsData data)
    {
        SaveGame.SaveString("rawMaterials", JsonConvert.SerializeObject(data));
    }

    public void SaveGreatOffer(GreatOfferData data)
    {
        SaveGame.SaveString("greatOffer", JsonConvert.SerializeObject(data));
    }

    public void SaveScientists(ScientistsData data)
    {
        SaveGame.SaveString("scientists", JsonConvert.SerializeObject(data));
    }

    public int GetPrestige()
    {
        return _prestige;
    }

    public Big_Integer money
    {
        get { return _money; }
    }

    public long crystals
    {
        get { return _crystals; }
    }

    public long fans
    {
        get { return _fans; }
    }

    public int prestige
    {
        get { return _prestige; }
    }

    public float percentOfIncreasePriceOfCars
    {
        get { return _percentOfIncreasePriceOfCars; }
    }

	public bool hasNegativeAmountOfMoney
	{
		get { return _hasNegativeAmountOfMoney; }
	}

    public Big_Integer earnedMoney
    {
        get { return _earnedMoney; }
    }

    public Big_Integer earnedMoneyCurrentPrestige
    {
        get { return _earnedMoneyCurrentPrestige; }
    }

    /// <summary>
    /// Each money change in this class ends here. It stores the value, fires moneyAmountChanged,
    /// saves money and the debt flag together, optionally refreshes the top bar, and reports to the
    /// server.
    /// </summary>
    public static void SetMoney(Big_Integer amount, bool flash = true)
    {
        Instance._money = amount;

        EventManager.TriggerEvent("moneyAmountChanged");

        SaveGame.SaveBig_Integer("money", Instance._money);
		// Because the flag is saved with every balance, callers must set _hasNegativeAmountOfMoney
		// before calling, or the old flag is written.
		SaveGame.SaveBool("hasNegativeAmountOfMoney", Instance.hasNegativeAmountOfMoney);

		if(flash) Singleton<TopBar>.Instance.UpdateMoney();

		Singleton<ApiManager>.Instance.SavePlayersMoney();
    }

    /// <summary>
    /// Drops the sign, so -150 becomes 150 and a debt is marked by the flag alone. For
    /// long.MinValue, Math.Abs throws.
    /// </summary>
    public static void SetMoney(long amount, bool flash = true)
    {
        SetMoney((Big_Integer)Convert.ToUInt64(Math.Abs(amount)), flash);
    }

    public static void SetEarnedMoney(Big_Integer amount)
    {
        Instance._earnedMoney = amount;

        SaveGame.SaveBig_Integer("earnedMoney", Instance._earnedMoney);

        Singleton<ApiManager>.Instance.SavePlayersEarnedMoney();
    }

    public static void SetEarnedMoneyCurrentPrestige(Big_Integer amount)
    {
        Instance._earnedMoneyCurrentPrestige = amount;

        SaveGame.SaveBig_Integer("earnedMoneyCurrentPrestige", Instance._earnedMoneyCurrentPrestige);
    }

    /// <summary>
    /// No range check here; SubtractCrystals is the path that refuses to go below zero.
    /// </summary>
    public static void SetCrystals(long amount, bool flash = true)
    {
        Instance._crystals = amount;

        EventManager.TriggerEvent("crystalsAmountChanged");

        SaveGame.SaveLong("crystals", Instance._crystals);

        if(flash) Singleton<TopBar>.Instance.UpdateCrystals();

        Singleton<ApiManager>.Instance.SavePlayersCrystals();
    }

    /// <summary>
    /// Unlike the other setters, it always refreshes the top bar and passes the new count with the
    /// event.
    /// </summary>
    public static void SetFans(long amount)
    {
        Instance._fans = amount;

        EventManager.TriggerEvent("fansAmountChanged", Instance._fans);

        SaveGame.SaveLong("fans", Instance._fans);

        Singleton<TopBar>.Instance.UpdateFans();

        Singleton<ApiManager>.Instance.SavePlayersFans();
    }

    /// <summary>
    /// Earned totals rise by the full amount, even when it only pays off debt. With a debt of 300:
    /// adding 100 leaves a debt of 200. Adding 500 gives newMoneyAmount -200, clears the flag, and
    /// SetMoney(long) stores 200. Adding exactly 300 leaves 0 with no debt.
    /// </summary>
    public static void AddMoney(ulong amount, float delay = 0)
    {
        SetEarnedMoney(Instance._earnedMoney + amount);
	    SetEarnedMoneyCurrentPrestige(Instance._earnedMoneyCurrentPrestige + amount);
		
        if (!Instance.hasNegativeAmountOfMoney)
            SetMoney(Instance._money + amount);
        else
        {
            var newMoneyAmount = Convert.ToInt64(Instance._money) - Convert.ToInt64(amount);

			if (newMoneyAmount <= 0)
			{
				// The flag is cleared before SetMoney, so the saved flag matches the non-negative
				// balance.
				Instance._hasNegativeAmountOfMoney = false;
				SetMoney(newMoneyAmount);
			}
			else
			{
				SetMoney(Instance._money - amount);
			}
        }

        // The animation shows the full amount, even when part of it only reduced debt.
        Singleton<PaymentAnimation>.Instance.Show(Convert.ToInt64(amount), Sprites.moneySprite, false, delay);
        
        Singleton<Achievements>.Instance.AddAmountToAchievement(Convert.ToInt64(amount), AchievementType.Money);
    }

    /// <summary>
    /// A negative amount throws OverflowException in Convert.ToUInt64 instead of subtracting.
    /// </summary>
    public static void AddMoney(int amount)
    {
        AddMoney(Convert.ToUInt64(amount), 0f);
    }

    /// <summary>
    /// A value above long.MaxValue throws in Convert.ToInt64.
    /// </summary>
    public static bool SubtractCrystals(ulong amount)
    {
        return SubtractCrystals(Convert.ToInt64(amount));
    }

    /// <summary>
    /// Coroutine: after one second it asks the server for the company of the current nick and saves
    /// company_name from the reply.
    /// </summary>
    public IEnumerator TryToLoadCompanyNameFromServer()
    {
        yield return new WaitForSeconds(1);

        Singleton<ApiManager>.Instance.GetPlayersCompany(nick, (JObject message) =>
        {
            var playerData = JsonConvert.DeserializeObject<PlayerJSON>(message.ToString(Formatting.None));
            company = playerData.company_name;
            SaveGame.SaveString("company", company);
        });
    }

    /// <summary>
    /// Handles the registered event and ignores an empty name. Otherwise it stores the company name
    /// as nick and grants 10000 money and 45 crystals without a top-bar flash.
    /// </summary>
    private void OnRegistered(string companyName, string companyCode)
    {
        if (string.IsNullOrEmpty(companyName))
        return;

        nick = companyName;
        SaveGame.SaveString("nick", companyName);

        SetMoney((Big_Integer)_startMoney, false);

        SetCrystals(_startCrystals, false);

        // The game clock and the Days span both start from local time, not DateTimeUtcNow.
        dateTime = DateTime.Now;
        startOrCollectedOfDaysAchievementDateTime = dateTime;
        StartCoroutine(UpdateDateTime(0.5f));
        SaveDateTime();
        SaveStartOrCollectedOfDaysAchievementDateTime();
        PlayerPrefs.SetString("Nick was saved", nick);
        Firebase.Crashlytics.Crashlytics.SetCustomKey("username", nick);
    }

    /// <summary>
    /// Each tick adds acceleration times _tickInSeconds game seconds, saves the clock, and sets the
    /// Days achievement to the whole days elapsed. For example, 2.7 days counts as 2.
    /// </summary>
    IEnumerator UpdateDateTime(float seconds)
    {
        // Returns before setting anything when a loop is already running.
        if (_isUpdatingDateTime)
            yield break;

        _isUpdatingDateTime = true;

        yield return new WaitForSeconds(seconds);

        while (true)
        {
            // The clock advances and saves only in the scene named Game; elsewhere the loop only
            // waits.
            if (SceneManager.GetActiveScene().name == "Game")
            {
                dateTime = dateTime.AddSeconds(acceleration * _tickInSeconds);
                SaveDateTime();
                Singleton<Achievements>.Instance.SetAmountForAchievement(Convert.ToInt64(Mathf.FloorToInt((float)(dateTime - startOrCollectedOfDaysAchievementDateTime).TotalDays)), AchievementType.Days);
            }

            yield return new WaitForSeconds(_tickInSeconds);
        }
    }

    /// <summary>
    /// Shared by AddPrestige and SetPrestige. It saves the value, refreshes the top bar, adds 1 to
    /// the Prestige achievement and reports to the server. So SetPrestige also adds 1, whatever the
    /// size of the change.
    /// </summary>
    static void OnPrestigeWasChanged()
    {
        SaveGame.SaveInt("prestige", Instance._prestige);

        Singleton<TopBar>.Instance.UpdatePrestige();

        Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.Prestige);

        Singleton<ApiManager>.Instance.SavePlayersPrestige();
    }

    public static void AddPrestige()
    {
        Instance._prestige++;
        OnPrestigeWasChanged();
    }

    public static void SetPrestige(int requiredPrestige)
    {
        // No range check, so a lower value is saved as is.
        Instance._prestige = requiredPrestige;

        OnPrestigeWasChanged();
    }

    private static bool HasEnough(Big_Integer propertyAmount, Big_Integer amount)
    {
        return propertyAmount >= amount;
    }
    
    private static bool HasEnough(long propertyAmount, long amount)
    {
        return propertyAmount >= amount;
    }

    /// <summary>
    /// Always false while in debt, even for 0, so any check through it fails until AddMoney clears
    /// the debt.
    /// </summary>
    public static bool HasEnoughMoney(Big_Integer amount)
    {
		return !Instance._hasNegativeAmountOfMoney && HasEnough(Instance.money, amount);
	}

    public static bool HasEnoughCrystals(long amount)
    {
        return HasEnough(Instance._crystals, amount);
    }

    public static bool HasEnoughFans(long amount)
    {
        return HasEnough(Instance._fans, amount);
    }

    /// <summary>
    /// Takes what is there and records the rest as debt. With 100 and no debt, subtracting 250
    /// gives 100 - 250 = -150, stored as 150 with the flag set. With a debt of 150, subtracting 50
    /// gives 150 + 50 = 200 of debt.
    /// </summary>
    public static void SubtractMoney(ulong amount)
    {
	    bool hadNegativeAmountOfMoney = Instance._hasNegativeAmountOfMoney;

	    if (!HasEnoughMoney(amount))
        {
            Instance._hasNegativeAmountOfMoney = true;
	    	long money = Convert.ToInt64(Instance._money);
		    long submittedMoney = Convert.ToInt64(amount);
		    long multiplier = hadNegativeAmountOfMoney ? 1 : -1;
            SetMoney(money + submittedMoney * multiplier);
        }
        else
			SetMoney(Instance._money - amount);

        Singleton<PaymentAnimation>.Instance.Show(Convert.ToInt64(amount), Sprites.moneySprite, true);
    }

    /// <summary>
    /// A negative amount throws OverflowException in Convert.ToUInt64; the int overload below does
    /// the same.
    /// </summary>
    public static void SubtractMoney(long amount)
    {
        SubtractMoney(Convert.ToUInt64(amount));
    }

    public static void SubtractMoney(int amount)
    {
        SubtractMoney(Convert.ToUInt64(amount));
    }

    /// <summary>
    /// Returns false and changes nothing when crystals are short, so the balance never goes below
    /// zero through this path.
    /// </summary>
    public static bool SubtractCrystals(long amount)
    {
        if (!HasEnoughCrystals(amount))
            return false;

        SetCrystals(Instance._crystals - amount);

        Singleton<PaymentAnimation>.Instance.Show(amount, Sprites.crystalsSprite, true);

        return true;
    }

    /// <summary>
    /// Coroutine that waits one frame first; the success result is discarded.
    /// </summary>
    public static IEnumerator SubtractCrystalsInNextFrame(long amount)
    {
        yield return null;
        SubtractCrystals(amount);
    }

    /// <summary>
    /// Coroutine overload: the amount is added after the delay in seconds, with no extra delay on
    /// the payment animation.
    /// </summary>
    public static IEnumerator AddMoney(float delay, long amount)
    {
        yield return new WaitForSeconds(delay);
        AddMoney(amount);
    }

	/// <summary>
	/// Adds with no cap, shows the crystal animation and counts toward the Crystals achievement.
	/// </summary>
	public static void AddCrystals(long amount, AnalyticsEvents.SourceOfCrystalEarnings source)
	{
		SetCrystals(Instance._crystals + amount);
		
		Singleton<PaymentAnimation>.Instance.Show(amount, Sprites.crystalsSprite, false);

		Singleton<Achievements>.Instance.AddAmountToAchievement(amount, AchievementType.Crystals);
    }

	/// <summary>
	/// A negative amount throws OverflowException in Convert.ToUInt64.
	/// </summary>
	public static void AddMoney(long amount, float delay = 0)
    {
        AddMoney(Convert.ToUInt64(amount), delay);
    }
}
