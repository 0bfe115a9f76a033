/// <summary>
/// A new DailyLoginReward is CantCollectYet (the default).
/// </summary>
public enum RewardState
{
	CantCollectYet, CanCollect, Collected
}
