/*
 * Turns one cached managed-volume event into backup jobs. Execute asks ManagedVolumeEventFactory
 * for events of the cached type and backup object between the item's start time and the current
 * UTC time. It keeps only events in the same series as the cached event and drops any whose
 * snapshot cloud state is not completed. BackupJobManagedVolumeFactory then builds a job from each
 * remaining event, and a null result is skipped. The constructor builds both factories once from
 * the shared services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Factories;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;

namespace Selrifen.Rubrik.Strategies
{
    internal class ManagedVolumeStrategy
    {
        private readonly ManagedVolumeEventFactory _managedVolumeEventFactory;
        private readonly BackupJobManagedVolumeFactory _backupJobCacheFactory;

        public ManagedVolumeStrategy(
            RubrikService rubrikService,
            IRubrikApiClient api,
            IRubrikInternalApiClient apiInternal,
            ICacheService cacheService,
            ExecutionStrategy executionStrategy)
        {
            _managedVolumeEventFactory = new ManagedVolumeEventFactory(rubrikService, api, apiInternal, executionStrategy);
            _backupJobCacheFactory = new BackupJobManagedVolumeFactory(rubrikService, cacheService);
        }

        internal List<BackupJob> Execute(
            DataCacheItem dataCacheItem,
            RubrikContext rubrikContext)
        {
            var eventsToProcess = _managedVolumeEventFactory.Factory(
                dataCacheItem.ManagedVolumeEvent.EventType,
                dataCacheItem.ManagedVolumeEvent.BackupObject,
                dataCacheItem.StartTime,
                DateTime.UtcNow
            );

            List<BackupJob> backupJobs = new List<BackupJob>();

            // Series ids are compared with CompareTo returning 0, so only events from the cached
            // event's series become jobs.
            foreach (ManagedVolumeEvent eventToProcess in eventsToProcess.Where(t => dataCacheItem.ManagedVolumeEvent.Event.EventSeriesId.CompareTo(t.Event.EventSeriesId) == 0))
            {
                // Each event is tried on its own: an exception is logged as a warning and the loop
                // goes on, so one bad event drops only its own job.
                try
                {
                    if (!CloudState.IsSnapshotCompleted(eventToProcess.Snapshot.CloudState))
                    {
                        continue;
                    }

                    var jobManagedVolume = _backupJobCacheFactory.Factory(eventToProcess, rubrikContext);

                    if (jobManagedVolume == null)
                    {
                        continue;
                    }

                    backupJobs.Add(jobManagedVolume);
                }
                catch (Exception ex)
                {
                    Logger.LogWarn("Failed during execution ManagedVolumeStrategy. Ex: {0} - Stack: {1}", ex.Message, ex.StackTrace);
                }
            }

            return backupJobs;
        }
    }
}
