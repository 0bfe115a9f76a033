/*
 * Drives the on-screen look of a parking lot. It swaps the parking graphic prefab by level and
 * shows the car count and a full-lot frame. During an upgrade it hides the lot and shows a timer
 * with a crystal-priced skip button and an ad-based time reduction. OnStartUpgrading starts
 * UpdateUpgradingUI, which builds the timer and then refreshes the remaining time and skip price
 * every skipUpgradeTimespan until upgradingTimePassed reaches upgradingTimeInSeconds.
 * OnFinishUpgrading destroys the timer and shows the hidden containers again. Level, counters,
 * skip price and payButton live on the shared parking object, which this class both reads and
 * writes.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Collections;
using I2.Loc;

public class ParkingAppearance : MonoBehaviour
{
    public GameObject upgradeButton; // Przycisk (strzałka) budowania/rozbudowy parkingu
    public GameObject graphicsContainer; // Kontener na graficzną część parkingu
    public Parking parking;
    private Text leftTimeLabel; // Etykieta z pozostałym czasem bieżącej budowy/rozbudowy
    private TextMeshProUGUI upgradingTimeSkipPriceLabel; // Cena pominięcia upgrade'u jednostki (parkingu lub magazynu)
    public GameObject timer;
    public GameObject parkingIsFull; // Ramka informująca o pełnym parkingu
    public TextMeshProUGUI numberOfCarsAndParkingCapacity; // Liczba stojących aut i miejsc parkingowych ogółem na parkingu
    public ParkingProgressbar parkingProgressbar; // Pasek postępu określający stan ukończenia wystawionego samochodu
    public GameObject upgradingContainer; // Kontener na animację budowy/rozbudowy parkingu
    public GameObject carsContainer; // Kontener na auta

    [HideInInspector]
    public GameObject timerContainer; // Kontener budowy/rozbudowy

    [HideInInspector]
    public int appearanceLevel; // Poziom obecnego wyglądu parkingu

    [HideInInspector]
    public bool updateAppearance = true; // Warunek zaktualizowania wyglądu parkingu podczas startu programu

    private float skipUpgradeTimespan = 1f; // Odstęp czasowy odświeżania pozostałego czasu oraz paska postępu budowy/rozbudowy parkingu

    public void UpdateAppearance()
    {
        if (!updateAppearance)
        {
            return;
        }
        // The appearance comes from parking.level + 1, so level 0 uses appearance 1; the prefab is
        // rebuilt only when that number changes.
        int newAppearanceLevel = GetParkingAppearanceLevel(parking.level + 1);
        if (appearanceLevel != newAppearanceLevel)
        {
            appearanceLevel = newAppearanceLevel;
            // Only a single existing graphic child is removed; on the first call there is none and
            // the prefab is simply added.
            if (graphicsContainer.transform.childCount == 1)
            {
                Destroy(graphicsContainer.transform.GetChild(0).gameObject);
            }
            GameObject original = (GameObject)Resources.Load("Sprites/Parking/Containers/" + appearanceLevel);
            Instantiate(original, graphicsContainer.transform);
        }
        // Every call that gets past the flag shows the upgrade button again, including the one
        // made from OnFinishUpgrading.
        upgradeButton.SetActive(value: true);
    }

    private System.Collections.IEnumerator UpdateAppearanceInNextFrame()
    {
        // Resumes in the next frame, after the Start methods of the current frame have run, and
        // only then reads parking.level.
        yield return null;
        UpdateAppearance();
    }

    public void UpdateParkingIsFullLabel()
    {
        parkingIsFull.SetActive(!parking.HasFreeParkingSpots());
    }

    public void UpdateNumberOfCarsAndParkingCapacity()
    {
        numberOfCarsAndParkingCapacity.text = parking.parkingCars.Count + "/" + parking.NumberOfParkingSpots();
    }

    public void HideProgressbar()
    {
        // The value is reset before hiding so the bar starts empty the next time it is shown.
        parkingProgressbar.SetValue(0f);
        parkingProgressbar.gameObject.SetActive(value: false);
    }

    /// <summary>Wydanie samochodu na odkurzenie</summary>
    public void ShowProgressbar()
    {
        parkingProgressbar.gameObject.SetActive(value: true);
    }

    public void OnFinishUpgrading()
    {
        // Destroying the timer also removes the skip button and the PayButton added to it in
        // InstantiateTimer.
        Destroy(timerContainer);
        UpdateParkingIsFullLabel();
        UpdateNumberOfCarsAndParkingCapacity();
        numberOfCarsAndParkingCapacity.gameObject.SetActive(value: true);
        graphicsContainer.SetActive(value: true);
        carsContainer.SetActive(value: true);

        UpdateAppearance();
        // Restores the progress bar only if a sale is running, matching what OnStartUpgrading hid.
        if (Singleton<CarSeller>.Instance.isCurrentlySellingCar)
        {
            parkingProgressbar.gameObject.SetActive(value: true);
        }

        if (upgradingContainer.transform.childCount > 0)
        {
            Destroy(upgradingContainer.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>Pomijanie upgrade'u</summary>
    private void SkipUpgradeTime()
    {
        parking.SkipUpgradeTime();
    }

    /// <summary>Rozpoczęcie budowy parkingu</summary>
    public void OnStartUpgrading()
    {
        // The coroutine runs synchronously up to its first yield, so the timer is built before the
        // containers below are hidden.
        StartCoroutine(UpdateUpgradingUI());
        numberOfCarsAndParkingCapacity.gameObject.SetActive(value: false);
        graphicsContainer.SetActive(value: false);
        carsContainer.SetActive(value: false);

        Instantiate(Resources.Load("Animations/Upgrading parking"), upgradingContainer.transform);

        if (Singleton<CarSeller>.Instance.isCurrentlySellingCar)
        {
            parkingProgressbar.gameObject.SetActive(value: false);
        }
    }

    public void SetProgressbarValue(float value)
    {
        parkingProgressbar.SetValue(value);
    }
    /// <summary>Ustawienie ceny pominięcia upgrade'u w przycisku oraz przycisku "Pomiń"</summary>
    private void SetSkipCrystalsButtonText(float value)
    {
        // The price falls with progress. For example, a max price of 10 at value 0.25 gives
        // ceil(7.5) = 8; near completion the clamp keeps it at 1 or more.
        parking.payButton.price = Convert.ToUInt64(Mathf.Clamp(Mathf.CeilToInt((1f - value) * parking.skipCrystalsMaxPrice), 1, parking.skipCrystalsMaxPrice));
        upgradingTimeSkipPriceLabel.text = LocalizationManager.GetTextTranslation("Pomiń") + " " + parking.payButton.price + " " + Sprites.crystalsSprite;
    }
    /// <summary>Wyglądające na rzeczywiste odliczanie pozostałego czasu budowy/rozbudowy parkingu</summary>
    public void UpdateUpgradingTimeLeft()
    {
        float timeLeft = parking.upgradingTimeInSeconds - parking.upgradingTimePassed;
        // The label stays null until InstantiateTimer has run, so earlier calls change nothing.
        if (leftTimeLabel != null)
        {
            leftTimeLabel.text = DisplayedLeftTime.WithoutSquareBrackets(timeLeft);
        }
    }
    /// <summary>Wygenerowanie timera</summary>
    private void InstantiateTimer()
    {
        timerContainer = (GameObject)Instantiate(Resources.Load("Build or upgrade timer"), timer.transform);
        TextMeshProUGUI component = timerContainer.transform.Find("Frame/In progress").GetComponent<TextMeshProUGUI>();
        component.text = LocalizationManager.GetTextTranslation("Trwa modernizacja:");
        leftTimeLabel = timerContainer.transform.Find("Frame/Time").GetComponent<Text>();

        Button skipButton = timerContainer.transform.Find("Skip currency button").GetComponent<Button>();
        skipButton.onClick.AddListener(SkipUpgradeTime);
        upgradingTimeSkipPriceLabel = skipButton.transform.Find("Skip").GetComponent<TextMeshProUGUI>();

        // The maximum skip price is taken from the parking level at the moment the timer is
        // created.
        parking.skipCrystalsMaxPrice = Singleton<UpgradeTimeAndPrice>.Instance.AmountOfCrystalsToSkipUpgradeOfParkingOrStorehouse(parking.level);
        parking.payButton = skipButton.gameObject.AddComponent<PayButton>();
        SetSkipCrystalsButtonText(0f);
        // PayButton refreshes its interactable state on this component at the same interval as the
        // countdown.
        StartCoroutine(parking.payButton.UpdateSetInteractable(PayButtonType.Crystals, skipUpgradeTimespan));

        // The upgrade time is cut and the ad event is logged only inside the callback passed to
        // ShowAd.
        timerContainer.transform.Find("Reduce by 45% button").GetComponent<Button>().onClick.AddListener(delegate
        {
            Singleton<Ads>.Instance.ShowAd(delegate
            {
                parking.ReduceUpgradeTime();
                AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Budowanie/rozbudowa parkingu - skróć");
            }, true);
        });
    }
    /// <summary>Sprawdzenie jaki wygląd parkingu aktualnie powinien być wyświetlony (dla co 2. poziomu)</summary>
    public int GetParkingAppearanceLevel(int _level)
    {
        // Levels below 5 map to themselves; from 5 on, each two levels share one look. For
        // example, 5 and 6 give 5, 7 and 8 give 6, and 9 gives 7.
        int five = 5;
        if (_level < five)
        {
            return _level;
        }
        else
        {
            return five + ((_level - five) / 2);
        }
    }
    private void Start()
    {
        StartCoroutine(UpdateAppearanceInNextFrame());
    }

    internal IEnumerator UpdateUpgradingUI()
    {
        upgradeButton.SetActive(false);
        InstantiateTimer();
        UpdateUpgradingTimeLeft();
        // The first wait is half an interval, which offsets the later refreshes from the upgrade
        // start.
        yield return new WaitForSeconds(skipUpgradeTimespan / 2f);
        // The loop stops once the elapsed time reaches the total without a final refresh; the UI
        // is torn down separately in OnFinishUpgrading.
        while (parking.upgradingTimePassed < parking.upgradingTimeInSeconds)
        {
            UpdateUpgradingTimeLeft();
            // The elapsed fraction runs from 0 to 1, so the skip price drops toward its minimum of
            // 1.
            SetSkipCrystalsButtonText(parking.upgradingTimePassed / parking.upgradingTimeInSeconds);
            yield return new WaitForSeconds(skipUpgradeTimespan);
        }
    }
}
