/// <summary>
/// Five values, DailyLogin as 0 through LackOfBoxes as 4.
/// </summary>
public enum NotificationType
{
    DailyLogin, PlayerHasNotLoggedForDays, LackOfRawMaterials, FreeCrystals, LackOfBoxes
}
