/// <summary>
/// Three values with explicit numbers 1 to 3, so default 0 matches none.
/// </summary>
public enum KitePowerupType
{
    CheaperBuildingsUpgrade = 1, CheaperRawMaterials = 2, HigherTapPower = 3
}
