/*
 * Rebuilds backup jobs for one cached fileset event. FilesetEventFactory fetches events of the
 * cached type for the cached fileset between the cached start time and now. Only events in the
 * same series as the cached event are kept, and each one with a completed snapshot goes to
 * BackupJobFilesetFactory. A failure on one event is logged as a warning and that event is
 * skipped, so the returned list may be shorter than the matching events, or empty.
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
    internal class FilesetStrategy
    {
        private FilesetEventFactory _filesetEventFactory;
        private BackupJobFilesetFactory _backupJobCacheFactory;

        public FilesetStrategy(
            ICacheService cacheService,
            RubrikService rubrikService,
            IRubrikApiClient api,
            IRubrikInternalApiClient apiInternal,
            ExecutionStrategy executionStrategy)
        {
            _filesetEventFactory = new FilesetEventFactory(rubrikService, api, apiInternal, executionStrategy);
            _backupJobCacheFactory = new BackupJobFilesetFactory(cacheService, rubrikService);
        }

        internal List<BackupJob> Execute(DataCacheItem dataCacheItem, RubrikContext rubrikContext)
        {
            // The window ends at the current UTC time, so each call covers everything up to the
            // moment it runs.
            var filesetEvent = _filesetEventFactory.Factory(dataCacheItem.FileSetEvent.EventType, dataCacheItem.FileSetEvent.Fileset, dataCacheItem.StartTime, DateTime.UtcNow);
            var backupJobs = new List<BackupJob>();

            foreach (FilesetEvent fs in filesetEvent.Where(t => dataCacheItem.FileSetEvent.Event.EventSeriesId.CompareTo(t.Event.EventSeriesId) == 0))
            {
                try
                {
                    // Events whose snapshot is not yet complete in the cloud state are skipped
                    // rather than treated as failures.
                    if (!CloudState.IsSnapshotCompleted(fs.Snapshot.CloudState)) { continue; }
                    var backupJob = _backupJobCacheFactory.Factory(fs, rubrikContext);

                    // A null from the job factory means this event yields no job, and it is
                    // skipped without a warning.
                    if (backupJob == null) { continue; }

                    backupJobs.Add(backupJob);
                }
                catch (Exception ex)
                {
                    Logger.LogWarn("Failed during execution FilesetStrategy. Ex: {0} - Stack: {1}", ex.Message, ex.StackTrace);
                }
            }

            return backupJobs;
        }
    }
}
