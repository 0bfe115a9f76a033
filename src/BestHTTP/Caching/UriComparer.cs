namespace BestHTTP.Caching
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Extremely primitive IEqualityComparer to be able to handle http://domain.com as no path
    ///     the same as http://domain.com/
    /// </summary>
    public sealed class UriComparer : IEqualityComparer<Uri>
    {
        public int GetHashCode(Uri A) => A.ToString().GetHashCode();

        public bool Equals(Uri A, Uri B) => Uri.Compare(A, B, UriComponents.HttpRequestUrl, UriFormat.SafeUnescaped, StringComparison.Ordinal) == 0;
    }
}
