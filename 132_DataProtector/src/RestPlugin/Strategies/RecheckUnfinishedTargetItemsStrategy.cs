/*
 * Re-runs collection for sessions the cache still holds as Incomplete. It reads all cache items
 * and stops early when there are none or none are incomplete. Incomplete session names are grouped
 * by their prefix before the first "-". DateRangeFactory then turns the groups into session lists
 * keyed by date range, and DateRangeCollectionStrategy runs once for each range that has sessions.
 * The cache service and collection strategy are injected; the date range factory is created here.
 */
using Selrifen.ManagedAPI;
using DataProtector.BackupCollection;
using DataProtector.RestPlugin.Factories;
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataProtector.RestPlugin.Strategies
{
    internal class RecheckUnfinishedTargetItemsStrategy
    {
        private readonly ICacheService _sessionCacheService;
        private readonly DateRangeFactory _dateRangeFactory;
        private readonly DateRangeCollectionStrategy _dateRangeCollectionStrategy;

        public RecheckUnfinishedTargetItemsStrategy(
            ICacheService sessionCacheService,
            DateRangeCollectionStrategy dateRangeCollectionStrategy
            )
        {
            _sessionCacheService = sessionCacheService;
            _dateRangeFactory = new DateRangeFactory();
            _dateRangeCollectionStrategy = dateRangeCollectionStrategy;
        }

        public void Execute(
            string cellManagerName,
            TimeZoneInfo apiTimeZoneInfo,
            TimeZoneInfo userTimeZoneInfo
            )
        {
            // The cache must already be initialised; with the playback cache, this throws when no
            // recording exists.
            var sessionsCacheItem = _sessionCacheService.GetItems();
            if (sessionsCacheItem == null || sessionsCacheItem.Count == 0)
                return;

            // This is a deferred LINQ query, so each Count() and the foreach below filter the
            // cache list again.
            var sessionsCacheItemIncomplete = sessionsCacheItem.Where(t => t.SessionState == SessionState.Incomplete);
            if (sessionsCacheItemIncomplete.Count() == 0)
                return;

            Logger.LogDebug("RecheckUnfinishedTargetItemsStrategy - Incomplete items: " + sessionsCacheItemIncomplete.Count());

            var sessionsCacheDateRangeFiltered = new Dictionary<string, List<string>>();
            foreach (var sessionCahedItem in sessionsCacheItemIncomplete)
            {
                // To avoid running the compelte date range (date to date) on several semicolon splitted sessions.
                // The SessionId from cache is: 1595960167:18:1#Daily-1578321602

                var uniqueKey = sessionCahedItem.SessionName.Substring(0, sessionCahedItem.SessionName.IndexOf("-"));
                // Example: "1595960167:18:1#Daily-1578321602" is grouped under
                // "1595960167:18:1#Daily". A name with no "-" makes IndexOf return -1, and
                // Substring then throws.
                if (!sessionsCacheDateRangeFiltered.ContainsKey(uniqueKey))
                {
                    // Each group keeps every full session name, so sessions with the same prefix
                    // stay together for the date range factory.
                    var sessionGroup = new List<string>() { sessionCahedItem.SessionName };
                    sessionsCacheDateRangeFiltered.Add(uniqueKey, sessionGroup);
                }
                else
                {
                    sessionsCacheDateRangeFiltered[uniqueKey].Add(sessionCahedItem.SessionName);
                }
            }

            // Hashed by datetime range (from, to)
            var results = _dateRangeFactory.Factory(sessionsCacheDateRangeFiltered, apiTimeZoneInfo);
            Logger.LogDebug("RecheckUnfinishedTargetItemsStrategy - Total date ranges: " + results.Count().ToString());

            foreach (var dt in results.Keys)
            {
                var sessions = results[dt];
                // Ranges with a null or empty session list are skipped, so no collection runs for
                // them.
                if (sessions == null || sessions.Count == 0)
                {
                    continue;
                }

                var sessionsCount = sessions.Count();
                Logger.LogDebug("RecheckUnfinishedTargetItemsStrategy - Running DateRangeCollectionStrategy for #total sessions: " + sessionsCount.ToString() + "...");

                // Each range gets its own collection run, limited to that range's sessions. The
                // fifth argument is passed as null.
                _dateRangeCollectionStrategy.Execute(
                    cellManagerName,
                    dt, 
                    apiTimeZoneInfo,
                    userTimeZoneInfo,
                    null,
                    sessions);

                Logger.LogDebug("RecheckUnfinishedTargetItemsStrategy - Finished DateRangeCollectionStrategy for #sessions: " + sessionsCount.ToString() + ".");
            }
        }
    }
}
