/// <summary>
/// Pairs a string name with an int level, null and zero by default.
/// </summary>
public struct CompanyUpgradeJSON
{
    public string name;
    public int level;
}
