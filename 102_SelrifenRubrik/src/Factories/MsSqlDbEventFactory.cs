/*
 * Collects the events of one event type for one MSSQL database within a time window, and turns
 * each event into one or more MsSqlDbEvent records. Factory requests the first page of events,
 * then keeps requesting pages while the response reports more, handing each page to LoadEvent.
 * LoadEvent processes that page's events in parallel through the execution strategy and adds
 * records to a bag that all pages share. Each "Snapshot:::" related id of an event yields a record
 * carrying snapshot detail and storage stats, with a placeholder snapshot when the lookup fails.
 * Factory logs failures and rethrows them, while LoadEvent logs them and skips the failing event.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Selrifen.Rubrik.Strategies;
using Selrifen.Rubrik.Api;
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Mappers.Model;
using SnapshotStats = Selrifen.Rubrik.Api.Internal.SnapshotStorageStats;

namespace Selrifen.Rubrik.Factories
{
    /// <summary>
    /// Synchronous factory – fetches MSSQL events for a single DB.
    /// </summary>
    internal class MsSqlDbEventFactory
    {
        /// <summary>
        /// The API client is used for the cluster database listing, event paging, event series
        /// lookups and snapshot details; _rubrikService supplies the cluster id, page size, paging
        /// cursor, related ids and snapshot stats.
        /// </summary>
        private readonly IRubrikApiClient _api;
        private readonly IRubrikInternalApiClient _apiInternal;
        private readonly RubrikService _rubrikService;
        private readonly ExecutionStrategy _executionStrategy;

        public MsSqlDbEventFactory(
            RubrikService rubrikService,
            IRubrikApiClient api,
            IRubrikInternalApiClient apiInternal,
            ExecutionStrategy executionStrategy)
        {
            _api = api;
            _apiInternal = apiInternal;
            _rubrikService = rubrikService;
            _executionStrategy = executionStrategy;
        }

        /// <summary>
        /// Any API failure is logged at the stage where it happened, rethrown, and then logged
        /// again by the outer catch before reaching the caller, so one failure produces two log
        /// entries.
        /// </summary>
        public List<MsSqlDbEvent> Factory(
            Event_type2 eventType,
            MssqlDbSummary database,
            DateTime startTime,
            DateTime endTime)
        {
            try
            {
                // A concurrent bag is needed because LoadEvent adds records from parallel
                // callbacks; the order of the returned list does not follow the order of the
                // events.
                var resultMssqlEvents = new ConcurrentBag<MsSqlDbEvent>();

                try
                {
                    // Because this call's exception is rethrown, a failed listing for the primary
                    // cluster aborts the whole call before any event is requested.
                    var currentClusterMssqlDb = _api.MssqlDbGet(
                        null, null, null, _rubrikService.CurrentSessionPrimaryClusterId, null, null, null, null, null).Data;
                }
                catch (Exception ex)
                {
                    Logger.LogError(
                        "GetMsdSqlDbEvents::Rubrik Error Api::MssqlDbGet:{0}, for cluster  {1}",
                        ex.Message, _rubrikService.CurrentSessionPrimaryClusterId);
                    throw ex;
                }

                Logger.LogInfo(
                    "GetMsdSqlDbEvents::Mining Rubrik Events of Mssql: {0}.",
                    database.Name);

                try
                {
                    Logger.LogInfo(
                        "GetMsdSqlDbEvents::Mining Rubrik Events of Mssql: {0}. For type: {1}",
                        database.Name, eventType);

                    EventSummaryListResponse eventResponse;
                    try
                    {
                        // Only this first request is covered by the EventGet-specific catch; later
                        // page requests fail into the enclosing catch instead.
                        eventResponse = _api.EventGet(
                            limit: _rubrikService.RecordLimit,
                            event_type: eventType,
                            object_ids: new[] { database.Id },
                            filter_only_on_latest: true,
                            show_only_latest: true,
                            after_date: startTime,
                            before_date: endTime);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(
                            "GetMsdSqlDbEvents::Rubrik Error Api::EventGet:{0}, for event type {1}, database {2}",
                            ex.Message, eventType, database.Id);
                        throw ex;
                    }

                    var hasMoreEvents = false;
                    // A do-while is used so the first page is always loaded, even when it reports
                    // no further pages.
                    do
                    {
                        // A missing HasMore is treated as false, so the loop stops after the
                        // current page.
                        hasMoreEvents = eventResponse.HasMore ?? false;

                        Logger.LogInfo(
                            string.Format("GetMsdSqlDbEvents::Loaded {0} of {1} Database '{2}' events type {3}",
                                eventResponse.Data.Count, eventResponse.Total, database.Name, eventType));

                        // LoadEvent logs and swallows its own errors, so a bad event does not stop
                        // paging.
                        LoadEvent(resultMssqlEvents, database, eventResponse);

                        if (hasMoreEvents)
                        {
                            // The cursor is taken from the last event of the current page; if a
                            // page reports more events but has no data, Last throws and the outer
                            // catches log and rethrow.
                            var lastId = _rubrikService.GetAfterId(eventResponse.Data.Last());
                            // The follow-up request repeats the filters of the first one and adds
                            // only after_id, so each page continues from where the previous one
                            // ended.
                            eventResponse = _api.EventGet(
                                limit: _rubrikService.RecordLimit,
                                after_id: lastId,
                                event_type: eventType,
                                object_ids: new[] { database.Id },
                                show_only_latest: true,
                                filter_only_on_latest: true,
                                after_date: startTime,
                                before_date: endTime);
                        }
                    } while (hasMoreEvents);
                }
                catch (Exception ex)
                {
                    Logger.LogError(
                        "GetMsdSqlDbEvents::Mining Rubrik Events of Mssql: {0}. For type: {1}. Error: {2} - Stack: {3}",
                        database.Name, eventType, ex.Message, ex.StackTrace);
                    throw ex;
                }

                return resultMssqlEvents.ToList();
            }
            catch (Exception ex)
            {
                Logger.LogError("GetMsdSqlDbEvents::Rubrik General Error:{0}. Stack: {1}", ex.Message, ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Adds records for one page of events to the shared bag; any exception escaping the
        /// parallel loop is logged and not rethrown.
        /// </summary>
        private void LoadEvent(
            ConcurrentBag<MsSqlDbEvent> results,
            MssqlDbSummary database,
            EventSummaryListResponse bEvents)
        {
            try
            {
                _executionStrategy.ForEach(
                    bEvents?.Data?.Select(e => e.EventSummary),
                    new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel3 },
                    bEvent =>
                    {
                        Logger.LogInfo("LoadEvent::MssqlDb::Mining Rubrik event logic: {0}. MssqlDbSummary: {1}",
                            bEvent.Id, database.Name);

                        // Only events whose status counts as a result status are recorded; all
                        // others are dropped without a log entry.
                        if (!ResultJobStatus.HasResultStatus(bEvent.EventStatus)) return;

                        try
                        {
                            // The event series is fetched once per event and shared by every
                            // record built for that event.
                            var eventSeriesData = _api.EventSeriesByIdGet(bEvent.EventSeriesId);
                            var addedMssqlEvent = false;

                            // Only related ids that start with "Snapshot:::" produce records; all
                            // other ids are ignored.
                            var eventSeriesList = _rubrikService.GetListOfRelId(bEvent.EventInfo);

                            try
                            {
                                foreach (var eventSeriesId in eventSeriesList)
                                {
                                    SnapshotStats snapshotStats = null;

                                    if (eventSeriesId.StartsWith("Snapshot:::"))
                                    {
                                        // For example, "Snapshot:::abc" gives the snapshot id
                                        // "abc".
                                        var snapshotId = eventSeriesId.Substring("Snapshot:::".Length);
                                        MssqlDbSnapshotDetail mssqlDbSnapshot = null;
                                        try
                                        {
                                            // If the detail fetch fails, the stats are never
                                            // requested; if only the stats fetch fails, the catch
                                            // still replaces the fetched detail with a placeholder
                                            // and the stats stay null.
                                            mssqlDbSnapshot = _api.MssqlDbSnapshotByIdGet2(snapshotId);
                                            snapshotStats = _rubrikService.GetSnapshotStats(snapshotId, _rubrikService.GetSnappableId(database));
                                        }
                                        catch (Api.RubrikException ex)
                                        {
                                            // A 404 means the snapshot no longer exists and is
                                            // handled quietly; any other status is logged as a
                                            // warning before the placeholder is used.
                                            if (ex.StatusCode != 404)
                                            {
                                                Logger.LogWarn(
                                                    "LoadEvent::MssqlDb::Unexpected behaviour mining the snapshot " + snapshotId + " for MssqlDb " + database.Name + " on the relatedId: " + eventSeriesId + ". Error: " + ex.ToString() + ". Stack: " + ex.StackTrace);
                                            }
                                            // Only this exception type is caught here; any other
                                            // error leaves the loop, so later ids of this event
                                            // get no record, although records already added stay
                                            // in the bag.
                                            mssqlDbSnapshot = CreateDummySnapshot(database, bEvent, snapshotId);
                                        }
                                        var msSqlDbEvent = new MsSqlDbEvent
                                        {
                                            Event = bEvent,
                                            Database = database,
                                            EventSeriesSummary = eventSeriesData,
                                            Snapshot = mssqlDbSnapshot ?? 
                                                CreateDummySnapshot(database, bEvent, snapshotId),
                                            SnapshotStats = snapshotStats
                                        };
                                        // Marks that at least one snapshot record exists, so the
                                        // fallback record below is skipped.
                                        addedMssqlEvent = true;
                                        results.Add(msSqlDbEvent);
                                    }
                                }

                                // When the event has no snapshot ids, including an empty list,
                                // exactly one record is added, with a placeholder whose Id is the
                                // event series id.
                                if (!addedMssqlEvent)
                                {
                                    var msSqlDbEvent = new MsSqlDbEvent
                                    {
                                        Event = bEvent,
                                        Database = database,
                                        EventSeriesSummary = eventSeriesData,
                                        Snapshot = CreateDummySnapshot(database, bEvent, bEvent.EventSeriesId)
                                    };
                                    results.Add(msSqlDbEvent);
                                }
                            }
                            catch (Api.RubrikException ex)
                            {
                                Logger.LogInfo("LoadEvent::MssqlDb::Rubrik event logic issue:{0}", ex.Message);
                                // Each of these catches ends processing of this event only; the
                                // parallel loop continues with the others.
                                return;
                            }
                            catch (Api.Internal.RubrikException ex)
                            {
                                Logger.LogInfo("LoadEvent::MssqlDb::Rubrik event logic issue:{0}", ex.Message);
                                return;
                            }
                            catch (Exception ex)
                            {
                                Logger.LogError("LoadEvent::MssqlDb::Rubrik event logic unknown error:{0}, for event  {1}", ex.Message, bEvent.EventInfo);
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Catches failures of the series fetch and of related-id extraction,
                            // so the event produces no record.
                            Logger.LogError("LoadEvent::MssqlDb::Rubrik EventSeriesByIdGet  unknown error:{0}, for event  {1}", ex.Message, bEvent.EventInfo);
                        }
                    });
            }
            catch (Exception ex)
            {
                Logger.LogError("LoadEvent::MssqlDb::Rubrik EventSeriesByIdGet  unknown error:{0}", ex.Message);
            }
        }

        private static MssqlDbSnapshotDetail CreateDummySnapshot(MssqlDbSummary database, EventSummary bEvent, string snapshotId) =>
            new MssqlDbSnapshotDetail
            {
                Id = snapshotId,
                Database = database,
                Date = DateHelper.ToDateTimeOffset(bEvent.Time, DateTimeOffset.UtcNow),
                SlaName = database.EffectiveSlaDomainName,
                SlaId = database.EffectiveSlaDomainId,
                CloudState = 0
            };
    }
}
