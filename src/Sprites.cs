/// <summary>
/// Holds sprite markup tags, each naming a sprite by name, so text strings can show inline icons
/// for money, fans, currency, advertisements and two bottle colours.
/// </summary>
public class Sprites
{
    public static string moneySprite = "<sprite name=\"Money\">";
    public static string fansSprite = "<sprite name=\"Fans\">";
    public static string crystalsSprite = "<sprite name=\"Currency\">";
    public static string advertisementSprite = "<sprite name=\"Advertisement\">";
    public static string navyBlueBottleSprite = "<sprite name=\"Navy blue bottle\">";
    public static string whiteBottleSprite = "<sprite name=\"White bottle\">";
}
