// Stand-in for the Google Mobile Ads SDK's client interfaces (GoogleMobileAds.Common), which its platform and dummy
// clients in src/GoogleMobileAds implement.
using System;
using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation.Vungle;

namespace GoogleMobileAds.Common
{
	public interface IRewardedAdClient
	{
		event EventHandler<EventArgs> OnAdLoaded;

		event EventHandler<AdErrorEventArgs> OnAdFailedToLoad;

		event EventHandler<AdErrorEventArgs> OnAdFailedToShow;

		event EventHandler<EventArgs> OnAdOpening;

		event EventHandler<EventArgs> OnAdClosed;

		event EventHandler<Reward> OnUserEarnedReward;

		void CreateRewardedAd(string adUnitID);

		void LoadAd(AdRequest request);

		bool IsLoaded();

		void Show();

		string MediationAdapterClassName();
	}
}

namespace GoogleMobileAds.Common.Mediation.Chartboost
{
	public interface IChartboostClient
	{
		void RestrictDataCollection(bool restrict);
	}
}

namespace GoogleMobileAds.Common.Mediation.IronSource
{
	public interface IIronSourceClient
	{
		void SetConsent(bool consent);
	}
}

namespace GoogleMobileAds.Common.Mediation.Tapjoy
{
	public interface ITapjoyClient
	{
		void SetUserConsent(string consent);

		void SubjectToGDPR(bool subjectToGDPR);
	}
}

namespace GoogleMobileAds.Common.Mediation.UnityAds
{
	public interface IUnityAdsClient
	{
		void SetGDPRConsentMetaData(bool gdprConsentGiven);
	}
}

namespace GoogleMobileAds.Common.Mediation.Vungle
{
	public interface IVungleClient
	{
		void UpdateConsentStatus(VungleConsent consent, string message);

		void UpdateConsentStatus(VungleConsent consent);

		VungleConsent GetCurrentConsentStatus();

		string GetCurrentConsentMessageVersion();
	}
}
