/// <summary>
/// Two values: Money 0 (default) and Crystals 1.
/// </summary>
public enum PayButtonType
{
    Money, Crystals
}
