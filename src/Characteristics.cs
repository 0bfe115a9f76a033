/// <summary>
/// Six int fields, three values each paired with a max counterpart, all zero by default.
/// </summary>
public struct Characteristics
{
    public int accuracy;
    public int speed;
    public int strength;
    public int maxAccuracy;
    public int maxSpeed;
    public int maxStrength;
}
