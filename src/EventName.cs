/// <summary>
/// Ten string constants with camelCase values; because they are const, the compiler inlines each
/// value at its use sites, so a changed value only reaches code that is recompiled, and any code
/// comparing against the raw strings must match them exactly.
/// </summary>
public static class EventName
{
    public const string REGISTERED = "registered";
    public const string SAVE_GAME_LOADING_COMPLETED = "saveGameLoadingCompleted";
    public const string QUICK_UPGRADES_LOADING_COMPLETED = "quickUpgradesLoadingCompleted";
    public const string MONEY_AMOUNT_CHANGED = "moneyAmountChanged";
    public const string CRYSTALS_AMOUNT_CHANGED = "crystalsAmountChanged";
    public const string FANS_AMOUNT_CHANGED = "fansAmountChanged";
    public const string POWERUP_HIDDEN = "powerupHidden";
    public const string POWERUP_CLICKED = "powerupClicked";
    public const string AD_AVAILABILITY_CHANGED = "adAvailabilityChanged";
    public const string OFFLINE_INCOME_PANEL_WAS_CLOSED_OR_NOT_SHOWN = "offlineIncomePanelWasClosedOrNotShown";
}
