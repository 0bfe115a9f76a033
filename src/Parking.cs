using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Production_line.OfflineIncome;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Parking : Singleton<Parking>
{
    public ParkingAppearance appearance;
    public GameObject carPrefab;
    public GameObject carsContainer;

    #region underground turns

    public GameObject undergroundTurnsLevelSmallerThan9;
    public GameObject undergroundTurnsLevel9;
    public GameObject undergroundTurnsLevel10;
    public GameObject undergroundTurnsLevelSmallerThan18;
    public GameObject undergroundTurnsLevelBiggerThan18;

    #endregion

    [HideInInspector]
    public ParkingData data;

    [HideInInspector]
    public List<ParkingCar> parkingCars;

    [HideInInspector]
    public int maxParkingSpots;

    [HideInInspector]
    public List<int> maxCapacitiesOnEraChange;

    [HideInInspector]
    public long upgradingPrice;

    [HideInInspector]
    public int maxLevel = 49;

    [HideInInspector]
    public int skipCrystalsMaxPrice;

    public static int undergroundParkingSpotNumber = 999;

    [HideInInspector]
    public int maxNumberOfExternalParkingSpots = 34;

    [HideInInspector]
    public int spotsAddedAfterEachUpgrade = 8;

    [HideInInspector]
    public PayButton payButton;

    private bool offlineTimeWasAddedToUpgrading;

    public float upgradingTimePassed
    {
        get { return data.upgradingTimePassed; }
    }

    public float upgradingTimeInSeconds
    {
        get { return data.upgradingTimeInSeconds; }
    }

    public bool upgradingInProgress
    {
        get { return data.upgradingInProgress; }
    }

    /// <summary>
    ///     Kończy ulepszanie natychmiast i pobiera za to kryształy.
    /// </summary>
    public void SkipUpgradeTime()
    {
        if (upgradingInProgress)
        {
            data.upgradingTimePassed = upgradingTimeInSeconds;
            appearance.UpdateUpgradingTimeLeft();
        }

        Player.SubtractCrystals(payButton.price);
        AnalyticsEvents.EventsManagerMethods.BuildingOrUpgradingTimeWasSkippedByPayingCrystals();
    }

    /// <summary>
    ///     Zmniejsza czas ulepszania o 45% całkowitego czasu ulepszania.
    /// </summary>
    public void ReduceUpgradeTime()
    {
        if (upgradingInProgress)
        {
            var percent = 0.45f;
            data.upgradingTimePassed += percent * upgradingTimeInSeconds;

            if (data.upgradingTimePassed > upgradingTimeInSeconds)
            {
                data.upgradingTimePassed = upgradingTimeInSeconds;
            }

            appearance.UpdateUpgradingTimeLeft();

            Singleton<Player>.Instance.SaveParking(data);
        }
    }

    public ParkingCar GetRandomCar()
    {
        var carsToSell = parkingCars.FindAll(car => car.state == ParkingCarState.Parked);

        if (carsToSell.Count == 0)
        {
            return null;
        }

        var rand = UnityEngine.Random.Range(0, carsToSell.Count);
        return carsToSell[rand];
    }

    public ParkingCar GetRandomCar(ParkingCar excludedCar)
    {
        var carsToSell = parkingCars.FindAll(car => car.state == ParkingCarState.Parked && car != excludedCar);

        if (carsToSell.Count == 0)
        {
            return null;
        }

        var rand = UnityEngine.Random.Range(0, carsToSell.Count);
        return carsToSell[rand];
    }

    public List<ParkingCar> GetRandomParkingCars(float percentOfCars)
    {
        var randomCars = new List<ParkingCar>();
        var numberOfCars = Convert.ToInt32(parkingCars.Count * percentOfCars);

        if (numberOfCars == 0)
        {
            numberOfCars++;
        }

        var availableCars = parkingCars.Count(car => !Singleton<CarSeller>.Instance.IsCurrentlySellingCar(car));
        numberOfCars = Math.Min(numberOfCars, availableCars);

        while (randomCars.Count < numberOfCars)
        {
            var index = UnityEngine.Random.Range(0, parkingCars.Count);

            if (!randomCars.Contains(parkingCars[index]) &&
                !Singleton<CarSeller>.Instance.IsCurrentlySellingCar(parkingCars[index]))
            {
                randomCars.Add(parkingCars[index]);
            }
        }

        return randomCars;
    }

    public long GetPriceOfCars(List<ParkingCar> cars)
    {
        long totalPrice = 0;

        foreach (var car in cars)
        {
            totalPrice += Singleton<Production>.Instance.GetCarMaxPrice(car.typeId);
        }

        return (long) (totalPrice * Singleton<Combo>.Instance.GetMultiplier());
    }

    #region sprzedawanie samochodów

    private List<ParkingCar> FindCarsToMoveAway()
    {
        var foundCars = parkingCars.FindAll(car => car.state == ParkingCarState.WaitingToLeave);
        return foundCars.OrderByDescending(car => car.GetParkingSpotNumber()).ToList();
    }

    internal void MoveSoldCarsAway()
    {
        var carsToMove = FindCarsToMoveAway();

        if (carsToMove.Count == 0)
        {
            return;
        }

        foreach (var carToSell in carsToMove)
        {
            carToSell.data.isMovingAway = true;

            if (!carToSell.soldToMerchant)
            {
                Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
                carToSell.data.price = Singleton<CarSeller>.Instance.GetCarOrSubassemblyPrice(carToSell.price);
                Player.AddMoney(carToSell.price);
                ShowPrice(carToSell.gameObject, carToSell.price);

                Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(carToSell.price,
                    PositionsConverter.ConvertCurrentWorldPositionToScreenPosition(carToSell.transform.position),
                    CurrencyAnimType.Money, CanvasType.BelowUI);
            }
        }

        for (var i = 0; i < carsToMove.Count; ++i)
        {
            var car = carsToMove[i];

            if (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.OfflineIncome))
            {
                RemoveCar(car);
                carsToMove.RemoveAt(i);
                --i;
            }
            else
            {
                Singleton<ParkingDriver>.Instance.MoveParkingCar(car, true);
            }
        }

        appearance.UpdateParkingIsFullLabel();
    }

    internal void RemoveCar(ParkingCar car)
    {
        parkingCars.Remove(car);
        data.parkingCars.Remove(car.data);
        Singleton<Player>.Instance.SaveParking(data);
        Destroy(car.gameObject);
        appearance.UpdateNumberOfCarsAndParkingCapacity();
        appearance.UpdateParkingIsFullLabel();
        Singleton<Merchant>.Instance.OnCarWasRemoved();
        Singleton<Bankruptcy>.Instance.OnMoneyAmountChanged();
    }

    #endregion

    private HashSet<int> FindFreeParkingSpots()
    {
        var numOfFreeParkingSpots = Math.Min(parkingSpotsNumber, maxNumberOfExternalParkingSpots);

        var freeSpotNumbers = new HashSet<int>(Enumerable.Range(1, numOfFreeParkingSpots));

        foreach (var car in parkingCars)
        {
            if (!car.isMovingAway && car.parkingSpot != null)
            {
                freeSpotNumbers.Remove(car.GetParkingSpotNumber());
            }
        }

        return freeSpotNumbers;
    }

    private Waypoint GetFirstFreeParkingSpot()
    {
        var freeSpots = FindFreeParkingSpots();

        int spotNumber;

        if (freeSpots.Count != 0)
        {
            spotNumber = freeSpots.Min();
        }
        else
        {
            var numberOfCarsInUnderground = GetParkingCarsNumber() - 1;
            var thereIsNoParkingSpotInUnderground = numberOfCarsInUnderground < parkingSpotsNumber;
            spotNumber = thereIsNoParkingSpotInUnderground ? undergroundParkingSpotNumber : 0;
        }

        return Singleton<ParkingDriver>.Instance.GetParkingSpotByNumber(spotNumber);
    }

    private void Start()
    {
        data = Singleton<Player>.Instance.parkingData;

        if (data.upgradingInProgress)
        {
            ContinueUpgrading();
        }

        SelectUndergroundTurns();

        for (var i = 0; i < data.parkingCars.Count; i++)
        {
            var carData = data.parkingCars[i];

            if (carData.WasEnteringParking())
            {
                carData.state = ParkingCarState.Init;
                CreateParkingCar(carData);
            }
            else if (carData.WasParked())
            {
                CreateSavedParkingCar(carData);
            }
            else
            {
                if (!carData.isMovingAway)
                {
                    Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
                    Player.AddMoney(carData.price);
                }

                data.parkingCars.RemoveAt(i);
                i--;
            }
        }

        appearance.UpdateNumberOfCarsAndParkingCapacity();
        Singleton<Player>.Instance.SaveParking(data);
        maxParkingSpots = GetCapacity(maxLevel);
        maxCapacitiesOnEraChange = GetListOfMaxCapacitiesOnEraChange();
    }

    private void CreateSavedParkingCar(ParkingCarData data)
    {
        var car = Instantiate(carPrefab, carsContainer.transform).GetComponent<ParkingCar>();
        StartCoroutine(UpdateCircleParticleSystem(car, data.typeId));

        car.data = data;
        car.spriteRenderer.sortingOrder = data.sortingOrder;
        car.SetSortingOrdersForCircleParticlesAndExtraParticles();

        SetCarPosition(car);
        car.UpdateSprite();

        this.data.numberOfCreatedCars++;
        parkingCars.Add(car);
    }

    private void SetCarPosition(ParkingCar car)
    {
        foreach (var spot in Singleton<ParkingDriver>.Instance.parkingSpots)
        {
            if (spot.id == car.data.parkingSpotId)
            {
                car.parkingSpot = spot;
                car.transform.position = spot.transform.position;
                break;
            }
        }
    }

    public void CreateParkingCar(ParkingCarData data)
    {
        try
        {
            var car = Instantiate(carPrefab, carsContainer.transform).GetComponent<ParkingCar>();
            StartCoroutine(UpdateCircleParticleSystem(car, data.typeId));

            car.data = data;
            car.SetParkingSpot(GetFirstFreeParkingSpot());

            parkingCars.Add(car);
            Singleton<ParkingDriver>.Instance.MoveParkingCar(car, false);
        }
        catch
        {
            Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
            Player.AddMoney(data.price);
        }
    }

    public void CreateParkingCar(SubassemblyData subassemblyData, bool doNotCountForTasks = false)
    {
        try
        {
            var car = Instantiate(carPrefab, carsContainer.transform).GetComponent<ParkingCar>();
            StartCoroutine(UpdateCircleParticleSystem(car, subassemblyData.carInformation.id));

            car.data.typeId = subassemblyData.carInformation.id;
            car.data.sellingTime = subassemblyData.carInformation.features[CarParams.Taps] * 3f;
            car.data.price = GetCarPrice(subassemblyData.carInformation, subassemblyData.idealPoints);
            car.data.idealPoints = subassemblyData.idealPoints;
            data.numberOfCreatedCars++;
            car.data.id = numberOfCreatedCars;
            car.SetParkingSpot(GetFirstFreeParkingSpot());
            parkingCars.Add(car);
            data.parkingCars.Add(car.data);
            Singleton<ParkingDriver>.Instance.MoveParkingCar(car, false);
            appearance.UpdateNumberOfCarsAndParkingCapacity();

            if (!doNotCountForTasks)
            {
                Singleton<Tasks>.Instance.CarWasBuilt(subassemblyData.carInformation);
            }

            Singleton<Player>.Instance.SaveParking(data);
        }
        catch
        {
            Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
            Player.AddMoney(GetCarPrice(subassemblyData.carInformation, subassemblyData.idealPoints));
        }
    }

    public void CreateParkingCar(Subassembly subassembly)
    {
        try
        {
            var car = Instantiate(carPrefab, carsContainer.transform).GetComponent<ParkingCar>();
            StartCoroutine(UpdateCircleParticleSystem(car, subassembly.data.carInformation.id));

            car.data.typeId = subassembly.carInformation.id;
            car.data.sellingTime = subassembly.carInformation.features[CarParams.Taps] * 3f;
            car.SetParkingSpot(GetFirstFreeParkingSpot());
            data.numberOfCreatedCars++;
            car.data.id = numberOfCreatedCars;
            car.data.price = GetCarPrice(subassembly);
            parkingCars.Add(car);
            data.parkingCars.Add(car.data);
            car.AdditionalSpeed();
            Singleton<ParkingDriver>.Instance.MoveParkingCar(car, false);
            appearance.UpdateNumberOfCarsAndParkingCapacity();
            Singleton<Tasks>.Instance.CarWasBuilt(subassembly.carInformation);
            Singleton<Player>.Instance.SaveParking(data);
        }
        catch
        {
            Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
            Player.AddMoney(GetCarPrice(subassembly));
        }
    }

    private IEnumerator UpdateCircleParticleSystem(ParkingCar car, int id)
    {
        var carID = id;

        yield return null;

        if (!Singleton<Production>.Instance.WasCarDeveloped(carID))
        {
            car.circleParticleSystem.SetActive(true);
        }
    }

    private void ShowPrice(GameObject target, long price)
    {
        target.transform.Find("Canvas/Text").GetComponent<TextMeshProUGUI>().text =
            DisplayedAmount.GetDisplayedAmount(price);
    }

    #region parking spots and capacity

    public int parkingSpotsNumber
    {
        get { return data.parkingSpotsNumber; }
    }

    private int numberOfCreatedCars
    {
        get { return data.numberOfCreatedCars; }
    }

    public bool HasFreeParkingSpots()
    {
        var parkingCarsNumber = GetParkingCarsNumber();
        return parkingCarsNumber < NumberOfParkingSpots();
    }

    public int NumberOfParkingSpots()
    {
        var levelWithUnderground = 4;

        if (level < levelWithUnderground)
        {
            return Math.Min(maxNumberOfExternalParkingSpots, parkingSpotsNumber);
        }

        return parkingSpotsNumber;
    }

    private int GetParkingCarsNumber()
    {
        var parkingCarsNumber = parkingCars.Count;
        return parkingCarsNumber - parkingCars.FindAll(car => car.isMovingAway).Count;
    }

    public void OnStart()
    {
        appearance.UpdateParkingIsFullLabel();
        appearance.UpdateNumberOfCarsAndParkingCapacity();
    }

    #endregion

    #region level i ulepszanie

    public int level
    {
        get { return data.level; }
    }

    public bool IsAtMaxLevel()
    {
        return level >= maxLevel - 1;
    }

    public float UpgradingTimeLeft()
    {
        return upgradingTimeInSeconds - upgradingTimePassed;
    }

    public void StartUpgrading()
    {
        data.upgradingTimePassed = 0;

        data.upgradingTimeInSeconds =
            Singleton<UpgradeTimeAndPrice>.Instance.GetParkingAndStorehouseUpgradeTime(level + 1,
                UpgradeBuildingType.Parking);

        data.upgradingInProgress = true;
        StartCoroutine(UpdateUpgrading());
        appearance.OnStartUpgrading();
        Player.SubtractMoney(upgradingPrice);
        Singleton<Player>.Instance.SaveParking(data);
        Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingStarted);
    }

    private IEnumerator UpdateUpgrading()
    {
        while (upgradingInProgress)
        {
            data.upgradingTimePassed += 1;

            if (upgradingTimePassed >= upgradingTimeInSeconds)
            {
                UpgradingCompleted();
            }

            yield return new WaitForSeconds(1);

            Singleton<Player>.Instance.SaveParking(data);
        }

        Singleton<Tasks>.Instance.BuidlingWasUpgraded();
    }

    public IEnumerator TryToAddOfflineTimeForUpgrading(float delay, int offlineTime)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }

        if (upgradingInProgress && !offlineTimeWasAddedToUpgrading)
        {
            data.upgradingTimePassed += offlineTime;
            offlineTimeWasAddedToUpgrading = true;
        }
    }

    public void UpgradingCompleted()
    {
        data.upgradingInProgress = false;
        data.level++;
        data.parkingSpotsNumber += spotsAddedAfterEachUpgrade;
        Singleton<Player>.Instance.SaveParking(data);
        appearance.OnFinishUpgrading();
        SelectUndergroundTurns();
        Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingFinished);
        Singleton<Achievements>.Instance.SetAmountForAchievement(data.level + 1, AchievementType.Parking);
    }

    private void ContinueUpgrading()
    {
        StartCoroutine(UpdateUpgrading());
        appearance.OnStartUpgrading();
    }

    private int GetCapacity(int level)
    {
        var cap = new ParkingData().parkingSpotsNumber;
        for (var i = 0; i < level - 1; i++)
        {
            cap += spotsAddedAfterEachUpgrade;
        }

        return cap;
    }

    #endregion

    #region parking capacity on era change

    public List<int> GetListOfMaxCapacitiesOnEraChange()
    {
        var maxCapacities = new List<int> {0};

        var levels = new List<int>
        {
            13, 31, maxLevel
        };

        foreach (var level in levels)
        {
            maxCapacities.Add(GetCapacity(level));
        }

        return maxCapacities; //[0, cap(13), cap(31), cap(maxLevel)]
    }

    #endregion

    private void SelectUndergroundTurns()
    {
        if (appearance.appearanceLevel < 9)
        {
            undergroundTurnsLevelSmallerThan9.SetActive(true);
        }
        else if (appearance.appearanceLevel == 9)
        {
            undergroundTurnsLevelSmallerThan9.SetActive(false);
            undergroundTurnsLevel9.SetActive(true);
        }
        else if (appearance.appearanceLevel == 10)
        {
            undergroundTurnsLevelSmallerThan9.SetActive(false);
            undergroundTurnsLevel9.SetActive(false);
            undergroundTurnsLevel10.SetActive(true);
        }
        else if (appearance.appearanceLevel < 18)
        {
            undergroundTurnsLevelSmallerThan9.SetActive(false);
            undergroundTurnsLevel9.SetActive(false);
            undergroundTurnsLevel10.SetActive(false);
            undergroundTurnsLevelSmallerThan18.SetActive(true);
        }
        else
        {
            undergroundTurnsLevelSmallerThan9.SetActive(false);
            undergroundTurnsLevel9.SetActive(false);
            undergroundTurnsLevel10.SetActive(false);
            undergroundTurnsLevelSmallerThan18.SetActive(false);
            undergroundTurnsLevelBiggerThan18.SetActive(true);
        }
    }

    private long GetCarPrice(Subassembly subassembly)
    {
        var carPrice = subassembly.carInformation.MinPrice() + (subassembly.carInformation.MaxPrice() -
                                                                subassembly.carInformation.MinPrice())
            * ((double) subassembly.idealPoints / Singleton<ProductionController>.Instance.numberOfStands);

        return Convert.ToInt64(carPrice);
    }

    private long GetCarPrice(CarInformation subassembly, int idealPoints)
    {
        var carPrice = subassembly.MinPrice() + (subassembly.MaxPrice() - subassembly.MinPrice())
            * ((double) idealPoints / Singleton<ProductionController>.Instance.numberOfStands);

        return Convert.ToInt64(carPrice);
    }
}
