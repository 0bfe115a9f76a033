/*
 * Finds a HeaderValue in a list by its key and returns the first match, with null and false when
 * none is found.
 */
using System.Collections.Generic;

namespace BestHTTP.Extensions
{
    public class KeyValuePairList
    {
        public List<HeaderValue> Values { get; protected set; }

        public bool TryGet(string key, out HeaderValue headerValue)
        {
            headerValue = null;

            // The comparison is ordinal, so case matters; if keys repeat, the earliest entry wins.
            for (int i = 0; i < Values.Count; ++i)
                if (string.CompareOrdinal(Values[i].Key, key) == 0)
                {
                    headerValue = Values[i];
                    return true;
                }

            return false;
        }
    }
}
