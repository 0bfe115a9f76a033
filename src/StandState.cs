/// <summary>
/// Saved as ints in StandData; None is the default of a stand that has no data yet.
/// </summary>
public enum StandState
{
	None, Hidden, Available, Building, Upgrading, Ready, Production, NoMaterials, Broken, Empty
}
