/*
 * Passes Unity-side consent and GDPR settings to the Android Tapjoy SDK by calling static methods
 * on the Java class com.tapjoy.Tapjoy. Callers share one instance through Instance, and each call
 * logs its argument before invoking Java.
 */
using UnityEngine;

namespace GoogleMobileAds.Android.Mediation.Tapjoy
{
    public class TapjoyClient : GoogleMobileAds.Common.Mediation.Tapjoy.ITapjoyClient
    {
        /// <summary>
        /// Created when the type initializes; the private constructor prevents other instances.
        /// </summary>
        private static TapjoyClient instance = new TapjoyClient();

        private TapjoyClient()
        {
        }

        public static TapjoyClient Instance
        {
            get
            {
                return instance;
            }
        }

        public void SetUserConsent(string consent)
        {
            // The using block releases the Java class handle after each call.
            using (AndroidJavaClass tapjoy = new AndroidJavaClass("com.tapjoy.Tapjoy"))
            {
                UnityEngine.MonoBehaviour.print("Calling 'Tapjoy.setUserConsent()' with argument: '" + consent + "'");
                // The consent string is forwarded unchanged, without validation.
                tapjoy.CallStatic("setUserConsent", new object[] { consent });
            };
        }

        public void SubjectToGDPR(bool subjectToGDPR)
        {
            using (AndroidJavaClass tapjoy = new AndroidJavaClass("com.tapjoy.Tapjoy"))
            {
                string subjectToGDPRDebug = (subjectToGDPR) ? "true" : "false";
                UnityEngine.MonoBehaviour.print("Calling 'Tapjoy.subjectToGDPR()' with argument: " + subjectToGDPRDebug);
                tapjoy.CallStatic("subjectToGDPR", new object[] { subjectToGDPR });
            }
        }
    }
}
