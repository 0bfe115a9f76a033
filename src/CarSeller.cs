using DG.Tweening;
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class CarSeller : Singleton<CarSeller>
{
    private CarSellerData data = new CarSellerData();

    private ParkingAppearance appearance;

    /// <summary>
    /// The car picked to be sold next.
    /// Машина, выбранная для следующей продажи.
    /// </summary>
    private ParkingCar nextCarToSell;

    /// <summary>
    /// Taps collected since the last selling step.
    /// Тапы, накопленные с последнего шага продажи.
    /// </summary>
    private int tapsCount;

    /// <summary>
    /// Is there a car being sold right now?
    /// Если ли машина на продаже сейчас?
    /// </summary>
    public bool isCurrentlySellingCar => data.isCurrentlySellingCar;

    /// <summary>
    /// Returns the price of a car or subassembly.
    /// Возвращает цену авто или комплектующего.
    /// </summary>
    /// <param name="originalPrice"></param>
    /// <returns></returns>
    public long GetCarOrSubassemblyPrice(long originalPrice)
    {
        try
        {
            return Convert.ToInt64(Singleton<Bonuses>.Instance.GetBonusToEarningsPrice(originalPrice) *
                                   Singleton<Bonuses>.Instance.GetBonusToEarnings() *
                                   Singleton<PowerupsController>.Instance.GetMoreExpensiveCarsFactor() *
                                   Singleton<Combo>.Instance.GetMultiplier() *
                                   Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.IncomeMultiplier, false, false));
        }
        catch
        {
            return long.MaxValue;
        }
    }

    public ParkingCar CarToSell { get; private set; }

    private float timeLeft => data.timeLeft;

    /// <summary>
    /// Sells cars with a delay.
    /// Специальный код, чтобы распродавались автомобили с некоторой задержкой.
    /// </summary>
    /// <param name="percent"></param>
    /// <returns></returns>
    private IEnumerator SellCarsWithDelay(float percent)
    {
        var count = Convert.ToInt32(percent * Singleton<Parking>.Instance.parkingCars.Count);

        var delay = 1f;

        for (var i = 0; i < count; i++)
        {
            var car = Singleton<Parking>.Instance.GetRandomCar(this.nextCarToSell);

            if (car != null)
            {
                this.SellCar(car);

                yield return new WaitForSeconds(delay);
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Sells the given share of the parked cars, one after another.
    /// Продаёт заданную долю машин на парковке, одну за другой.
    /// </summary>
    /// <param name="percent"></param>
    public void SellCars(float percent)
    {
        StartCoroutine(this.SellCarsWithDelay(percent));
    }

    /// <summary>
    /// Start the process of selling cars, after looking at how much offline income was.
    /// Запустить процесс продажи машин, после просмотра, сколько было оффлайн-дохода.
    /// </summary>
    public void OnOfflineIncomeWasCalculated()
    {
        this.StartOrContinueSelling();
    }

    public void Start()
    {
        this.appearance = Singleton<Parking>.Instance.appearance;
        this.data = Singleton<Player>.Instance.carSellerData;

        this.StartOrContinueSelling();
    }

    /// <summary>
    /// Start or continue the sale of the car.
    /// Начать или продолжить продажу машины.
    /// </summary>
    private void StartOrContinueSelling()
    {
        this.nextCarToSell = Singleton<Parking>.Instance.parkingCars.FirstOrDefault((item) => item.data.id == data.nextCarId);

        if (data.isCurrentlySellingCar && this.nextCarToSell != null)
        {
            if (this.CarToSell != this.nextCarToSell)
            {
                StartCoroutine(this.StartOrContinueSelling(this.nextCarToSell, false));
            }
        }
        else if (Singleton<Parking>.Instance.parkingCars.Count > 0)
        {
            this.StartSellingNextCar();
        }
    }

    public void StartSellingNextCar()
    {
        if (isCurrentlySellingCar && Singleton<Parking>.Instance.parkingCars.Any((item) => item.data.id == this.data.nextCarId))
        {
            return;
        }

        this.nextCarToSell = Singleton<Parking>.Instance.GetRandomCar();

        if (this.nextCarToSell != null)
        {
            data.nextCarId = this.nextCarToSell.id;

            StartCoroutine(this.StartOrContinueSelling(this.nextCarToSell, true));
        }
    }

    public bool IsCurrentlySellingCar(ParkingCar car) => car.id == data.nextCarId;

    /// <summary>
    /// Start selling the car that is in the process of being sold.
    /// Начать продажу машины, которая уже находится в процессе продажи.
    /// </summary>
    /// <param name="car"></param>
    /// <param name="nextCar"></param>
    /// <returns></returns>
    private IEnumerator StartOrContinueSelling(ParkingCar car, bool nextCar)
    {
        this.CarToSell = car;

        data.isCurrentlySellingCar = true;

        this.appearance.ShowProgressbar();

        yield return null;

        if (!data.sellingTimeWasReduced)
        {
            this.CarToSell.data.sellingTime *= Singleton<Bonuses>.Instance.GetSpeedingUpCarSales() *
                Singleton<PowerupsController>.Instance.GetFasterCarsSellingFactor() *
                Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.SellTime, false, false) *
                Singleton<Production>.Instance.GetUpgradeOfSellTime(car.typeId);

            data.sellingTimeWasReduced = true;

            Singleton<Player>.Instance.SaveParking(Singleton<Parking>.Instance.data);
        }

        if (nextCar)
        {
            data.timeLeft = this.CarToSell.sellingTime;
        }

        float delay = 0.1f;

        int tapPercent = 3;

        float timePerTap = this.CarToSell.sellingTime / 100f * tapPercent;

        if (this.timeLeft > this.CarToSell.sellingTime)
        {
            data.timeLeft = this.CarToSell.sellingTime;
        }

        while (this.timeLeft >= 0.0f)
        {
            if (!Singleton<Parking>.Instance.upgradingInProgress && !Singleton<MerchantPanel>.Instance.isVisible)
            {
                data.timeLeft -= delay * OfflineIncomeManager.timeScale;

                data.timeLeft -= timePerTap * this.tapsCount;

                this.tapsCount = 0;

                float progress = (this.CarToSell.sellingTime - this.timeLeft) / this.CarToSell.sellingTime * 100f;

                appearance.SetProgressbarValue(progress);
            }

            Singleton<Player>.Instance.SaveCarSeller(data);

            yield return new WaitForSeconds(delay);
        }

        data.isCurrentlySellingCar = false;
        data.sellingTimeWasReduced = false;
        appearance.HideProgressbar();

        var moreCars = Convert.ToInt32(Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.SellMultipleCarsAtOnce, false, false)) +
            Singleton<Bonuses>.Instance.GetExtraCar();

        for (int i = 0; i < moreCars; i++)
        {
            var car_to_sell = Singleton<Parking>.Instance.GetRandomCar(car);

            if (car_to_sell != null)
            {
                this.SellCar(car_to_sell);
            }
        }

        this.SellCar(this.CarToSell);

        Singleton<CarSeller>.Instance.StartSellingNextCar();

        Singleton<Player>.Instance.SaveParking(Singleton<Parking>.Instance.data);
        Singleton<Player>.Instance.SaveCarSeller(data);
    }

    /// <summary>
    /// Sends the sold car away from the parking.
    /// Отправляет проданную машину с парковки.
    /// </summary>
    /// <param name="car"></param>
    public void SellCar(ParkingCar car)
    {
        car.data.state = ParkingCarState.WaitingToLeave;

        Singleton<Parking>.Instance.MoveSoldCarsAway();
        Singleton<Achievements>.Instance.AddAmountToAchievement(1L, AchievementType.SellCar);
        Singleton<Sounds>.Instance.PlaySound(SoundName.CarSold);
    }

    /// <summary>
    /// To speed up car sales, tap on it.
    /// Чтобы ускорить продажу машин - тапай по нему.
    /// </summary>
    public void SpeedUp()
    {
        this.tapsCount++;
        this.tapsCount += Convert.ToInt32(Singleton<PowerupsController>.Instance.GetHigherTapPowerFactor());
        this.tapsCount += Convert.ToInt32(Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.PlayersTapingPower, false, false));
    }
}
