/// <summary>
/// Forty-seven values numbered implicitly from Hidden as 0, which is also the default, to
/// Scientists as 46; numbers follow declaration order, so inserting or moving a value renumbers
/// every later one and changes any integer that was stored or serialized.
/// </summary>
public enum Panel {
    Hidden,
    LoadSaveFromCloudQuestion,
    RawMaterials, Mailbox, Map,
    AllWorkers, ExplanationOfPerks, RecruitmentDepartment, Dismiss, Transfer, Training,
    AllCars, UpgradesOfCar, SelectTask, TaskSelected, WaitingForNewTask,
    DailyLogin, Achievements,
    Bonuses, BuyingCrystals,
    PrestigeState,
    BuildStand, UpgradeStand, UpgradeParking, UpgradeStorehouse,
    Settings, Bankruptcy, ReportProblem, ReportProblemResult, SaveGameCloudInformation, LeavingGame, NoInternetConnection,
    ProblemWithServer,
    PowerupInfo, DoublePowerup,
    Merchant,
    Congratulations,
    OfflineIncome,
    SceneLoading,
    WaitingForServerResponse,
    ProblemWithAccount,
    RedeemCode, QuickUpgrades,
    PiggyBank, ExpressLine, GreatOffer, Scientists
}
