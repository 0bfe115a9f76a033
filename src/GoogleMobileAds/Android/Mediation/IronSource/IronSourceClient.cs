/*
 * Forwards a consent flag from Unity to the IronSource Java SDK's static setConsent method through
 * Unity's JNI bridge, using one statically held instance.
 */
using GoogleMobileAds.Common.Mediation.IronSource;
using UnityEngine;

namespace GoogleMobileAds.Android.Mediation.IronSource
{
    /// <inheritdoc />
    public class IronSourceClient : IIronSourceClient
    {
        private static IronSourceClient SINGLETON = new IronSourceClient();
        public static IronSourceClient Instance
        {
            get { return SINGLETON; }
        }

        /// <inheritdoc />
        public void SetConsent(bool consent)
        {
            AndroidJavaClass ironSource = new AndroidJavaClass("com.ironsource.mediationsdk.IronSource");
            // Only the log line uses this string; Java receives the bool directly.
            string consentString = consent ? "true" : "false";
            Debug.Log("Calling 'IronSource.setConsent()' with argument: " + consentString);
            ironSource.CallStatic("setConsent", consent);
        }

        private IronSourceClient()
        {
        }
    }
}
