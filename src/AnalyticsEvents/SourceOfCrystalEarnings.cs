/*
 * Thirteen sources of crystals, numbered 0 to 12 in declaration order.
 */
namespace AnalyticsEvents
{
	public enum SourceOfCrystalEarnings
	{
		Achievements, Ad, Bought, Box, DailyLogin, DownloadOurGame, GreatOffer, PowerUp, Prestige, RedeemCode, RefundFromApi, Tasks, Testing
	}
}
