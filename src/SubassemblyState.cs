/// <summary>
/// Saved as ints in SubassemblyData; a new subassembly is ordered.
/// </summary>
public enum SubassemblyState
{
	ordered, Moving, Upgrading
}
