/*
 * Collects one volume group's events of a given type within a time window from the Rubrik API and
 * turns each finished event into one or more VolumeGroupEvent records. Factory loads the group's
 * snapshot list once, then pages through event results with an after-id cursor and hands each page
 * to LoadEvent. LoadEvent runs over a page's events through the execution strategy with capped
 * parallelism, fetches each event's series, and pairs every "Snapshot:::" related id with its
 * snapshot summary and storage stats. When a snapshot is missing or never referenced,
 * CreateDummySnapshot supplies a placeholder so the event is still recorded. All records gather in
 * one shared ConcurrentBag, so the returned list carries no guaranteed order.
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

namespace Selrifen.Rubrik.Factories
{
    internal class VolumeGroupEventFactory
    {
        private readonly IRubrikApiClient _api;
        private readonly IRubrikInternalApiClient _apiInternal;
        /// <summary>
        /// Supplies the page size, the paging cursor, related-id parsing and snapshot storage stats
        /// used below.
        /// </summary>
        private readonly RubrikService _rubrikService;
        private readonly ExecutionStrategy _executionStrategy;

        public VolumeGroupEventFactory(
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

        public List<VolumeGroupEvent> Factory(Event_type2 eventType,
            VolumeGroupSummary volumeGroup, DateTime startTime, DateTime endTime)
        {
            // A concurrent bag is used because LoadEvent's callbacks, run through the execution
            // strategy, may add records from several threads at once.
            var volumeGroupEvents = new ConcurrentBag<VolumeGroupEvent>();

            Logger.LogInfo("GetVolumeGroupEvents::Mining Rubrik Events of VolumeGroup: {0}", volumeGroup.Name);
            try
            {
                // The snapshot list is fetched once per volume group and shared by every event. A
                // null response or null Data yields an empty list, so each lookup then falls
                // through to a placeholder snapshot.
                var snapshotsList = _api.VolumeGroupSnapshotByIdGet2(volumeGroup.Id);
                var snapshots = snapshotsList?.Data?.ToList() ??
                                new List<VolumeGroupSnapshotSummary>();

                Logger.LogInfo("GetVolumeGroupEvents::Mining Rubrik Events of VolumeGroup: {0}. For type: {1}",
                    volumeGroup.Name, eventType);

                // First page, requested with no after-id. Later pages repeat the same filter
                // arguments and differ only by the cursor.
                var eventResponse = _api.EventGet(_rubrikService.RecordLimit,
                    null, null, null,
                    eventType,
                    new[] { volumeGroup.Id },
                    null, endTime, startTime, null, true, true);

                var hasMore = false;
                do
                {
                    // A null HasMore counts as false, so the loop stops after the current page.
                    hasMore = eventResponse.HasMore.GetValueOrDefault(false);
                    Logger.LogInfo(
                        $"Loaded {eventResponse.Data.Count} of {eventResponse.Total} Volume Group '{volumeGroup.Name}' events type {eventType}");

                    LoadEvent(volumeGroupEvents, volumeGroup, snapshots, eventResponse);

                    if (hasMore) //Load next records
                    {
                        // The cursor comes from the last event of the page just loaded, through
                        // GetAfterId.
                        eventResponse = _api.EventGet(_rubrikService.RecordLimit,
                            _rubrikService.GetAfterId(eventResponse.Data.Last()),
                            null, null, eventType,
                            new[] { volumeGroup.Id },
                            null, endTime, startTime, null, true, true);
                    }
                } while (hasMore);
            }
            catch (Exception e)
            {
                // Any failure while listing snapshots or paging is logged with the group and event
                // type and then rethrown, so the caller gets no partial list.
                Logger.LogError(
                    "GetVolumeGroupEvents::Mining Rubrik Events of VolumeGroup: {0}. For type: {1}. Error: {2} - Stack: {3}",
                    volumeGroup.Name, eventType, e.Message, e.StackTrace);
                throw e;
            }

            return volumeGroupEvents.ToList();
        }

        /// <summary>
        /// Builds records for one page of events and adds them to the shared bag; failures are
        /// caught per event, so one bad event does not stop the others.
        /// </summary>
        private void LoadEvent(ConcurrentBag<VolumeGroupEvent> volumeGroupEvents, VolumeGroupSummary volumeGroup,
            List<VolumeGroupSnapshotSummary> snapshots, EventSummaryListResponse bEvents)
        {
            // The number of events handled at once is capped by Constants.EventParallelRunsLevel3.
            _executionStrategy.ForEach(bEvents?.Data?.Select(e => e.EventSummary), new ParallelOptions()
                {
                    MaxDegreeOfParallelism = Constants.EventParallelRunsLevel3
                },
                bEvent =>
                {
                    Logger.LogInfo("LoadEvent::VolumeGroupSummary::Mining Rubrik event logic: {0}. VolumeGroup: {1}",
                        bEvent.Id, volumeGroup.Name);

                    // If Job status is null, for example running tasks
                    if (!ResultJobStatus.HasResultStatus(bEvent.EventStatus))
                    {
                        // Events without a result status produce no record at all.
                        return;
                    }

                    try
                    {
                        // The event series is fetched once per event and attached to every record
                        // built from that event.
                        var eventSeries = _api.EventSeriesByIdGet(bEvent.EventSeriesId, null, null, null);

                        List<string> listRelatedIds = _rubrikService.GetListOfRelId(bEvent.EventInfo);

                        bool hasRelatedSnapshot = false;
                        // Each related id that carries the snapshot prefix yields its own record;
                        // for example, an event listing two snapshot ids produces two records.
                        foreach (string relatedId in listRelatedIds)
                        {
                            if (relatedId.StartsWith("Snapshot:::"))
                            {
                                // Strips the prefix, so "Snapshot:::abc" gives the id "abc".
                                string snapshotId = relatedId.Substring("Snapshot:::".Length);

                                VolumeGroupSnapshotSummary snapshot = null;
                                SnapshotStorageStats snapshotStats = null;
                                try
                                {
                                    // The summary comes from the preloaded list and is null when
                                    // the id is not in it; the storage stats need a separate API
                                    // call.
                                    snapshot = snapshots?.FirstOrDefault(s => s.Id == snapshotId);
                                    snapshotStats = _rubrikService.GetSnapshotStats(snapshotId, volumeGroup.Id);
                                }
                                catch (Api.RubrikException re)
                                {
                                    // A 404 is expected for deleted snapshots and is not logged.
                                    // Other status codes are logged as warnings. In both cases the
                                    // stats stay null and a placeholder replaces any summary
                                    // already found.
                                    if (re.StatusCode != 404)
                                    {
                                        Logger.LogWarn(
                                            "LoadEvent::VolumeGroupSnapshotSummary::Unexpected behaviour mining the snapshot " +
                                            snapshotId + " for VolumeGroupSnapshotSummary " + volumeGroup.Name +
                                            " on the relatedId: " + relatedId + ". Error: " + re + ". Stack: " + re.StackTrace);
                                    }

                                    // For cases when the snapshot doesn't exist (404), we still need to create the event to show the failure
                                    snapshot = CreateDummySnapshot(volumeGroup, bEvent, snapshotId);
                                }

                                hasRelatedSnapshot = true;

                                // Falls back to a placeholder when the id was not in the preloaded
                                // list; SnapshotStats may still be null here.
                                var volumeGroupEvent = new VolumeGroupEvent
                                {
                                    Event = bEvent,
                                    BackupObject = volumeGroup,
                                    EventSeriesSummary = eventSeries,
                                    Snapshot = snapshot ?? CreateDummySnapshot(volumeGroup, bEvent, snapshotId),
                                    SnapshotStats = snapshotStats
                                };

                                volumeGroupEvents.Add(volumeGroupEvent);
                            }
                        }

                        // For events without Snapshot pointer ID we still need to create an event to show the failure
                        if (!hasRelatedSnapshot)
                        {
                            // With no snapshot id available, the placeholder takes the event
                            // series id as its Id.
                            var volumeGroupEvent = new VolumeGroupEvent
                            {
                                Event = bEvent,
                                BackupObject = volumeGroup,
                                EventSeriesSummary = eventSeries,
                                Snapshot = CreateDummySnapshot(volumeGroup, bEvent, bEvent.EventSeriesId)
                            };

                            volumeGroupEvents.Add(volumeGroupEvent);
                        }
                    }
                    catch (Api.RubrikException re)
                    {
                        // Errors from either API client's exception type are logged and only the
                        // current event is dropped.
                        Logger.LogError("LoadEvent::VolumeGroupSnapshotSummary::Rubrik event logic issue:{0}",
                            re.Message);
                    }
                    catch (Api.Internal.RubrikException re)
                    {
                        Logger.LogError("LoadEvent::VolumeGroupSnapshotSummary::Rubrik event logic issue:{0}",
                            re.Message);
                    }
                    catch (Exception e)
                    {
                        Logger.LogError("Rubrik event logic unknown error:{0}, for event  {1}", e.Message, bEvent.EventInfo);
                    }
                });
        }

        private static VolumeGroupSnapshotSummary CreateDummySnapshot(VolumeGroupSummary volume, EventSummary bEvent,
            string snapshotId)
        {
            // For cases when the snapshot doesn't exist (404) or the event doesn't have a snapshot pointer ID, 
            // we still need to create the event to show the failure
            return new VolumeGroupSnapshotSummary
            {
                Id = snapshotId,
                Date = bEvent.Time.ToDateTimeOffset(DateTimeOffset.UtcNow),
                SlaName = volume.EffectiveSlaDomainName,
                SlaId = volume.EffectiveSlaDomainId,
                CloudState = 0
            };
        }
    }
}
