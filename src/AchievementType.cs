/// <summary>
/// Twenty-five named values numbered implicitly from Tap as 0 to Salary as 24.
/// </summary>
public enum AchievementType {
    Tap, Money, Crystals, Achievement, Fans, Prestige, DailyLogin, Task, SellCar, PowerUp, JoinCompany, Chat, IdealWorker, IdealCar, DismissWorker, EmployWorker, ProductionLine, BuildCar, Storehouse, Stand, Parking, CompanyTask, TrainingOfWorker, Days, Salary
}
