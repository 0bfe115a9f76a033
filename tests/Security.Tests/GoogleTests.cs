// The Google fragments' jobs (src/GooglePlayGames, src/GoogleMobileAds, src/Com), run on their stand-ins. The Java
// objects the fragments call are made here as Java interfaces implemented in C# (JavaInterfaceProxy).
using System;
using Google.Developers;
using GooglePlayGames.Android;
using GooglePlayGames.Native.Cwrapper;
using GooglePlayGames.Native.PInvoke;
using UnityEngine;
using Xunit;

namespace Security.Tests
{
	/// <summary>
	/// Exercises the Google wrappers on objects made in-process: a C# object answering the calls on
	/// a Java Result is wrapped in a TokenResult and fed to TokenResultCallback, and leaderboards
	/// registered in the static LeaderboardManager.Leaderboards table are fetched back through
	/// FetchResponse and FetchScorePageResponse pointers. The table is shared, so each test
	/// registers its own key.
	/// </summary>
	public class GoogleTests
	{
		/// <summary>
		/// Answers each getter with a distinct fixed value so the callback's argument order shows
		/// in the tuple; status is kept in a field so the test can compare raw objects.
		/// </summary>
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

		[Fact]
		public void TokenResultCallbackPassesStatusAuthCodeEmailAndIdTokenInOrder()
		{
			JavaTokenResult java = new JavaTokenResult();
			TokenResult result = new TokenResult(java.GetRawObject());
			(int, string, string, string) received = default;

			new TokenResultCallback((code, authCode, email, idToken) => received = (code, authCode, email, idToken)).OnResult(result);

			Assert.Equal((7, "auth", "mail", "id"), received);
			// getStatus must wrap the very Java object the Result returned, so raw pointers are
			// compared rather than contents.
			Assert.Equal(java.status.GetRawObject(), result.getStatus().RawObject);
		}

		[Fact]
		public void FetchResponseGivesTheLeaderboardWithItsTitle()
		{
			LeaderboardManager.Leaderboards["fetch-test"] = "Größte Fabrik";

			// The test passes false here and true for the score-page fetch below.
			FetchResponse response = FetchResponse.FromPointer(LeaderboardManager.LeaderboardManager_Fetch("fetch-test", false));

			Assert.Equal(CommonErrorStatus.ResponseStatus.VALID, response.GetStatus());
			// The non-ASCII title checks that the text survives the round trip through the fetch
			// pointer unchanged.
			Assert.Equal("Größte Fabrik", response.Leaderboard().Title());
		}

		[Fact]
		public void ScorePageResponseGivesTheFetchedPage()
		{
			LeaderboardManager.Leaderboards["page-test"] = "Page";

			Assert.NotNull(FetchScorePageResponse.FromPointer(LeaderboardManager.LeaderboardManager_Fetch("page-test", true)).GetScorePage());
		}
	}
}
