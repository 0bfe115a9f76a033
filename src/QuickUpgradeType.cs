/// <summary>
/// Names the kinds of quick upgrade, from income and timing boosts to capacity, chances, Gnome and
/// selling several cars at once.
/// </summary>
public enum QuickUpgradeType
{
	IncomeMultiplier, PlayersTapingPower, ProductionLine, RawMaterialPrices, SellTime,
	FinalStandControlTime, SuperPlaneMoney, ComboTime, StorehouseUpgradeTime,
	ParkingUpgradeTime, CarDevelopmentTime, PrestigeMoney,
	ComboMultiplier, CarDevelopmentPrice, StandUpgradeTime,
	StorehouseWorkTime, SuperPlaneChances, StorehouseCapacity, Gnome,
	SellMultipleCarsAtOnce
}
