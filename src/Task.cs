/*
 * Describes a timed goal for one car: a target count of one kind, a duration and a price. The
 * constructor stores the count in the field that matches the task type. WasCompleted compares a
 * progress value with that field. FinishTime adds the duration to the time recorded by Start, so
 * Start must run first.
 */
using System;

public class Task
{
	public Task(TaskType type, int carId, string carName, int blueTokensToBuy, float timeInSeconds, int priceMoney, int priceBlueTokens = 0)
	{
		this.type = type;
		this.carId = carId;
		this.carName = carName;
		// blueTokensToBuy is the target count; types without a branch leave every count at zero.
		if (type == TaskType.ProduceCars || type == TaskType.ProduceNotDevelopedCars)
		{
			this.numberOfCarsToBuild = blueTokensToBuy;
		}
		else if (type == TaskType.TrainWorkers)
		{
			this.numberOfWorkersToTrain = blueTokensToBuy;
		}
		else if (type == TaskType.UpgradeBuildings)
		{
			this.numberOfBuildingsToUpgrade = blueTokensToBuy;
		}
		else if (type == TaskType.Tap)
		{
			this.numberOfRequiredTaps = blueTokensToBuy;
		}
		this.time = timeInSeconds;
		this.priceMoney = priceMoney;
		this.priceCrystals = priceBlueTokens;
	}

	public void Start()
	{
		this.startedAt = Player.DateTimeUtcNow();
	}

	public bool WasCompleted(int currentValue)
	{
		if (this.type == TaskType.ProduceCars || this.type == TaskType.ProduceNotDevelopedCars)
		{
			return currentValue >= this.numberOfCarsToBuild;
		}
		if (this.type == TaskType.TrainWorkers)
		{
			return currentValue >= this.numberOfWorkersToTrain;
		}
		if (this.type == TaskType.UpgradeBuildings)
		{
			return currentValue >= this.numberOfBuildingsToUpgrade;
		}
		if (this.type == TaskType.Tap)
		{
			return currentValue >= this.numberOfRequiredTaps;
		}
		// Any other task type reaches here and throws.
		throw new Exception("Unknown task type: " + this.type.ToString());
	}

	/// <summary>
	/// Before Start, startedAt is default(DateTime), so the result is that value plus time.
	/// </summary>
	public DateTime FinishTime()
	{
		return this.startedAt.AddSeconds((double)this.time);
	}

	public TaskType type;

	public int carId;

	public string carName;

	public int numberOfCarsToBuild;

	public int numberOfWorkersToTrain;

	public int numberOfBuildingsToUpgrade;

	public int numberOfRequiredTaps;

	public float time;

	public DateTime startedAt;

	public int priceMoney;

	public int priceFans;

	public int priceCrystals;
}
