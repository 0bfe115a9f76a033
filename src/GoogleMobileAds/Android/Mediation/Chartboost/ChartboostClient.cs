/*
 * Forwards a data-collection restriction flag from Unity to the Chartboost Java SDK through
 * Unity's JNI bridge, using one statically held instance that cannot be constructed from outside.
 * Each call first looks up the current Unity activity, then passes it together with the flag to a
 * static Java method.
 */
using GoogleMobileAds.Common.Mediation.Chartboost;
using UnityEngine;

namespace GoogleMobileAds.Android.Mediation.Chartboost
{
    /// <inheritdoc />
    public class ChartboostClient : IChartboostClient
    {
        /// <inheritdoc />
        public static ChartboostClient Instance
        {
            get { return SINGLETON; }
        }
        private static ChartboostClient SINGLETON = new ChartboostClient();

        /// <inheritdoc />
        public void RestrictDataCollection(bool restrict)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity =
                unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaClass chartboost = new AndroidJavaClass("com.chartboost.sdk.Chartboost");

            // The string form exists only for the log message; the Java call receives the bool
            // itself.
            string restrictString = restrict ? "true" : "false";
            Debug.Log("Calling 'Chartboost.restrictDataCollection()' with argument: " + restrictString);
            chartboost.CallStatic("restrictDataCollection", currentActivity, restrict);
        }

        private ChartboostClient()
        {
        }
    }
}
