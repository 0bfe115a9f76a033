/*
 * Turns an authentication header value into the inherited Values list: first an entry holding the
 * lowercased leading scheme token, then one entry per parameter, whose value may be quoted text.
 */
using System;
using System.Collections.Generic;

namespace BestHTTP.Extensions
{
    public sealed class WWWAuthenticateHeaderParser : KeyValuePairList
    {
        public WWWAuthenticateHeaderParser(string headerValue)
        {
            this.Values = ParseQuotedHeader(headerValue);
        }

        private List<HeaderValue> ParseQuotedHeader(string value)
        {
            List<HeaderValue> result = new List<HeaderValue>();

            // A null header leaves the list empty.
            if (value != null)
            {
                int pos = 0;
                string key = value.Read(ref pos, (ch) => !char.IsWhiteSpace(ch) && !char.IsControl(ch), true).TrimAndLower();

                // The scheme entry has a key but no value.
                result.Add(new HeaderValue(key));

                // Ends only if each read moves pos forward.
                while (pos < value.Length)
                {
                    key = value.Read(ref pos, '=', true).TrimAndLower();
                    
                    var param = new HeaderValue(key);
                    value.SkipWhiteSpace(ref pos);
                    param.Value = value.ReadPossibleQuotedText(ref pos);
                    result.Add(param);
                }
            }

            return result;
        }
    }
}
