/*
 * Builds the list of local hosts with their RBS details for a job, reusing a persisted host cache.
 * Hosts come from the API, and on clusters whose version starts with "5." they are returned
 * without further lookups. Otherwise each host is looked up in the cache, cached ones are taken
 * from it, and the rest are fetched in parallel with retries and written back. The cache is
 * persisted in the finally block on every path once the try block is entered.
 */
using Selrifen.Rubrik.Adapters;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Model;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Strategies;
using Selrifen.Rubrik.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Selrifen.Rubrik.Factories
{
    internal class ClientHostDataFactory
    {
        private readonly RetryStrategy _retryStrategy;
        private readonly IRubrikApiClient _api;
        private readonly ExecutionStrategy _executionStrategy;
        private readonly IErrorTreatmentStrategy _errorTreatmentStrategy;
        private readonly StatisticsStopwatch _statisticsStopwatch;
        private readonly HostCacheServiceFactory _hostCacheServiceFactory;

        public ClientHostDataFactory(RetryStrategy retryStrategy, IRubrikApiClient api, ExecutionStrategy executionStrategy, IErrorTreatmentStrategy errorTreatmentStrategy, StatisticsStopwatch statisticsStopwatch, HostCacheServiceFactory hostCacheServiceFactory)
        {
            _retryStrategy = retryStrategy;
            _api = api;
            _executionStrategy = executionStrategy;
            _errorTreatmentStrategy = errorTreatmentStrategy;
            _statisticsStopwatch = statisticsStopwatch;
            _hostCacheServiceFactory = hostCacheServiceFactory;
        }

        /// <summary>
        /// Returns an empty bag when the API yields no hosts; a null response or null data counts
        /// as no hosts.
        /// </summary>
        public ConcurrentBag<ClientHostData> Factory(ClusterInfo clusterInfo, JobRequestParams jobRequestParams)
        {
            var result = new ConcurrentBag<ClientHostData>();
            var hostSummaryListResponse = _api.HostGet(null, "local", null, Sort_by9.Hostname, Sort_order3.Asc);
            List<HostSummary> hosts = hostSummaryListResponse?.Data?.ToList();
            if (hosts == null) { hosts = new List<HostSummary>(); }
            List<HostSummary> localHosts = hosts;
            if(localHosts == null || localHosts.Count == 0)
            {
                return result;
            }
            // Version 5.x clusters skip the cache and the RBS lookups, so their entries carry only
            // HostData.
            if (clusterInfo.Version.StartsWith("5."))
            {
                localHosts.ForEach(host =>
                {
                    result.Add(new ClientHostData() { HostData = host });
                });
                return result;
            }
            IHostCacheService cacheService = _hostCacheServiceFactory.Factory();
            try
            {
                // Init must run before GetItems; loaded items are matched to hosts by host id, and
                // the first match wins.
                cacheService.Init();
                var allCached = cacheService.GetItems();
                var missing = new List<HostSummary>();
                localHosts?.ForEach(host =>
                {
                    HostCacheItem hostItem = allCached?.FirstOrDefault(item => item.IsEqualToHostId(host?.Id));
                    if (hostItem != null)
                    {
                        ClientHostData clientHost = hostItem.GetDataCacheItem();
                        // A cached item that yields no data still counts as found, so the host is
                        // neither added nor refetched.
                        if (clientHost != null)
                        {
                            result.Add(clientHost);
                        }
                    }
                    else
                    {
                        missing.Add(host);
                    }
                });
                if(missing.Count == 0)
                {
                    // Returning here still runs the finally block, so the cache is persisted even
                    // when nothing was fetched.
                    return result;
                }
                // Without both RBS credentials, uncached hosts are left out of the result and
                // nothing is written to the cache for them.
                if (!string.IsNullOrEmpty(jobRequestParams.RbsUserName) && !string.IsNullOrEmpty(jobRequestParams.RbsPassword))
                {
                    // Uncached hosts are processed in parallel, so result and cacheService are
                    // shared across threads; result is a ConcurrentBag, which accepts concurrent
                    // Add calls.
                    _executionStrategy.ForEach(missing, new ParallelOptions() { MaxDegreeOfParallelism = Constants.EventParallelRunsUniqueLevel }, (host) =>
                    {
                        var clientHostData = new ClientHostData() { HostData = host };
                        if(!_retryStrategy.Execute(() =>
                        {
                            try
                            {
                                var res = _api.RbsHostGet(host.Hostname, string.Empty, string.Empty, 600L);
                                clientHostData.RbsHostData = res;
                                cacheService.Set(new HostCacheItem() { Id = host.Id, JsonData = JsonConvert.SerializeObject(clientHostData) }); ;
                                result.Add(clientHostData);
                            }
                            catch (Exception ex)
                            {
                                // Missing-resource and invalid-request errors are cached as an
                                // empty item, so later runs find the host in the cache and do not
                                // query it again; any other error is rethrown to the retry
                                // strategy.
                                if (ErrorTreatmentStrategy.IsRubrikMissingResourceApiError(ex) || ErrorTreatmentStrategy.IsRubrikInvalidRequestApiError(ex))
                                {
                                    // we don't have a 'Cached Valid Empty Object' in this place, an empty HostCacheItem is a valid equivalent
                                    cacheService.Set(new HostCacheItem() { Id = host.Id, JsonData = "" });
                                }
                                else
                                {
                                    throw ex;
                                }
                            }
                        },
                        Constants.MaxAttempts, Constants.MinWaitingTime, Constants.MaxWaitingTime, false))
                        {
                            // When the retry strategy reports failure after its attempts, an empty
                            // item is cached as well, so the host stays out of the result and
                            // later lookups skip it.
                            cacheService.Set(new HostCacheItem() { Id = host.Id, JsonData = "" });
                        }
                    });
                }
            }
            finally
            {
                cacheService.Persist();
            }
            return result;
        }

        
    }
}
