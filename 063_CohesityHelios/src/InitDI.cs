/*
 * Builds the dependency-injection container from the plugin's settings. Settings are copied into
 * one ApiRepositoryOptions instance registered as a singleton, beside a logger, the API
 * repository, the backup-job service, one shared HttpClient and a memory cache. After the provider
 * is built, the API key is checked and a non-positive chunk size is replaced by the default. This
 * works on the already-registered options object, so consumers resolved later see the corrected
 * value.
 */
using CohesityHelios.Bll;
using CohesityHelios.Common;
using static CohesityHelios.Common.Constants;
using CohesityHelios.Dal;
using CohesityHelios.IoC.Common;
using CohesityHelios.IoC.Repositories;
using CohesityHelios.IoC.Services;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Net.Http;

namespace CohesityHelios
{
    public class InitDI
    {
        /// <summary>
        /// Plugin settings are read only while GetServiceProvider runs; later edits to the plugin
        /// do not reach options built earlier.
        /// </summary>
        private readonly Plugin _connector;        

        public InitDI(Plugin connector)
        {
            _connector = connector;
        }

        private bool IsApiKeyOk()
        {
            // Rejects null or empty keys only; a whitespace-only key passes here and is caught by
            // the plugin's own property check.
            return !string.IsNullOrEmpty(_connector.ApiKey);
        }              

        public ServiceProvider GetServiceProvider()
        {
            var serviceCollection = new ServiceCollection();

            // Yes/No selections become bools by comparing with Yes, so any other value, including
            // an unset one, yields false.
            var apiRepositoryOptions = new ApiRepositoryOptions()
            {
                Capture = _connector.Capture,
                ApiKey = _connector.ApiKey,
                MaxRegionsPerCall = _connector.MaxRegionsPerCall,
                BackupChunkSize = _connector.BackupChunkOverride,
                UseRegion = _connector.UseRegion == Selrifen.ManagedAPI.YesNoSelection.Yes,
                CollectInAllRegions = _connector.CollectInAllRegions == Selrifen.ManagedAPI.YesNoSelection.Yes,
                RegionsToCollect = _connector.RegionsToCollect,
            };
            // Registered as this exact instance, which is why the chunk-size default assigned
            // further down still reaches every consumer.
            serviceCollection.AddSingleton(apiRepositoryOptions);
            serviceCollection.AddSingleton<IConnectorLogger, ConnectorLogger>();            
            serviceCollection.AddScoped<IApiRepository, ApiRepository>();
            serviceCollection.AddScoped<IBackupJobService, BackupJobService>();                     
            // The client is built now and shared for the container's lifetime, so its base address
            // and headers are fixed here.
            serviceCollection.AddSingleton(CreateHttpClient());

            serviceCollection.AddMemoryCache();

            var ret = serviceCollection.BuildServiceProvider();
            // The logger is resolved before the checks so the chunk-size notice below can be
            // written.
            var connectorLogger = ret.GetRequiredService<IConnectorLogger>();

            // The check runs after the container is built, so an empty key fails here and the
            // caller never receives the provider.
            if (!IsApiKeyOk())
            {
                throw new System.Exception("API Key not configured");
            }                      

            // Example: an override of 0 or -5 is replaced by
            // ApiConstants.BackupChunkSizeOverrideDefault and logged, while 120 is kept unchanged.
            if (_connector.BackupChunkOverride <= 0)
            {
                apiRepositoryOptions.BackupChunkSize = ApiConstants.BackupChunkSizeOverrideDefault;
                connectorLogger.LogDomInfo($"Backup Chunk Size Override not set, using default value of {apiRepositoryOptions.BackupChunkSize} seconds");
            }

            return ret;
        }

        private HttpClient CreateHttpClient()
        {
            // In Playback mode a bare client is returned, with no base address, timeout or default
            // headers.
            if (_connector.Capture == Selrifen.Capture.Capture.Playback)
            {
                return new HttpClient();
            }

            var httpHandler = new HttpClientHandler();

            // The one-hour timeout replaces HttpClient's default of 100 seconds, so long-running
            // API calls are not cut off early.
            return new HttpClient(httpHandler)
            {
                BaseAddress = GetBaseAddress(),
                Timeout = TimeSpan.FromHours(1),
                DefaultRequestHeaders =
                {
                    { "Accept", "application/json" },
                    { "Cache-control", "no-cache" }
                }
            };
        }

        private Uri GetBaseAddress()
        {
            // A null host name falls back to the constant, but an empty or relative string reaches
            // the Uri constructor, which throws UriFormatException.
            return new Uri(_connector.ApiHostName ?? ApiConstants.ApiHostName);
        }
    }
}
