/// <summary>
/// Numbering starts at 1, as in KitePowerupType.
/// </summary>
public enum RoePowerupType
{
	FasterCarsProduction = 1, FasterCarsSelling = 2, MoreExpensiveCars = 3, InstantSellCars = 4
}
