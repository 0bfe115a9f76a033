/// <summary>
/// Names the sounds the game plays, passed by Stand and others to Sounds.PlaySound to choose a
/// clip.
/// </summary>
public enum SoundName
{
	Button, ButtonPressed, ButtonClose, DisabledButtonPressed, PanelClosed,
	BuildingOrUpgradingStarted, BuildingOrUpgradingFinished,
	MaterialSold, CarSold, CarUpgradeBought, Merchant,
	PowerUp, PlanePowerUp, GnomePowerup,
	TaskCompleted, TaskFailed, CongratulationsAndAchievement,
	OfflineIncomeCounting, PrestigeOffer, PrestigeAccepted, Bankrupt
}
