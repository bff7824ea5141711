/*
 * Selects the host cache implementation from the REST API mode. Capture and playback both use an
 * in-memory host cache, and any other mode gets a HostCacheService built with the configured
 * capture path. Each call returns a new instance.
 */
using Selrifen.Rubrik.Adapters;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;

namespace Selrifen.Rubrik.Factories
{
    internal class HostCacheServiceFactory
    {
        private readonly RestApiProperties _restApiProperties;

        public HostCacheServiceFactory(RestApiProperties restApiProperties)
        {
            _restApiProperties = restApiProperties;
        }

        internal IHostCacheService Factory()
        {
            if (_restApiProperties.IsCapture())
            {
                return new MemoryHostCacheService();
            }

            if (_restApiProperties.IsPlayback())
            {
                return new MemoryHostCacheService();
            }

            return new HostCacheService(_restApiProperties.CapturePath);
        }
    }
}
