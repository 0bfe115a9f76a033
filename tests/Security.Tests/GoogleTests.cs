// The Google fragments' jobs (src/GooglePlayGames, src/GoogleMobileAds, src/Com), run on their stand-ins. The Java
// objects the fragments call are made here as Java interfaces implemented in C# (JavaInterfaceProxy).
using System;
using Com.Google.Android.Gms.Games.Stats;
using Google.Developers;
using GoogleMobileAds.Api.Mediation.Vungle;
using GoogleMobileAds.Common;
using GooglePlayGames.Android;
using GooglePlayGames.Native.Cwrapper;
using GooglePlayGames.Native.PInvoke;
using UnityEngine;
using Xunit;

namespace Security.Tests
{
	public class GoogleTests
	{
		private class JavaTokenResult : JavaInterfaceProxy
		{
			public readonly AndroidJavaObject status = new AndroidJavaObject("com.google.android.gms.common.api.Status");

			public JavaTokenResult() : base("com.google.android.gms.common.api.Result")
			{
			}

			public int getStatusCode()
			{
				return 7;
			}

			public string getAuthCode()
			{
				return "auth";
			}

			public string getEmail()
			{
				return "mail";
			}

			public string getIdToken()
			{
				return "id";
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
		}

		[Fact]
		public void TokenResultCallbackPassesStatusAuthCodeEmailAndIdTokenInOrder()
		{
			JavaTokenResult java = new JavaTokenResult();
			TokenResult result = new TokenResult(java.GetRawObject());
			(int, string, string, string) received = default;

			new TokenResultCallback((code, authCode, email, idToken) => received = (code, authCode, email, idToken)).OnResult(result);

			Assert.Equal((7, "auth", "mail", "id"), received);
			Assert.Equal(java.status.GetRawObject(), result.getStatus().RawObject);
		}

		[Fact]
		public void FetchResponseGivesTheLeaderboardWithItsTitle()
		{
			LeaderboardManager.Leaderboards["fetch-test"] = "Größte Fabrik";

			FetchResponse response = FetchResponse.FromPointer(LeaderboardManager.LeaderboardManager_Fetch("fetch-test", false));

			Assert.Equal(CommonErrorStatus.ResponseStatus.VALID, response.GetStatus());
			Assert.Equal("Größte Fabrik", response.Leaderboard().Title());
		}

		[Fact]
		public void FailedFetchResponseHasNoLeaderboard()
		{
			FetchResponse response = FetchResponse.FromPointer(LeaderboardManager.LeaderboardManager_Fetch("no-such-board", false));

			Assert.Equal(CommonErrorStatus.ResponseStatus.ERROR_INTERNAL, response.GetStatus());
			Assert.Null(response.Leaderboard());
		}

		[Fact]
		public void ScorePageResponseGivesThePageOnlyWhenFetched()
		{
			LeaderboardManager.Leaderboards["page-test"] = "Page";

			Assert.NotNull(FetchScorePageResponse.FromPointer(LeaderboardManager.LeaderboardManager_Fetch("page-test", true)).GetScorePage());
			Assert.Null(FetchScorePageResponse.FromPointer(LeaderboardManager.LeaderboardManager_Fetch("no-such-page", true)).GetScorePage());
		}

		[Fact]
		public void PlayerStatsResultWrapsTheJavaPlayerStats()
		{
			JavaPlayerStatsResult java = new JavaPlayerStatsResult();

			PlayerStats stats = new Stats_LoadPlayerStatsResultObject(java.GetRawObject()).getPlayerStats();

			Assert.Equal(java.stats.GetRawObject(), ((PlayerStatsObject)stats).RawObject);
		}

		[Fact]
		public void DummyClientsAnswerThatNothingIsThere()
		{
			IRewardedAdClient ad = new RewardedAdDummyClient();
			GoogleMobileAds.Common.Mediation.Vungle.IVungleClient vungle = new GoogleMobileAds.Common.Mediation.Vungle.DummyClient();

			Assert.True(ad.IsLoaded());
			Assert.Null(ad.MediationAdapterClassName());
			Assert.Equal(VungleConsent.UNKNOWN, vungle.GetCurrentConsentStatus());
			Assert.Equal("", vungle.GetCurrentConsentMessageVersion());
		}
	}
}
