/*
 * Holds the saved production state and per-car upgrade levels, and derives each car's prices and
 * timings from those levels plus shared singletons for player bonus, production upgrades,
 * storehouse material cost and stand count. Only the id and level fields are written to JSON;
 * type, status, features and start prices are ignored. A car built with null features gets no
 * prices until TryToSetCarPrice runs once features are present.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public class ProductionData
{
	public int currentlyManufacturedCarId;
	public List<CarInformation> cars = new List<CarInformation>();
	public Dictionary<int, DateTime> endOfDevelopment = new Dictionary<int, DateTime>();
	
	/// <summary>
	/// Starts holding id 0, so the first car counts as developed in a fresh state.
	/// </summary>
	public List<int> developedCars = new List<int> { 0 };
}

public class CarInformation
{
	public int id;
	[JsonIgnore]
	public Assets.Scripts.Production_line.OfflineIncome.CarType carType;
	public int carValueLevel;
	public int projectDevelopmentLevel;
	public int carConstructionTimeLevel;
	public int carConstructionTimePaidWithCrystalsLevel;
	public int sellPriceLevel;
	public int sellTimeLevel;

	[JsonIgnore]
	public CarStatus carStatus;
	[JsonIgnore]
	public Dictionary<Assets.Scripts.Production_line.OfflineIncome.CarParams, int> features;

	
	[JsonIgnore]
	public long startMinPrice;
	[JsonIgnore]
	public long startMaxPrice;

	public CarInformation(Assets.Scripts.Production_line.OfflineIncome.CarType carType, CarStatus carStatus, Dictionary<Assets.Scripts.Production_line.OfflineIncome.CarParams, int> features, int id, bool setCarPrice = true)
	{
		this.carType = carType;
		this.carStatus = carStatus;
		this.features = features;
		this.id = id;

		// A null features dictionary is treated as coming from deserialization, and pricing is
		// skipped because the materials cost needs the features.
		if(!ObjectCreatedInJsonDeserialization(features) && setCarPrice)
			SetCarPrice();
	}

	public void SetCarPrice()
	{
		// If GetPriceOfMaterials returns 500, the minimum becomes 1000; a 10 percent player bonus
		// raises it to 1100 and the maximum to 2200.
		startMinPrice = Convert.ToInt64(GetPriceOfMaterials() * 2);
		startMinPrice += Convert.ToInt64(startMinPrice * (Singleton<Player>.Instance.percentOfIncreasePriceOfCars / 100f));
		startMaxPrice = startMinPrice * 2;
	}
	
	public float GetCarConstructionTime()
	{
		var carConstructionTimeInSeconds = 3f;

		// With 4 stands and 2 taps this gives 4 * 3 * 2 = 24 seconds.
		return Singleton<ProductionController>.Instance.numberOfStands * carConstructionTimeInSeconds * features[Assets.Scripts.Production_line.OfflineIncome.CarParams.Taps];
	}


	public float AccelerationOfConstructionTime()
	{
		var number = Convert.ToInt32(carConstructionTimeLevel * Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(false));
		// Normal and crystal-paid levels are combined into one improvement, then rounded to a
		// whole percent before the result is inverted.
		var result = Convert.ToInt32((1 - Bonuses.GetImprovement(number +
		                                                         carConstructionTimePaidWithCrystalsLevel *
		                                                         Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(true))) * 100);

		return 1 - result / 100f;
	}
    
	public long GetPriceOfMaterials()
	{
		return Singleton<Storehouse>.Instance.GetPriceOfMaterialsNeededToBuildCar(features) * 10;
	}

	public long MinPrice()
	{
		// The minimum grows with projectDevelopmentLevel and the maximum with carValueLevel, by
		// the same per-level percent, and both are then scaled by the sell price factor.
		return Convert.ToInt64((startMinPrice + projectDevelopmentLevel * Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(false) / 100f * startMinPrice) * GetUpgradeOfSellPrice());
	}
	    
	public long MaxPrice()
	{
		return Convert.ToInt64((startMaxPrice + carValueLevel * Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(false) / 100f * startMaxPrice) * GetUpgradeOfSellPrice());
	}
	
	public float GetUpgradeOfSellTime()
	{
		return Bonuses.GetImprovement(sellTimeLevel *
		                              Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(false));
	}

	float GetUpgradeOfSellPrice()
	{
		// A lower improvement value gives a higher multiplier.
		return 1 + (1 - Bonuses.GetImprovement(sellPriceLevel * Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(false)));
	}

	bool ObjectCreatedInJsonDeserialization(Dictionary<Assets.Scripts.Production_line.OfflineIncome.CarParams, int> dic)
	{
		return dic == null;
	}

    public void TryToSetCarPrice()
    {
	    // Both start prices still at zero mean they were never set, and SetCarPrice then needs
	    // features to be non-null.
	    if (startMinPrice == 0 && startMaxPrice == 0)
		    SetCarPrice();
    }
}
