/// <summary>
/// Four values, BonusToEarnings as 0 and default through Money as 3.
/// </summary>
public enum BonusType
{
    BonusToEarnings, Integer, Percent, Money
}
