/// <summary>
/// Parking is 0 (UpgradeParkingOrStorehouse tests the int value).
/// </summary>
public enum UpgradeBuildingType
{
	Parking, Storehouse
}
