/*
 * Runs the game's clickable powerups (planes, gnomes, kites and roes) and keeps one of each kind
 * prepared. In Awake it collects spawn-position transforms and powerup components from child
 * containers. Prepare arms the first round once, after the save and quick upgrades have loaded.
 * Event handlers then re-arm a powerup of the same kind each time one hides, and route clicks
 * either to the powerup itself or to the double-reward panel. A coroutine launches a burst of
 * extra planes, and factor getters turn active kite and roe bonuses into multipliers for other
 * systems.
 */
#define ENABLE_LOG

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

public class PowerupsController : Singleton<PowerupsController>
{
    private const float MANY_POWERUPS_SHOW_UP_MIN_TIMEOUT = 10.0f; // In seconds
    private const float MANY_POWERUPS_SHOW_UP_MAX_TIMEOUT = 15.0f; // In seconds
    private const string TESTING_WARNING = "Powerups are using shortened testing show up timeouts. Be sure to change `PowerupsController.isTestingMode` to `false` before building APK."; 

    /// <summary>
    /// Public static flag that is not read inside this class; GetRandomTestingTimeout logs its
    /// warning on every call regardless of it.
    /// </summary>
    public static bool isTestingMode = false;

    public static Vector2 initialPosition = new Vector2(-10, 0);

    /// <summary>
    /// Static lists shared through the class and refilled in Awake; they hold the direct children
    /// of the position containers in hierarchy order.
    /// </summary>
    public static readonly List<Transform> gnomePositions = new List<Transform>();
    public static readonly List<Transform> kitePositions = new List<Transform>();
    public static readonly List<Transform> roePositions = new List<Transform>();

    [SerializeField] private Transform _planePowerupsContainer;
    [SerializeField] private Transform _gnomePowerupsContainer;
    [SerializeField] private Transform _kitePowerupsContainer;
    [SerializeField] private Transform _roePowerupsContainer;

    [SerializeField] private Transform _gnomePositionsContainer;
    [SerializeField] private Transform _kitePositionsContainer;
    [SerializeField] private Transform _roePositionsContainer;

    [SerializeField] private List<PlanePowerup> manyPlanes;

    /// <summary>
    /// Filled once in Awake. The plane list's order matters: its last entry is treated as the super
    /// plane.
    /// </summary>
    private readonly List<PlanePowerup> _planePowerups = new List<PlanePowerup>();
    private readonly List<GnomePowerup> _gnomePowerups = new List<GnomePowerup>();
    private readonly List<KitePowerup> _kitePowerups = new List<KitePowerup>();
    private readonly List<RoePowerup> _roePowerups = new List<RoePowerup>();

    /// <summary>
    /// WaitForSeconds instances are cached so the coroutine can yield them repeatedly without
    /// allocating new ones.
    /// </summary>
    private readonly WaitForSeconds WaitFor100Milliseconds = new WaitForSeconds(0.1f);
    private readonly WaitForSeconds WaitFor3Seconds = new WaitForSeconds(3);
    private const string COUNTDOWN_RESOURCE_PATH = "Countdown";

    /// <summary>
    /// Starts as DateTime.MinValue, so until the first burst only the random roll limits
    /// CanShowManyPlanesCoroutine.
    /// </summary>
    private DateTime planesShownAtDateTimeUtc;

    private const float MANY_PLANES_SHOW_UP_MIN_INTERVAL = 120f; // In seconds
    private const float MANY_PLANES_ANIMATION_CHANCE_PER_TRY = 0.25f;

    /// <summary>
    /// Guards Prepare so the first round is armed once, even though both Start and the loading
    /// event can call it.
    /// </summary>
    private bool _localRewardsSetAsMax = false;

    private void OnEnable()
    {
        // Subscriptions must match the removals in OnDisable by name and delegate signature, or
        // handlers stay attached after the object is disabled.
        EventManager.AddListener("quickUpgradesLoadingCompleted", Prepare);
        EventManager.AddListener<string>("powerupHidden", OnPowerupHidden);
        EventManager.AddListener<string, string>("powerupClicked", OnPowerupClicked);
    }

    private void OnDisable()
    {
        EventManager.RemoveListener("quickUpgradesLoadingCompleted", Prepare);
        EventManager.RemoveListener<string>("powerupHidden", OnPowerupHidden);
        EventManager.RemoveListener<string, string>("powerupClicked", OnPowerupClicked);
    }

    private void Awake()
    {
        // Runs before Start and any Prepare call, so the powerup lists are filled before anything
        // indexes into them.
        FindPowerupsPositions();
        FindPowerups();
    }

    private void Start()
    {
        // If the save is not loaded yet, preparation waits for the "quickUpgradesLoadingCompleted"
        // event instead.
        if (SaveGame.IsGameLoaded())
        {
            Prepare();
        }
    }

    public bool CanShowManyPlanesCoroutine()
    {
        // Each call has a 25% chance, and it passes only if more than 120 seconds have gone by
        // since ShowManyPlanes last began.
        return Random.value < MANY_PLANES_ANIMATION_CHANCE_PER_TRY
               && (Player.DateTimeUtcNow() - planesShownAtDateTimeUtc).TotalSeconds > MANY_PLANES_SHOW_UP_MIN_INTERVAL;
    }

    public static float GetRandomTestingTimeout()
    {
        Debug.LogWarning(TESTING_WARNING);
        // Float range, so the result lies anywhere from 10 to 15 seconds.
        return Random.Range(MANY_POWERUPS_SHOW_UP_MIN_TIMEOUT, MANY_POWERUPS_SHOW_UP_MAX_TIMEOUT);
    }

    private void FindPowerupsPositions()
    {
        gnomePositions.Clear();
        kitePositions.Clear();
        roePositions.Clear();

        foreach (Transform gnomePosition in _gnomePositionsContainer)
        {
            gnomePositions.Add(gnomePosition);
        }

        foreach (Transform kitePosition in _kitePositionsContainer)
        {
            kitePositions.Add(kitePosition);
        }

        foreach (Transform roePosition in _roePositionsContainer)
        {
            roePositions.Add(roePosition);
        }
    }

    private void FindPowerups()
    {
        foreach (Transform planePowerup in _planePowerupsContainer)
        {
            // Adds whatever GetComponent returns for each direct child, so every child is expected
            // to carry the matching component.
            _planePowerups.Add(planePowerup.GetComponent<PlanePowerup>());
        }

        foreach (Transform gnomePowerup in _gnomePowerupsContainer)
        {
            _gnomePowerups.Add(gnomePowerup.GetComponent<GnomePowerup>());
        }

        foreach (Transform kitePowerup in _kitePowerupsContainer)
        {
            _kitePowerups.Add(kitePowerup.GetComponent<KitePowerup>());
        }

        foreach (Transform roePowerup in _roePowerupsContainer)
        {
            _roePowerups.Add(roePowerup.GetComponent<RoePowerup>());
        }
    }

    private void Prepare()
    {
        if (_localRewardsSetAsMax)
        {
            return;
        }
        else
        {
            _localRewardsSetAsMax = true;
        }

        PrepareNextPlanePowerup();
        PrepareNextGnomePowerup();
        // The bonus-active flags below are read only after PowerupBonuses.Prepare() has run, so a
        // kite or roe is armed only when its bonus is not already active.
        PowerupBonuses.Prepare();

        if (!PowerupBonuses.kiteBonusIsActive)
        {
            PrepareNextKitePowerup();
        }

        if (!PowerupBonuses.roeBonusIsActive)
        {
            PrepareNextRoePowerup();
        }
    }

    private void OnPowerupHidden(string powerupType)
    {
        switch (powerupType)
        {
            // Both plane variants draw from the same plane pool, and an unrecognised type string
            // does nothing.
            case "Plane":
                PrepareNextPlanePowerup();
                break;
            case "Fast plane":
                PrepareNextPlanePowerup();
                break;
            case "Kite":
                PrepareNextKitePowerup();
                break;
            case "Roe":
                PrepareNextRoePowerup();
                break;
            case "Gnome":
                PrepareNextGnomePowerup();
                break;
        }
    }

    private void OnPowerupClicked(string powerupType, string powerupId)
    {
        DefaultPowerup powerup = FindPowerupById(powerupType, powerupId);
        // Kites, and roes other than InstantSellCars, go to the double-reward panel; every other
        // powerup runs its click directly.
        if (powerup is KitePowerup || (powerup is RoePowerup roe && roe.roePowerupType != RoePowerupType.InstantSellCars))
            DoublePowerup.Instance.ShowPanel(powerup);
        else
            powerup.OnPowerupClick();
    }

    private DefaultPowerup FindPowerupById(string powerupType, string powerupId)
    {
        switch (powerupType)
        {
            case "Plane":
            case "Fast plane":
                // Linear search by id; an unknown type returns null.
                return _planePowerups.FirstOrDefault(powerupMatching => powerupMatching.powerupId == powerupId);
            case "Gnome":
                return _gnomePowerups.FirstOrDefault(powerupMatching => powerupMatching.powerupId == powerupId);
            case "Kite":
                return _kitePowerups.FirstOrDefault(powerupMatching => powerupMatching.powerupId == powerupId);
            case "Roe":
                return _roePowerups.FirstOrDefault(powerupMatching => powerupMatching.powerupId == powerupId);
            default:
                return null;
        }
    }

    private void PrepareNextPlanePowerup()
    {
        // The super-plane chance is 33 percent plus the SuperPlaneChances upgrade value. For
        // example, an upgrade value of 10 gives a roll under 43 out of 100.
        bool hasSuperPlane = Random.Range(0f, 100f) < 33f + Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.SuperPlaneChances, false, false);
        // The int overload of Random.Range excludes its max, so the regular pick covers indices 0
        // to Count-2 and never lands on the last (super) plane.
        PlanePowerup planePowerup = hasSuperPlane ? _planePowerups.Last() : _planePowerups[Random.Range(0, _planePowerups.Count - 1)];
        planePowerup.Prepare();
    }

    private void PrepareNextKitePowerup()
    {
        // Uniform pick over every kite, since the int max is exclusive and equals Count.
        int index = Random.Range(0, _kitePowerups.Count);
        KitePowerup kitePowerup = _kitePowerups[index];
        kitePowerup.Prepare();
    }

    private void PrepareNextRoePowerup()
    {
        int index = Random.Range(0, _roePowerups.Count);
        RoePowerup roePowerup = _roePowerups[index];
        roePowerup.Prepare();
    }

    private void PrepareNextGnomePowerup()
    {
        int index = Random.Range(0, _gnomePowerups.Count);
        GnomePowerup gnomePowerup = _gnomePowerups[index];
        gnomePowerup.Prepare();
    }

    public IEnumerator ShowManyPlanes(UnityAction completionCallback)
    {
        // The timestamp is set before any waiting, so CanShowManyPlanesCoroutine stays false for
        // the next 120 seconds even while this burst runs.
        planesShownAtDateTimeUtc = Player.DateTimeUtcNow();
        ShowPlaneCountdownAnimation();
        yield return WaitFor3Seconds;
        // Planes appear 0.1 s apart after the 3 s countdown. With 5 planes, the callback fires
        // about 3.5 s after the start.
        for (int i = 0; i < manyPlanes.Count; i++)
        {
            PlanePowerup manyowerup = manyPlanes[i];
            manyowerup.Prepare();
            yield return WaitFor100Milliseconds;
        }

        completionCallback.Invoke();
    }

    private void ShowPlaneCountdownAnimation()
    {
        GameObject countdownObject =
            (GameObject) Instantiate(Resources.Load(COUNTDOWN_RESOURCE_PATH),
                PanelManager.Instance.transform);
        // Moved to first in its parent's sibling order, which for UI draws it beneath the panel's
        // other children.
        countdownObject.transform.SetAsFirstSibling();
    }


    public static KitePowerup GetKitePowerupById(string kitePowerupId)
    {
        // Static access through the singleton instance; returns the first kite with a matching id,
        // or null.
        foreach (KitePowerup kitePowerup in Instance._kitePowerups)
        {
            if (kitePowerup.powerupId == kitePowerupId)
            {
                return kitePowerup;
            }
        }

        return null;
    }

    public static RoePowerup GetRoePowerupById(string roePowerupId)
    {
        foreach (RoePowerup roePowerup in Instance._roePowerups)
        {
            if (roePowerup.powerupId == roePowerupId)
            {
                return roePowerup;
            }
        }

        return null;
    }

    public float GetCheaperRawMaterialsFactor()
    {
        if (!KitePowerup.cheaperRawMaterialsPowerupIsOn)
        {
            return 1.0f;
        }

        const float MAX_REWARD_FACTOR = 1f;
        const float MIN_REWARD_FACTOR = 1f;

        // Returns 1 when the bonus is off. Otherwise it computes 1 - |1 - bonusFactor|, so a
        // bonusFactor of 0.8 gives 0.8, and 1.2 also gives 0.8. A kite of this type is expected to
        // exist in the list.
        return MAX_REWARD_FACTOR - Mathf.Abs(MIN_REWARD_FACTOR - _kitePowerups.FirstOrDefault(powerup => powerup.kitePowerupType == KitePowerupType.CheaperRawMaterials).bonusFactor);
    }

    public float GetCheaperBuildingsUpgradeFactor()
    {
        if (!KitePowerup.cheaperBuildingsUpgradePowerupIsOn)
        {
            return 1.0f;
        }

        const float MAX_REWARD_FACTOR = 1f;
        const float MIN_REWARD_FACTOR = 1f;

        // Same formula as the raw-materials factor, applied to the CheaperBuildingsUpgrade kite: a
        // bonusFactor of 0.7 yields 0.7.
        return MAX_REWARD_FACTOR - Mathf.Abs(MIN_REWARD_FACTOR - _kitePowerups.FirstOrDefault(powerup => powerup.kitePowerupType == KitePowerupType.CheaperBuildingsUpgrade).bonusFactor);
    }
    public float GetFasterCarsProductionFactor()
    {
        if (!RoePowerup.fasterCarsProductionPowerupIsOn)
        {
            return 1;
        }

        const float MAX_REWARD_FACTOR = 1f;
        const float MIN_REWARD_FACTOR = 1f;

        // Same 1 - |1 - bonusFactor| mapping, taken from the FasterCarsProduction roe; 1 when that
        // bonus is off.
        return MAX_REWARD_FACTOR - Mathf.Abs(MIN_REWARD_FACTOR - _roePowerups.FirstOrDefault(powerup => powerup.roePowerupType == RoePowerupType.FasterCarsProduction).bonusFactor);
    }
    public float GetFasterCarsSellingFactor()
    {
        if (!RoePowerup.fasterCarsSellingPowerupIsOn)
        {
            return 1;
        }

        const float MAX_REWARD_FACTOR = 1f;
        const float MIN_REWARD_FACTOR = 1f;

        // Same mapping for the FasterCarsSelling roe; a bonusFactor of 0.5 gives 0.5.
        return MAX_REWARD_FACTOR - Mathf.Abs(MIN_REWARD_FACTOR - _roePowerups.FirstOrDefault(powerup => powerup.roePowerupType == RoePowerupType.FasterCarsSelling).bonusFactor);
    }

    public float GetMoreExpensiveCarsFactor()
    {
        if (!RoePowerup.moreExpensiveCarsPowerupIsOn)
        {
            return 1;
        }

        // Unlike the getters above, the roe's bonusFactor is returned as is, so a factor of 1.5
        // stays 1.5.
        return _roePowerups.FirstOrDefault(powerup => powerup.roePowerupType == RoePowerupType.MoreExpensiveCars).bonusFactor;
    }

    public float GetHigherTapPowerFactor()
    {
        if (!KitePowerup.higherTapPowerPowerupIsOn)
        {
            return 0;
        }

        // Returns an additive amount rather than a multiplier: 0 when off, and a bonusFactor of
        // 1.5 gives 0.5.
        return _kitePowerups.FirstOrDefault(powerup => powerup.kitePowerupType == KitePowerupType.HigherTapPower).bonusFactor - 1;
    }
}
