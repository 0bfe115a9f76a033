namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;
    using UnityEngine;

    // Defines a no-op Rewarded ad client used when no platform implementation is required.
    public class RewardedAdDummyClient : IRewardedAdClient
    {
        // Occurs when an ad is received.
        public event EventHandler<EventArgs> OnAdLoaded;

        // Occurs when an ad request fails to load.
        public event EventHandler<AdErrorEventArgs> OnAdFailedToLoad;

        // Occurs when an ad request fails to show.
        public event EventHandler<AdErrorEventArgs> OnAdFailedToShow;

        // Occurs when a Rewarded ad is opening.
        public event EventHandler<EventArgs> OnAdOpening;

        // Occurs when a Rewarded ad is closed.
        public event EventHandler<EventArgs> OnAdClosed;

        // Occurs when the user is rewarded by an ad.
        public event EventHandler<Reward> OnUserEarnedReward;

        // Creates an instance of a dummy IRewardedAdClient.
        public RewardedAdDummyClient()
        {
            // In a constructor the reflected name is ".ctor", so this logs "Dummy .ctor".
            Debug.Log("Dummy " + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        // Creates a rewarded ad using the AdUnitID.
        public void CreateRewardedAd(string adUnitID)
        {
            Debug.Log("Dummy " + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        // Loads a new rewarded ad.
        public void LoadAd(AdRequest request)
        {
            Debug.Log("Dummy " + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        // Checks to see if the Rewarded ad has loaded.
        public bool IsLoaded()
        {
            Debug.Log("Dummy " + System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Always reports loaded even though LoadAd requests nothing, so callers that check
            // before Show go straight on to it.
            return true;
        }

        // Displays the rewarded ad.
        public void Show()
        {
            // No event is ever raised in this class, so code waiting on OnAdLoaded, OnAdClosed or
            // OnUserEarnedReward never proceeds.
            Debug.Log("Dummy " + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        // MediationAdapterClassName returns null on dummy client.
        public string MediationAdapterClassName()
        {
            Debug.Log("Dummy " + System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Callers reading the adapter name must handle null.
            return null;
        }
    }
}
