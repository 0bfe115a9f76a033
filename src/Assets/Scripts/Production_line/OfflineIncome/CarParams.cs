/*
 * Enumerates seven car parameter keys: None, Taps and five resource slots.
 */
namespace Assets.Scripts.Production_line.OfflineIncome
{
	public enum CarParams
	{
		None, Taps, FirstResource, SecondResource, ThirdResource, FourthResource, FifthResource
	}
}
