/*
 * Builds backup jobs for one cached volume-group event, in the same steps as the VM and
 * managed-volume strategies. VolumeGroupEventFactory supplies events of the cached type for the
 * cached backup object, between the item's start time and the current UTC time. Events outside the
 * cached event's series, or with an incomplete snapshot, are skipped. BackupJobVolumeGroupFactory
 * builds a job from each remaining event or returns null to skip it.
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
    internal class VolumeGroupStrategy
    {
        private readonly VolumeGroupEventFactory _volumeGroupEventFactory;
        private readonly BackupJobVolumeGroupFactory _backupJobCacheFactory;

        public VolumeGroupStrategy(
            RubrikService rubrikService,
            IRubrikApiClient api,
            IRubrikInternalApiClient apiInternal,
            ICacheService cacheService,
            ExecutionStrategy executionStrategy)
        {
            _volumeGroupEventFactory = new VolumeGroupEventFactory(rubrikService, api, apiInternal, executionStrategy);
            _backupJobCacheFactory = new BackupJobVolumeGroupFactory(rubrikService, cacheService);
        }

        internal List<BackupJob> Execute(
            DataCacheItem dataCacheItem,
            RubrikContext rubrikContext)
        {
            var eventsToProcess = _volumeGroupEventFactory.Factory(
                dataCacheItem.VolumeGroupEvent.EventType,
                dataCacheItem.VolumeGroupEvent.BackupObject,
                dataCacheItem.StartTime,
                DateTime.UtcNow
            );

            List<BackupJob> backupJobs = new List<BackupJob>();

            // Keeps events whose EventSeriesId equals the cached event's under CompareTo; other
            // series in the same time window are ignored.
            foreach (VolumeGroupEvent eventToProcess in eventsToProcess.Where(t => dataCacheItem.VolumeGroupEvent.Event.EventSeriesId.CompareTo(t.Event.EventSeriesId) == 0))
            {
                try
                {
                    if (!CloudState.IsSnapshotCompleted(eventToProcess.Snapshot.CloudState))
                    {
                        continue;
                    }

                    var jobVolumeGroup = _backupJobCacheFactory.Factory(eventToProcess, rubrikContext);

                    // A null job means the factory built none for this event, and it is left out
                    // without a log entry.
                    if (jobVolumeGroup == null)
                    {
                        continue;
                    }

                    backupJobs.Add(jobVolumeGroup);
                }
                catch (Exception ex)
                {
                    Logger.LogWarn("Failed during execution VolumeGroupStrategy. Ex: {0} - Stack: {1}", ex.Message, ex.StackTrace);
                }
            }

            return backupJobs;
        }
    }
}
