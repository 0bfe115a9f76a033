/*
 * Relays four values read from a TokenResult to a C# Action supplied at construction, in the order
 * int, string, string, string. OnResult sends the status code, auth code, email and ID token. The
 * other result-taking overrides fill the same four slots from different TokenResult getters. Every
 * one of them does nothing when the action is null, and every string-returning override returns
 * ToString().
 */
using System;



namespace GooglePlayGames.Android

{

    /// <summary>
    /// The generic argument fixes TokenResult as the type that every result-taking override
    /// receives.
    /// </summary>
    internal class TokenResultCallback :

      Com.Google.Android.Gms.Common.Api.ResultCallbackProxy<TokenResult>

    {

        /// <summary>
        /// Set only in the constructor and never reassigned here. Its parameter order follows
        /// OnResult: status code, auth code, email, ID token.
        /// </summary>
        Action<int, string, string, string> mCallback;



        /// <summary>
        /// C# evaluates arguments left to right, so the four reads from result run in that order
        /// before the action is invoked. If any read throws, the action is not called.
        /// </summary>
        public override void __BB_OBFUSCATOR_AABBB(TokenResult result)

        {

            // A null action turns this handler into a no-op. The result itself is not checked, so
            // a null result throws NullReferenceException only when an action is set.
            if (mCallback != null)

            {

                mCallback(result.__BB_OBFUSCATOR_BBAAB(), result.getAuthCode(),

                          result.__BB_OBFUSCATOR_BABAB(), result.__BB_OBFUSCATOR_AABAB());

            }

        }



        /// <summary>
        /// Returns the same ToString() text as every other string override in this class.
        /// </summary>
        public override string __BB_OBFUSCATOR_AABB()

        {

            return ToString();

        }



        public override void __BB_OBFUSCATOR_BBAAB(TokenResult result)

        {

            if (mCallback != null)

            {

                mCallback(result.__BB_OBFUSCATOR_BBAAB(), result.__BB_OBFUSCATOR_BBBB(),

                          result.__BB_OBFUSCATOR_BAABB(), result.__BB_OBFUSCATOR_AAAB());

            }

        }



        public override string __BB_OBFUSCATOR_ABBB()

        {

            return ToString();

        }



        public override string __BB_OBFUSCATOR_BBB()

        {

            return ToString();

        }



        public override void __BB_OBFUSCATOR_ABB(TokenResult result)

        {

            if (mCallback != null)

            {

                mCallback(result.__BB_OBFUSCATOR_BAAB(), result.__BB_OBFUSCATOR_BBBB(),

                          result.__BB_OBFUSCATOR_BABB(), result.__BB_OBFUSCATOR_AABAB());

            }

        }

        public override void __BB_OBFUSCATOR_BBAB(TokenResult result)

        {

            if (mCallback != null)

            {

                // Only the third slot comes from a named getter, getEmail.
                mCallback(result.__BB_OBFUSCATOR_AABBB(), result.__BB_OBFUSCATOR_BBBB(),

                          result.getEmail(), result.__BB_OBFUSCATOR_AAAAB());

            }

        }

        public override string __BB_OBFUSCATOR_BAABB()

        {

            return ToString();

        }



        public override void __BB_OBFUSCATOR_BABB(TokenResult result)

        {

            if (mCallback != null)

            {

                mCallback(result.__BB_OBFUSCATOR_AABBB(), result.getAuthCode(),

                          result.__BB_OBFUSCATOR_BABAB(), result.__BB_OBFUSCATOR_ABAAB());

            }

        }

        public override string __BB_OBFUSCATOR_BAAB()

        {

            return ToString();

        }



        public override void __BB_OBFUSCATOR_ABAAB(TokenResult result)

        {

            if (mCallback != null)

            {

                mCallback(result.__BB_OBFUSCATOR_BAAAB(), result.__BB_OBFUSCATOR_AAABB(),

                          result.__BB_OBFUSCATOR_BABB(), result.__BB_OBFUSCATOR_AAAAB());

            }

        }

        public override void __BB_OBFUSCATOR_BABAB(TokenResult result)

        {

            if (mCallback != null)

            {

                mCallback(result.getStatusCode(), result.getAuthCode(),

                          result.getEmail(), result.__BB_OBFUSCATOR_AAAB());

            }

        }

        public override void __BB_OBFUSCATOR_ABAB(TokenResult result)

        {

            if (mCallback != null)

            {

                mCallback(result.__BB_OBFUSCATOR_BAAAB(), result.getAuthCode(),

                          result.__BB_OBFUSCATOR_BBAB(), result.getIdToken());

            }

        }

        public override void __BB_OBFUSCATOR_ABBBB(TokenResult result)

        {

            if (mCallback != null)

            {

                mCallback(result.__BB_OBFUSCATOR_ABB(), result.__BB_OBFUSCATOR_BBBB(),

                          result.__BB_OBFUSCATOR_BAABB(), result.__BB_OBFUSCATOR_AABAB());

            }

        }

        public override void __BB_OBFUSCATOR_BABBB(TokenResult result)

        {

            if (mCallback != null)

            {

                mCallback(result.__BB_OBFUSCATOR_BBAAB(), result.getAuthCode(),

                          result.__BB_OBFUSCATOR_BABAB(), result.getIdToken());

            }

        }



        public override string __BB_OBFUSCATOR_BBBB()

        {

            return ToString();

        }



        public override void __BB_OBFUSCATOR_BAAAB(TokenResult result)

        {

            if (mCallback != null)

            {

                mCallback(result.__BB_OBFUSCATOR_ABB(), result.__BB_OBFUSCATOR_BBBB(),

                          result.__BB_OBFUSCATOR_ABABB(), result.__BB_OBFUSCATOR_ABAAB());

            }

        }



        public override string __BB_OBFUSCATOR_ABBAB()

        {

            return ToString();

        }



        public override string __BB_OBFUSCATOR_BBBAB()

        {

            return ToString();

        }



        public override string __BB_OBFUSCATOR_AAB()

        {

            return ToString();

        }



        public override void __BB_OBFUSCATOR_AAAB(TokenResult result)

        {

            if (mCallback != null)

            {

                mCallback(result.__BB_OBFUSCATOR_BBAAB(), result.__BB_OBFUSCATOR_BBBB(),

                          result.__BB_OBFUSCATOR_BBBAB(), result.__BB_OBFUSCATOR_AAAAB());

            }

        }



        public override void __BB_OBFUSCATOR_ABABB(TokenResult result)

        {

            if (mCallback != null)

            {

                mCallback(result.__BB_OBFUSCATOR_BBB(), result.getAuthCode(),

                          result.__BB_OBFUSCATOR_BBBAB(), result.__BB_OBFUSCATOR_AABAB());

            }

        }



        public override void __BB_OBFUSCATOR_BB(TokenResult result)

        {

            if (mCallback != null)

            {

                // Only the auth code slot comes from a named getter. The other three slots are
                // read through unnamed getters.
                mCallback(result.__BB_OBFUSCATOR_BAAAB(), result.getAuthCode(),

                          result.__BB_OBFUSCATOR_BAABB(), result.__BB_OBFUSCATOR_ABAAB());

            }

        }



        public override void __BB_OBFUSCATOR_AAABB(TokenResult result)

        {

            if (mCallback != null)

            {

                mCallback(result.__BB_OBFUSCATOR_BBAAB(), result.getAuthCode(),

                          result.getEmail(), result.__BB_OBFUSCATOR_AAAAB());

            }

        }

        public override string __BB_OBFUSCATOR_BBABB()

        {

            return ToString();

        }



        public override void __BB_OBFUSCATOR_AABAB(TokenResult result)

        {

            if (mCallback != null)

            {

                mCallback(result.__BB_OBFUSCATOR_ABB(), result.__BB_OBFUSCATOR_AAABB(),

                          result.__BB_OBFUSCATOR_ABABB(), result.__BB_OBFUSCATOR_ABAAB());

            }

        }

        /// <summary>
        /// Makes four separate getter calls on result: status code, auth code, email, then ID
        /// token. Their values are passed to the action in a single invocation.
        /// </summary>
        public override void OnResult(TokenResult result)

        {

            if (mCallback != null)

            {

                mCallback(result.getStatusCode(), result.getAuthCode(),

                          result.getEmail(), result.getIdToken());

            }

        }



        public override string __BB_OBFUSCATOR_AAAAB()

        {

            return ToString();

        }



        public override string __BB_OBFUSCATOR_BBBBB()

        {

            return ToString();

        }



        /// <summary>
        /// The lower-case name matches Java's toString, and it returns the managed ToString() text.
        /// </summary>
        public override string toString()

        {

            return ToString();

        }



        /// <summary>
        /// A null cb is accepted, and every handler then skips the call. No arguments are passed to
        /// the base constructor here.
        /// </summary>
        public TokenResultCallback(Action<int, string, string, string> cb)

        {

            mCallback = cb;

        }

        public override void __BB_OBFUSCATOR_BAB(TokenResult result)

        {

            if (mCallback != null)

            {

                mCallback(result.__BB_OBFUSCATOR_BAAB(), result.getAuthCode(),

                          result.__BB_OBFUSCATOR_BAABB(), result.__BB_OBFUSCATOR_AAAB());

            }

        }

    }

}
