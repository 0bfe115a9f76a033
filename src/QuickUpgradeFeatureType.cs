/// <summary>
/// Four values: Percent 0 (default), Integer 1, NumberWithAFraction 2, Seconds 3.
/// </summary>
public enum QuickUpgradeFeatureType
{
    Percent, Integer, NumberWithAFraction, Seconds
}
