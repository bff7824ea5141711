/*
 * Picks the cache service: capture and playback runs each get a new MemoryCacheService, and any
 * other run gets a JobCacheService.
 */
using Networker.RestApi.Models;
using Networker.RestApi.Services;

namespace Networker.RestApi.Factories
{
    internal class CacheServiceFactory
    {
        internal ICacheService  Factory(RestApiProperties restApiProperties)
        {
            if (restApiProperties.IsCapture())
            {
                return new MemoryCacheService();
            }

            if(restApiProperties.IsPlayback())
            {
                return new MemoryCacheService();
            }

            return new JobCacheService();
        }

    }
}
