/// <summary>
/// Four values numbered 0 to 3, with Advertisement as the default.
/// </summary>
public enum BonusPriceType {
    Advertisement, FixedNumberOfCrystals, EachSubsequentAmountOfCrystalsIsMultiplied, EachSubsequentAmountOfCrystalsIsAdded
}
