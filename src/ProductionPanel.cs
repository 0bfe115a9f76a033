/*
 * Builds and drives two production screens: a list of all cars and an upgrades panel for one car.
 * ShowAllCarsPanel asks PanelManager to show the list, and ConfigurePanel fills each car's
 * container. Each container keeps only the child that matches the car's status, and for a car in
 * development it stores the slider that UpdateDevelopment later writes to. Upgrade buttons are
 * built by UpgradeOfCarValue: a click raises the level through a Production callback, charges the
 * player and refreshes the panel, which rebuilds it. The two notification lists outlive rebuilds,
 * so a pulse or flash plays once per event.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Production_line.OfflineIncome;
using I2.Loc;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Production state is read from and written to the Production singleton; this component only
/// builds UI and wires button callbacks.
/// </summary>
public class ProductionPanel : Singleton<ProductionPanel>
{
    /// <summary>
    /// Assigned only when an in-development car is rendered. Hidden in the inspector because its
    /// value comes from the container found at runtime.
    /// </summary>
    [HideInInspector]
    public TextMeshProUGUI pointsAdded;
    [HideInInspector]
    public CanvasGroup pointsAddingAnimation;
    /// <summary>
    /// Null until a car in development has been rendered. If several cars are in development, the
    /// last one rendered wins.
    /// </summary>
    private Slider slider;
    private TextMeshProUGUI sliderPointsText;
    /// <summary>
    /// Ids of cars whose flash animation has already been started. Nothing in this class removes
    /// ids, so each car flashes at most once for the life of this component.
    /// </summary>
    List<int> notificationAboutNewProduct = new List<int>();
    /// <summary>
    /// Keys of upgrades bought since the last render. The next render of that row removes the key
    /// and pulses its bonus text once.
    /// </summary>
    private List<string> notificationsAboutNewUpgrade = new List<string>();
    /// <summary>
    /// Name of the Animator bool parameter set by StartPulseNotLoopAnimation.
    /// </summary>
    private string pulseNotLoop = "Pulse not loop";
    private string skipDevelopmentTimeButton = "SkipDevelopmentTimeButton";
    private float plusMoneyBonus = 1f;

    /// <summary>
    /// Parameterless callback that raises one upgrade level. It receives method groups from
    /// Production such as AddSellTimeLevel.
    /// </summary>
    private delegate void AddLevelDelegate();

    /// <summary>
    /// Each container has four child states: Prestige, available, in progress and developed. The
    /// method keeps the one that matches the car's status and destroys the rest, so the prestige
    /// child is removed in every branch.
    /// </summary>
    void InformationInCarContainer(CarInformation car, GameObject containerObject)
    {
        float secondsInHour = 60 * 60; //60 (seconds) * 60 (minutes)
        float coinsInMoney = 1000000;
        float howMuchSecondsDevelopmentWillTaste = Singleton<Production>.Instance.timeOfDevelopment[car.id] 
            * secondsInHour 
            * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.CarDevelopmentTime);

        if (Singleton<Testing>.Instance != null && Singleton<Testing>.Instance.shorterTime)
        {
            howMuchSecondsDevelopmentWillTaste = 5.0f;
        }

        long priceOfDevelopmentInCoins = System.Convert.ToInt64(Singleton<Production>.Instance.priceOfDevelopment[car.id]
            * coinsInMoney
            * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.CarDevelopmentPrice));

        GameObject prestige = containerObject.transform.Find("Prestige").gameObject;
        GameObject canBeDeveloped = containerObject.transform.Find("Development available").gameObject;
        GameObject developmentInProgress = containerObject.transform.Find("Development in progress").gameObject;
        GameObject developed = containerObject.transform.Find("Developed").gameObject;

        if (car.carStatus == CarStatus.CanBeDeveloped)
        {
            Destroy(prestige);
            Destroy(developmentInProgress);
            Destroy(developed);
            
            // First would throw if no car could be developed, but in this branch the car itself
            // has that status, so a match exists. Only the earliest such car in the list shows its
            // image with the padlock hidden. Later ones hide the whole image.
            bool isFirstToDevelop = car == Singleton<Production>.Instance.cars.First(z => z.carStatus == CarStatus.CanBeDeveloped);

            if (isFirstToDevelop)
            {
                canBeDeveloped.transform.Find("Padlock").gameObject.SetActive(false);
                canBeDeveloped.transform.Find("Image/Car image").GetComponent<Image>().sprite = Singleton<Production>.Instance.GetCarSprite(car.id);
            }
            else
            {
                canBeDeveloped.transform.Find("Image").gameObject.SetActive(false);
            }

            canBeDeveloped.transform.Find("Information/Car type").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Typ:") + " " + Singleton<Production>.Instance.GetHumanizedCarType(car);
        }
        else if (car.carStatus == CarStatus.DevelopmentInProgress)
        {
            Destroy(prestige);
            Destroy(canBeDeveloped);
            Destroy(developed);
            developmentInProgress.transform.Find("Unlocking car").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Odblokowywanie samochodu:") + " " + Singleton<Production>.Instance.GetHumanizedCarType(car);
            // Stores these references so UpdateDevelopment can move the progress bar after this
            // method returns.
            slider = developmentInProgress.transform.Find("Points left").GetComponent<Slider>();
            sliderPointsText = developmentInProgress.transform.Find("Points left/Points").GetComponent<TextMeshProUGUI>();
            developmentInProgress.transform.Find("Image/Car image").GetComponent<Image>().sprite = Singleton<Production>.Instance.GetCarSprite(car.id);
            pointsAddingAnimation = developmentInProgress.transform.Find("Adding points animation").GetComponent<CanvasGroup>();
            pointsAdded = pointsAddingAnimation.transform.Find("Points").GetComponent<TextMeshProUGUI>();
        }
        else //whole car construction completed
        {
            Destroy(prestige);
            Destroy(canBeDeveloped);
            Destroy(developmentInProgress);
            developed.transform.Find("Image/Car image").GetComponent<Image>().sprite = Singleton<Production>.Instance.GetCarSprite(car.id);

            // Covers every status other than CanBeDeveloped and DevelopmentInProgress.
            GameObject information = developed.transform.Find("Information").gameObject;
            information.transform.Find("Car type").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Typ:") + " " + Singleton<Production>.Instance.GetHumanizedCarType(car);

            List<int> results = new List<int>();

            foreach (KeyValuePair<CarParams, int> keyValuePair in car.features)
            {
                if (keyValuePair.Key != CarParams.None)
                {
                    results.Add(keyValuePair.Value);
                }
            }

            // Shows the range as min and max price formatted by DisplayedAmount, followed by the
            // money sprite.
            developed.transform.Find("Selling price").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Cena sprzedaży:") + " " +
                DisplayedAmount.GetDisplayedAmount(car.MinPrice()) + " - " + DisplayedAmount.GetDisplayedAmount(car.MaxPrice()) + Sprites.moneySprite;

            // Closes the list before opening the upgrades panel for this car.
            developed.transform.Find("Buttons/Upgrades").GetComponent<Button>().onClick.AddListener(delegate
            {
                PanelManager.Instance.TryToClosePanel(Panel.AllCars);
                ShowUpgradesOfCarPanel(car, true);
            });
            Button manufactured = developed.transform.Find("Buttons/Manufactured").GetComponent<Button>();

            // The currently manufactured car loses its "Production off" marker and gets a disabled
            // "Produkowany" button. Every other car loses "Production on" and gets a clickable
            // "Produkuj" button.
            if (Singleton<Production>.Instance.currentlyManufacturedCar == car)
            {
                Destroy(developed.transform.Find("Production off").gameObject);
                manufactured.interactable = false;
                manufactured.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Produkowany");
            }
            else
            {
                Destroy(developed.transform.Find("Production on").gameObject);
                manufactured.interactable = true;
                manufactured.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Produkuj");
                // Switching production triggers a refresh, so the list is rebuilt and the newly
                // chosen car shows the disabled button.
                manufactured.onClick.AddListener(delegate
                {
                    Singleton<Production>.Instance.SetCurrentlyManufacturedCar(car);
                    PanelManager.Instance.TryToRefreshPanel(Panel.AllCars);
                });
            }

            // Only fully developed cars can flash.
            FlashAnimation(car.id, developed);
        }
    }  

    /// <summary>
    /// The first callback fills the panel. The second rebuilds it by stopping this component's
    /// coroutines, closing it and reopening it without animation. Opening is logged only when
    /// animated, so rebuilds are not logged as new shows.
    /// </summary>
    public void ShowAllCarsPanel(bool openWithAnimation)
    {
        PanelManager.Instance.ShowPanel
        (
            gameObject,
            "Produkcja",
            Background.Large,
            Panel.AllCars,
            openWithAnimation,
            Direction.Left,
            delegate (GameObject id) { ConfigurePanel(id); },
            delegate (GameObject id)
            {
                // Also stops the scroll-rect and tutorial coroutines started for the previous
                // panel. The reopen starts them again.
                StopAllCoroutines();
                PanelManager.Instance.TryToClosePanel(Panel.AllCars);
                ShowAllCarsPanel(false);
            },
            onClosePanel: delegate { Singleton<Tutorial>.Instance.TryToHide(TutorialStep.Production); },
            logPanelAsShown: openWithAnimation
        );

        // Started after every show, including rebuilds.
        StartCoroutine(Singleton<Tutorial>.Instance.TryToShowWithDelay(TutorialStep.Production));
    }

    /// <summary>
    /// Child index in Mask/Content must equal car.id. For example, the car with id 3 is drawn into
    /// the fourth child, and an id past the last child makes GetChild fail.
    /// </summary>
    void ConfigurePanel(GameObject panelObject)
    {
        panelObject.transform.Find("TechnologiesButton").GetComponent<Button>().onClick.AddListener(OpenTechnologiesPanel);
        panelObject.transform.Find("Scientists button").GetComponent<Button>().onClick.AddListener(OpenSettingsScientistPanel);
        GameObject content = panelObject.transform.Find("Mask/Content").gameObject;
        StartCoroutine(PanelManager.Instance.SetScrollRect(Panel.AllCars, panelObject.transform.Find("Mask").GetComponent<ScrollRect>()));

        foreach (CarInformation car in Singleton<Production>.Instance.cars)
        {
            InformationInCarContainer(car, content.transform.GetChild(car.id).gameObject);
        }

        // Called once, after every car container has been filled.
        Singleton<Scientists>.Instance.UpdateProgressInProductionPanel();
    }

    void OpenTechnologiesPanel()
    {
        // Opens the bonuses panel focused on one bonus entry rather than a separate technologies
        // screen.
        Singleton<BonusesPanel>.Instance.FocusWindowOnBonus("Szybsza sprzedaż samochodów - permanentnie");
    }

    static void OpenSettingsScientistPanel()
    {
        PanelManager.Instance.TryToClosePanel(Panel.AllCars);
        Singleton<ScientistsPanel>.Instance.ShowPanel();
    }

    /// <summary>
    /// The title shows the next level. At Level 2, "Cena sprzedaży poziom" becomes that text
    /// followed by 3. The bonus text is symbol plus percentForLevel5 times Level, so "-" with 5 at
    /// Level 3 gives "-15%", and Level 0 shows nothing.
    /// </summary>
    void UpgradeOfCarValue(GameObject containerObject, int Level, string titleOfUpgradeText, string symbolOfChanging, long priceOfUpgrade, AddLevelDelegate addlevel, bool isMoney = true, int percentForLevel5 = 5)
    {
        containerObject.transform.Find("Information/Title").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(titleOfUpgradeText) + " " + (Level + 1);
        GameObject percentBonus = containerObject.transform.Find("Current bonus/Percent").gameObject;
        percentBonus.GetComponent<Text>().text = Level > 0 ? symbolOfChanging + (percentForLevel5 * Level) + "%" : string.Empty;
        // A bool adds "True" or "False". The two construction-time rows share a title, so the
        // money row gets "... False" and the crystal row gets "... True", which keeps their pulses
        // apart.
        string keyId = titleOfUpgradeText + " " + !isMoney;

        if (notificationsAboutNewUpgrade.Contains(keyId))
        {
            notificationsAboutNewUpgrade.Remove(keyId);
            StartPulseNotLoopAnimation(percentBonus.GetComponent<Animator>());
        }

        Button upgradeOfCarButton = containerObject.transform.Find("Upgrade").GetComponent<Button>();
        TextMeshProUGUI labelOfButton = upgradeOfCarButton.transform.Find("Text").GetComponent<TextMeshProUGUI>();

        // Only money upgrades stop at maxUpgradeOfCarLevel. Crystal-paid rows always get a price
        // and a click handler here.
        if (isMoney && Level >= Singleton<Production>.Instance.maxUpgradeOfCarLevel) //max upgrade level
        {
            labelOfButton.text = LocalizationManager.GetTextTranslation("MAX");
            upgradeOfCarButton.interactable = false;
            return;
        }

        labelOfButton.text = DisplayedAmount.GetDisplayedAmount(priceOfUpgrade) + (!isMoney ? Sprites.crystalsSprite : Sprites.moneySprite);
        // The order matters: the key is recorded and the level raised before the refresh, so the
        // rebuilt panel shows the new level, the new price and the pulse.
        upgradeOfCarButton.onClick.AddListener(delegate
        {
            notificationsAboutNewUpgrade.Add(keyId);
            addlevel();

            if (!isMoney)
            {
                Player.SubtractCrystals(priceOfUpgrade);
            }
            else
            {
                Player.SubtractMoney(priceOfUpgrade);
            }

            PanelManager.Instance.TryToRefreshPanel(Panel.UpgradesOfCar);
            Singleton<Sounds>.Instance.PlaySound(SoundName.CarUpgradeBought);
            // The analytics label drops "poziom" from the title, then adds the currency and the
            // car type of Production.selectedCar.
            AnalyticsEvents.EventsManagerMethods.OnUpgradeOfCarWasBought(titleOfUpgradeText.Replace("poziom", string.Empty) + (!isMoney ? "Crystals" : "Money") + " " + Singleton<Production>.Instance.GetHumanizedCarType(Singleton<Production>.Instance.selectedCar));
        });

        // A PayButton configured with the same currency and price as the label is added to the
        // button.
        PayButton selling = upgradeOfCarButton.gameObject.AddComponent<PayButton>();
        selling.SetTypeAndPrice(!isMoney ? PayButtonType.Crystals : PayButtonType.Money, priceOfUpgrade);
    }


    #region Animations

    void StartPulseNotLoopAnimation(Animator animator)
    {
        animator.SetBool(pulseNotLoop, true);
    }

    /// <summary>
    /// Does nothing until an in-development container has set the slider.
    /// </summary>
    public void UpdateDevelopment(float developmentPercent, string points)
    {
        if (slider != null)
        {
            slider.value = developmentPercent;
            sliderPointsText.text = points;
        }
    }

    void FlashAnimation(int carId, GameObject node)
    {
        // Cars listed in carsThatDoNotNeedToBeDiscovered never flash.
        if (!notificationAboutNewProduct.Contains(carId) && !Singleton<Production>.Instance.carsThatDoNotNeedToBeDiscovered.Contains(carId))
        {
            notificationAboutNewProduct.Add(carId);
            node.transform.Find("Image/Flash").GetComponent<Animator>().enabled = true;
        }
    }

    #endregion

    /// <summary>
    /// Always opens without animation or a direction. The openWithAnimation argument only controls
    /// logging.
    /// </summary>
    private void ShowUpgradesOfCarPanel(CarInformation selectedCar, bool openWithAnimation = true)
    {
        PanelManager.Instance.ShowPanel
        (
            gameObject,
            "Produkcja",
            Background.Large,
            Panel.UpgradesOfCar,
            false,
            null,
            delegate (GameObject id) { SetUpgradesOfCarPanel(selectedCar, id); },
            delegate (GameObject id)
            {
                PanelManager.Instance.TryToClosePanel(Panel.UpgradesOfCar);
                // Reopens with Production.selectedCar, which SetUpgradesOfCarPanel set, so a
                // refresh keeps showing the same car.
                ShowUpgradesOfCarPanel(Singleton<Production>.Instance.selectedCar, false);
            },
            logPanelAsShown: openWithAnimation
        );
    }

    void SetUpgradesOfCarPanel(CarInformation selectedCar, GameObject panelObject)
    {
        // Stored on Production so the refresh callback and the analytics event in
        // UpgradeOfCarValue read the same car.
        Singleton<Production>.Instance.selectedCar = selectedCar;
        CarInformation car = Singleton<Production>.Instance.selectedCar;
        panelObject.transform.Find("Title").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Ulepszenia") + " " + Singleton<Production>.Instance.GetHumanizedCarType(selectedCar);

        // The first three rows cost money and are priced by GetPriceOfMoneyUpgrade from that row's
        // own level. Each has 5 percent per level.
        UpgradeOfCarValue(panelObject.transform.Find("Car value").gameObject, selectedCar.carValueLevel, "Wartość samochodu poziom", "+", Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(car, car.carValueLevel), Singleton<Production>.Instance.AddCarValueLevel, true, 5);
        UpgradeOfCarValue(panelObject.transform.Find("Project development").gameObject, selectedCar.projectDevelopmentLevel, "Dopracowanie projektu poziom", "+", Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(car, car.projectDevelopmentLevel), Singleton<Production>.Instance.AddProjectDevelopmentLevel, true, 5);
        UpgradeOfCarValue(panelObject.transform.Find("Car construction time").gameObject, selectedCar.carConstructionTimeLevel, "Czas budowy samochodu poziom", "-", Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(car, car.carConstructionTimeLevel), Singleton<Production>.Instance.AddCarConstructionTimeLevel, true, 5);
        // The crystal-paid construction-time row takes its percent per level from Production,
        // converted with Convert.ToInt32.
        UpgradeOfCarValue(panelObject.transform.Find("Car construction time crystals").gameObject, selectedCar.carConstructionTimePaidWithCrystalsLevel, "Czas budowy samochodu poziom", "-", Singleton<Production>.Instance.GetPriceOfCarConstructionTimeCrystalsUpgrade(car.carConstructionTimePaidWithCrystalsLevel), Singleton<Production>.Instance.AddCarConstructionTimePaidWithCrystalsLevel, false, System.Convert.ToInt32(Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(true)));
        // Sell price and sell time are crystal-paid rows with 5 percent per level.
        UpgradeOfCarValue(panelObject.transform.Find("Sell price").gameObject, selectedCar.sellPriceLevel, "Cena sprzedaży poziom", "+", Singleton<Production>.Instance.GetPriceOfSellPriceUpgrade(car.sellPriceLevel), Singleton<Production>.Instance.AddSellPriceLevel, false, 5);
        UpgradeOfCarValue(panelObject.transform.Find("Sell time").gameObject, selectedCar.sellTimeLevel, "Czas sprzedaży poziom", "-", Singleton<Production>.Instance.GetPriceOfSellTimeUpgrade(car.sellTimeLevel), Singleton<Production>.Instance.AddSellTimeLevel, false, 5);

        // Returns to the list of all cars without animation.
        panelObject.transform.Find("Close button").GetComponent<Button>().onClick.AddListener(delegate
        {
            PanelManager.Instance.TryToClosePanel(Panel.UpgradesOfCar);
            ShowAllCarsPanel(false);
        });
    }
}
