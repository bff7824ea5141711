/*
 * Assembles the session items for one cell manager over a time window. Factory fetches advanced
 * sessions, sessions, errors and flows from the service for the search range and has
 * SessionItemFactory combine them. It then narrows the list by optional session IDs and an
 * optional user date range, and lets the Omnidb strategy enrich what remains. The date filter also
 * writes to the session cache: sessions it drops that are not yet committed are recorded as
 * Incomplete.
 */
using DataProtector.Api.Services;
using System;
using System.Collections.Generic;
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Services;
using System.Linq;
using DataProtector.BackupCollection;
using DataProtector.RestPlugin.Strategies;
using DataProtector.RestPlugin.Utils;
using DataProtector.Api.Models;
using DataProtector.Api.ResponseModels;
using Selrifen.ManagedAPI;
using Newtonsoft.Json;

namespace DataProtector.RestPlugin.Factories
{
    internal class SessionItemsFactory
    {
        DataProtectorService _dataProtectorService;
        MapOmnidbForSessionsStrategy _omnidbStrategy;
        SessionItemFactory _sessionItemFactory;
        /// <summary>
        /// Holds the session states; Factory writes Incomplete into it for sessions removed by the
        /// date filter.
        /// </summary>
        ICacheService _sessionCacheService;

        /// <summary>
        /// The Omnidb strategy and the per-session factory are built here around the same service
        /// instance that Factory queries.
        /// </summary>
        public SessionItemsFactory(BackupJobsService backupJobsService, DataProtectorService dataProtectorService, ICacheService sessionCacheService, RestApiProperties data)
        {
            _dataProtectorService = dataProtectorService;
            _omnidbStrategy = new MapOmnidbForSessionsStrategy(_dataProtectorService, data);
            _sessionItemFactory = new SessionItemFactory(_dataProtectorService);
            _sessionCacheService = sessionCacheService;
        }

        public List<SessionItem> Factory(
            string cellManagerName,
            Tuple<DateTime, DateTime> searchRange,
            TimeZoneInfo apiTimeZoneInfo,
            TimeZoneInfo userTimeZoneInfo,
            Tuple<DateTime, DateTime> filterUserDateRange = null,
            List<string> sessionIdsFilter = null
        )
        {
            // Item1 is the start and Item2 the end of the window used for all four queries.
            // filterUserDateRange narrows the result afterwards.
            var sessionStartTime = searchRange.Item1;
            var sessionEndTime = searchRange.Item2;

            var sessionsAdv = _dataProtectorService.GetSessionsAdv(cellManagerName, sessionStartTime, sessionEndTime);
            var sessions = _dataProtectorService.GetSessions(cellManagerName, sessionStartTime, sessionEndTime);
            var sessionErrors = _dataProtectorService.GetSessionsErrors(cellManagerName, sessionStartTime, sessionEndTime);
            var sessionFlows = _dataProtectorService.GetSessionsFlows(cellManagerName, sessionStartTime, sessionEndTime);

            var sessionObjects = new List<SessionObject>();

            var result = _sessionItemFactory.Factory(
                cellManagerName,
                sessionsAdv,
                sessionErrors,
                sessions,
                sessionFlows,
                sessionObjects,
                apiTimeZoneInfo
                );

            // A null or empty result is returned as is, so callers can receive null.
            if (result == null || result.Count == 0)
            {
                return result;
            }

            var newResult = result;

            // Use this filter for Archived and Replicated Backup sessions
            if (sessionIdsFilter?.Count > 0)
            {
                // Sessions left out here are dropped before the date filter runs, so they are
                // never marked Incomplete.
                newResult = newResult.FindAll(b => sessionIdsFilter.Contains(b.SessionId()));
            }

            // Use this filter for Backup sessions
            if (filterUserDateRange != null)
            {
                // Sessions outside the user range that the cache does not report as committed are
                // marked Incomplete before the filter below drops them. Swapping these two steps
                // would lose them before they are marked.
                var changedInIncomplete = newResult
                    .FindAll(b => !b.IsStartOrEndDateInsideDateRange(filterUserDateRange))
                    .FindAll(b => !_sessionCacheService.IsCommitted(b));

                foreach (var item in changedInIncomplete)
                    _sessionCacheService.Set(item, SessionState.Incomplete);

                newResult = newResult.FindAll(b => b.IsStartOrEndDateInsideDateRange(filterUserDateRange));
            }

            // Either filter can empty the list, and the Omnidb mapping is then skipped.
            if (newResult == null || newResult.Count == 0)
            {
                return newResult;
            }

            // newResult is passed by ref, so the strategy can replace the list, and the replaced
            // list is what gets returned.
            _omnidbStrategy.Map(cellManagerName, ref newResult, apiTimeZoneInfo);

            return newResult;
        }
    }
}
