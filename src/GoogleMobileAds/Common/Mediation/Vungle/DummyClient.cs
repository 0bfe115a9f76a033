/*
 * Stands in for a Vungle mediation client by implementing IVungleClient with members that only log
 * and, where a value is expected, return a constant. Each member writes a fixed text followed
 * directly by its own name, found through reflection, to the Unity console. Setters and consent
 * updates discard their arguments, and the class has no fields, so nothing they receive ever
 * reaches a getter. Every string getter returns string.Empty, GetCurrentConsentStatus returns
 * UNKNOWN, and the other consent getters each return either ACCEPTED or UNKNOWN, fixed per member.
 * Calls can therefore come in any order and be repeated without changing any result.
 */
using System;
using GoogleMobileAds.Api.Mediation.Vungle;
using GoogleMobileAds.Common.Mediation.Vungle;
using UnityEngine;

namespace GoogleMobileAds.Common.Mediation.Vungle
{
    /// <summary>
    /// Keeps no state, so two instances, or one instance called many times, give the same answers.
    /// </summary>
    public class DummyClient : IVungleClient
    {
        /// <summary>
        /// Returns string.Empty rather than null, so a caller can use the result without a null
        /// check. The log line is the fixed text with GetStubText1 appended.
        /// </summary>
        public string GetStubText1()
        {
            // GetCurrentMethod runs on every call, so each call pays for a reflection lookup and a
            // concatenation before it returns.
            Debug.Log("PARCELABLE_WRITE_RETURN_VALUE" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return string.Empty;
        }

        /// <summary>
        /// Both the consent value and the message are dropped. For example, after passing ACCEPTED
        /// here, GetCurrentConsentStatus still returns UNKNOWN.
        /// </summary>
        public void UpdateConsentStatus(VungleConsent consent, string message)
        {
            Debug.Log("Dummy " + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Returns the constant ACCEPTED whatever was set before, whereas GetCurrentConsentStatus
        /// reports UNKNOWN, so the two can disagree.
        /// </summary>
        public VungleConsent GetStubConsent1()
        {
            Debug.Log("   crlEntryExtensions:" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return VungleConsent.ACCEPTED;
        }

        public string GetStubText2()
        {
            Debug.Log("datyOdebranNagrody" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return string.Empty;
        }

        /// <summary>
        /// The consent passed in is not stored, so GetStubConsent1 and the other getters return the
        /// same constants before and after this call.
        /// </summary>
        public void SetStubConsent1(VungleConsent consent)
        {
            Debug.Log("show" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetStubConsent2(VungleConsent consent)
        {
            Debug.Log("ABCDEFGHIJKLMNOPQRSTUVWXYZ" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public VungleConsent GetStubConsent2()
        {
            Debug.Log("with" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return VungleConsent.ACCEPTED;
        }

        public string GetStubText3()
        {
            Debug.Log("No Hub found for Progress message! Id: {0}" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return string.Empty;
        }

        public void SetStubConsent3(VungleConsent consent)
        {
            Debug.Log("SHA1WITHDSA" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public VungleConsent GetStubConsent3()
        {
            Debug.Log("url=" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return VungleConsent.ACCEPTED;
        }

        /// <summary>
        /// Neither the consent nor the placement id is used, so a null or empty placementId has no
        /// effect.
        /// </summary>
        public void SetStubConsentWithId1(VungleConsent consent, string placementId)
        {
            Debug.Log("com.google.android.gms.common.api.PendingResult" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public string GetStubText4()
        {
            Debug.Log("{0}: {1} {2}" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return string.Empty;
        }

        public void SetStubConsentWithId2(VungleConsent consent, string placementId)
        {
            Debug.Log("qInv" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public string GetStubText5()
        {
            Debug.Log("FFFFFFFFFFFFFFFFFFFFFFFFFFFF16A2E0B8F03E13DD29455C5C2A3D" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return string.Empty;
        }

        /// <summary>
        /// This overload, which takes no message, behaves like the two-argument form. Reflection
        /// gives both overloads the same name, so both log Dummy UpdateConsentStatus, and the
        /// console cannot tell them apart.
        /// </summary>
        public void UpdateConsentStatus(VungleConsent consent)
        {
            Debug.Log("Dummy " + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetStubConsent4(VungleConsent consent)
        {
            Debug.Log("0021A5C2C8EE9FEB5C4B9A753B7B476B7FD6422EF1F3DD674761FA99D6AC27C8A9A197B272822F6CD57A55AA4F50AE317B13545F" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public string GetStubText6()
        {
            Debug.Log("-1%" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return string.Empty;
        }

        public void SetStubConsentWithId3(VungleConsent consent, string placementId)
        {
            Debug.Log("FaniString" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// The second parameter is named header here instead of placementId, but it is ignored in
        /// the same way, and only the log line is produced.
        /// </summary>
        public void SetStubConsentWithId4(VungleConsent consent, string header)
        {
            Debug.Log("Null/empty value for header: {0}" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetStubConsent5(VungleConsent consent)
        {
            Debug.Log(")" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public string GetStubText7()
        {
            Debug.Log("#0000EE" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return string.Empty;
        }

        public string GetStubText8()
        {
            Debug.Log("D" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return string.Empty;
        }

        public void SetStubConsentWithId5(VungleConsent consent, string placementId)
        {
            Debug.Log("SHA-1withRSAandMGF1" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public string GetStubText9()
        {
            Debug.Log("\n\n" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return string.Empty;
        }

        /// <summary>
        /// Returns UNKNOWN on every call because no update is ever recorded. A caller that checks
        /// for a known status after calling UpdateConsentStatus will still read UNKNOWN.
        /// </summary>
        public VungleConsent GetCurrentConsentStatus()
        {
            Debug.Log("Dummy " + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return VungleConsent.UNKNOWN;
        }

        /// <summary>
        /// Logs Dummy .ctor, since .ctor is the name reflection reports for an instance
        /// constructor. There are no fields to set up.
        /// </summary>
        public DummyClient()
        {
            Debug.Log("Dummy " + System.Reflection.MethodBase.GetCurrentMethod().Name);

        }

        public string GetStubText10()
        {
            Debug.Log("Czas do odbioru:" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return string.Empty;
        }

        public string GetStubText11()
        {
            Debug.Log("Uwaga, skrzynki są pełne. Wejdź i odbierz swój zarobek." + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return string.Empty;
        }

        public string GetStubText12()
        {
            Debug.Log("]" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return string.Empty;
        }

        public void SetStubConsentWithId6(VungleConsent consent, string placementId)
        {
            Debug.Log("Music" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public VungleConsent GetStubConsent4()
        {
            Debug.Log("Prezent od JalriRen: /1/ kryształów!" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return VungleConsent.ACCEPTED;
        }

        public string GetStubText13()
        {
            Debug.Log(", " + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return string.Empty;
        }

        public void SetStubConsentWithId7(VungleConsent consent, string placementId)
        {
            Debug.Log("-" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Returns UNKNOWN, as do GetStubConsent7, 8 and 9, while GetStubConsent1, 2, 3, 4, 6 and
        /// 10 return ACCEPTED. Each member's answer is fixed and ignores any earlier setter call.
        /// </summary>
        public VungleConsent GetStubConsent5()
        {
            Debug.Log("point.png" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return VungleConsent.UNKNOWN;
        }

        public void SetStubConsentWithId8(VungleConsent consent, string placementId)
        {
            Debug.Log("ECGOST-3410" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Returns string.Empty as the message version. UpdateConsentStatus discards its message
        /// argument, so no version passed there can come back here.
        /// </summary>
        public string GetCurrentConsentMessageVersion()
        {
            Debug.Log("Dummy " + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return string.Empty;
        }

        public VungleConsent GetStubConsent6()
        {
            Debug.Log("isSuccess" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return VungleConsent.ACCEPTED;
        }

        public string GetStubText14()
        {
            Debug.Log("fr" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return string.Empty;
        }

        public void SetStubConsent6(VungleConsent consent)
        {
            Debug.Log("c2pnb368w1" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public VungleConsent GetStubConsent7()
        {
            Debug.Log("currentActivity" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return VungleConsent.UNKNOWN;
        }

        public VungleConsent GetStubConsent8()
        {
            Debug.Log("unsupported key exchange algorithm" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return VungleConsent.UNKNOWN;
        }

        public string GetStubText15()
        {
            Debug.Log("Szefie, nudzimy się. Dokup nam trochę surowców." + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return string.Empty;
        }

        public string GetStubText16()
        {
            Debug.Log("Great offer/Panel container" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return string.Empty;
        }

        public VungleConsent GetStubConsent9()
        {
            Debug.Log("onlySomeReasons" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return VungleConsent.UNKNOWN;
        }

        public void SetStubConsentWithId9(VungleConsent consent, string placementId)
        {
            Debug.Log("Polling - Connection Timed Out! Uri: {0}" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void SetStubConsentWithId10(VungleConsent consent, string placementId)
        {
            Debug.Log("RIPEMD160" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public VungleConsent GetStubConsent10()
        {
            Debug.Log("French/Canada" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return VungleConsent.ACCEPTED;
        }

        public string GetStubText17()
        {
            // The log is written before the return, so each call leaves exactly one console line
            // whether or not the caller uses the empty result.
            Debug.Log("SHA-1" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            return string.Empty;
        }
    }
}
