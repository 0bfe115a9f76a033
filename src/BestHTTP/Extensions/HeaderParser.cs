/*
 * Splits a header string into successive HeaderValue entries, each resuming where the previous one
 * stopped through a shared position, and stores them as this list's values.
 */
using System;
using System.Collections.Generic;

namespace BestHTTP.Extensions
{
    public sealed class HeaderParser : KeyValuePairList
    {
        private List<HeaderValue> Parse(string A)
        {
            List<HeaderValue> __T = new List<HeaderValue>();

            int pos = 0;

            try
            {
                while (pos < A.Length)
                {
                    HeaderValue hv = new HeaderValue();
                    // pos is passed by reference, so the next entry starts where this one stopped.
                    hv.Parse(A, ref pos);

                    __T.Add(hv);
                }
            }
            catch (Exception e)
            {
                // A null string or a parse failure ends up here, and the entries completed so far
                // are still returned.
                HTTPManager.Logger.Exception("HeaderParser - Parse", A, e);
            }

            return __T;
        }
        public HeaderParser(string headerStr)
        {
            this.Values = Parse(headerStr);
        }
    }
}
