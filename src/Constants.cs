/// <summary>
/// Shared timing of the production line: a stand's build or upgrade advances by one tick of this many seconds
/// (as ProductionController.upgradeAndBuildFrequency does for the storehouse and the parking).
/// </summary>
public static class Constants
{
	public const float TickInterval = 0.1f;
}
