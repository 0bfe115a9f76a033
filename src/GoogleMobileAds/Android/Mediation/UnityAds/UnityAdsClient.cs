/*
 * Hands a GDPR consent flag to the Unity Ads Android SDK through JNI, building a MetaData object
 * for the current Unity activity and committing it only when setting the key succeeds.
 */
using GoogleMobileAds.Common.Mediation.UnityAds;
using UnityEngine;

namespace GoogleMobileAds.Android.Mediation.UnityAds
{
    public class UnityAdsClient : IUnityAdsClient
    {
        private UnityAdsClient() { }

        /// <summary>
        /// Eager singleton; the private constructor leaves Instance as the only access.
        /// </summary>
        private static UnityAdsClient instance = new UnityAdsClient();
        public static UnityAdsClient Instance
        {
            get
            {
                return instance;
            }
        }

        public void SetGDPRConsentMetaData(bool gdprConsentGiven)
        {
            var pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var applicationActivity = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
            // Boxed as java.lang.Boolean so the Java set call receives an Object.
            var gdprConsentMetaData = new AndroidJavaObject("java.lang.Boolean", gdprConsentGiven);
            var metaData = new AndroidJavaObject("com.unity3d.ads.metadata.MetaData", applicationActivity);

            // On a false result nothing is logged or committed.
            if (metaData.Call<bool>("set", "gdpr.consent", gdprConsentMetaData))
            {
                var consentString = gdprConsentGiven ? "true" : "false";
                Debug.Log("Setting UnityAds metadata with key 'gdpr.consent' to value: " + consentString);
                metaData.Call("commit");
            }
        }
    }
}
