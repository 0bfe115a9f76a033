/*
 * Runs two independent timed bonuses, kite and roe. Each has a coroutine that counts down the
 * seconds left, shows them on its panel label and saves progress to SaveGame at most about once a
 * second. Activating a bonus sets the static flag on KitePowerup or RoePowerup that matches the
 * powerup type, then starts the countdown. When the countdown ends, all three flags of that family
 * are cleared, the panel is hidden and "powerupHidden" is raised. Prepare restores the saved state
 * once and restarts the countdowns for bonuses that still have time left.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

public class PowerupBonuses : Singleton<PowerupBonuses>
{
    private const int statusCode = 1;

    public Transform panelsContainer;
    public GameObject kitePanel;
    public GameObject roePanel;
    public Text kitePanelTimeLeft, roePanelTimeLeft;

    /// <summary>
    /// Static, so other code can check them; they are true only while a countdown is running or
    /// after a positive saved time has been loaded.
    /// </summary>
    public static bool kiteBonusIsActive, roeBonusIsActive;
    /// <summary>
    /// Seconds remaining. These are persisted and are the only thing that decides whether a bonus
    /// is active after loading.
    /// </summary>
    private float kiteBonusTimeLeft, roeBonusTimeLeft;
    /// <summary>
    /// savingTime holds the time of the last save and drives the one-second save throttle.
    /// </summary>
    private DateTime savingTime, lastKiteBonusActivationTime, lastRoeBonusActivationTime;
    private string lastKitePowerupId, lastRoePowerupId;
    private float secondsOffline;
    /// <summary>
    /// Assigned only inside the setPanelState callback of GetPowerupInfoPanel, then reused while
    /// the panel stays visible.
    /// </summary>
    private PowerupInfoPanel info;
    /// <summary>
    /// Guards _LoadPowerupsState so the saved state is read and applied only once per instance.
    /// </summary>
    private bool loaded = false;

    protected PowerupBonuses() { }

    /// <summary>
    /// It should only be called after coming back to the game
    /// </summary>
    public static void Prepare()
    {
        Instance._Prepare();
    }

    private void _Prepare()
    {
        // Resetting the save clock here means the first throttled save happens at least one second
        // after resuming.
        savingTime = DateTime.UtcNow;
        _LoadPowerupsState();

        if (kiteBonusIsActive)
            StartCoroutine(KiteBonusCoroutine());
        if (roeBonusIsActive)
            StartCoroutine(RoeBonusCoroutine());
    }

    private void _LoadPowerupsState()
    {
        if (loaded == true)
            return;

        kiteBonusTimeLeft = SaveGame.GetFloat("kiteBonusTimeLeft", 0);
        roeBonusTimeLeft = SaveGame.GetFloat("roeBonusTimeLeft", 0);
        // The default of 0 for a missing key leaves the bonus inactive, so a fresh save starts
        // with no bonus running.
        kiteBonusIsActive = kiteBonusTimeLeft > 0;
        roeBonusIsActive = roeBonusTimeLeft > 0;

        if (kiteBonusIsActive)
        {
            // If the lookup by this id finds no powerup, no type flag is set, but the bonus still
            // counts down because kiteBonusIsActive is already true.
            lastKitePowerupId = SaveGame.GetString("lastKitePowerupId", null);
            var kitePowerup = PowerupsController.GetKitePowerupById(lastKitePowerupId);

            if (kitePowerup != null)
            {
                if (kitePowerup.kitePowerupType == KitePowerupType.CheaperBuildingsUpgrade)
                    KitePowerup.cheaperBuildingsUpgradePowerupIsOn = true;
                else if (kitePowerup.kitePowerupType == KitePowerupType.CheaperRawMaterials)
                    KitePowerup.cheaperRawMaterialsPowerupIsOn = true;
                else if (kitePowerup.kitePowerupType == KitePowerupType.HigherTapPower)
                    KitePowerup.higherTapPowerPowerupIsOn = true;
            }
        }
        if (roeBonusIsActive)
        {
            lastRoePowerupId = SaveGame.GetString("lastRoePowerupId", null);
            var roePowerup = PowerupsController.GetRoePowerupById(lastRoePowerupId);

            if (roePowerup != null)
            {
                if (roePowerup.roePowerupType == RoePowerupType.FasterCarsProduction)
                    RoePowerup.fasterCarsProductionPowerupIsOn = true;
                else if (roePowerup.roePowerupType == RoePowerupType.FasterCarsSelling)
                    RoePowerup.fasterCarsSellingPowerupIsOn = true;
                else if (roePowerup.roePowerupType == RoePowerupType.MoreExpensiveCars)
                    RoePowerup.moreExpensiveCarsPowerupIsOn = true;
            }
        }

        loaded = true;
    }

    private void SavePowerupsState()
    {
        SaveGame.SaveFloat("kiteBonusTimeLeft", kiteBonusTimeLeft, false);
        SaveGame.SaveFloat("roeBonusTimeLeft", roeBonusTimeLeft, false);

        // Ids are written only for a running bonus; after expiry the previously saved id is left
        // as it was.
        if (kiteBonusIsActive)
            SaveGame.SaveString("lastKitePowerupId", lastKitePowerupId, false);
        if (roeBonusIsActive)
            SaveGame.SaveString("lastRoePowerupId", lastRoePowerupId, false);

        savingTime = DateTime.UtcNow;
    }

    private void AttemptToSavePowerupsState()
    {
        // The coroutines tick every 0.2 s, so this writes roughly on every fifth tick instead of
        // on every tick.
        if (DateTime.UtcNow - savingTime > TimeSpan.FromSeconds(1))
            SavePowerupsState();
    }

    private void UpdateBonusesPanelKite()
    {
        // TimeSpan.Minutes drops hours: 125.4 s shows "2:05", and 3700 s (1 h 1 m 40 s) shows
        // "1:40".
        TimeSpan t = TimeSpan.FromSeconds(kiteBonusTimeLeft);

        kitePanelTimeLeft.text = t.Minutes + ":" + t.Seconds.ToString("00");
    }

    private void UpdateBonusesPanelRoe()
    {
        TimeSpan t = TimeSpan.FromSeconds(roeBonusTimeLeft);

        roePanelTimeLeft.text = t.Minutes + ":" + t.Seconds.ToString("00");
    }

    public void AddOfflineTime(int secondsPassed)
    {
        // Only read when a coroutine starts or ticks, so it must be set before Prepare to affect
        // the restored countdowns.
        this.secondsOffline = secondsPassed;
    }

    IEnumerator KiteBonusCoroutine()
    {
        kiteBonusIsActive = true;
        kitePanel.SetActive(true);

        // Worked trace: with 30 s left, 10 s offline and Time.time 100, startTime is 140. At
        // Time.time 105 the next line gives 140 − 105 − 10 = 25.
        float startTime = Time.time + kiteBonusTimeLeft + secondsOffline;

        while (kiteBonusTimeLeft > 0)
        {
            // Can go below zero on the last tick; the loop condition then ends the countdown.
            kiteBonusTimeLeft = startTime - Time.time - secondsOffline;
            UpdateBonusesPanelKite();

            AttemptToSavePowerupsState();

            // WaitForSeconds uses scaled time, so the tick rate follows Time.timeScale.
            yield return new WaitForSeconds(.2f);
        }

        DeactivateKiteBonus();
        kiteBonusIsActive = false;
    }

    IEnumerator RoeBonusCoroutine()
    {
        roeBonusIsActive = true;
        roePanel.SetActive(true);

        float startTime = Time.time + roeBonusTimeLeft + secondsOffline;

        while (roeBonusTimeLeft > 0)
        {
            roeBonusTimeLeft = startTime - Time.time - secondsOffline;
            UpdateBonusesPanelRoe();

            AttemptToSavePowerupsState();

            yield return new WaitForSeconds(.2f);
        }

        DeactivateRoeBonus();
        roeBonusIsActive = false;
    }

    void DeactivateKiteBonus()
    {
        // Clears every kite flag, not only the one that was set, so a single kite effect is left
        // on at most.
        kiteBonusIsActive = false;

        KitePowerup.cheaperBuildingsUpgradePowerupIsOn = false;
        KitePowerup.cheaperRawMaterialsPowerupIsOn = false;
        KitePowerup.higherTapPowerPowerupIsOn = false;

        kitePanel.SetActive(false);

        EventManager.TriggerEvent("powerupHidden", "Kite");
    }

    void DeactivateRoeBonus()
    {
        roeBonusIsActive = false;

        RoePowerup.fasterCarsProductionPowerupIsOn = false;
        RoePowerup.fasterCarsSellingPowerupIsOn = false;
        RoePowerup.moreExpensiveCarsPowerupIsOn = false;

        roePanel.SetActive(false);

        EventManager.TriggerEvent("powerupHidden", "Roe");
    }

    #region Kite Powerups Bonuses

    public void ActivateKiteBonus(KitePowerup powerup)
    {
        lastKitePowerupId = powerup.powerupId;

        KitePowerupType powerupType = powerup.kitePowerupType;
        // A pending doubling applies once: a 60-second duration becomes 120, and the next line
        // uses up the doubling request.
        kiteBonusTimeLeft = powerup.duration * (DoublePowerup.Instance.shouldDoubleDuration ? 2 : 1);
        DoublePowerup.Instance.shouldDoubleDuration = false;

        if (powerupType == KitePowerupType.CheaperBuildingsUpgrade)
            KitePowerup.cheaperBuildingsUpgradePowerupIsOn = true;
        else if (powerupType == KitePowerupType.CheaperRawMaterials)
            KitePowerup.cheaperRawMaterialsPowerupIsOn = true;
        else if (powerupType == KitePowerupType.HigherTapPower)
            KitePowerup.higherTapPowerPowerupIsOn = true;

        // The time left is set before starting, because the coroutine fixes its end point from
        // kiteBonusTimeLeft when it begins.
        StartCoroutine(KiteBonusCoroutine());
    }

    public void ShowKiteInformationPanel()
    {
        // Without a kite activation or a loaded id there is nothing to describe, so no panel
        // opens.
        if (string.IsNullOrEmpty(lastKitePowerupId))
            return;

        KitePowerup powerup = PowerupsController.GetKitePowerupById(lastKitePowerupId);

        GetPowerupInfoPanel().Show(powerup);
    }

    #endregion

    #region Roe Powerups Bonuses

    public void ActivateRoeBonus(RoePowerup powerup)
    {
        // Must be set before the coroutine starts, because SavePowerupsState writes this id
        // whenever the roe bonus is active.
        lastRoePowerupId = powerup.powerupId; // remember to save

        RoePowerupType powerupType = powerup.roePowerupType;
        roeBonusTimeLeft = powerup.duration * (DoublePowerup.Instance.shouldDoubleDuration ? 2 : 1);
        DoublePowerup.Instance.shouldDoubleDuration = false;

        if (powerupType == RoePowerupType.FasterCarsProduction)
            RoePowerup.fasterCarsProductionPowerupIsOn = true;
        else if (powerupType == RoePowerupType.FasterCarsSelling)
            RoePowerup.fasterCarsSellingPowerupIsOn = true;
        else if (powerupType == RoePowerupType.MoreExpensiveCars)
            RoePowerup.moreExpensiveCarsPowerupIsOn = true;

        StartCoroutine(RoeBonusCoroutine());
    }

    public void ShowRoeInformationPanel()
    {
        if (string.IsNullOrEmpty(lastRoePowerupId))
            return;

        RoePowerup powerup = PowerupsController.GetRoePowerupById(lastRoePowerupId);

        GetPowerupInfoPanel().Show(powerup);
    }
    #endregion

    PowerupInfoPanel GetPowerupInfoPanel()
    {
        // The panel is opened only if it is not already showing; otherwise the cached info from
        // the earlier setPanelState call is returned.
        if (!PanelManager.Instance.IsPanelVisible(Panel.PowerupInfo))
        {
            PanelManager.Instance.ShowPanel(
                panelsContainer.gameObject,
                string.Empty,
                Background.SmallToMedium,
                Panel.PowerupInfo,
                true,
                startDirection: Direction.Bottom,
                setPanelState: (GameObject g) =>
                {
                    info = g.GetComponent<PowerupInfoPanel>();
                }
                );
        }

        // Its value depends on setPanelState having run for the panel that is currently shown.
        return info;
    }
}
