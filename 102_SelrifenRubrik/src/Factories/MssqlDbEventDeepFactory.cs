/*
 * Collects MSSQL events for many databases over the job's time window using three nested levels of
 * parallelism: databases, the event types in Constants.LoadEventTypes, and the events within each
 * page. For each database and event type it pages through the events, drops those whose series the
 * cache reports as committed, and hands the rest to LoadEvent. LoadEvent keeps events according to
 * the backup update type: result statuses for BackupLog, progress statuses for InProgressJobs, and
 * none for any other type. Snapshot records also carry the event type, and placeholder snapshots
 * come from MssqlSnapshotDetailFactory. Failures are logged and swallowed per database and event
 * type, so the other combinations keep running.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Selrifen.Rubrik.Strategies;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Api;
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Api.Model;
using Selrifen.Rubrik.Services;
using SnapshotStats = Selrifen.Rubrik.Api.Internal.SnapshotStorageStats;

namespace Selrifen.Rubrik.Factories
{
    /// <summary>
    /// Factory for fetching MSSQL events of multiple databases.
    /// </summary>
    internal class MssqlDbEventDeepFactory : IMssqlEventFactory
    {
        /// <summary>
        /// The job parameters supply the start and end of the time window used in every event
        /// request.
        /// </summary>
        private readonly JobRequestParams _jobRequestParams;
        private readonly ExecutionStrategy _executionStrategy;
        /// <summary>
        /// Decides both whether Factory does any work and which event statuses LoadEvent keeps.
        /// </summary>
        private readonly BackupUpdateType _backupUpdateType;
        private readonly RubrikService _rubrikService;
        private readonly RubrikApiClient _api;
        private readonly MssqlSnapshotDetailFactory _mssqlSnapshotDetailFactory;
        /// <summary>
        /// The cache is used to skip events whose series the cache reports as committed.
        /// </summary>
        private readonly ICacheService _cacheService;

        public MssqlDbEventDeepFactory(
            JobRequestParams jobRequestParams,
            ExecutionStrategy executionStrategy,
            BackupUpdateType backupUpdateType,
            RubrikService rubrikService,
            RubrikApiClient api,
            MssqlSnapshotDetailFactory mssqlSnapshotDetailFactory,
            ICacheService cacheService)
        {
            _jobRequestParams = jobRequestParams;
            _executionStrategy = executionStrategy;
            _backupUpdateType = backupUpdateType;
            _rubrikService = rubrikService;
            _api = api;
            _mssqlSnapshotDetailFactory = mssqlSnapshotDetailFactory;
            _cacheService = cacheService;
        }

        /// <summary>
        /// Returns the bag that all the parallel callbacks fill; it stays empty when the work is
        /// skipped.
        /// </summary>
        public ConcurrentBag<MsSqlDbEvent> Factory(
            ConcurrentDictionary<string, MssqlDbSummary> databases)
        {
            var resultMssqlEvents = new ConcurrentBag<MsSqlDbEvent>();

            // With MediaInventory, or no database map, no API calls are made at all.
            if (_backupUpdateType == BackupUpdateType.MediaInventory || databases == null)
                return resultMssqlEvents;

            _executionStrategy.ForEach(
                databases.Values,
                new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel1 },
                database =>
                {
                    Logger.LogInfo("GetMssqlEvents::Mining Rubrik Events of MSSQL: {0}", database.Name);

                    // The event types are iterated for every database, so the number of paging
                    // loops equals the number of databases times the number of event types.
                    _executionStrategy.ForEach(
                        Constants.LoadEventTypes,
                        new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel2 },
                        eventType =>
                        {
                            try
                            {
                                Logger.LogInfo("GetMssqlEvents::Mining Rubrik Event Type: {0} of MSSQL: {1}", eventType, database.Name);

                                // Unlike the single-database factory, the page size here comes
                                // from Constants.RecordLimit rather than from the service.
                                var eventResponse = _api.EventGet(
                                    limit: Constants.RecordLimit,
                                    event_type: eventType,
                                    object_ids: new[] { database.Id },
                                    filter_only_on_latest: true,
                                    show_only_latest: true,
                                    after_date: _jobRequestParams.StartTime,
                                    before_date: _jobRequestParams.EndTime);

                                var hasMoreEvents = false;
                                var iterationNum = 1;
                                do
                                {
                                    // A null HasMore counts as false, so the loop ends after this
                                    // page.
                                    hasMoreEvents = eventResponse.HasMore ?? false;

                                    Logger.LogInfo(
                                        $"GetMssqlEvents::Loading events iteration {iterationNum}: {eventResponse?.Data?.Count} of {eventResponse?.Total} Virtual Machine '{database.Name}' events type {eventType}");

                                    // If the page has no Data, the whole filtered sequence is null
                                    // and LoadEvent returns at once; committed events are only
                                    // removed here, so the paging cursor below still comes from
                                    // the unfiltered page.
                                    LoadEvent(
                                        eventType,
                                        resultMssqlEvents,
                                        database,
                                        eventResponse?.Data
                                            ?.Select(e => e?.EventSummary)
                                            ?.Where(t => !_cacheService.IsCommitted(t?.EventSeriesId)));

                                    if (hasMoreEvents)
                                    {
                                        // The cursor is the last event of the unfiltered page; for
                                        // example, if every event on a page is already committed,
                                        // paging still moves past that page correctly.
                                        eventResponse = _api.EventGet(
                                            limit: Constants.RecordLimit,
                                            after_id: _rubrikService.GetAfterId(eventResponse.Data.Last()),
                                            event_type: eventType,
                                            object_ids: new[] { database.Id },
                                            show_only_latest: true,
                                            filter_only_on_latest: true,
                                            after_date: _jobRequestParams.StartTime,
                                            before_date: _jobRequestParams.EndTime);
                                    }

                                    // The iteration counter only feeds the log line above.
                                    iterationNum++;
                                }
                                while (hasMoreEvents);
                            }
                            catch (Exception ex)
                            {
                                // A failure ends paging for this database and event type only;
                                // records already added for it remain in the bag.
                                Logger.LogError(
                                    "GetMangedVolumeEvents::Mining Rubrik Events of MSSQL: {0}. For type: {1}. Error: {2} - Stack: {3}",
                                    database.Name, eventType, ex.Message, ex.StackTrace);
                            }
                        });
                });

            return resultMssqlEvents;
        }

        /// <summary>
        /// Adds records for one filtered page to the shared bag, tagging snapshot records with
        /// eventType.
        /// </summary>
        private void LoadEvent(
            Event_type2 eventType,
            ConcurrentBag<MsSqlDbEvent> results,
            MssqlDbSummary database,
            System.Collections.Generic.IEnumerable<EventSummary> bEvents)
        {
            // A null sequence means the page had no data.
            if (bEvents == null) return;
            try
            {
                _executionStrategy.ForEach(
                    bEvents,
                    new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel3 },
                    bEvent =>
                    {
                        Logger.LogInfo("LoadEvent::MssqlDb::Mining Rubrik event logic: {0}. MssqlDbSummary: {1}",
                            bEvent?.Id, database?.Name);

                        // For example, an event with a progress status is kept under
                        // InProgressJobs but is dropped under BackupLog unless its status also
                        // counts as a result status.
                        switch (_backupUpdateType)
                        {
                            case BackupUpdateType.BackupLog:
                                if (!ResultJobStatus.HasResultStatus(bEvent?.EventStatus)) return;
                                break;
                            case BackupUpdateType.InProgressJobs:
                                if (!InProgressJobStatus.HasProgressStatus(bEvent?.EventStatus)) return;
                                break;
                            default:
                                return;
                        }

                        try
                        {
                            var eventSeriesData = _api.EventSeriesByIdGet(bEvent?.EventSeriesId);
                            var addedMssqlEvent = false;

                            var eventSeriesList = _rubrikService.GetListOfRelId(bEvent?.EventInfo);
                            // A null list ends this event with no record, whereas an empty list
                            // still gets the fallback record below.
                            if (eventSeriesList == null) return;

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
                                            // still swaps the fetched detail for a placeholder and
                                            // the stats stay null.
                                            mssqlDbSnapshot = _api.MssqlDbSnapshotByIdGet2(snapshotId);
                                            snapshotStats = _rubrikService.GetSnapshotStats(snapshotId, _rubrikService.GetSnappableId(database));
                                        }
                                        catch (RubrikException ex)
                                        {
                                            // A 404 means the snapshot is gone and is handled
                                            // quietly; other status codes are logged as a warning
                                            // before the placeholder is used.
                                            if (ex.StatusCode != 404)
                                            {
                                                Logger.LogWarn(
                                                    "LoadEvent::MssqlDb::Unexpected behaviour mining the snapshot " + snapshotId + " for MssqlDb " + database.Name + " on the relatedId: " + eventSeriesId + ". Error: " + ex.ToString() + ". Stack: " + ex.StackTrace);
                                            }
                                            // Any other exception type leaves the loop, so later
                                            // ids of this event get no record; records already
                                            // added stay in the bag.
                                            mssqlDbSnapshot = _mssqlSnapshotDetailFactory.CreateDummySnapshot(database, bEvent, snapshotId);
                                        }
                                        var msSqlDbEvent = new MsSqlDbEvent
                                        {
                                            Event = bEvent,
                                            Database = database,
                                            EventSeriesSummary = eventSeriesData,
                                            Snapshot = mssqlDbSnapshot ??
                                                _mssqlSnapshotDetailFactory.CreateDummySnapshot(database, bEvent, snapshotId),
                                            SnapshotStats = snapshotStats,
                                            EventType = eventType
                                        };
                                        // Marks that a snapshot record exists, so the fallback
                                        // below is not added.
                                        addedMssqlEvent = true;
                                        results.Add(msSqlDbEvent);
                                    }
                                }

                                // The fallback record's placeholder uses the event series id as
                                // its snapshot id, and EventType is left unset, unlike on snapshot
                                // records.
                                if (!addedMssqlEvent)
                                {
                                    var msSqlDbEvent = new MsSqlDbEvent
                                    {
                                        Event = bEvent,
                                        Database = database,
                                        EventSeriesSummary = eventSeriesData,
                                        Snapshot = _mssqlSnapshotDetailFactory.CreateDummySnapshot(database, bEvent, bEvent.EventSeriesId)
                                    };
                                    results.Add(msSqlDbEvent);
                                }
                            }
                            catch (RubrikException ex)
                            {
                                Logger.LogInfo("LoadEvent::MssqlDb::Rubrik event logic issue:{0}", ex.Message);
                                // Each of these catches ends processing of this event only; the
                                // other events in the page continue.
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
                            // so the event gets no record.
                            Logger.LogError("LoadEvent::MssqlDb::Rubrik EventSeriesByIdGet  unknown error:{0}, for event  {1}", ex.Message, bEvent.EventInfo);
                        }
                    });
            }
            catch (Exception ex)
            {
                // Reached only when the parallel loop itself throws; the error is logged and not
                // rethrown, so paging in Factory continues.
                Logger.LogDomError(
                    "LoadEvent::MssqlDb::Rubrik EventSeriesByIdGet  unknown error:{0}", ex.Message);
            }
        }
    }
}
