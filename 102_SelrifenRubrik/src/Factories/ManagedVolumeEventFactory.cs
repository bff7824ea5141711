/*
 * Collects the events of one type for one managed volume within a time window and pairs each event
 * with a snapshot. Factory reads the volume's snapshot list once, then pages through the event API
 * and hands each page to LoadEvent. LoadEvent handles a page's events in parallel through the
 * execution strategy and adds them to a shared ConcurrentBag. An event whose EventInfo names the
 * date of a listed snapshot gets that snapshot and its stats; any other kept event gets a
 * placeholder snapshot built from the event itself. Errors while listing or paging are logged and
 * rethrown, while errors on a single event only drop or downgrade that event.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Strategies;
using Newtonsoft.Json;
namespace Selrifen.Rubrik.Factories
{
    internal class ManagedVolumeEventFactory 
    {
        private readonly IRubrikApiClient _api;
        private readonly IRubrikInternalApiClient _apiInternal;
        private readonly RubrikService _rubrikService;
        private readonly ExecutionStrategy _executionStrategy;


        public ManagedVolumeEventFactory(RubrikService rubrikService, IRubrikApiClient api, IRubrikInternalApiClient apiInternal, ExecutionStrategy executionStrategy)
        {
            _api = api;
            _apiInternal = apiInternal;
            _rubrikService = rubrikService;
            _executionStrategy = executionStrategy;
        }

        /// <summary>
        /// Returns a new list for one volume, event type and window; because parallel workers fill
        /// a ConcurrentBag, the order of the returned list is not fixed.
        /// </summary>
        public List<ManagedVolumeEvent> Factory(Event_type2 eventType, Api.Internal.ManagedVolumeSummary managedVolume, DateTime startTime, DateTime endTime)
        {
            var results = new ConcurrentBag<ManagedVolumeEvent>();

            Logger.LogInfo("GetManagedVolumeEvents::Mining Rubrik Events of ManagedVolume: {0}", managedVolume.Name);

            try
            {
                // Fetched once and shared by every page. A null response or null Data gives an
                // empty list, so no event can match and each kept event gets a placeholder
                // snapshot.
                var snapshots = (_apiInternal.ManagedVolumeSnapshotByIdGet2(managedVolume.Id)?.Data ?? new List<ManagedVolumeSnapshotSummary>()).ToList();

                Logger.LogInfo("GetManagedVolumeEvents::Mining Rubrik Events of ManagedVolume: {0}. For type: {1}", managedVolume.Name, eventType);

                // The first request leaves empty the slot that later requests fill with the
                // GetAfterId cursor; the other filters match the paging request below.
                var backupEvents = _api.EventGet(
                                        _rubrikService.RecordLimit,
                                        null,
                                        null,
                                        null,
                                        eventType,
                                        new[] { managedVolume.Id },
                                        null,
                                        endTime,
                                        startTime,
                                        null,
                                        true,
                                        true);

                var hasMore = false;

                do
                {
                    // A null HasMore counts as no further pages, so the loop ends after this page.
                    hasMore = backupEvents.HasMore ?? false;

                    Logger.LogInfo($"Loaded {backupEvents.Data.Count} of {backupEvents.Total} Volume Group '{managedVolume.Name}' events type {eventType}");

                    // Each page is fully processed before the next one is requested, so only one
                    // page of events is held at a time.
                    LoadEvent(results, managedVolume, snapshots, backupEvents);

                    if (hasMore)
                    {
                        // The cursor for the next page comes from the last event of the current
                        // page; all other arguments repeat the first request.
                        backupEvents = _api.EventGet(_rubrikService.RecordLimit,
                                                    _rubrikService.GetAfterId(backupEvents.Data.Last()),
                                                    null,
                                                    null,
                                                    eventType,
                                                    new[] { managedVolume.Id },
                                                    null,
                                                    endTime,
                                                    startTime,
                                                    null,
                                                    true,
                                                    true);
                    }
                }
                while (hasMore);
            }
            catch (Exception e)
            {
                // Results gathered so far are discarded, because the exception leaves the method
                // before the bag is turned into a list.
                Logger.LogError("GetManagedVolumeEvents::Mining Rubrik Events of ManagedVolume: {0}. For type: {1}. Error: {2} - Stack: {3}", managedVolume.Name, eventType, e.Message, e.StackTrace);

                throw e;
            }

            return results.ToList();
        }

        /// <summary>
        /// Runs one page through the execution strategy with at most
        /// Constants.EventParallelRunsLevel3 events at once; the bag is the only state the workers
        /// write to, and they only read the snapshot list.
        /// </summary>
        private void LoadEvent(ConcurrentBag<ManagedVolumeEvent> results, Api.Internal.ManagedVolumeSummary volume, List<ManagedVolumeSnapshotSummary> snapshots, EventSummaryListResponse bEvents)
        {
            _executionStrategy.ForEach(
                bEvents?.Data?.Select(e => e.EventSummary)
                , new ParallelOptions() { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel3 }
                , bEvent =>
                {
                    Logger.LogInfo("LoadEvent::ManagedVolumeSummary::Mining Rubrik event logic: {0}. ManagedVolumeSummary: {1}", bEvent.Id, volume.Name);

                    // Events whose status ResultJobStatus does not count as a result are skipped
                    // before any further API call.
                    if (!ResultJobStatus.HasResultStatus(bEvent.EventStatus))
                        return;

                    try
                    {


                        // A failure here goes to the outer catch, so the event is dropped rather
                        // than stored with a placeholder.
                        var eventSeries = _api.EventSeriesByIdGet(bEvent.EventSeriesId);

                        // Stays false unless the matched path stored the event; false sends the
                        // event to the placeholder path below.
                        var added = false;

                        if (bEvent.EventInfo != null && bEvent.EventInfo.Length > 0)
                        {
                            try
                            {
                                // EventInfo is parsed as loose JSON and the date is read from
                                // params under the "${snapshotDate}" key; a parse or lookup error
                                // is caught below and leads to the placeholder path.
                                dynamic eventInfo = Newtonsoft.Json.JsonConvert.DeserializeObject(bEvent.EventInfo);
                                string snapshotDateStr = eventInfo?.@params["${snapshotDate}"]?.ToString();

                                if(snapshotDateStr != null)
                                {
                                    // MinValue is passed as the fallback, so an unreadable date
                                    // only matches a snapshot whose Date is MinValue.
                                    var snapshotDateParsed = DateHelper.ToDateTimeOffset(snapshotDateStr, DateTimeOffset.MinValue);

                                    // Exact equality on the date; if several snapshots share it,
                                    // the first in list order wins.
                                    var snapshot = snapshots?.FirstOrDefault(s => s.Date == snapshotDateParsed);

                                    if(snapshot != null)
                                    {
                                        var managedVolEvent = new ManagedVolumeEvent
                                        {
                                            Event = bEvent,
                                            BackupObject = volume,
                                            EventSeriesSummary = eventSeries,
                                            Snapshot = snapshot,
                                            SnapshotStats = _rubrikService.GetSnapshotStats(snapshot.Id, volume.Id),
                                        };

                                        results.Add(managedVolEvent);

                                        added = true;
                                    }
                                }
                            }
                            catch(Exception e)
                            {
                                Logger.LogError("LoadEvent::ManagedVolumeEvent::Rubrik event logic issue threating EventInfo:{0}. Stack: {1}", e.Message, e.StackTrace);
                            }
                        }

                        // Reached when EventInfo is empty, has no snapshot date, matches no
                        // snapshot, or failed to process.
                        if (!added)
                        {
                            var managedVolEvent = new ManagedVolumeEvent
                            {
                                Event = bEvent,
                                BackupObject = volume,
                                EventSeriesSummary = eventSeries,
                                Snapshot = CreateDummySnapshot(volume, bEvent, bEvent.EventSeriesId),
                            };
                            results.Add(managedVolEvent);
                        }
                    }
                    catch (Exception e)
                    {
                        // Every case logs and ends the work for this event; break and return
                        // behave the same here because nothing follows the switch.
                        switch (e)
                        {
                            case Api.RubrikException rubrikException:
                                Logger.LogError("Rubrik event logic issue:{0}", rubrikException.Message);
                                return;

                            case Api.Internal.RubrikException rubrikInternalException:
                                Logger.LogError("Rubrik event logic issue:{0}", rubrikInternalException.Message);
                                break;
                            default:
                                Logger.LogError("Rubrik event logic unknown error:{0}, for event  {1}", e.Message, bEvent.EventInfo);
                                return;
                        }
                    }
                });
        }

        private static ManagedVolumeSnapshotSummary CreateDummySnapshot(Api.Internal.ManagedVolumeSummary volume, EventSummary bEvent, string snapshotId)
        {
            return new ManagedVolumeSnapshotSummary
            {
                Id = snapshotId,
                Date = DateHelper.ToDateTimeOffset(bEvent.Time, DateTimeOffset.UtcNow),
                SlaName = volume.EffectiveSlaDomainName,
                SlaId = volume.EffectiveSlaDomainId,
                CloudState = 0
            };
        }
    }
}
