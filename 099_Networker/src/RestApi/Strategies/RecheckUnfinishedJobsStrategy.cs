/*
 * Revisits jobs the cache still marks Incomplete. It rebuilds Job objects from those cache
 * entries, groups them by start day, and turns the groups into date ranges for the given time
 * zone. It then runs DateRangeCollectionStrategy once for each non-empty range. It returns early
 * when the cache is empty or holds no Incomplete entries. Every collaborator shares the one
 * ICacheService, so state changes made while handling one range are visible when the next range is
 * handled.
 */
using Selrifen.ManagedAPI;
using Networker.RestApi.Factories;
using Networker.RestApi.Models;
using Networker.RestApi.Persistence;
using Networker.RestApi.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Networker.RestApi.Strategies
{
    internal class RecheckUnfinishedJobsStrategy
    {
        private ICacheService _cacheService;

        private NetworkerService _networkerService;

        private BackupJobFactory _backupJobFactory;
        private DateRangeFactory<Job> _dateRangeFactory;
        private DateRangeCollectionStrategy _dateRangeCollectionStrategy;
        private JobFactory _jobFactory;
        private GroupJobsStrategy _groupJobsStrategy;

        public RecheckUnfinishedJobsStrategy(NetworkerService service, ICacheService cacheService, Repository repository)
        {
            _cacheService = cacheService;
            _networkerService = service;

            _backupJobFactory = new BackupJobFactory(_cacheService);
            _dateRangeFactory = new DateRangeFactory<Job>();
            _dateRangeCollectionStrategy = new DateRangeCollectionStrategy(service, cacheService, repository);
            _jobFactory = new JobFactory(service);
            _groupJobsStrategy = new GroupJobsStrategy();
        }

        public void Execute(TimeZoneInfo apiTimeZoneInfo)
        {

            List<JobCacheItem> items = _cacheService.GetItems();

            if (items == null || items.Count == 0)
            {
                return;
            }

            // Only Incomplete entries are rechecked; Committed, Uncommitted and Failed entries are
            // left as they are.
            var incompleteCachedItems = items.FindAll(it => it.JobState == JobState.Incomplete);
            if (incompleteCachedItems.Count == 0)
            {
                return;
            }

            var incompleteJobs = _jobFactory.FactoryAll(incompleteCachedItems);
            var incompleteJobsByDate = _groupJobsStrategy.Group(incompleteJobs);


            Logger.LogInfo($"RecheckUnfinishedJobsStrategy - Incomplete items: {incompleteCachedItems.Count}");
            var dateRange = _dateRangeFactory.Factory(incompleteJobsByDate, apiTimeZoneInfo);

            Logger.LogInfo($"RecheckUnfinishedJobsStrategy - Total date ranges: {dateRange.Count()}");
            // Each key is the date-range tuple handed on as the search range; ranges with a null
            // or empty job list are skipped.
            foreach (var rangeKey in dateRange.Keys)
            {
                var jobsByRange = dateRange[rangeKey];
                if (jobsByRange == null || jobsByRange.Count == 0)
                {
                    continue;
                }
                _dateRangeCollectionStrategy.Execute(rangeKey, apiTimeZoneInfo, jobsByRange);
                Logger.LogInfo($"RecheckUnfinishedJobsStrategy - Finished DateRangeCollectionStrategy for #jobs: {jobsByRange.Count}.");
            }
        }
    }
}
