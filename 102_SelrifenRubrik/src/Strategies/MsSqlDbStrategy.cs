/*
 * Rebuilds backup jobs for one cached MsSqlDb event. MsSqlDbEventFactory fetches events of the
 * cached type for the cached database from the cached start time to now, and events outside the
 * cached event's series are dropped. Each remaining event with a completed snapshot is passed to
 * BackupJobMsSqlDbFactory. Exceptions are caught per event and logged as warnings, so one bad
 * event does not stop the rest, and the list can come back empty.
 */
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Factories;
using Selrifen.Rubrik.Mappers;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Persistence;
using Selrifen.Rubrik.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.Rubrik.Strategies
{
    internal class MsSqlDbStrategy
    {
        private MsSqlDbEventFactory _msSqlDbEventFactory;
        private BackupJobMsSqlDbFactory _backupJobCacheFactory;

        public MsSqlDbStrategy(
            RubrikService rubrikService,
            IRubrikApiClient api,
            IRubrikInternalApiClient apiInternal,
            ICacheService cacheService,
            ExecutionStrategy executionStrategy)
        {
            _msSqlDbEventFactory = new MsSqlDbEventFactory(rubrikService, api, apiInternal, executionStrategy);
            _backupJobCacheFactory = new BackupJobMsSqlDbFactory(rubrikService, cacheService);
        }

        internal List<BackupJob> Execute(DataCacheItem dataCacheItem, RubrikContext rubrikContext)
        {
            var filesetEvent = _msSqlDbEventFactory.Factory(dataCacheItem.MsSqlDbEvent.EventType, dataCacheItem.MsSqlDbEvent.Database, dataCacheItem.StartTime, DateTime.UtcNow);
            var backupJobs = new List<BackupJob>();

            // Only events whose EventSeriesId compares equal to the cached event's series id are
            // processed.
            foreach (MsSqlDbEvent fs in filesetEvent.Where(t => dataCacheItem.MsSqlDbEvent.Event.EventSeriesId.CompareTo(t.Event.EventSeriesId) == 0))
            {
                try
                {
                    // A snapshot that has not reached a completed cloud state produces no job for
                    // now.
                    if (!CloudState.IsSnapshotCompleted(fs.Snapshot.CloudState)) { continue; }
                    var backupJob = _backupJobCacheFactory.Factory(fs, rubrikContext);

                    // A null from the job factory is skipped without logging.
                    if (backupJob == null) { continue; }

                    backupJobs.Add(backupJob);
                }
                catch (Exception ex)
                {
                    Logger.LogWarn("Failed during execution MsSqlDbStrategy. Ex: {0} - Stack: {1}", ex.Message, ex.StackTrace);
                }
            }

            return backupJobs;
        }
    }
}
