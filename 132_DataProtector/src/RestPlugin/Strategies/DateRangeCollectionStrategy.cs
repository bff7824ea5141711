using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;
using DataProtector.BackupCollection;
using DataProtector.RestPlugin.Factories;
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Services;

namespace DataProtector.RestPlugin.Strategies
{
    /// <summary>
    /// Collects the sessions of one search range (optionally only the listed sessions, or only those inside the
    /// user's range): each backup, copy, consolidation, replication or restore session that is finished or running
    /// gives its targets as backup jobs, and is kept in the session cache, committed when it has ended, else
    /// incomplete so that RecheckUnfinishedTargetItemsStrategy collects it (again on each run until it has ended).
    /// Targets the cache already holds are left out.
    /// </summary>
    internal class DateRangeCollectionStrategy
    {
        private readonly SessionItemsFactory _sessionItemsFactory;
        private readonly BackupJobsService _backupJobsService;
        private readonly ICacheService _sessionCacheService;
        private readonly TargetItemFactory _targetItemFactory = new TargetItemFactory();

        public DateRangeCollectionStrategy(SessionItemsFactory sessionItemsFactory, BackupJobsService backupJobsService, ICacheService sessionCacheService)
        {
            _sessionItemsFactory = sessionItemsFactory;
            _backupJobsService = backupJobsService;
            _sessionCacheService = sessionCacheService;
        }

        public int Execute(
            string cellManagerName,
            Tuple<DateTime, DateTime> searchRange,
            TimeZoneInfo apiTimeZoneInfo,
            TimeZoneInfo userTimeZoneInfo,
            Tuple<DateTime, DateTime> filterUserDateRange,
            List<string> sessionIdsFilter)
        {
            var sessionItems = _sessionItemsFactory.Factory(cellManagerName, searchRange, apiTimeZoneInfo, userTimeZoneInfo, filterUserDateRange, sessionIdsFilter);
            if (sessionItems == null || sessionItems.Count == 0)
            {
                Logger.LogDomInfo("{0} between {1:u} and {2:u}", MessageConstants.NO_SESSION_FOUND, searchRange.Item1, searchRange.Item2);
                return 0;
            }

            var targetItems = new List<TargetItem>();
            foreach (var sessionItem in sessionItems.Where(s => s.NeedProcess()))
            {
                bool running = sessionItem.Status().ToLower() == "running";
                _sessionCacheService.Set(sessionItem, running ? SessionState.Incomplete : SessionState.Committed);
                // A running session of the range is left to the recheck that follows, which collects it once.
                if (running && sessionIdsFilter == null)
                    continue;

                int index = 0;
                targetItems.AddRange(_targetItemFactory.Factory(sessionItem, ref index).Where(t => t.NeedProcess() && !_sessionCacheService.IsCached(t)));
            }

            var count = _backupJobsService.Persist(targetItems, filterUserDateRange ?? searchRange, apiTimeZoneInfo);
            Logger.LogDomInfo("{0} backup jobs from {1} sessions", count, sessionItems.Count);
            return count;
        }
    }
}
