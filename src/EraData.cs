/// <summary>
/// Wraps a single int era, zero when the struct is default.
/// </summary>
public struct EraData
{
    public int era;
}
