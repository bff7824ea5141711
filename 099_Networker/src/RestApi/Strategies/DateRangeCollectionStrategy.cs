/*
 * Rechecks one date range of jobs that the cache holds as incomplete and turns those that have
 * since finished into backup jobs for the repository. Jobs still incomplete are set to Incomplete
 * again. Finished jobs not yet Committed in the cache are built into backup jobs and events,
 * marked Committed, and submitted, and then the cache is persisted. BackupJobFactory receives the
 * same cache service instance, so it sees the same state.
 */
using Selrifen.ManagedAPI;
using Networker.RestApi.Factories;
using Networker.RestApi.Models;
using Networker.RestApi.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Networker.RestApi.Strategies
{
    internal class DateRangeCollectionStrategy
    {
        private JobItemFactory _jobItemFactory;
        private JobContextFactory _jobContextFactory;
        private BackupJobFactory _backupJobFactory;
        private ErrorBackupEventFactory _errorBackupEventFactory;
        private BackupEventFactory _backupEventFactory;
        private ICacheService _sessionCacheService;
        private Selrifen.ManagedAPI.Repository _repository;
        private Models.JobStates JobStates = new Models.JobStates();
        public DateRangeCollectionStrategy(NetworkerService service, ICacheService sessionCacheService, Repository repository)
        {
            _sessionCacheService = sessionCacheService;
            _backupJobFactory = new BackupJobFactory(_sessionCacheService);
            _jobItemFactory = new JobItemFactory(service);
            _jobContextFactory = new JobContextFactory(service);
            _errorBackupEventFactory = new ErrorBackupEventFactory();
            _backupEventFactory = new BackupEventFactory(_errorBackupEventFactory);
            _repository = repository;
        }

        public void Execute(Tuple<DateTime, DateTime> searchDateRange, TimeZoneInfo timeZoneInfo, List<Networker.RestApi.Models.Job> filterJobs = null)
        {

            try
            {
                // Nothing to recheck: a null or empty list returns before any fetch.
                if (filterJobs == null || filterJobs.Count == 0)
                {
                    return;
                }

                Logger.LogInfo($"RecheckUnfinishedTargetItemsStrategy - Running for #total jobs: {filterJobs.Count}...");

                // Item1 and Item2 of the tuple are passed on as the start and end of the range.
                var jobContext = _jobContextFactory.FactoryAll(searchDateRange.Item1, searchDateRange.Item2);
                var allJobItems = _jobItemFactory.FactoryAll(jobContext, filterJobs);
                Logger.LogInfo($"RecheckUnfinishedTargetItemsStrategy we have {filterJobs.Count} incomplete jobs on our sqlite cache to be analysed");

                // States are read from filterJobs as passed in, not from the freshly built job
                // items.
                var activeJobs = filterJobs.FindAll(b => JobStates.IsIncomplete(b.State));
                foreach (var activeJob in activeJobs)
                {
                    _sessionCacheService.Set(activeJob.Id.ToString(), Persistence.JobState.Incomplete);
                }

                Logger.LogInfo($"RecheckUnfinishedTargetItemsStrategy we still have {activeJobs.Count} incomplete jobs on Networker.");

                // Only job items in a final state are candidates; the next filter drops those the
                // cache already marks Committed, so a job committed while handling an earlier
                // range is not submitted again.
                var finishedJobItemsFilter = allJobItems.FindAll(b => JobStates.IsFinalOfStateMachine(b.State()));

                var jobItemsFilterNotCommitted = finishedJobItemsFilter.FindAll(b => !_sessionCacheService.IsCommitted(b));

                Logger.LogInfo($"RecheckUnfinishedTargetItemsStrategy we have {finishedJobItemsFilter.Count} finished jobs on Networker., and {jobItemsFilterNotCommitted.Count} were already processed by the main flow.");

                var backupJobs = _backupJobFactory.FactoryAll(jobItemsFilterNotCommitted, timeZoneInfo);
                var events = _backupEventFactory.FactoryAll(jobItemsFilterNotCommitted, timeZoneInfo);
                Logger.LogInfo($"RecheckUnfinishedTargetItemsStrategy Generated {backupJobs.Count} backup jobs. And {events.Count}  events of backup jobs.");

                // Marking happens before SubmitBackupJobs; if submission throws, Persist is
                // skipped and the catch below logs the exception and rethrows it.
                foreach (var jobItem in jobItemsFilterNotCommitted)
                {
                    _sessionCacheService.Set(jobItem.Id(), Persistence.JobState.Committed);
                }

                _repository.SubmitBackupJobs(backupJobs);
                _sessionCacheService.Persist();

                Logger.LogInfo("RecheckUnfinishedTargetItemsStrategy: Jobs persisted: " + backupJobs.Count);
            }
            catch (Exception ex)
            {
                Logger.LogError($"RecheckUnfinishedTargetItemsStrategy: Error: {ex.ToString()} {ex.StackTrace.ToString()}");
                throw ex;
            }
        }


    }
}
