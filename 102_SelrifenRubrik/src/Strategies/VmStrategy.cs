/*
 * Turns one cached VM event into backup jobs. VmEventFactory fetches events of the cached type for
 * the cached machine, from the item's start time up to the current UTC time. Each event in the
 * same series whose snapshot is completed goes to BackupJobVmFactory, which may return null to
 * skip it. The constructor builds both factories once from the shared services and cache.
 */
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Factories;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.Rubrik.Strategies
{
    internal class VmStrategy
    {
        private readonly VmEventFactory _vmEventFactory;
        private readonly BackupJobVmFactory _backupJobCacheFactory;

        public VmStrategy(
            RubrikService rubrikService,
            IRubrikApiClient api,
            IRubrikInternalApiClient apiInternal,
            ICacheService cacheService,
            ExecutionStrategy executionStrategy)
        {
            _vmEventFactory = new VmEventFactory(rubrikService, api, apiInternal, executionStrategy);
            _backupJobCacheFactory = new BackupJobVmFactory(rubrikService, cacheService);
        }

        internal List<BackupJob> Execute(
            DataCacheItem dataCacheItem,
            RubrikContext rubrikContext)
        {
            // The events arrive in a ConcurrentBag, whose enumeration order is not specified, so
            // the returned jobs come in no guaranteed order.
            ConcurrentBag<VmEvent> eventsToProcess = _vmEventFactory.Factory(
                dataCacheItem.VmEvent.EventType,
                dataCacheItem.VmEvent.Machine,
                dataCacheItem.StartTime,
                DateTime.UtcNow
            );

            List<BackupJob> backupJobs = new List<BackupJob>();

            foreach (VmEvent eventToProcess in eventsToProcess.Where(t => dataCacheItem.VmEvent.Event.EventSeriesId.CompareTo(t.Event.EventSeriesId) == 0))
            {
                // A failure on one event is logged as a warning and skipped, so the other events
                // still produce jobs; Execute returns whatever was built, which may be an empty
                // list.
                try
                {
                    if (!CloudState.IsSnapshotCompleted(eventToProcess.Snapshot.CloudState))
                    {
                        continue;
                    }

                    var jobVm = _backupJobCacheFactory.Factory(eventToProcess, rubrikContext);

                    if (jobVm == null)
                    {
                        continue;
                    }

                    backupJobs.Add(jobVm);
                }
                catch (Exception ex)
                {
                    Logger.LogWarn("Failed during execution VmStrategy. Ex: {0} - Stack: {1}", ex.Message, ex.StackTrace);
                }
            }

            return backupJobs;
        }
    }
}
