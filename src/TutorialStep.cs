/// <summary>
/// Shown steps are saved as ints (TutorialData.shownTutorials); members keep the order in which Tutorial lists its messages.
/// </summary>
public enum TutorialStep
{
	EnteringNick, BuildButton, BuildingOfStand1, RawMaterialAtStand, StandFinishedProduction, BuildingOfStand2,
	UpgradeButton, SelectingWorker, RepairOfStand, WholeProductionLineWasBuilt, CarWasProduced, CarParked,
	RawMaterials, TrainingOfWorker, Production, Bonuses, ShowParkingFlashEffect
}
