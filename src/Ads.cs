/*
 * Keeps one rewarded ad loaded through the Google Mobile Ads SDK with AppLovin mediation, shows it
 * on request, and reports changes by triggering "adAvailabilityChanged". Start initializes both
 * SDKs, creates the first ad and starts a coroutine that runs every second. Each tick either
 * announces a newly loaded ad or, when none is loaded and no load is in flight, starts a new one.
 * ShowAd stores the caller's callback, which runs when the user earns the reward. Closing the ad
 * starts a fresh load and resets the shared flags.
 */
using System;
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using System.Collections.Generic;
using GoogleMobileAds.Api.Mediation.AppLovin;
using UnityEngine.Events;

public class Ads : Singleton<Ads>
{
    /// <summary>
    /// Set once the poll has announced a loaded ad, so the event fires once per ad; cleared when
    /// the ad closes.
    /// </summary>
    private bool wasAdPreviewed = false;
    private bool wasAdDisplayed = false;
    private DateTime timeAtWhichTheAdHasBeenShown;
    private UnityAction callbackForRewardedAction;
    private bool shouldBothCallbacksBeInvoked;
    private const float delayBetweenAdSettings = 1;
    private string appId;
    private string adUnitIdRewarded;
    private RewardedAd rewardedAd;
    /// <summary>
    /// Set in LoadAd and cleared on load success or failure, so the poll never starts a second load
    /// while one is pending.
    /// </summary>
    private bool isCurrentlyLoadingAd = false;

    public void ShowAd(UnityAction adResultCallback, bool weShouldInvokeAdbuildCallback = true)
    {
        timeAtWhichTheAdHasBeenShown = DateTime.UtcNow;
        callbackForRewardedAction = adResultCallback;
        shouldBothCallbacksBeInvoked = weShouldInvokeAdbuildCallback;

        // When nothing is loaded, the callback is only stored and the event still fires.
        if (rewardedAd.IsLoaded())
        {
            wasAdDisplayed = true;
            rewardedAd.Show();
        }

        EventManager.TriggerEvent("adAvailabilityChanged");
    }

    public bool IsAdAvailable()
    {
        if (rewardedAd.IsLoaded() && wasAdDisplayed == false)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool WasAdJustShown()
    {
        // Also true for one minute after ShowAd or a close: an ad closed 30 seconds ago gives 0.5
        // minutes, so this returns true.
        return wasAdDisplayed || ((DateTime.UtcNow - timeAtWhichTheAdHasBeenShown).TotalMinutes < 1);
    }

    private void Start()
    {
        appId = "YOUR_ADMOB_APP_ID";
        adUnitIdRewarded = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";

        MobileAds.Initialize(appId);
        AppLovin.Initialize();

        CreateAndLoadAd();
        StartCoroutine(CheckIfUnityAdIsAvailable());
    }

    private IEnumerator CheckIfUnityAdIsAvailable()
    {
        while (true)
        {
            yield return new WaitForSeconds(delayBetweenAdSettings);

            if (wasAdPreviewed == false && rewardedAd.IsLoaded() && wasAdDisplayed == false)
            {
                wasAdPreviewed = true;

                EventManager.TriggerEvent("adAvailabilityChanged");
            }
            else if (!rewardedAd.IsLoaded() && (isCurrentlyLoadingAd == false))
            {
                CreateAndLoadAd();
            }
        }
    }
    /// <summary>
    /// Each call builds a new RewardedAd and subscribes these handlers to it, dropping the previous
    /// instance.
    /// </summary>
    private void CreateAndLoadAd()
    {
        rewardedAd = new RewardedAd(adUnitIdRewarded);
        rewardedAd.OnAdClosed += HandleRewardedAdClosed;
        rewardedAd.OnUserEarnedReward += HandleRewardedAdWatched;
        rewardedAd.OnAdFailedToLoad += HandleAdFailedToLoad;
        rewardedAd.OnAdLoaded += HandleAdLoaded;
        LoadAd();
    }
    //------------------Callbacks-----------------------
    private void HandleRewardedAdClosed(object sender, EventArgs args)
    {
        CreateAndLoadAd();
        AdResultCallback();
    }
    private void HandleRewardedAdWatched(object sender, Reward args)
    {
        callbackForRewardedAction();
    }

    private void HandleAdLoaded(object sender, EventArgs args)
    {
        isCurrentlyLoadingAd = false;

        EventManager.TriggerEvent("adAvailabilityChanged");
    }

    private void HandleAdFailedToLoad(object sender, AdErrorEventArgs args)
    {
        isCurrentlyLoadingAd = false;

        EventManager.TriggerEvent("adAvailabilityChanged");
    }

    private void LoadAd()
    {
        isCurrentlyLoadingAd = true;

        AdRequest request = new AdRequest.Builder().Build();
        rewardedAd.LoadAd(request);
    }

    /// <summary>
    /// Clearing both flags lets the poll announce the next ad once it loads, and lets IsAdAvailable
    /// report it as available.
    /// </summary>
    private void AdResultCallback()
    {
        timeAtWhichTheAdHasBeenShown = DateTime.UtcNow;
        wasAdPreviewed = false;
        wasAdDisplayed = false;
        if (shouldBothCallbacksBeInvoked)
        {
            EventManager.TriggerEvent("adAvailabilityChanged");
        }
    }
}
