/*
 * Runs the prestige cycle, in which the player sells the factory once money earned in the current
 * prestige reaches a threshold, then restarts in the next city. Start loads the saved prestige
 * data and threshold, then listens for "moneyAmountChanged" to bring the Sheikh in and flag the
 * new area. The state panel lists cities as unlocked, unlocking or locked. Its sell button closes
 * the panel, blocks reopening and runs SellFactory, which pays rewards, raises prestige and
 * reloads the scene. moneyRequired is shared state, recomputed from the current prestige in Start
 * and before each panel display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Prestige : Singleton<Prestige>
{
    /// <summary>
    /// Index i is the city reached at prestige i, so the panel loop and GetCity index this list by
    /// prestige.
    /// </summary>
    readonly List<string> cities = new List<string>() { "Forest", "Small village", "Small city", "Warsaw", "Paris", "Berlin", "London", "New York", "Tokio" }; // set 9 items

    PrestigeInformationData prestigeInformationData;

    /// <summary>
    /// Compared against earnedMoneyCurrentPrestige by CanSellFactory.
    /// </summary>
    ulong moneyRequired; //to unlock next area

    /// <summary>
    /// Set false when the sell button is pressed so the panel cannot reopen while the sell
    /// coroutine runs; nothing in this class sets it back to true.
    /// </summary>
    bool canOpenPanel = true;

    void Start()
    {
        prestigeInformationData = Singleton<Player>.Instance.prestigeInformationData;
        moneyRequired = GetMoneyRequired(Singleton<Player>.Instance.prestige);

        EventManager.AddListener("moneyAmountChanged", UpdateSheikhAndPanels);
        UpdateSheikhAndPanels();
    }

    bool CanSellFactory()
    {
        return Singleton<Player>.Instance.earnedMoneyCurrentPrestige >= moneyRequired;
    }

    void UpdateSheikhAndPanels()
    {
        // The Sheikh walks only when not already visible, so repeated money events do not restart
        // the walk; the panel refresh runs on every call.
        if (CanSellFactory() && !Singleton<Sheikh>.Instance.IsVisible())
        {
            Singleton<Sheikh>.Instance.Walk();
            TryToShowNewAreaIsAvailableMessage();
        }
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.PrestigeState);
    }

    public void ShowStatePanel(bool animation)
    {
        if (!canOpenPanel)
            return;

        moneyRequired = GetMoneyRequired(Singleton<Player>.Instance.prestige);

        Singleton<PanelManager>.Instance.ShowPanel(
            gameObject,
            "Lokalizacja fabryki",
            Background.MediumWithDollars,
            Panel.PrestigeState,
            animation,
            Direction.Right,
            (GameObject arg) =>
            {
                InformationInStatePanel(arg);
            },
            (GameObject arg) =>
            {
                // Refresh callback: closes the panel and reopens it without animation, rebuilding
                // the city list from current values.
                Singleton<PanelManager>.Instance.TryToClosePanel(Panel.PrestigeState);
                ShowStatePanel(false);
            },
            null,
            null,
            null,
            false,
            false,
            false,
            animation);

        // Opening the panel hides the new-area message and saves it as closed.
        CloseNewAreaIsAvailableMessage();
    }

    float GetPercentOfIncreasePriceOfCars(int prestige)
    {
        // 50 points per prestige level, e.g. prestige 3 gives 150.
        return 50 * prestige; // 0 50 100 150 200 250 300 350 400
    }

    public float GetCurrentPrestigeBonus()
    {
        // Converts the stored percent to a fraction, e.g. 150 becomes 1.5.
        return Singleton<Player>.Instance.percentOfIncreasePriceOfCars / 100f;
    }

    ulong GetMoneyReward()
    {
        // Example: prestige 2 with an upgrade value of 0 gives 110000 + 200000 = 310000.
        return Convert.ToUInt64(110000 + Singleton<Player>.Instance.GetPrestige() * 100000 + Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.PrestigeMoney));
    }

    ulong GetCrystalsReward()
    {
        // Example: prestige 2 gives 50 + 50 = 100 crystals.
        return Convert.ToUInt64(50 + Singleton<Player>.Instance.GetPrestige() * 25);
    }

    void InformationInStatePanel(GameObject panel)
    {
        PrestigeStatePanelUI ui = panel.GetComponent<PrestigeStatePanelUI>();

        for (int i = 0; i < cities.Count; ++i)
        {
            // At prestige 1, Forest and Small village are unlocked, Small city is unlocking, and
            // the rest are locked.
            bool isUnlocked = i <= Singleton<Player>.Instance.prestige;
            bool isUnlocking = Singleton<Player>.Instance.prestige == i - 1;

            if (isUnlocked)
            {
                UnlockedCityUI uci = Instantiate(ui.unlockedCityUIPrefab.gameObject, ui.unlockedCityUIPrefab.transform.parent).GetComponent<UnlockedCityUI>();
                uci.cityName.text = cities[i];
            }
            else if (isUnlocking)
            {
                UnlockingCityUI uci = Instantiate(ui.unlockingCityUIPrefab.gameObject, ui.unlockingCityUIPrefab.transform.parent).GetComponent<UnlockingCityUI>();
                uci.cityName.text = cities[i];
                // Earned over required, e.g. 5 mln of 10 mln gives 0.5. The slider is disabled so
                // it only displays progress.
                uci.progress.value = (float)(Big_Integer.ConvertToDecimal(Singleton<Player>.Instance.earnedMoneyCurrentPrestige) / Big_Integer.ConvertToDecimal(moneyRequired));
                uci.progress.enabled = false;
                uci.progressText.text = DisplayedAmount.GetDisplayedAmount(Singleton<Player>.Instance.earnedMoneyCurrentPrestige) + " / " + DisplayedAmount.GetDisplayedAmount(moneyRequired);
                uci.crystals.text = "+" + DisplayedAmount.GetDisplayedAmount(GetCrystalsReward()) + " " + Sprites.crystalsSprite;
                // The green part is the car price bonus for the next prestige level, e.g. 100%
                // when moving from prestige 1 to 2.
                uci.bonusSellingCars.text = Singleton<Player>.Instance.percentOfIncreasePriceOfCars.ToString("0") + "% + <color=" + SharedData.lightGreen + ">" + GetPercentOfIncreasePriceOfCars(Singleton<Player>.Instance.GetPrestige() + 1).ToString("0") + "% " + Sprites.moneySprite + "</color>";
                uci.bonusDevelopingCars.text = Singleton<Scientists>.Instance.GetTotalPercentIncreaseOfPoints() + "% + <color=" + SharedData.lightGreen + ">" + Singleton<Scientists>.Instance.GetPercentIncreaseOfPoints(Singleton<Player>.Instance.prestige) + "% " + Sprites.navyBlueBottleSprite + "</color>";
                // Selling is enabled only once the threshold is reached.
                uci.sellFactory.interactable = CanSellFactory();
                uci.sellFactory.onClick.AddListener(() =>
                {
                    Singleton<PanelManager>.Instance.TryToClosePanel(Panel.PrestigeState);
                    // Cleared before the coroutine starts so ShowStatePanel returns early during
                    // the animation.
                    canOpenPanel = false;
                    StartCoroutine(SellFactory());
                    Singleton<Sounds>.Instance.PlaySound(SoundName.PrestigeAccepted);
                });
            }
            else
            {
                LockedCityUI lci = Instantiate(ui.lockedCityUIPrefab.gameObject, ui.lockedCityUIPrefab.transform.parent).GetComponent<LockedCityUI>();
                lci.cityName.text = cities[i];
                // City i is reached after prestige i - 1, so it shows that level's threshold, e.g.
                // city 3 shows GetMoneyRequired(2) = 160 mln.
                lci.moneyRequired.text = DisplayedAmount.GetDisplayedAmount(GetMoneyRequired(i - 1));
            }
        }

        // Hides the template objects after they have been cloned.
        ui.DisablePrefabs();
    }

    IEnumerator SellFactory()
    {
        RainOfMoneyAnimation.Instance.Play(8.75f);
        // Waits slightly longer than the 8.75 s animation before applying rewards.
        yield return new WaitForSeconds(9f);

        // Rewards use the prestige level before it is raised; the price bonus passed is the one
        // for the next level.
        Singleton<Player>.Instance.OnPrestigeAdded(GetMoneyReward(), Convert.ToInt64(GetCrystalsReward()), GetPercentOfIncreasePriceOfCars(Singleton<Player>.Instance.GetPrestige() + 1));

        Player.AddPrestige();

        // Suppresses the loading panel, then reloads player data and the active scene so it
        // rebuilds at the new prestige.
        Loading.showPanelInStartFunction = false;
        Singleton<Player>.Instance.Load();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    ulong GetMoneyRequired(int prestige)
    {
        const ulong startMoneyRequired = (ulong)10 * (ulong)1000 * (ulong)1000; //10 mln
        // 10 mln times 4^prestige, computed in double, e.g. prestige 1 gives 40 mln.
        // Convert.ToUInt64 throws OverflowException once the result exceeds the ulong range.
        return prestige == 0 ? startMoneyRequired : Convert.ToUInt64(startMoneyRequired * Math.Pow(4, prestige));
    }

    public string GetCity()
    {
        // Past the last city this keeps returning "Tokio", e.g. at prestige 9 or higher.
        if (Singleton<Player>.Instance.prestige + 1 > cities.Count)
            return cities.Last();

        return cities[Singleton<Player>.Instance.prestige];
    }

    public void TryToShowNewAreaIsAvailableMessage()
    {
        // Once closed, the message stays hidden because the flag is saved.
        if (prestigeInformationData.newAreaIsAvailableMessageWasClosed)
            return;

        Singleton<TopBar>.Instance.newAreaIsAvailable.gameObject.SetActive(true);
    }

    public void CloseNewAreaIsAvailableMessage()
    {
        Singleton<TopBar>.Instance.newAreaIsAvailable.gameObject.SetActive(false);
        prestigeInformationData.newAreaIsAvailableMessageWasClosed = true;
        Singleton<Player>.Instance.SavePrestigeInformationData(prestigeInformationData);

        // Closing the message also opens the panel unless it is already showing.
        if (!Singleton<PanelManager>.Instance.IsPanelVisible(Panel.PrestigeState))
            ShowStatePanel(true);
    }
}
