// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api). There is no ad network here: a rewarded ad loads at
// once, and showing it closes it with the reward earned. Its events are raised on the player loop.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		private AdRequest()
		{
		}

		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdErrorEventArgs : EventArgs
	{
	}

	public class Reward : EventArgs
	{
	}

	public static class MobileAds
	{
		public static void Initialize(string appId)
		{
			Debug.Log("Mobile Ads initialised: " + appId);
		}
	}

	public class RewardedAd
	{
		private readonly string adUnitId;

		private bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;

		public event EventHandler<AdErrorEventArgs> OnAdFailedToLoad;

		public event EventHandler<EventArgs> OnAdClosed;

		public event EventHandler<Reward> OnUserEarnedReward;

		public RewardedAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void LoadAd(AdRequest request)
		{
			PlayerLoop.Post(() =>
			{
				loaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public void Show()
		{
			if (!loaded)
			{
				return;
			}
			loaded = false;
			Debug.Log("Rewarded ad shown: " + adUnitId);
			PlayerLoop.Post(() =>
			{
				OnUserEarnedReward?.Invoke(this, new Reward());
				OnAdClosed?.Invoke(this, EventArgs.Empty);
			});
		}
	}
}

namespace GoogleMobileAds.Api.Mediation.AppLovin
{
	public static class AppLovin
	{
		public static void Initialize()
		{
			UnityEngine.Debug.Log("AppLovin mediation initialised");
		}
	}
}

namespace GoogleMobileAds.Api.Mediation.Vungle
{
	public enum VungleConsent
	{
		UNKNOWN,
		ACCEPTED
	}
}
