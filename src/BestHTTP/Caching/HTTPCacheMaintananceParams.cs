using System;

namespace BestHTTP.Caching
{
    /// <summary>
    /// Parameters for a cache maintainance process. Use it to limit cache size and purge older entities.
    /// </summary>
    public sealed class HTTPCacheMaintananceParams
    {
        /// <summary>
        /// TimeSpan value to determine when an entity should be deleted from the cache.If 'DateTime.UtcNow - LastAccess' is greater than the value the entity will be deleted.
        /// </summary>
        public TimeSpan DeleteOlder { get; private set; }

        /// <summary>
        /// Upper limit for the cache size. The unit is bytes.
        /// </summary>
        public ulong MaxCacheSize { get; private set; }

        /// <summary>
        /// Sets the parameters for a cache maintainance process.
        /// </summary>
        /// <param name="deleteOlderAccessed">All entries in the cache that weren't used in the given time span are going to be deleted when the cache maintainance runs.</param>
        /// <param name="excpectedCacheSize">Upper limit for the cache size in bytes.</param>
        public HTTPCacheMaintananceParams(TimeSpan deleteOlderAccessed, ulong excpectedCacheSize)
        {
            this.DeleteOlder = deleteOlderAccessed;
            this.MaxCacheSize = excpectedCacheSize;
        }
    }
}
