/// <summary>
/// Saved as ints in RawMaterialsData; a new player has One box (the default).
/// </summary>
public enum RawMaterialBoxes
{
	One, Two, All
}
