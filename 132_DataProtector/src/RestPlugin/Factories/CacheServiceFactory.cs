using Selrifen.Capture;
using DataProtector.Api.Models;
using DataProtector.RestPlugin.Services;

namespace DataProtector.RestPlugin.Factories
{
    internal class CacheServiceFactory
    {
        /// <summary>
        /// Playback and Capture both use the in-memory cache. Every other capture mode
        /// uses the session cache.
        /// </summary>
        internal ICacheService Factory(RestApiProperties restApiProperties)
        {
			if (restApiProperties.Capture == Capture.Playback)
			{
				return new MemoryCacheService();
			}
            
            // Performance is improved in RTD, because cache is always being cleaned in Backups related to current server.
            else if (restApiProperties.Capture == Capture.Capture)
			{
				return new MemoryCacheService();
			}

			return new SessionCacheService();
		}
    }
}
