/// <summary>
/// Four values numbered 0 to 3, WholeProductionLine being the default.
/// </summary>
public enum CongratulationsType
{
    WholeProductionLine, CompanyWasEstablished, ReceivedMoneyAndCrystals, ReceivedCrystals
}
