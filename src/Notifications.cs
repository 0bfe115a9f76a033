/*
 * Schedules the game's local reminders. Set cancels every pending notification and clears the
 * stored delays. It then schedules up to four: the daily reward, only when it cannot be collected
 * now; free crystals; empty raw-material boxes; and a reminder after three days away. Each
 * scheduled delay in seconds is recorded per type in NotificationsData, which is then saved.
 */
using System;
using I2.Loc;

/// <summary>
/// Local notifications scheduled when the game is paused or left (SaveGame cancels them on return).
/// </summary>
public class Notifications : Singleton<Notifications>
{
	private const int daysBeforeReminder = 3;

	public int freeCrystalsReward
	{
		get { return Singleton<Player>.Instance.notificationsData.freeCrystalsReward; }
	}

	public void Set()
	{
		NotificationsData data = Singleton<Player>.Instance.notificationsData;
		DateTime now = Player.DateTimeUtcNow();

		// Cancelling and clearing first means repeated calls replace earlier reminders instead of
		// stacking them.
		NotificationManager.CancelAll();
		data.timeLeftToShowNotifications.Clear();

		if (!Singleton<DailyLogin>.Instance.CanRewardBeCollected())
			Schedule(data, NotificationType.DailyLogin, (Singleton<DailyLogin>.Instance.nearestTimeWhenPlayerCanCollectReward - now).TotalSeconds,
				"Codzienne logowanie", "Twoja codzienna nagroda czeka na odbiór!");

		Schedule(data, NotificationType.FreeCrystals, (Singleton<Player>.Instance.buyingCrystalsData.canReceiveFreeCrystals - now).TotalSeconds,
			"Darmowe kryształy", "Darmowe kryształy czekają na Ciebie!");

		Schedule(data, NotificationType.LackOfBoxes, Singleton<RawMaterials>.Instance.GetMaxOfflineTime(),
			"Przychód offline", "Skrzynki z surowcami są puste, fabryka przestała zarabiać.");

		Schedule(data, NotificationType.PlayerHasNotLoggedForDays, TimeSpan.FromDays(daysBeforeReminder).TotalSeconds,
			"Fabryka czeka", "Dawno Cię nie było, Twoja fabryka czeka!");

		Singleton<Player>.Instance.SaveNotifications(data);
	}

	private void Schedule(NotificationsData data, NotificationType type, double seconds, string title, string message)
	{
		// A time already reached gives a delay of zero or less, and nothing is scheduled. For
		// example, free crystals available 10 seconds ago give -10 and are skipped.
		if (seconds <= 0)
			return;

		data.timeLeftToShowNotifications[type] = (float)seconds;
		NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(seconds), LocalizationManager.GetTextTranslation(title),
			LocalizationManager.GetTextTranslation(message), SharedData.NAVY_BLUE);
	}
}
