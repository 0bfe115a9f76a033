/*
 * Hands out one shared lock object per URI, kept in a static dictionary guarded by a root lock, so
 * callers can lock on it to serialize work on that URI.
 */
using System;
using System.Collections.Generic;

namespace BestHTTP.Caching
{
    internal sealed class HTTPCacheFileLock
    {
        internal static object Acquire(Uri uri)
        {
            lock (rootLock)
            {
                object lockObj;
                // The first call for a URI creates its object; later calls return that same object
                // until Remove or Clear drops it.
                if (!locks.TryGetValue(uri, out lockObj))
                    locks.Add(uri, lockObj = new object());

                return lockObj;
            }
        }

        internal static void Remove(Uri uri)
        {
            lock (rootLock)
            {
                if (locks.ContainsKey(uri))
                    locks.Remove(uri);
            }
        }

        internal static void Clear()
        {
            lock (rootLock)
            {
                locks.Clear();
            }
        }

        private static Dictionary<Uri, object> locks = new Dictionary<Uri, object>();
        private static object rootLock = new object();
    }
}
