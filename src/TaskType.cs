/// <summary>
/// Kinds of task goals: cars, worker training, upgrades and taps.
/// </summary>
public enum TaskType
{
	ProduceCars, TrainWorkers, UpgradeBuildings, Tap, ProduceNotDevelopedCars
}
