/*
 * Fills and opens a stand's build or upgrade panel. ShowBuildPanel or ShowUpgradePanel stores the
 * stand and the mode in the two fields, then ShowPanel asks PanelManager to open this object.
 * PanelManager then calls OnPanelShown with the panel object. OnPanelShown runs the tutorial steps
 * and calls InformationInPanel. InformationInPanel finds child objects by hierarchy path, writes
 * sprites, texts and slider values, and wires the build or upgrade button to a PayButton and a
 * click listener that closes the panel and starts the work on the stand.
 */
#pragma warning disable
using DG.Tweening;
using System;
using I2.Loc;
using UnityEngine.EventSystems;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using Newtonsoft.Json;
using Firebase.Crashlytics;
using UnityEngine.Networking;

public class BuildOrUpgradeStandPanel : MonoBehaviour
{
    /// <summary>
    /// Mode chosen by the last external call; it picks the panel type, the sprite index and which
    /// branch of InformationInPanel runs.
    /// </summary>
    StandPanel standPanel;
    Stand stand;

    #region ExternalCalls
    /// <summary>
    /// Upgrade mode also tries to show the upgrade-button tutorial step, which the close callback
    /// in ShowPanel hides again.
    /// </summary>
    public void ShowUpgradePanel(Stand s) { stand = s; standPanel = StandPanel.Upgrade; ShowPanel(); Singleton<Tutorial>.Instance.TryToShow(TutorialStep.UpgradeButton, null, 0f); }

    public void ShowBuildPanel(Stand s) { stand = s; standPanel = StandPanel.Build; ShowPanel(); }

    #endregion

    /// <summary>
    /// Needs stand and standPanel to be set first, because the title reads stand.standName.
    /// </summary>
    public void ShowPanel()
    {
        PanelManager panelManager = Singleton<PanelManager>.Instance;
        panelManager.ShowPanel(
        gameObject,
        "Stanowisko - " + stand.standName,
        Background.Gray,
        standPanel == StandPanel.Build ? Panel.BuildStand : Panel.UpgradeStand,
        true,
        Direction.Left,
        OnPanelShown,
        null,
        null,
        null,
        () => { Singleton<Tutorial>.Instance.TryToHide(TutorialStep.UpgradeButton); },
        false,
        false,
        false,
        true);
    }

    void OnPanelShown(GameObject panel)
    {
        // For the first stand, the tutorial disables the build panel's close button, so building
        // is the only way out.
        if (standPanel == StandPanel.Build && stand.IsFirstStand())
            Singleton<Tutorial>.Instance.DisableButton(Singleton<PanelManager>.Instance.GetCloseButton(Panel.BuildStand), true);

        // Must run before InformationInPanel, which shows finalBuildingTimeInSeconds as the
        // construction time.
        if (standPanel == StandPanel.Build)
            stand.SetFinalBuildingTimeInSeconds();

        InformationInPanel(stand, panel);

        if (stand.IsFirstStand())
        {
            Singleton<Tutorial>.Instance.TryToHide(TutorialStep.EnteringNick);
            Singleton<Tutorial>.Instance.UpdateButtons(true);
            StartCoroutine(Singleton<Tutorial>.Instance.TryToShowWithDelay(TutorialStep.BuildButton));
        }
    }

    void InformationInPanel(Stand s, GameObject panel)
    {
        // True from the second-to-last level up; for example, with maxLevel 5, levels 4 and above
        // count as max.
        bool isMaxLevel = s.level >= s.maxLevel - 1;
        // Build mode shows sprite 0, and upgrade mode shows the next level's sprite. At level 2
        // the index is 3; at max level the offset below drops it back to the current level, so
        // with maxLevel 5 and level 4 the index is 5 - 1 = 4.
        int spriteIndex = standPanel == StandPanel.Build ? 0 : s.level + 1;
        //frame
        panel.transform.Find("Frame/Stand").GetComponent<Image>().sprite = Resources.LoadAll<Sprite>("Sprites/Stands/stand " + s.number)[spriteIndex - (isMaxLevel ? 1 : 0)];
        //description
        panel.transform.Find("Content of description").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(s.description);

        if (standPanel == StandPanel.Build)
        {
            //time
            panel.transform.Find("Construction time").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Czas budowy") + " " + DisplayedLeftTime.WithSquareBrackets(s.finalBuildingTimeInSeconds);

            //build button
            int buildingPrice = s.buildingPrice;
            panel.transform.Find("Construct button/Pay").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Wybuduj")+" " + DisplayedAmount.GetDisplayedAmount(buildingPrice) + " " +Sprites.moneySprite;
            Button buildingOfStand = panel.transform.Find("Construct button").GetComponent<Button>();
            // Clicking closes the panel before building starts, and for the first stand it also
            // hides the build-button tutorial hint.
            buildingOfStand.onClick.AddListener(() =>
            {
                Singleton<PanelManager>.Instance.TryToClosePanel(Panel.BuildStand);
                s.StartBuilding();

                if (s.IsFirstStand())
                    Singleton<Tutorial>.Instance.TryToHide(TutorialStep.BuildButton);
            });

            // The PayButton is stored on the stand and gets the money price shown on the label.
            s.payButton = buildingOfStand.gameObject.AddComponent<PayButton>();
            s.payButton.SetTypeAndPrice(PayButtonType.Money, buildingPrice);
        }
        else
        {
            //percentage chance of getting a perfect part
            //accuracy from man
            int workerAccuracy = s.worker == null ? 0 : s.worker.characteristics.accuracy;
            //accuracy from stand
            int standAccuracy = s.GetAccuracy();
            //sum accuracy
            int sumAccuracy = workerAccuracy + standAccuracy;
            //max possible accuracy
            int maxAccuracy = 100;

            // The upgrade view explains the perfect-part chance as worker accuracy plus stand
            // accuracy, with 0 when no worker is assigned.
            var workerLabel = LocalizationManager.GetTextTranslation("Pracownik");
            var standLabel = LocalizationManager.GetTextTranslation("Stanowisko");
            panel.transform.Find("Chance for the perfect part/Explanation/Worker percent").GetComponent<TextMeshProUGUI>().text = workerLabel + " " + workerAccuracy + "%";
            panel.transform.Find("Chance for the perfect part/Explanation/Stand percent").GetComponent<TextMeshProUGUI>().text = standLabel + " " + standAccuracy + "%";
            panel.transform.Find("Chance for the perfect part/Explanation/Sum").GetComponent<Text>().text = "= " + sumAccuracy + "%";
            // Sliders map percentages to 0..1; for example, stand 20 and worker 15 give 0.2 here,
            // 0.35 for the sum, and 0.40 for the handle when the upgrade adds 5.
            panel.transform.Find("Chance for the perfect part/Progressbar stand").GetComponent<Slider>().value = ((float)standAccuracy) / ((float)maxAccuracy);
            panel.transform.Find("Chance for the perfect part/Progressbar stand and worker").GetComponent<Slider>().value = ((float)sumAccuracy) / ((float)maxAccuracy);
            panel.transform.Find("Chance for the perfect part/Handle").GetComponent<Slider>().value = ((float)(sumAccuracy + s.accuracyAddedAfterUpgrade)) / (((float)maxAccuracy));
            // At max level no bonus text is shown, because no further upgrade exists.
            panel.transform.Find("Chance for the perfect part/Added percent").GetComponent<Text>().text = !isMaxLevel ? "+" + s.accuracyAddedAfterUpgrade + "%" : string.Empty;
            //durability min
            panel.transform.Find("Work station inspection/Progressbar").GetComponent<Slider>().value = ((float)s.durablityMin) / ((float)s.durablityMinMaximumValue);
            panel.transform.Find("Work station inspection/Progressbar/Fill Area/Fill/Span").GetComponent<Text>().text = s.durablityMin.ToString();
            var durabilityHandle = panel.transform.Find("Work station inspection/Handle").GetComponent<Slider>();
            // The durability handle previews the minimum after the upgrade against the same
            // maximum; at max level it is hidden instead.
            if (!isMaxLevel)
            {
                durabilityHandle.value = ((float)(s.durablityMin + s.durabilityMinAddedAfterUpgrade))
                    / ((float)s.durablityMinMaximumValue);
            }
            else durabilityHandle.gameObject.SetActive(false);
            panel.transform.Find("Work station inspection/Added span").GetComponent<Text>().text = !isMaxLevel ? "+" + s.durabilityMinAddedAfterUpgrade : string.Empty;
            //time of upgrading
            panel.transform.Find("Upgrade time").GetComponent<TextMeshProUGUI>().text =
               (!isMaxLevel ? LocalizationManager.GetTextTranslation("Czas modernizacji") + " " : string.Empty) +
               LocalizationManager.GetTextTranslation("poziom") + " " +
               (s.level + 1) +
               (!isMaxLevel ? ": " + DisplayedLeftTime.WithSquareBrackets(Singleton<UpgradeTimeAndPrice>.Instance.GetStandUpgradeTime(s.level + 1)) : string.Empty);

            //upg button
            s.upgradingPrice = Singleton<UpgradeTimeAndPrice>.Instance.GetStandUpgradePrice(s.level + 1);
            // The price comes from the next level, s.level + 1, and is stored on the stand before
            // the label and PayButton use it; at max level the label shows the MAX text.
            panel.transform.Find("Upgrade button/Pay").GetComponent<TextMeshProUGUI>().text =
                !isMaxLevel ? LocalizationManager.GetTextTranslation("Ulepsz") + " " + DisplayedAmount.GetDisplayedAmount(s.upgradingPrice) + " " + Sprites.moneySprite :
                                LocalizationManager.GetTextTranslation("MAX");
            var button = panel.transform.Find("Upgrade button").GetComponent<Button>();
            // Only below max level does the button get a listener and a PayButton; otherwise it is
            // just made non-interactable.
            if (!isMaxLevel)
            {
                button.onClick.AddListener(() =>
                {
                    Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradeStand);
                    s.StartUpgrading();
                });

                s.payButton = button.gameObject.AddComponent<PayButton>();
                s.payButton.SetTypeAndPrice(PayButtonType.Money, s.upgradingPrice);
            }
            else
                button.interactable = false;
        }
    }
}
