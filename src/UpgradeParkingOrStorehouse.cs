/*
 * Opens an upgrade panel for either the parking or the storehouse, chosen by the serialized
 * building type, and fills it from the Parking, Storehouse, UpgradeTimeAndPrice and Subassemblies
 * singletons. ShowPanel gives PanelManager two callbacks. The open callback fills the panel
 * instance and then shows the upgrade-button tutorial step. The close callback hides that step.
 * The two public Show methods at the end set the building type before calling ShowPanel, so the
 * panel reflects whichever building was requested last.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeParkingOrStorehouse : MonoBehaviour
{
    [SerializeField] private UpgradeBuildingType mUpgradeBuildingType;

    public void ShowPanel()
    {
        PanelManager.Instance.ShowPanel(gameObject, (int)mUpgradeBuildingType is 0 ? "Parking" : "Magazyn", Background.whiter, mUpgradeBuildingType is UpgradeBuildingType.Parking ? Panel.UpgradeParking : Panel.UpgradeStorehouse, true, Direction.Left, panelInstance => { InformationInPanel(panelInstance); Tutorial.Instance.TryToShow(TutorialStep.UpgradeButton); }, null, null, null, () => { Tutorial.Instance.TryToHide(TutorialStep.UpgradeButton); }, false, false, false, true);
    }

    private void InformationInPanel(GameObject panelInstance)
    {
        if ((int)mUpgradeBuildingType is 0) //Parking
        {
            // Levels count from zero, so the last level is maxLevel - 1. For example, with
            // maxLevel 10, level 9 is the maximum, and the panel shows it as level 10.
            var isMaxLevel = Parking.Instance.level >= Parking.Instance.maxLevel - 1;

            // Loads every parking thumbnail and indexes it by the appearance reached at level + 2,
            // shifted down by two. At max level it steps back one more, so the current look is
            // shown instead of the next one.
            panelInstance.transform.Find("Frame/Stand").GetComponent<Image>().sprite = Resources.LoadAll<Sprite>("Sprites/Parking/Thumbnails of parkings")[Parking.Instance.appearance.GetParkingAppearanceLevel(Parking.Instance.level + 2) - 2 - (isMaxLevel ? 1 : 0)];
            panelInstance.transform.Find("Content of description").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Są tu parkowane wszystkie wyprodukowane pojazdy, które zjechały z twojej linii produkcyjnej.");

            // Below max level, the bar spans the era bounds around the current spot count. At max
            // level it spans 0 to the current count, so the bar reads full.
            var maxOnProgressbar = !isMaxLevel ? GetMaxCapacityInProgressbar(false) : Parking.Instance.parkingSpotsNumber;
            var minOnProgressbar = !isMaxLevel ? GetMaxCapacityInProgressbar(true) : 0;

            // Example: with era bounds 20 and 50 and 30 spots, the bar is (30 - 20) / 30 ≈ 0.33.
            // If 5 spots are added per upgrade, the handle sits at (10 + 5) / 30 = 0.5, marking
            // the capacity after the next upgrade.
            var progressBarValueChange = Parking.Instance.parkingSpotsNumber - minOnProgressbar;
            var progressBarRangeChange = maxOnProgressbar - minOnProgressbar;
            // The float cast keeps the fraction from being truncated to 0 by integer division.
            panelInstance.transform.Find("Progressbar").GetComponent<Slider>().value = progressBarValueChange / (float)progressBarRangeChange;
            var handle = panelInstance.transform.Find("Handle").GetComponent<Slider>();
            if (!isMaxLevel)
            {
                handle.value = (progressBarValueChange + Parking.Instance.spotsAddedAfterEachUpgrade) / (float)progressBarRangeChange;
            }
            else
            {
                handle.gameObject.SetActive(false);
            }
            panelInstance.transform.Find("Progressbar/Fill Area/Fill/Current parking capacity").GetComponent<Text>().text = Parking.Instance.parkingSpotsNumber.ToString();
            panelInstance.transform.Find("Added parking capacity").GetComponent<Text>().text = !isMaxLevel ? "+" + Parking.Instance.spotsAddedAfterEachUpgrade : string.Empty;

            // Below max level this reads the upgrade-time label, then "level" and N, then the
            // bracketed time for level + 1. At max level only "level" and N remain.
            panelInstance.transform.Find("Upgrade time").GetComponent<TextMeshProUGUI>().text = (!isMaxLevel ? LocalizationManager.GetTextTranslation("Czas modernizacji") + " " : string.Empty) + LocalizationManager.GetTextTranslation("poziom") + " " + (Parking.Instance.level + 1) + (!isMaxLevel ? ": " + DisplayedLeftTime.WithSquareBrackets(UpgradeTimeAndPrice.Instance.GetParkingAndStorehouseUpgradeTime(Parking.Instance.level + 1, UpgradeBuildingType.Parking)) : string.Empty);
            // The price is stored on the Parking singleton each time the panel is filled. The same
            // value is handed to the PayButton below.
            Parking.Instance.upgradingPrice = UpgradeTimeAndPrice.Instance.GetParkingAndStorehouseUpgradePrice(Parking.Instance.level + 1);
            panelInstance.transform.Find("Upgrade button/Pay").GetComponent<TextMeshProUGUI>().text = !isMaxLevel ? LocalizationManager.GetTextTranslation("Ulepsz") + " " + DisplayedAmount.GetDisplayedAmount(Parking.Instance.upgradingPrice) + " " + Sprites.moneySprite : LocalizationManager.GetTermTranslation("MAX");

            var upgradeButton = panelInstance.transform.Find("Upgrade button").GetComponent<Button>();
            if (!isMaxLevel)
            {
                // The listener is added to this panel instance's button. It closes the panel
                // before starting the upgrade.
                upgradeButton.onClick.AddListener(() =>
                {
                    PanelManager.Instance.TryToClosePanel(Panel.UpgradeParking);
                    Parking.Instance.StartUpgrading();
                });
                // Attaches a PayButton at runtime and configures it with the money type and the
                // stored price.
                PayButton payButton = upgradeButton.gameObject.AddComponent<PayButton>();
                payButton.SetTypeAndPrice(PayButtonType.Money, Parking.Instance.upgradingPrice);
            }
            else
            {
                // At max level no listener or PayButton is attached, and the button is disabled.
                upgradeButton.interactable = false;
            }
        }
        else //Storehouse
        {
            var isMaxLevel = Storehouse.Instance.level >= Storehouse.Instance.maxLevel - 1;

            // Shows the sprite for the next level, or for the current level once the maximum is
            // reached.
            panelInstance.transform.Find("Frame/Stand").GetComponent<Image>().sprite = Storehouse.Instance.appearance.GetStorehouseSprite(Storehouse.Instance.level + 1 - (isMaxLevel ? 1 : 0));

            panelInstance.transform.Find("Content of description").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Składowane są tu wszystkie surowce, które będą potrzebne do produkcji podzespołów pojazdu.");

            var maxOnProgressbar = !isMaxLevel ? GetMaxCapacityInProgressbar(false) : Storehouse.Instance.capacity;
            var minOnProgressbar = !isMaxLevel ? GetMaxCapacityInProgressbar(true) : 0;

            var progressBarValueChange = Storehouse.Instance.capacity - minOnProgressbar;
            var progressBarRangeChange = maxOnProgressbar - minOnProgressbar;
            var timeToPrepareRawMaterial = Subassemblies.Instance.GetTimeOfPreparingRawMaterial();
            // The storehouse bar shows the raw-material preparation time rather than capacity,
            // scaled against 5 seconds. Shorter times give a fuller bar; for example, 2 s gives 1
            // - 2/5 = 0.6.
            panelInstance.transform.Find("Progressbar").GetComponent<Slider>().value = 1f - (timeToPrepareRawMaterial / 5f);
            panelInstance.transform.Find("Progressbar/Fill Area/Fill/Current storehouse work time").GetComponent<Text>().text = DisplayedAmount.Get(timeToPrepareRawMaterial) + "s";

            panelInstance.transform.Find("Upgrade time").GetComponent<TextMeshProUGUI>().text = (!isMaxLevel ? LocalizationManager.GetTextTranslation("Czas modernizacji") + " " : string.Empty) + LocalizationManager.GetTextTranslation("poziom") + " " + (Storehouse.Instance.level + 1) + (!isMaxLevel ? ": " + DisplayedLeftTime.WithSquareBrackets(UpgradeTimeAndPrice.Instance.GetParkingAndStorehouseUpgradeTime(Storehouse.Instance.level + 1, UpgradeBuildingType.Storehouse)) : string.Empty);
            Storehouse.Instance.upgradingPrice = UpgradeTimeAndPrice.Instance.GetParkingAndStorehouseUpgradePrice(Storehouse.Instance.level + 1);
            panelInstance.transform.Find("Upgrade button/Pay").GetComponent<TextMeshProUGUI>().text = !isMaxLevel ? LocalizationManager.GetTextTranslation("Ulepsz") + " " + DisplayedAmount.GetDisplayedAmount(Storehouse.Instance.upgradingPrice) + " " + Sprites.moneySprite : LocalizationManager.GetTextTranslation("MAX");

            var upgradeButton = panelInstance.transform.Find("Upgrade button").GetComponent<Button>();
            if (!isMaxLevel)
            {
                upgradeButton.onClick.AddListener(() =>
                {
                    PanelManager.Instance.TryToClosePanel(Panel.UpgradeStorehouse);
                    Storehouse.Instance.StartUpgrading();
                });
                PayButton payButton = upgradeButton.gameObject.AddComponent<PayButton>();
                payButton.SetTypeAndPrice(PayButtonType.Money, Storehouse.Instance.upgradingPrice);
            }
            else
            {
                upgradeButton.interactable = false;
            }
        }
    }

    /// <summary>
    /// Walks maxCapacitiesOnEraChange until it finds the first entry greater than the current
    /// count. It returns that entry, or the entry before it when the minimum is wanted. Example:
    /// with [20, 50, 100] and 30 spots, index stops at 1, so the maximum is 50 and the minimum is
    /// 20. The count must be at least the first entry and below the last one, so both indexes stay
    /// inside the array.
    /// </summary>
    private int GetMaxCapacityInProgressbar(bool wantReturnMinimum)
    {
        var index = 0;
        if (mUpgradeBuildingType is UpgradeBuildingType.Storehouse)
        {
            while (Storehouse.Instance.capacity >= Storehouse.Instance.maxCapacitiesOnEraChange[index])
                index++;

            var maxStoreCapacity = Storehouse.Instance.maxCapacitiesOnEraChange[index - (wantReturnMinimum ? 1 : 0)];
            return maxStoreCapacity;
        }

        while (Parking.Instance.parkingSpotsNumber >= Parking.Instance.maxCapacitiesOnEraChange[index])
            index++;

        var maxParkingCapacity = Parking.Instance.maxCapacitiesOnEraChange[index - (wantReturnMinimum ? 1 : 0)];
        return maxParkingCapacity;
    }

    /// <summary>
    /// Each entry point fixes the building type first, because ShowPanel and InformationInPanel
    /// both read it.
    /// </summary>
    public void ShowUpgradeParkingPanel() { mUpgradeBuildingType = UpgradeBuildingType.Parking; ShowPanel(); }
    public void ShowUpgradeStorehousePanel() { mUpgradeBuildingType = UpgradeBuildingType.Storehouse; ShowPanel(); }
}
