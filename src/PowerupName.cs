/// <summary>
/// Five string constants, some containing spaces, inlined into callers at compile time.
/// </summary>
public static class PowerupName
{
    public const string PLANE = "Plane";
    public const string FAST_PLANE = "Fast plane";
    public const string ROE = "Roe";
    public const string KITE = "Kite";
    public const string GNOME = "Gnome";
}
