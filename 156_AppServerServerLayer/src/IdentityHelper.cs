using AppServer.ServerLayer.Interfaces;
using System;
using System.Security.Claims;
using System.Security.Principal;
using System.Threading;

namespace AppServer.ServerLayer
{
    public class CacheHelper : ICacheHelper
    {
        static System.Runtime.Caching.MemoryCache _cache       = System.Runtime.Caching.MemoryCache.Default;

        public CacheHelper()
        {
        }

        public T GetFromCache<T>(string key) where T : class
        {
            return _cache.Get(key) as T;
        }

        public bool AddToCache(string key, object value, DateTimeOffset absoluteExpiration)
        {
            return _cache.Add(key, value, absoluteExpiration);
        }

        public bool RemoveFromCache(string key)
        {
            return _cache.Remove(key) != null;
        }

    }

    /// <summary>
    /// Resolves caller identity for logical logging and context.
    /// </summary>
    internal static class LogicalCaller
    {
        /// <summary>
        /// Username (if any) from the logical thread principal
        /// </summary>
        internal static string GetUserName()
        {
            var t = Thread.CurrentPrincipal;
            return t?.Identity?.Name;
        }

        /// <summary>
        /// SID (if present) from the logical thread principal.
        /// </summary>
        internal static string GetSid()
        {
            IPrincipal principal = Thread.CurrentPrincipal;

            // OIDC path
            if (principal is ClaimsPrincipal cp)
            {
                return cp.FindFirst(ClaimTypes.PrimarySid)?.Value;
            }

            // Possible if wrapped in ClaimsIdentity
            if (principal?.Identity is ClaimsIdentity ci)
            {
                return ci.FindFirst(ClaimTypes.PrimarySid)?.Value;
            }

            return null;
        }
    }
}
