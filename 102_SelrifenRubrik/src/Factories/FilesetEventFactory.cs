/*
 * Collects the Rubrik events of one type for a single fileset within a time range and turns each
 * one into a FilesetEvent. Events are fetched page by page. Each page is processed in parallel
 * through the ExecutionStrategy, with a nested parallel pass over each event's related ids. An
 * event gets one FilesetEvent for each "Snapshot:::" related id, using the fetched snapshot and
 * stats, or a placeholder snapshot when the fetch fails. An event with no such id gets a single
 * placeholder keyed by its series id. Results go into a ConcurrentBag because workers add to it at
 * the same time.
 */
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Mappers;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Strategies;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Selrifen.Rubrik.Factories
{
    using EventType = Api.Event_type2;

    internal class FilesetEventFactory
    {
        private readonly IRubrikApiClient _api;
        private readonly IRubrikInternalApiClient _apiInternal;
        private readonly RubrikService _rubrikService;
        private readonly ExecutionStrategy _executionStrategy;

        public FilesetEventFactory(RubrikService rubrikService, IRubrikApiClient api, IRubrikInternalApiClient apiInternal, ExecutionStrategy executionStrategy)
        {
            _api = api;
            _apiInternal = apiInternal;
            _rubrikService = rubrikService;
            _executionStrategy = executionStrategy;
        }

        public List<FilesetEvent> Factory(EventType eventType, FilesetSummary fileset, DateTime startTime, DateTime endTime)
        {
            // The result order follows parallel completion, not the order in which the API
            // returned the events.
            var results = new ConcurrentBag<FilesetEvent>();
            Logger.LogInfo("GetFilesetEvents::Mining Rubrik Events of Fileset: {0}", fileset.Name);

            #region Test Api permissions
            // The response is discarded. This call sits outside the try block, so a failure here
            // reaches the caller without the error log below.
            _ = _api.FilesetGet(_rubrikService.CurrentSessionPrimaryClusterId, null, null, true, null, null, null, null, null, null, Sort_by7.TemplateId, Sort_order.Asc).Data;
            #endregion Test Api permissions

            Logger.LogInfo("GetFilesetsEvents::Mining Rubrik Events of Fileset: {0}. For type: {1}", fileset.Name, eventType);

            try
            {
                var events = _api.EventGet(_rubrikService.RecordLimit, null, null, null, eventType, new[] { fileset.Id }, null, endTime, startTime, null, true, true);
                var hasMore = false;
                do
                {
                    // A null HasMore is treated as the last page.
                    hasMore = events.HasMore ?? false;
                    Logger.LogInfo($"Loaded {events.Data.Count} of {events.Total} Fileset '{fileset.Name}' events type {eventType}");

                    // The current page is fully processed before the next request. The next page's
                    // cursor is derived from the last event of this page.
                    LoadEvent(results, fileset, events, eventType);
                    if (hasMore)
                    {
                        events = _api.EventGet(_rubrikService.RecordLimit, _rubrikService.GetAfterId(events.Data.Last()), null, null, eventType, new[] { fileset.Id }, null, endTime, startTime, null, true, true);
                    }
                } while (hasMore);
            }
            catch (Exception e)
            {
                Logger.LogError("GetFilesetEvents::Mining Rubrik Events of Fileset: {0}. For type: {1}. Error: {2} - Stack: {3}", fileset.Name, eventType, e.Message, e.StackTrace);
                // After logging, the exception is rethrown, so the caller gets no partial results
                // even when earlier pages loaded.
                throw e;
            }

            return results.ToList();
        }

        /// <summary>
        /// Loads the backup events and queries the snapshots for the each snapshot Id in each event.
        /// </summary>
        private void LoadEvent(ConcurrentBag<FilesetEvent> results, FilesetSummary fileset, EventSummaryListResponse bEvents, EventType eventType)
        {           
            _executionStrategy.ForEach(bEvents?.Data?.Select(e => e.EventSummary),
                                            new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel3 },
                                            bEvent =>
            {
                Logger.LogInfo("LoadEvent::FilesetSummary::Mining Rubrik event logic: {0}. FilesetSummary: {1}", bEvent.Id, fileset.Name);

                // Events without a result status produce no FilesetEvent at all.
                if (!ResultJobStatus.HasResultStatus(bEvent.EventStatus))
                {
                    return;
                }

                try
                {
                    var eventSeries = _api.EventSeriesByIdGet(bEvent.EventSeriesId);

                    var relIdsStr = _rubrikService.GetListOfRelId(bEvent.EventInfo);

                    // Inner workers only ever set this flag to true, so concurrent writes cannot
                    // undo one another.
                    var valid = false;
                    _executionStrategy.ForEach(relIdsStr, new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel4 },
                                                relIdStr =>
                    {
                        if (relIdStr.StartsWith("Snapshot:::"))
                        {
                            // Example: "Snapshot:::abc" yields the snapshot id "abc".
                            var snapshotId = relIdStr.Substring("Snapshot:::".Length);
                            FilesetSnapshotDetail snapshot = null;
                            SnapshotStorageStats snapshotStat = null;

                            try
                            {
                                snapshot = _api.FilesetSnapshotByIdGet(snapshotId, true);
                                // Stats are fetched only after the snapshot call succeeds. If the
                                // stats call throws, the fetched snapshot is still replaced by a
                                // placeholder in the catch below.
                                snapshotStat = _rubrikService.GetSnapshotStats(snapshotId, fileset.Id);
                            }
                            catch (Api.RubrikException e)
                            {
                                // A 404 falls back to a placeholder without a warning; any other
                                // status code is logged as a warning first.
                                if (e.StatusCode != 404)
                                {
                                    Logger.LogWarn("LoadEvent::FilesetSummary::Unexpected behaviour mining the snapshot " + snapshotId + " for Fileset " + fileset.Name + " on the relatedId: " + relIdStr + ". Error: " + e.Message + ". Stack: " + e.StackTrace);
                                }
                                snapshot = CreateDummySnapshot(fileset, bEvent, snapshotId);
                            }

                            var ev = new FilesetEvent
                            {
                                Event = bEvent,
                                Fileset = fileset,
                                EventSeriesSummary = eventSeries,
                                Snapshot = snapshot ?? CreateDummySnapshot(fileset, bEvent, snapshotId),
                                SnapshotStats = snapshotStat,
                                EventType = eventType
                            };
                            valid = true;
                            results.Add(ev);
                        }
                    });

                    // No "Snapshot:::" id was found, so one event is added with a placeholder
                    // keyed by the series id and with no stats.
                    if (!valid)
                    {
                        var ev = new FilesetEvent
                        {
                            Event = bEvent,
                            Fileset = fileset,
                            EventSeriesSummary = eventSeries,
                            Snapshot = CreateDummySnapshot(fileset, bEvent, bEvent.EventSeriesId),
                            EventType = eventType
                        };
                        results.Add(ev);
                    }
                }
                catch (Api.RubrikException e)
                {
                    Logger.LogError("LoadEvent::FilesetSummary - Rubrik event logic issue:{0}", e.Message);
                }
                catch (Api.Internal.RubrikException e)
                {
                    Logger.LogError("LoadEvent::FilesetSummary - Rubrik event logic issue:{0}", e.Message);
                }
                catch (Exception e)
                {
                    Logger.LogError("LoadEvent::FilesetSummary - Rubrik event logic unknown error:{0}, for event  {1}", e.Message,  bEvent.EventInfo);
                }
            });
        }

        /// <summary>
        /// The placeholder's date comes from the event time, with the current UTC time as the
        /// default, and its SLA is the fileset's effective SLA. CloudState is 0 and LastModified is
        /// empty.
        /// </summary>
        private static FilesetSnapshotDetail CreateDummySnapshot(FilesetSummary fileset, EventSummary bEvent, string snapshotId)
        {
            return new FilesetSnapshotDetail
            {
                Id = snapshotId,
                FilesetName = fileset.Name,
                Date = bEvent.Time.ToDateTimeOffset(DateTimeOffset.UtcNow),
                SlaName = fileset.EffectiveSlaDomainName,
                SlaId = fileset.EffectiveSlaDomainId,
                CloudState = 0,
                LastModified = "",
            };
        }
    }
}
