/// <summary>
/// Three values: Money 0 (default), Crystals 1, Fans 2.
/// </summary>
public enum CurrencyAnimType {
    Money, Crystals, Fans
}
