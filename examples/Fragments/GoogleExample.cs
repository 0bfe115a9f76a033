// The Google fragments (src/GooglePlayGames, src/GoogleMobileAds, src/Com, src/Google) and the Android notifications
// callback (src/Assets/SimpleAndroidNotifications), each run on its stand-ins with its result printed. The Java
// objects the fragments call are made here as Java interfaces implemented in C# (JavaInterfaceProxy).
using System;
using Assets.SimpleAndroidNotifications.Data;
using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games;
using Com.Google.Android.Gms.Games.Stats;
using Google.Developers;
using GoogleMobileAds.Android.Mediation.Chartboost;
using GoogleMobileAds.Android.Mediation.IronSource;
using GoogleMobileAds.Android.Mediation.Tapjoy;
using GoogleMobileAds.Android.Mediation.UnityAds;
using GoogleMobileAds.Common;
using GooglePlayGames.Android;
using GooglePlayGames.Native.Cwrapper;
using GooglePlayGames.Native.PInvoke;
using UnityEngine;

/// <summary>
/// Run checks the Google wrappers against Java objects written in C#. Each nested subclass passes a
/// Java interface name to JavaInterfaceProxy and supplies that interface's methods with fixed
/// answers.
/// </summary>
public static class GoogleExample
{
	private class JavaTokenResult : JavaInterfaceProxy
	{
		/// <summary>
		/// Created once, so every getStatus call returns this same object; Run compares raw
		/// pointers against it to see whether the wrapper keeps it.
		/// </summary>
		public readonly AndroidJavaObject status = new AndroidJavaObject("com.google.android.gms.common.api.Status");

		public JavaTokenResult() : base("com.google.android.gms.common.api.Result")
		{
		}

		public int getStatusCode()
		{
			return 0;
		}

		public string getAuthCode()
		{
			return "4/auth-code";
		}

		public string getEmail()
		{
			return "player@example.com";
		}

		public string getIdToken()
		{
			return "id-token";
		}

		public AndroidJavaObject getStatus()
		{
			return status;
		}
	}

	private class JavaPlayerStatsResult : JavaInterfaceProxy
	{
		public readonly AndroidJavaObject stats = new AndroidJavaObject("com.google.android.gms.games.stats.PlayerStats");

		public JavaPlayerStatsResult() : base("com.google.android.gms.games.stats.Stats$LoadPlayerStatsResult")
		{
		}

		public AndroidJavaObject getPlayerStats()
		{
			return stats;
		}

		public AndroidJavaObject getStatus()
		{
			// Unlike JavaTokenResult, this builds a new Status on every call, so only
			// getPlayerStats has a fixed object to compare against.
			return new AndroidJavaObject("com.google.android.gms.common.api.Status");
		}
	}

	public static void Run()
	{
		JavaTokenResult javaToken = new JavaTokenResult();
		TokenResult token = new TokenResult(javaToken.GetRawObject());
		TokenResultCallback callback = new TokenResultCallback((code, authCode, email, idToken) =>
			Console.WriteLine("Token result: status " + code + ", auth code " + authCode + ", e-mail " + email + ", ID token " + idToken));
		// OnResult passes the result's status code, auth code, e-mail and ID token to the lambda
		// above.
		callback.OnResult(token);

		// The id is registered in the static Leaderboards table before fetching. The second fetch
		// uses an unregistered id, so its status and leaderboard show the not-found case.
		LeaderboardManager.Leaderboards["top-factories"] = "Top factories";
		FetchResponse fetched = FetchResponse.FromPointer(LeaderboardManager.LeaderboardManager_Fetch("top-factories", false));
		FetchResponse missing = FetchResponse.FromPointer(LeaderboardManager.LeaderboardManager_Fetch("no-such-board", false));
		Console.WriteLine("Fetch response: " + fetched.GetStatus() + "; for an unknown leaderboard: " + missing.GetStatus() + ", leaderboard " + (missing.Leaderboard() == null ? "none" : "present"));

		// The same id fetched with the flag set to true is read as a score-page response.
		FetchScorePageResponse page = FetchScorePageResponse.FromPointer(LeaderboardManager.LeaderboardManager_Fetch("top-factories", true));
		Console.WriteLine("Score-page response: " + page.GetStatus() + ", score page " + (page.GetScorePage() == null ? "none" : "present"));

		NativeLeaderboard leaderboard = fetched.Leaderboard();
		Console.WriteLine("Native leaderboard: title \"" + leaderboard.Title() + "\"");
		// Each native wrapper is disposed once its values have been printed, the leaderboard
		// before the response it came from.
		leaderboard.Dispose();
		fetched.Dispose();
		missing.Dispose();
		page.Dispose();

		// Each singleton client only forwards a consent or data setting, and nothing is read back.
		ChartboostClient.Instance.RestrictDataCollection(true);
		IronSourceClient.Instance.SetConsent(true);
		TapjoyClient.Instance.SetUserConsent("1");
		TapjoyClient.Instance.SubjectToGDPR(true);
		UnityAdsClient.Instance.SetGDPRConsentMetaData(true);
		Console.WriteLine("Mediation clients: Chartboost, IronSource, Tapjoy and UnityAds made their Java calls (no Java here)");

		IRewardedAdClient dummyAd = new RewardedAdDummyClient();
		GoogleMobileAds.Common.Mediation.Vungle.IVungleClient dummyVungle = new GoogleMobileAds.Common.Mediation.Vungle.DummyClient();
		new GoogleMobileAds.Common.Mediation.UnityAds.DummyClient().SetGDPRConsentMetaData(true);
		Console.WriteLine("Dummy clients: rewarded ad loaded " + dummyAd.IsLoaded() + ", adapter " + (dummyAd.MediationAdapterClassName() ?? "null")
			+ "; Vungle consent " + dummyVungle.GetCurrentConsentStatus() + ", message version \"" + dummyVungle.GetCurrentConsentMessageVersion() + "\"");

		JavaPlayerStatsResult javaStats = new JavaPlayerStatsResult();
		// IntPtr.Zero gives a GoogleApiClient with no native handle; only the call object's raw
		// Java object is printed.
		Games_BaseGamesApiMethodImpl<Stats_LoadPlayerStatsResultObject> call = new Games_BaseGamesApiMethodImpl<Stats_LoadPlayerStatsResultObject>(new GoogleApiClient(IntPtr.Zero));
		Stats_LoadPlayerStatsResultObject statsResult = new Stats_LoadPlayerStatsResultObject(javaStats.GetRawObject());
		// The cast relies on getPlayerStats returning a PlayerStatsObject wrapper.
		PlayerStatsObject stats = (PlayerStatsObject)statsResult.getPlayerStats();
		Console.WriteLine("Player stats: API call made as Java object " + call.RawObject + "; stats wrap Java object " + stats.RawObject
			+ (stats.RawObject == javaStats.stats.GetRawObject() ? " (the one answered)" : " (another one)") + ", status wraps " + statsResult.getStatus().RawObject);

		// callback.javaInterface names the Java interface that the C# callback implements.
		Console.WriteLine("Java proxy: " + callback.GetType().Name + " implements " + callback.javaInterface + "; the token result's getStatus wraps Java object "
			+ token.getStatus().RawObject + (token.getStatus().RawObject == javaToken.status.GetRawObject() ? " (the one answered)" : " (another one)"));

		// The notification is scheduled two hours ahead, and its returned id is reused in the
		// callback, which pairs it with a data string.
		int notificationId = Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(TimeSpan.FromHours(2), "Factory", "Cars are waiting", Color.white, Assets.SimpleAndroidNotifications.Enums.NotificationIcon.Bell, false);
		NotificationCallback notification = new NotificationCallback { Id = notificationId, Data = "open-parking" };
		Console.WriteLine("Android notifications callback: notification " + notification.Id + " carries \"" + notification.Data + "\"");
	}
}
