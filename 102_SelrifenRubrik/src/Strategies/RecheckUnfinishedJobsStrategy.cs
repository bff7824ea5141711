/*
 * Revisits jobs the cache holds as incomplete and tries to turn them into finished backup jobs.
 * The constructor builds one RubrikService and hands it, together with the API clients, cache and
 * execution strategy, to five per-source strategies. Execute takes the cached jobs whose JobState
 * is Incomplete and sends each one's cached data to the strategy for its event kind. It then
 * submits all resulting jobs to the repository in one call and persists the cache. Any exception
 * is logged and rethrown.
 */
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Mappers;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Persistence;
using Selrifen.Rubrik.Services;

namespace Selrifen.Rubrik.Strategies
{
    internal class RecheckUnfinishedJobsStrategy
    {
        private ICacheService _cacheService;
        private VolumeGroupStrategy _volumeGroupStrategy;
        private FilesetStrategy _filesetStrategy;
        private ManagedVolumeStrategy _managedVolumeStrategy;
        private MsSqlDbStrategy _msSqlDbStrategy;
        private VmStrategy _vmStrategy;
        private Repository _repository;

        public RecheckUnfinishedJobsStrategy(
            IRubrikApiClient api,
            IRubrikInternalApiClient apiInternal,
            IRubrikBackupMapper service,
            ICacheService cacheService,
            Repository repository,
            ExecutionStrategy executionStrategy)
        {
            // A single service instance is shared by all five strategies.
            var rubrikService = new RubrikService(api, apiInternal);

            _cacheService = cacheService;
            _volumeGroupStrategy = new VolumeGroupStrategy(rubrikService, api, apiInternal, cacheService, executionStrategy);
            _filesetStrategy = new FilesetStrategy(cacheService, rubrikService, api, apiInternal, executionStrategy);
            _msSqlDbStrategy = new MsSqlDbStrategy(rubrikService, api, apiInternal, cacheService, executionStrategy);
            _vmStrategy = new VmStrategy(rubrikService, api, apiInternal, cacheService, executionStrategy);
            _managedVolumeStrategy = new ManagedVolumeStrategy(rubrikService, api, apiInternal, cacheService, executionStrategy);
            _repository = repository;
        }

        public void Execute(RubrikContext rubrikContext)
        {
            try
            {
                var incompleteJobs = _cacheService.GetIncompleteJobs();

                // When nothing is cached, the method returns before submitting or persisting
                // anything.
                if (incompleteJobs == null || incompleteJobs.Count == 0) { return; }

                var unfinishedJobs = incompleteJobs.FindAll(t => t.JobState == JobState.Incomplete);

                // Only entries whose JobState is Incomplete are retried, and an empty filter
                // result also skips submit and persist.
                if (unfinishedJobs.Count == 0) { return; }

                var backupJobs = new System.Collections.Generic.List<ManagedAPI.BackupJob>();

                foreach (JobCacheItem jobCacheItem in unfinishedJobs)
                {
                    var dataCacheItem = jobCacheItem.GetDataCacheItem();

                    // Jobs without cached data are skipped silently.
                    if (dataCacheItem == null) { continue; }

                    // The event kinds are checked in this order and only the first non-null one is
                    // used. A data item with none of the five adds no jobs.
                    if (dataCacheItem.VolumeGroupEvent != null)
                    {
                        backupJobs.AddRange(_volumeGroupStrategy.Execute(dataCacheItem, rubrikContext));
                    }
                    else if (dataCacheItem.FileSetEvent != null)
                    {
                        backupJobs.AddRange(_filesetStrategy.Execute(dataCacheItem, rubrikContext));
                    }
                    else if (dataCacheItem.ManagedVolumeEvent != null)
                    {
                        backupJobs.AddRange(_managedVolumeStrategy.Execute(dataCacheItem, rubrikContext));
                    }
                    else if (dataCacheItem.VmEvent != null)
                    {
                        backupJobs.AddRange(_vmStrategy.Execute(dataCacheItem, rubrikContext));
                    }
                    else if (dataCacheItem.MsSqlDbEvent != null)
                    {
                        backupJobs.AddRange(_msSqlDbStrategy.Execute(dataCacheItem, rubrikContext));
                    }
                }

                // Submit jobs 
                _repository.SubmitBackupJobs(backupJobs);

                //Persist
                _cacheService.Persist();

                // The count is the number of jobs submitted in this pass, and it can be zero
                // because the strategies skip events they cannot complete.
                Logger.LogInfo("RecheckUnfinishedTargetItemsStrategy: Jobs persisted: " + backupJobs.Count);
            }
            catch (System.Exception ex)
            {
                Logger.LogError("RecheckUnfinishedTargetItemsStrategy: Error: " + ex.ToString() + " " + ex.StackTrace.ToString());

                // Rethrowing lets the caller see failures from submission, persistence or any
                // strategy call that escapes its own per-event handling.
                throw ex;
            }
        }
    }
}
