/*
 * Stands in for a Unity Ads mediation client by implementing IUnityAdsClient with methods whose
 * only effect is to write one line to the Unity console. Every method, including the constructor,
 * builds its message by appending the name of the running method, read through reflection, to a
 * fixed text, so the log shows which member was reached. The class has no fields, so no state is
 * kept between calls, calls may come in any order, and no bool argument ever changes what happens.
 */
using UnityEngine;

namespace GoogleMobileAds.Common.Mediation.UnityAds
{
    /// <summary>
    /// Holds no data, so every instance behaves the same way, and calling a member once or many
    /// times leaves each later call unaffected.
    /// </summary>
    public class DummyClient : IUnityAdsClient
    {
        /// <summary>
        /// The value argument is never read, so true and false behave the same. The whole effect is
        /// one console line: the fixed text followed directly by SetMetaDataStub1, with no
        /// separator between them.
        /// </summary>
        public void SetMetaDataStub1(bool value)
        {
            // GetCurrentMethod is evaluated on every call rather than once, so each log line costs
            // a reflection lookup as well as a string concatenation.
            Debug.Log("Juan" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub2(bool value)
        {
            Debug.Log("wrap data must be a multiple of 8 bytes" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Reflection reports an instance constructor's name as .ctor, so creating an instance logs
        /// Dummy .ctor. Nothing is initialised because there is nothing to initialise.
        /// </summary>
        public DummyClient()
        {
            Debug.Log("Dummy " + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub3(bool value)
        {
            Debug.Log("getImage" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub4(bool value)
        {
            Debug.Log("sect239k1" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub5(bool value)
        {
            Debug.Log("Wymaksuj pracownika wybitnego" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub6(bool value)
        {
            Debug.Log("PSSwithRSA" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub7(bool value)
        {
            // As in the other stub members, the argument has no effect. Only the method name at
            // the end of the log line tells this call apart from its neighbours.
            Debug.Log("Performing " + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub8(bool value)
        {
            Debug.Log("k" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub9(bool value)
        {
            Debug.Log("Zarobek za 1h" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub10(bool value)
        {
            Debug.Log("android.media.MediaPlayer" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub11(bool value)
        {
            Debug.Log("Portuguese" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub12(bool value)
        {
            Debug.Log("Bad length for DESede key: " + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub13(bool value)
        {
            Debug.Log("Invalid point compression" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub14(bool value)
        {
            Debug.Log("Repeated notification" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub15(bool value)
        {
            Debug.Log("Mask/Content" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub16(bool value)
        {
            Debug.Log("SHA-224" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub17(bool value)
        {
            Debug.Log("3.1" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub18(bool value)
        {
            Debug.Log("2.5.29.55" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub19(bool value)
        {
            Debug.Log("[i2category]" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub20(bool value)
        {
            Debug.Log("items" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub21(bool value)
        {
            Debug.Log("httponly" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub22(bool value)
        {
            Debug.Log("Bit address less than zero" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub23(bool value)
        {
            Debug.Log("com.hippogames.simpleandroidnotifications.Controller" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub24(bool value)
        {
            Debug.Log("name" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// The consent flag is discarded rather than stored, so nothing read later reflects it. The
        /// prefix ends in a space and the name is appended directly, so the console receives Dummy
        /// SetGDPRConsentMetaData.
        /// </summary>
        public void SetGDPRConsentMetaData(bool gdprConsent)
        {
            Debug.Log("Dummy " + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub25(bool value)
        {
            Debug.Log("RIPEMD-256" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub26(bool value)
        {
            Debug.Log("Couldn't load invitations." + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub27(bool value)
        {
            Debug.Log("Zwiększ zarobek o: /1/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub28(bool value)
        {
            Debug.Log("Received achievement callback after signout occurred, ignoring" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub29(bool value)
        {
            Debug.Log("01000000000000000000000000000013E974E72F8A6922031D2603CFE0D7" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub30(bool value)
        {
            Debug.Log("Sounds/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub31(bool value)
        {
            Debug.Log("ml" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub32(bool value)
        {
            Debug.Log("/messages" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub33(bool value)
        {
            Debug.Log("must be in the range [2, 8]" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetMetaDataStub34(bool value)
        {
            Debug.Log("RIPEMD256" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// No member calls another or shares data with it, so each one, including this last one,
        /// can be read and changed on its own.
        /// </summary>
        public void SetMetaDataStub35(bool value)
        {
            Debug.Log("Please rate the asset on the Asset Store!" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
    }
}
