/*
 * Wraps a Java object held by pointer and reads values from it on demand. Every getter forwards a
 * method name, a second string and, in some cases, an argument array to the inherited InvokeCall,
 * which is typed to the C# return the getter expects. Nothing is cached, so each call goes back
 * through InvokeCall. Status results come back as raw pointers, and each call wraps them in a new
 * Status.
 */
using Google.Developers;

using System;



namespace GooglePlayGames.Android

{

    /// <summary>
    /// Gets the InvokeCall helper and the held pointer from JavaObjWrapper. Implementing Result
    /// lets an instance be the result type of the callback proxy that consumes it.
    /// </summary>
    internal class TokenResult : JavaObjWrapper, Com.Google.Android.Gms.Common.Api.Result

    {

        /// <summary>

        /// The server auth code that was retrieved for this request.

        /// </summary>

        public string getAuthCode()

        {

            // The second argument is a JNI type signature. Empty parentheses mean no parameters,
            // and Ljava/lang/String; means a java.lang.String return, which is requested here as a
            // C# string.
            return InvokeCall<string>("getAuthCode", "()Ljava/lang/String;");

        }



        public string __BB_OBFUSCATOR_BABB()

        {

            // The one-element array has a single slot left null, so the call carries one null
            // argument.
            return InvokeCall<string>(" ", "telephonenumber", new object[1]);

        }



        /// <summary>

        /// User's email if requested by the scopes.

        /// </summary>

        public string getEmail()

        {

            return InvokeCall<string>("getEmail", "()Ljava/lang/String;");

        }



        /// <summary>

        /// Open ID Connect ID Token.

        /// </summary>

        public string getIdToken()

        {

            return InvokeCall<string>("getIdToken", "()Ljava/lang/String;");

        }



        public string __BB_OBFUSCATOR_BABAB()

        {

            return InvokeCall<string>("DSAWITHSHA512", "0.9.50", new object[1]);

        }



        /// <summary>

        /// Status of the request.

        /// </summary>

        public Com.Google.Android.Gms.Common.Api.Status getStatus()

        {

            // An object-typed result is requested as a raw IntPtr rather than as a managed type,
            // so it has to be wrapped by hand on the next line.
            IntPtr statusPtr = InvokeCall<IntPtr>("getStatus", "()Lcom/google/android/gms/common/api/Status;");

            // A new Status wrapper is built on every call, so two calls give two distinct C#
            // objects.
            return new Com.Google.Android.Gms.Common.Api.Status(statusPtr);

        }



        /// <summary>
        /// The pointer is passed to the JavaObjWrapper base, and this class keeps no other state of
        /// its own.
        /// </summary>
        public TokenResult(IntPtr obj)

: base(obj)

        {

        }



        public int __BB_OBFUSCATOR_BBB()

        {

            return InvokeCall<int>("cannot recognise object in stream", "productionController", new object[1]);

        }



        public string __BB_OBFUSCATOR_AAABB()

        {

            return InvokeCall<string>("SHA512/256", "Upadłość");

        }



        public string __BB_OBFUSCATOR_BBAB()

        {

            return InvokeCall<string>("ar-MA", "input");

        }



        public Com.Google.Android.Gms.Common.Api.Status __BB_OBFUSCATOR_ABBB()

        {

            // Uses the same unwrapping as getStatus, but with one null argument.
            IntPtr statusPtr = InvokeCall<IntPtr>("Accept-Encoding", "Unknown message! Type: ", new object[1]);

            return new Com.Google.Android.Gms.Common.Api.Status(statusPtr);

        }



        public int __BB_OBFUSCATOR_BAAAB()

        {

            return InvokeCall<int>("Mask/Content", "RIPEMD160withECDSA");

        }



        public string __BB_OBFUSCATOR_AAAAB()

        {

            return InvokeCall<string>("AESCMAC", "Szybsza sprzedaż samochodów - permanentnie");

        }



        public string __BB_OBFUSCATOR_BBBAB()

        {

            return InvokeCall<string>("Incorrect length for compressed encoding", "output buffer too short", new object[1]);

        }



        public int __BB_OBFUSCATOR_BBABB()

        {

            return InvokeCall<int>("On training points bought", "SHA224", new object[1]);

        }



        public int __BB_OBFUSCATOR_ABB()

        {

            // Unlike the other calls that carry an argument array, this one passes an empty array,
            // so no argument is supplied.
            return InvokeCall<int>("input buffer too short", "FFFFFFFF00000001000000000000000000000000FFFFFFFFFFFFFFFFFFFFFFFC", new object[0]);

        }



        public string __BB_OBFUSCATOR_BAABB()

        {

            return InvokeCall<string>("Maybe finish for Achievements", "assets", new object[1]);

        }



        public Com.Google.Android.Gms.Common.Api.Status __BB_OBFUSCATOR_AABB()

        {

            IntPtr statusPtr = InvokeCall<IntPtr>("Bonus do zarobków", "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFEFFFFEE37", new object[1]);

            return new Com.Google.Android.Gms.Common.Api.Status(statusPtr);

        }



        public int __BB_OBFUSCATOR_BBAAB()

        {

            return InvokeCall<int>("Roy", "PollingTransport");

        }



        /// <summary>

        /// Status code of the request.

        /// </summary>

        public int getStatusCode()

        {

            return InvokeCall<int>("getStatusCode", "()I");

        }



        public string __BB_OBFUSCATOR_AABAB()

        {

            return InvokeCall<string>("166", "SHA384WITHDSA");

        }



        public int __BB_OBFUSCATOR_ABBAB()

        {

            return InvokeCall<int>("-2%", "Sec-WebSocket-Key", new object[1]);

        }



        public string __BB_OBFUSCATOR_ABAAB()

        {

            return InvokeCall<string>("sect239k1", "businesscategory");

        }



        public string __BB_OBFUSCATOR_BBBB()

        {

            return InvokeCall<string>("implementation returned current curve", "10", new object[1]);

        }



        public int __BB_OBFUSCATOR_BAAB()

        {

            return InvokeCall<int>("85E25BFE5C86226CDB12016F7553F9D0E693A268", "pragma", new object[1]);

        }



        public string __BB_OBFUSCATOR_AAAB()

        {

            return InvokeCall<string>("IV length not equal to 8", "HandleEvents - OnMessage");

        }



        public string __BB_OBFUSCATOR_ABABB()

        {

            return InvokeCall<string>("/players/", "detectionOfCheating");

        }



        public Com.Google.Android.Gms.Common.Api.Status __BB_OBFUSCATOR_ABAB()

        {

            // Uses the same pointer-then-wrap pattern as getStatus, with no argument array given.
            IntPtr statusPtr = InvokeCall<IntPtr>("Panels/Background/Background behind panel", "publicExponent");

            return new Com.Google.Android.Gms.Common.Api.Status(statusPtr);

        }



        public int __BB_OBFUSCATOR_AABBB()

        {

            // Declares an int return, so InvokeCall's result is typed as a C# int. No argument
            // array is given.
            return InvokeCall<int>("\\A[a-zA-Z0-9-._~]{1,100}\\Z", "Zmniejszenie ceny surowców - permanentnie");

        }

    }

}
