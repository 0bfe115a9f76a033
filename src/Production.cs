/*
 * Tracks the car catalogue and development progress for a Unity production game, as a singleton.
 * Start builds one CarInformation per car table entry, sets each status from the saved
 * developed-car list and development end times, copies saved upgrade levels across and resumes
 * pending developments as coroutines. The Add…Level methods raise a level on selectedCar and save
 * through Player, so selectedCar must be set first. StartDevelopment stores an end time, charges
 * money and schedules EndDevelopment, which marks the car developed and makes it the manufactured
 * car.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class Production : Singleton<Production> {
	[HideInInspector] public CarInformation currentlyManufacturedCar;
	[HideInInspector] public CarInformation selectedCar;
	[HideInInspector] public List<CarInformation> cars;
	[HideInInspector] public const float upgradePriceMultiplier = 1.1f;
	public const int priceMultiplier = 10;
	/// <summary>
	/// Scales priceOfDevelopment entries into money, so 0.075 becomes 75000.
	/// </summary>
	private const float billions = 1e6f;
	[HideInInspector] public int maxUpgradeOfCarLevel = 5;
	[HideInInspector]
	public List<int> prestigeRequired = new List<int>() { 0, 0, 0, 1, 1, 2, 2, 3, 3, 4, 5, 6, 7, 8, 9, 10 };
	[HideInInspector]
	public List<float> timeOfDevelopment = new List<float>() { 0f, 0.5f, 2f, 3.5f, 5f, 8f, 11f, 14f, 17f, 20f, 24f, 28f, 32f, 36f, 40f, 48f };
	/// <summary>
	/// Read by car id in GetPriceOfMoneyUpgrade and by list position in
	/// GetPriceOfDevelopmentOfMostExpensiveDevelopedCar, so it needs an entry for each car.
	/// </summary>
	[HideInInspector]
	public List<float> priceOfDevelopment = new List<float>() { 0.075f, 0.3f, 1.2f, 4.5f, 19.2f, 48.4f, 76.8f, 153.6f, 307.2f, 614, 922, 1382, 2074, 3110, 4666, 6998 };
	[HideInInspector] public List<int> carsThatDoNotNeedToBeDiscovered = new List<int>() { 0 };
	private ProductionData productionData = new ProductionData();
	public Dictionary<int, DateTime> endOfDevelopment {
		get { return productionData.endOfDevelopment; }
	}
	private List<int> developedCars {
		get { return productionData.developedCars; }
	}
	public void Save() {
		Singleton<Player>.Instance.SaveProduction(productionData);
	}
	public bool WasCarDeveloped(int carId) {
		// First throws when no car has this id.
		return cars.First(c => c.id == carId).carStatus == CarStatus.Developed;
	}
	public bool CanDevelopAnyCar() {
		return productionData.cars.Any(c => c.carStatus == CarStatus.CanBeDeveloped);
	}
	public void AddCarConstructionTimePaidWithCrystalsLevel() {
		selectedCar.carConstructionTimePaidWithCrystalsLevel++;
		Save();
	}
	public void AddProjectDevelopmentLevel() {
		selectedCar.projectDevelopmentLevel++;
		Save();
	}
	public CarInformation GetCarInformation(int carId) {
		return cars.FirstOrDefault(c => c.id == carId);
	}
	public void AddCarValueLevel() {
		selectedCar.carValueLevel++;
		Save();
	}
	/// <summary>
	/// Each level is 1.5 times the previous one, rounded at every step: level 0 is 5, level 1
	/// rounds 7.5 to 8, and level 2 is 12.
	/// </summary>
	public long GetPriceOfCarConstructionTimeCrystalsUpgrade(int level) {
		if (level == 0) {
			return 5;
		}
		return Convert.ToInt64(GetPriceOfCarConstructionTimeCrystalsUpgrade(level - 1) * 1.5);
	}
	public Sprite GetCarSprite(int carId) {
		// Every second sprite from index 1 is used, so car 0 gets sprite 1 and car 2 gets sprite
		// 5.
		return Resources.LoadAll<Sprite>("Sprites/Cars")[carId * 2 + 1];
	}
	public long GetPriceOfMoneyUpgrade(CarInformation car, int level) {
		// Grows linearly with level: car 0 at level 0 costs 0.075 × 1e6 × 1 / 10 = 7500, and 15000
		// at level 1.
		return Convert.ToInt64(priceOfDevelopment[car.id] * billions * (level + 1) / 10);
	}
	public void StartDevelopment(int carId, float seconds, long price) {
		DateTime time = Player.DateTimeUtcNow().AddSeconds(seconds);
		// Add throws if this car is already being developed. The end time is saved before the
		// coroutine starts, so Start can resume it after a restart.
		endOfDevelopment.Add(carId, time);	
		Save();
		StartCoroutine(EndDevelopmentCoroutine(carId, seconds));
		Player.SubtractMoney(price);
		Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.AllCars);
	}
	public bool WereAllCarsDeveloped() {
		return !cars.Any(c => c.carStatus == CarStatus.CanBeDeveloped);
	}
	public long GetPriceOfSellPriceUpgrade(int level) {
		// Level 0 costs 5 and level 3 costs 20.
		return Convert.ToInt64((level + 1) * 5);
	}
	public CarInformation GetMostExpensiveCar() {
		// Depends on list order and throws when no car is developed.
		return cars.Where(c => c.carStatus == CarStatus.Developed).Last();
	}
	public long GetPriceOfSellTimeUpgrade(int level) {
		return Convert.ToInt64((level + 1) * 4);
	}
	public void UpdateCarPrices() {
		foreach (CarInformation car in cars) {
			car.SetCarPrice();
		}
	}
	public IEnumerator EndDevelopmentCoroutine(int carId, float seconds) {
		yield return new WaitForSeconds(seconds);
		EndDevelopment(carId);
	}
	public CarInformation GetNotDevelopedCar() {
		// Ordering by fresh Guids picks a random candidate. First throws when none can be
		// developed.
		return cars.Where(c => c.carStatus == CarStatus.CanBeDeveloped).OrderBy(c => Guid.NewGuid()).Take(1).First();
	}
	public float GetUpgradeOfCarPercentForLevel(bool doubled = false) {
		return doubled ? 10 : 5;
	}
	public void SetCurrentlyManufacturedCar(CarInformation car) {
		currentlyManufacturedCar = car;
		productionData.currentlyManufacturedCarId = currentlyManufacturedCar.id;
		Save();
		foreach (Stand s in Singleton<ProductionController>.Instance.stands)
			s.OnChangeOfCurrentlyManufacturedCar();
	}
	public void AddSellPriceLevel() {
		selectedCar.sellPriceLevel++;
		Save();
	}
	private void Start() {
		cars = new List<CarInformation>();
		productionData = Singleton<Player>.Instance.productionData;
		foreach (var car in Assets.Scripts.Production_line.OfflineIncome.Car.CarTable) {
			int i = cars.Count;
			var newCar = new CarInformation(car.Key, CarStatus.Developed, car.Value, i, true);
			SetCarStatus(newCar);
			newCar.TryToSetCarPrice();
			// Saved entries are matched by list position. The matched entry is replaced with the
			// new object, so later level changes reach the saved data.
			CarInformation oldCar = productionData.cars.FirstOrDefault(c => c.id == i);
			if (oldCar != null) {
				newCar.carValueLevel = oldCar.carValueLevel;
				newCar.projectDevelopmentLevel = oldCar.projectDevelopmentLevel;
				newCar.carConstructionTimeLevel = oldCar.carConstructionTimeLevel;
				newCar.carConstructionTimePaidWithCrystalsLevel = oldCar.carConstructionTimePaidWithCrystalsLevel;
				newCar.sellPriceLevel = oldCar.sellPriceLevel;
				newCar.sellTimeLevel = oldCar.sellTimeLevel;
				productionData.cars.Remove(oldCar);
			}
			productionData.cars.Add(newCar);
			cars.Add(newCar);
		}
		productionData.currentlyManufacturedCarId = Singleton<Player>.Instance.productionData.currentlyManufacturedCarId;
		// The saved id is used as a list index.
		currentlyManufacturedCar = cars[productionData.currentlyManufacturedCarId];
		// Developments that were already finished have been removed by SetCarStatus, so only
		// pending ones are resumed here.
		foreach (var key in endOfDevelopment) {
			ContinueDevelopment(key.Key, key.Value);
		}
		Save();
	}
	public long GetPriceOfDevelopmentOfMostExpensiveDevelopedCar() {
		// Scans from the end and returns the development price of the last developed car, or 0
		// when none is developed.
		for (int j = cars.Count - 1; j >= 0; j--) {
			if (cars[j].carStatus == CarStatus.Developed)
				return Convert.ToInt64(priceOfDevelopment[j] * billions);
		}
		return 0;
	}
	public string GetHumanizedCarType(CarInformation car) {
		// Inserts a space before every capital letter except the first, so "SportsCar" becomes
		// "Sports Car".
		return Regex.Replace(car.carType.ToString(), "(?!^)([A-Z])", " $1");
	}
	public void EndDevelopment(int carId) {
		endOfDevelopment.Remove(carId);
		// The guard keeps developedCars free of duplicates if this runs twice for the same car.
		if (!developedCars.Contains(carId)) {
			developedCars.Add(carId);
			cars.First(c => c.id == carId).carStatus = CarStatus.Developed;
		}
		Save();
		SetCurrentlyManufacturedCar(cars.First(c => c.id == carId));
	}
	public void AddCarConstructionTimeLevel() {
		selectedCar.carConstructionTimeLevel++;
		Save();
	}
	public void AddSellTimeLevel() {
		selectedCar.sellTimeLevel++;
		Save();
	}
	public long GetCarMaxPrice(int carId) {
		return cars.First(c => c.id == carId).MaxPrice();
	}
	public CarInformation GetCurrentlyManufacturedCar() {
		// A task that asks for a car not yet produced overrides the stored manufactured car.
		if (Singleton<Tasks>.Instance.WasTaskSelectedToDevelopNotProducedCar()) {
			return cars.First(c => c.id == Singleton<Tasks>.Instance.GetNotDevelopedCarIdFromTask());
		}
		return currentlyManufacturedCar;
	}
	private void ContinueDevelopment(int carId, DateTime end) {
		// This is negative if the end time has already passed.
		float time = (float) (end - Player.DateTimeUtcNow()).TotalSeconds;
		StartCoroutine(EndDevelopmentCoroutine(carId, time));
	}
	public void SetCarStatus(CarInformation car) {
		// A car is developed if it is listed as developed, or if its development end time has
		// passed; in that case it is moved from the pending times to the developed list. Otherwise
		// it can still be developed.
		if (developedCars.Contains(car.id)) {
			car.carStatus = CarStatus.Developed;
		} else if (endOfDevelopment.ContainsKey(car.id) && endOfDevelopment[car.id] <= Player.DateTimeUtcNow()) {
			car.carStatus = CarStatus.Developed;
			endOfDevelopment.Remove(car.id);
			developedCars.Add(car.id);
		} else {
			car.carStatus = CarStatus.CanBeDeveloped;
		}
		Save();
	}
	public float GetUpgradeOfSellTime(int carId) {
		return cars.First(c => c.id == carId).GetUpgradeOfSellTime();
	}
}
