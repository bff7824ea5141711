/*
 * Gathers the events of one type for one fileset within a date range and turns each finished event
 * into FilesetEvent entries, one per snapshot it references. Factory pages through EventGet,
 * latest events only, using the last event of each page as the cursor until HasMore is false. It
 * hands each page to LoadEvent. LoadEvent handles a page's events through the execution strategy
 * in parallel: it skips events without a result status, fetches the event series and scans the
 * related ids for snapshot references. For each reference it loads snapshot detail and storage
 * stats, or a placeholder snapshot if that fails. Results collect in a concurrent bag, so the
 * returned list has no guaranteed order.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.Rubrik.Adapters;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Strategies;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Selrifen.Rubrik.Mappers.Model.ResultJobStatus;

namespace Selrifen.Rubrik.Factories
{
    internal class VolumeEventFactory
    {
        /// <summary>
        /// Both the public and internal clients can throw their own RubrikException type, and
        /// LoadEvent catches each separately.
        /// </summary>
        private readonly IRubrikApiClient _api;
        private readonly IRubrikInternalApiClient _apiInternal;
        private readonly RubrikService _rubrikService;
        private readonly ExecutionStrategy _executionStrategy;

        public VolumeEventFactory(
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
        /// startTime and endTime bound the query as after_date and before_date; any failure while
        /// paging is logged with fileset and type and then rethrown, discarding entries gathered so
        /// far.
        /// </summary>
        public List<FilesetEvent> Factory(Api.Event_type2 eventType, FilesetSummary fileset, DateTime startTime, DateTime endTime)
        {
            // A concurrent bag is used because LoadEvent adds entries from parallel workers.
            ConcurrentBag<FilesetEvent> results = new ConcurrentBag<FilesetEvent>();

            Logger.LogInfo("GetFilesetEvents::Mining Rubrik Events of Fileset: {0}", fileset.Name);

            try
            {
                _ = _api.FilesetGet(
                    _rubrikService.CurrentSessionPrimaryClusterId, null, null, null, null, null, null, null, null, null, null, null)
                        .Data;

                Logger.LogInfo("GetFilesetsEvents::Mining Rubrik Events of Fileset: {0}. For type: {1}", fileset.Name, eventType);

                // The first page has no cursor; RecordLimit sets the page size, and only the
                // latest event of each series is returned.
                var events = _api.EventGet(
                    limit: _rubrikService.RecordLimit,
                    event_type: eventType,
                    object_ids: new[] { fileset.Id },
                    after_date: startTime,
                    before_date: endTime,
                    show_only_latest: true,
                    filter_only_on_latest: true);

                bool hasMore = false;
                do
                {
                    // A missing HasMore counts as the last page.
                    hasMore = events.HasMore ?? false;
                    Logger.LogInfo($"Loaded {events.Data.Count} of {events.Total} Fileset '{fileset.Name}' events type {eventType}");
                    LoadEvent(results, fileset, events, eventType);
                    if (hasMore)
                    {
                        // The cursor comes from the page's last event, so a page that reports
                        // HasMore with no data makes Last() throw, which the catch below logs and
                        // rethrows.
                        events = _api.EventGet(
                            limit: _rubrikService.RecordLimit,
                            after_id: _rubrikService.GetAfterId(events.Data.Last()),
                            event_type: eventType,
                            object_ids: new[] { fileset.Id },
                            before_date: endTime,
                            after_date: startTime,
                            status: null,
                            show_only_latest: true,
                            filter_only_on_latest: true);
                    }
                }
                while (hasMore);
            }
            catch (Exception ex)
            {
                Logger.LogError("GetFilesetEvents::Mining Rubrik Events of Fileset: {0}. For type: {1}. Error: {2} - Stack: {3}", fileset.Name, eventType, ex.Message, ex.StackTrace);
                throw ex;
            }

            return results.ToList();
        }

        private void LoadEvent(
            ConcurrentBag<FilesetEvent> results,
            FilesetSummary fileset,
            EventSummaryListResponse bEvents,
            Event_type2 eventType)
        {
            // Events are processed with parallelism capped by EventParallelRunsLevel3, and each
            // worker adds its own entries to the shared bag.
            _executionStrategy.ForEach(
                bEvents?.Data?.Select(e => e.EventSummary),
                parallelOptions: new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel3 },
                action: (bEvent) => {

                    Logger.LogInfo("LoadEvent::FilesetSummary::Mining Rubrik event logic: {0}. FilesetSummary: {1}", bEvent.Id, fileset.Name);

                    // Only events with a result status produce entries; others are skipped
                    // silently.
                    if (!HasResultStatus(bEvent.EventStatus)) return;

                    try
                    {
                        // The series is fetched once per event and shared by every snapshot entry
                        // built from it.
                        EventSeriesSummaryListResponse eventSeries = _api.EventSeriesByIdGet(
                            bEvent.EventSeriesId);
                        // Only related ids beginning with "Snapshot:::" are used; any others are
                        // ignored.
                        var relIds = _rubrikService.GetListOfRelId(bEvent.EventInfo);

                        var valid = false;
                        _executionStrategy.ForEach(
                            relIds,
                            parallelOptions: new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel4 },
                            action: (string relIdStr) =>
                        {
                            // Example: "Snapshot:::abc" yields snapshotId "abc".
                            if (relIdStr.StartsWith("Snapshot:::"))
                            {
                                var snapshotId = relIdStr.Substring("Snapshot:::".Length);
                                FilesetSnapshotDetail snapshot = null;
                                SnapshotStorageStats stats = null;
                                try
                                {
                                    snapshot = _api.FilesetSnapshotByIdGet(
                                            snapshotId,
                                            true
                                        );

                                    // If the snapshot call throws, this line is not reached and
                                    // stats stays null in the entry.
                                    stats = _rubrikService.GetSnapshotStats(snapshotId, fileset.Id);
                                }
                                catch (Api.RubrikException rEx)
                                {
                                    // A 404 falls back to the placeholder without a warning, while
                                    // other status codes log a warning first; exceptions of other
                                    // types are not caught here.
                                    if (rEx.StatusCode != 404)
                                    {
                                        Logger.LogWarn($"LoadEvent::FilesetSummary::Unexpected behaviour mining the " +
                                            $"snapshot {snapshotId} for Fileset {fileset.Name} on the " +
                                            $"relatedId: {relIdStr}. Error: {rEx.Message}. Stack: {rEx.StackTrace}");
                                    }

                                    snapshot = CreateDummySnapshot(fileset, bEvent, snapshotId);
                                }

                                var filesetEvent = new FilesetEvent
                                {
                                    Event = bEvent,
                                    Fileset = fileset,
                                    EventSeriesSummary = eventSeries,
                                    Snapshot = snapshot ?? CreateDummySnapshot(fileset, bEvent, snapshotId),
                                    SnapshotStats = stats,
                                    EventType = eventType
                                };

                                // Records that at least one snapshot entry was added for this
                                // event.
                                valid = true;
                                results.Add(filesetEvent);
                            }
                        });

                        // An event that references no snapshot still yields one entry, with a
                        // placeholder whose Id is the event series id and no stats.
                        if (!valid)
                        {
                            var filesetEvent = new FilesetEvent
                            {
                                Event = bEvent,
                                Fileset = fileset,
                                EventSeriesSummary = eventSeries,
                                Snapshot = CreateDummySnapshot(fileset, bEvent, bEvent.EventSeriesId),
                                EventType = eventType
                            };
                            results.Add(filesetEvent);
                        }
                    }
                    catch (Api.RubrikException ex)
                    {
                        Logger.LogError("LoadEvent::FilesetSummary - Rubrik event logic issue:{0}", ex.Message);
                    }
                    catch (Api.Internal.RubrikException ex)
                    {
                        Logger.LogError("LoadEvent::FilesetSummary - Rubrik event logic issue:{0}", ex.Message);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("LoadEvent::FilesetSummary - Rubrik event logic unknown error:{0}, for event  {1}", ex.Message, bEvent.EventInfo);
                    }
                });
        }

        private static FilesetSnapshotDetail CreateDummySnapshot(FilesetSummary fileset, EventSummary bEvent, string snapshotId)
        {
            return new FilesetSnapshotDetail
            {
                Id = snapshotId,
                FilesetName = fileset.Name,
                Date = DateHelper.ToDateTimeOffset(bEvent.Time, DateTimeOffset.UtcNow),
                SlaName = fileset.EffectiveSlaDomainName,
                SlaId = fileset.EffectiveSlaDomainId,
                CloudState = 0L,
                LastModified = ""
            };
        }
    }
}
