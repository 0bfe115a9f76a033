/*
 * Drives what a storehouse shows on screen: the sprite and position for its level and, while an
 * upgrade runs, an animation plus a countdown panel with crystal-skip and ad buttons.
 * OnStartUpgrading hides the graphic and starts a coroutine that builds the panel, then refreshes
 * the remaining time and skip price until the storehouse's passed time reaches its total.
 * OnFinishUpgrading removes the panel and animation and restores the graphic. The subassembly
 * methods swap the upgrade button for the progress bar and back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StorehouseAppearance : MonoBehaviour
{
    public Storehouse storehouse;
    public GameObject upgradeButton;
    public SpriteRenderer graphicsContainer;
    public GameObject upgradingContainer;
    public GameObject timer;
    public StandAndStorehouseProgressbar storehouseProgressbar;
    public List<GameObject> positions;

    [HideInInspector] public GameObject timerContainer;
    private Text upgradingTimeLeft;
    private TextMeshProUGUI skipCrystalsText;
    /// <summary>
    /// Serves as the coroutine's refresh period and as the delay handed to the pay button's
    /// interactable coroutine.
    /// </summary>
    private float showAdButtonInteractableAfter = 1f;

    private IEnumerator UpdateUpgradingUI()
    {
        upgradeButton.SetActive(false);
        InstantiateTimer();
        UpdateUpgradingTimeLeft();
        // The first wait is half the period, so with 1 second the loop first refreshes at 0.5
        // seconds and then every second.
        yield return new WaitForSeconds(showAdButtonInteractableAfter / 2f);
        while (storehouse.upgradingTimePassed < storehouse.upgradingTimeInSeconds)
        {
            UpdateUpgradingTimeLeft();
            // Fraction of time already passed; for example, 30 of 120 seconds gives 0.25.
            SetSkipCrystalsButtonText(storehouse.upgradingTimePassed / storehouse.upgradingTimeInSeconds);
            yield return new WaitForSeconds(showAdButtonInteractableAfter);
        }
    }

    public void OnStartUpgrading()
    {
        StartCoroutine(UpdateUpgradingUI());
        graphicsContainer.gameObject.SetActive(false);
        // The animation goes under upgradingContainer, and OnFinishUpgrading removes only that
        // container's first child.
        Instantiate(Resources.Load("Animations/Upgrading storehouse"), upgradingContainer.transform);
    }

    public void OnFinishUpgrading()
    {
        Destroy(timerContainer);
        graphicsContainer.gameObject.SetActive(true);
        UpdateAppearance();
        upgradeButton.SetActive(true);
        if (upgradingContainer.transform.childCount > 0)
        {
            Destroy(upgradingContainer.transform.GetChild(0).gameObject); //Remove  upgrading animation
        }
    }

    public void UpdateAppearance()
    {
        graphicsContainer.sprite = GetStorehouseSprite(storehouse.level);
        SetPosition();
    }

    private void InstantiateTimer()
    {
        timerContainer = (GameObject)Instantiate(Resources.Load("Build or upgrade timer"), timer.transform);

        var header = timerContainer.transform.Find("Frame/In progress").GetComponent<TextMeshProUGUI>();
        header.text = LocalizationManager.GetTextTranslation("Trwa modernizacja:");

        upgradingTimeLeft = timerContainer.transform.Find("Frame/Time").GetComponent<Text>();

        var skipCrystalsButton = timerContainer.transform.Find("Skip currency button").GetComponent<Button>();
        skipCrystalsButton.onClick.AddListener(()=>storehouse.SkipUpgradeTime());
        skipCrystalsText = skipCrystalsButton.transform.Find("Skip").GetComponent<TextMeshProUGUI>();
        // The full skip price is taken from the level two above the current one.
        storehouse.skipCrystalsMaxPrice =
            UpgradeTimeAndPrice.Instance.AmountOfCrystalsToSkipUpgradeOfParkingOrStorehouse(storehouse.level + 2);
        // The PayButton is stored on the storehouse, and SetSkipCrystalsButtonText writes its
        // price, so it must exist before the call below.
        storehouse.payButton = skipCrystalsButton.gameObject.AddComponent<PayButton>();
        SetSkipCrystalsButtonText(0);
        StartCoroutine(storehouse.payButton.UpdateSetInteractable(PayButtonType.Crystals, showAdButtonInteractableAfter));
        var watchAdButton = timerContainer.transform.Find("Reduce by 45% button").GetComponent<Button>();
        watchAdButton.onClick.AddListener(() => Ads.Instance.ShowAd(ReduceUpgradeTimeAfterAd, true));
    }

    private void ReduceUpgradeTimeAfterAd()
    {
        storehouse.ReduceUpgradeTime();
        AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Budowanie/rozbudowa magazynu - skróć");
    }

    private void SetSkipCrystalsButtonText(float remainTimeInPercent)
    {
        // Price is ceil((1 - passed fraction) * max), clamped to 1..max. With max 40, fraction
        // 0.25 gives 30 and 0.99 gives 1 rather than 0.
        storehouse.payButton.price = Convert.ToUInt64(
            Mathf.Clamp(
                Mathf.CeilToInt(
                    (1 - remainTimeInPercent) *
                    storehouse.skipCrystalsMaxPrice),
                1, storehouse.skipCrystalsMaxPrice));
        skipCrystalsText.text = LocalizationManager.GetTextTranslation("Pomiń") + " " + storehouse.payButton.price + " " +
                                Sprites.crystalsSprite;
    }

    public void UpdateUpgradingTimeLeft()
    {
        var leftTime = storehouse.upgradingTimeInSeconds - storehouse.upgradingTimePassed;
        // The text field is null until InstantiateTimer has run, so earlier calls change nothing.
        if (upgradingTimeLeft != null)
        {
            upgradingTimeLeft.text = DisplayedLeftTime.WithoutSquareBrackets(leftTime);
        }
    }

    public void CreateNewSubassemblyStarted()
    {
        upgradeButton.SetActive(false);
        storehouseProgressbar.gameObject.SetActive(true);
    }

    public void CreateNewSubassemblyFinished()
    {
        storehouseProgressbar.SetValue(0f, false);
        storehouseProgressbar.gameObject.SetActive(false);
        upgradeButton.SetActive(true);
    }

    public Sprite GetStorehouseSprite
        (int
            i)
    {
        // Levels map to four sprite sheets: 0 to 20 use sheet 1, 21 to 35 sheet 2, 36 to 47 sheet
        // 3 and 48 on sheet 4. For example, level 40 becomes index 4 in sheet 3.
        int offset1 = 0, offset2 = 21, offset3 = 15, offset4 = 12;
        int realNumber,
            numberSprite;
        if
            (i < offset1 + offset2)
        {
            realNumber = i;
            numberSprite = 1;
        }
        else if
            (i < offset1 + offset2 + offset3)
        {
            realNumber = i - offset1 - offset2;
            numberSprite = 2;
        }
        else if
            (i < offset1 + offset2 + offset3 + offset4)
        {
            realNumber = i - offset1 - offset2 - offset3;
            numberSprite = 3;
        }
        else
        {
            realNumber = i - offset1 - offset2 - offset3 - offset4;
            numberSprite = 4;
        }

        var sprites = Resources.LoadAll<Sprite>("Sprites/Storehouse/Storehouse " + numberSprite);
        return sprites[realNumber];
    }

    private void SetPosition()
    {
        // Position names are parsed as level numbers, and the first one at or above the level
        // wins, so list order matters. With names 10 and 30, level 12 takes 30. If none qualifies,
        // the position is left unchanged.
        foreach (var position in positions)
        {
            if (storehouse.level <= Convert.ToInt32(position.name))
            {
                graphicsContainer.gameObject.transform.position = position.transform.position;
                break;
            }
        }
    }
}
