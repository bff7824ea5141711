/*
 * Contract for a keyed object cache: typed lookup, add with absolute expiry, and removal.
 */
using System;

namespace AppServer.ServerLayer.Interfaces
{
    public interface ICacheHelper
    {
        /// <summary>
        /// CacheHelper returns null when the key is missing or its value isn't a T.
        /// </summary>
        T GetFromCache<T>(string key) where T : class;
        bool AddToCache(string key, object value, DateTimeOffset absoluteExpiration);
        bool RemoveFromCache(string key);
    }
}
