/*
 * Static helpers that each report one player action by building an event name and passing it to
 * EventsManager.SendAnalyticsEvent. Some names are fixed text, some append or prepend a
 * caller-supplied string, one picks its wording from a flag, and one sends a fixed name with a
 * parameter dictionary. No state is kept, so the methods can be called in any order.
 */
using System;

namespace AnalyticsEvents {

	public class EventsManagerMethods {
		public static void OnAdWasWatched(String Advertiser) {
			// The argument follows a space, so "A" gives "On ad was watched in A"; a null string
			// concatenates as empty and leaves a trailing space.
			EventsManager.SendAnalyticsEvent("On ad was watched in " + Advertiser);
		}
		public static void OnQuickUpgradeWasBought(String which) {
			EventsManager.SendAnalyticsEvent("On quick upgrade was bought " + which);
		}
		public static void OnTrainingPointsBought() {
			EventsManager.SendAnalyticsEvent("On training points bought");
		}
		public static void OnPanelWasShown(String panel) {
			EventsManager.SendAnalyticsEvent(panel + " panel was shown");
		}
		public static void OnPiggyBankCrystalsWereBought(int crystalsToEarn) {
			// Unlike the other helpers, the amount goes in a dictionary under "crystals" rather
			// than into the name, so 50 sends "Piggy bank" with crystals = 50.
			EventsManager.SendAnalyticsEvent("Piggy bank", 
					new System.Collections.Generic.Dictionary<string, object>() {
						{"crystals", crystalsToEarn}
					});
		}
		public static void BuildingOrUpgradingTimeWasSkippedByPayingCrystals() {
			EventsManager.SendAnalyticsEvent("Building or upgrading time was skipped by paying crystals");
		}
		public static void OnFreeCrystalsButtonWasPressed() {
			EventsManager.SendAnalyticsEvent("Free crystals button was pressed");
		}
		public static void OnBuyingCrystalsPanelWasShown(bool wasOpenedByButtonInTopBar) {
			// true yields "...opened by button in top bar" and false yields "...opened by button
			// in bonuses panel".
			EventsManager.SendAnalyticsEvent("Buying crystals panel was opened by " + (wasOpenedByButtonInTopBar ? "button in top bar" : "button in bonuses panel"));
		}
		public static void OnBonusWasBought(string bonus) {
			EventsManager.SendAnalyticsEvent("On bonus was bought " + bonus);
		}
		public static void OnSecondBoxWasBought() {
			EventsManager.SendAnalyticsEvent("Second box was bought");
		}
		public static void OnScientistWasHired() {
			EventsManager.SendAnalyticsEvent("Scientist was hired");
		}
		public static void OnScientistWorkTimeWasReduced() {
			EventsManager.SendAnalyticsEvent("Scientist work time was reduced");
		}
		public static void OnUpgradeOfCarWasBought(string which) {
			EventsManager.SendAnalyticsEvent("On car upgrade was bought " + which);
		}
	}
}
