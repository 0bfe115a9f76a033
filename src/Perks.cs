/// <summary>
/// Seven values, Speed 0 (the default) through Retiree 6.
/// </summary>
public enum Perks {
    Speed, SpeedAtOneShift, Strength, Accuracy, Loyalty, Outstanding, Retiree
}
