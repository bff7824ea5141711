/*
 * Collects Rubrik events for each volume group within the job's time window and turns them into
 * VolumeGroupEvent records. It returns nothing when the update type is MediaInventory. For each
 * group, Factory loads the group's snapshot list once. It then pages through EventGet for every
 * type in Constants.LoadEventTypes, taking after_id from the previous page's last event. Each
 * page, minus events whose series the cache marks committed, goes to LoadEvent together with that
 * list. LoadEvent filters by status and matches each snapshot named in the related ids against the
 * list, using a dummy where none matches.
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
using Api = Selrifen.Rubrik.Api;
using Model = Selrifen.Rubrik.Api.Model;

namespace Selrifen.Rubrik.Factories;

/// <summary>
/// Unlike FilesetEventDeepFactory, snapshot details come from one list call per volume group rather
/// than one API call per snapshot.
/// </summary>
internal class VolumeEventDeepFactory : IVolumeEventFactory
{
    /// <summary>
    /// Its StartTime and EndTime bound every EventGet call as after_date and before_date.
    /// </summary>
    private readonly Model.JobRequestParams _jobRequestParams;
    private readonly ExecutionStrategy _executionStrategy;
    /// <summary>
    /// MediaInventory makes Factory return an empty bag at once. In LoadEvent, only BackupLog and
    /// InProgressJobs let an event through.
    /// </summary>
    private readonly BackupUpdateType _backupUpdateType;
    private readonly RubrikService _rubrikService;
    private readonly RubrikApiClient _api;
    /// <summary>
    /// Builds placeholder VolumeGroupSnapshotSummary objects for snapshots that are not found in
    /// the group's list, or whose stats call failed.
    /// </summary>
    private readonly VolumeSnapshotDetailFactory _volumeSnapshotDetailFactory;
    /// <summary>
    /// An event whose EventSeriesId it reports as committed is filtered out before LoadEvent
    /// handles it.
    /// </summary>
    private readonly ICacheService _cacheService;
    private readonly IErrorTreatmentStrategy _errorTreatmentStrategy;
    public VolumeEventDeepFactory(Model.JobRequestParams jobRequestParams, ExecutionStrategy executionStrategy, BackupUpdateType backupUpdateType, RubrikService rubrikService, RubrikApiClient api, VolumeSnapshotDetailFactory volumeSnapshotDetailFactory, ICacheService cacheService, IErrorTreatmentStrategy errorTreatmentStrategy)
    {
        _errorTreatmentStrategy = errorTreatmentStrategy;
        _jobRequestParams = jobRequestParams;
        _executionStrategy = executionStrategy;
        _backupUpdateType = backupUpdateType;
        _rubrikService = rubrikService;
        _api = api;
        _volumeSnapshotDetailFactory = volumeSnapshotDetailFactory;
        _cacheService = cacheService;
    }

    /// <summary>
    /// Returns one bag holding the events of all volume groups. Only the dictionary's Values are
    /// used, and an empty dictionary yields an empty bag.
    /// </summary>
    public ConcurrentBag<VolumeGroupEvent> Factory(ConcurrentDictionary<string, VolumeGroupSummary> volumeGroups)
    {
        var resultManagedVolumeEvents = new ConcurrentBag<VolumeGroupEvent>();

        // Checked before any API call, so a MediaInventory run makes no requests at all.
        if (_backupUpdateType == BackupUpdateType.MediaInventory)
        {
            return resultManagedVolumeEvents;
        }

        _executionStrategy.ForEach(
            volumeGroups.Values,
            new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel1 },
            volumeGroup =>
            {
                Logger.LogInfo("GetVolumeGroupEvents::Mining Rubrik Events of VolumeGroup: {0}", volumeGroup.Name);
                // Called once per volume group and shared by all event types; a failure here is
                // passed to the error strategy and leaves the list empty.
                ConcurrentBag<VolumeGroupSnapshotSummary> snapshots;
                try
                {
                    // The response Data is copied into a new bag, which every event-type callback
                    // of this group then reads. A null response or null Data gives an empty bag.
                    var snapshotResponse = _api.VolumeGroupSnapshotByIdGet2(volumeGroup.Id);
                    snapshots = snapshotResponse?.Data != null
                        ? new ConcurrentBag<VolumeGroupSnapshotSummary>(snapshotResponse.Data)
                        : new ConcurrentBag<VolumeGroupSnapshotSummary>();
                }
                catch (Exception ex)
                {
                    // If the strategy returns, the group continues with an empty list, and every
                    // snapshot named by its events falls back to a dummy.
                    _errorTreatmentStrategy.Execute(ex, "GetVolumeGroupEvents::Loading snapshots of VolumeGroup: {0}. Error: {1} - Stack: {2}", volumeGroup.Name, ex.Message, ex.StackTrace);
                    snapshots = new ConcurrentBag<VolumeGroupSnapshotSummary>();
                }

                // The inner level runs over event types with the EventParallelRunsLevel2 cap. The
                // outer level uses Level1, and LoadEvent uses Level3.
                _executionStrategy.ForEach(
                    Constants.LoadEventTypes,
                    new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel2 },
                    eventType =>
                    {
                        // An exception here, on any page, ends paging for this group and event
                        // type only. Records already added remain in the bag.
                        try
                        {
                            Logger.LogInfo("GetVolumeGroupEvents::Mining Rubrik Events of VolumeGroup: {0}. For type: {1}", volumeGroup.Name, eventType);

                            // First page: after_id is null. show_only_latest and
                            // filter_only_on_latest are true on this page and on every later one.
                            var volumeGroupEvents = _api.EventGet(
                                limit: Constants.RecordLimit,
                                status: null,
                                after_id: null,
                                event_type: eventType,
                                object_ids: new List<string> { volumeGroup.Id },
                                before_date: _jobRequestParams.EndTime,
                                after_date: _jobRequestParams.StartTime,
                                show_only_latest: true,
                                filter_only_on_latest: true
                            );

                            bool hasMore;
                            do
                            {
                                // HasMore is read from the page just received, before LoadEvent
                                // runs. A missing value counts as false and stops after this page.
                                hasMore = volumeGroupEvents.HasMore.GetValueOrDefault(false);
                                Logger.LogInfo($"Loaded {volumeGroupEvents.Data.Count} of {volumeGroupEvents.Total} Volume Group '{volumeGroup.Name}' events type {eventType}");
                                // Passes the shared snapshot list. The Where is lazy, so
                                // IsCommitted is checked per event while LoadEvent enumerates.
                                LoadEvent(resultManagedVolumeEvents, volumeGroup, snapshots, volumeGroupEvents?.Data?.Select(e => e.EventSummary).Where(t => !_cacheService.IsCommitted(t.EventSeriesId)), eventType);

                                if (hasMore)
                                {
                                    // The next page starts after the last event of the current
                                    // page, via GetAfterId. The other filters repeat the first
                                    // call.
                                    volumeGroupEvents = _api.EventGet(
                                        limit: Constants.RecordLimit,
                                        status: null,
                                        after_id: _rubrikService.GetAfterId(volumeGroupEvents.Data.Last()),
                                        event_type: eventType,
                                        object_ids: new List<string> { volumeGroup.Id },
                                        before_date: _jobRequestParams.EndTime,
                                        after_date: _jobRequestParams.StartTime,
                                        show_only_latest: true,
                                        filter_only_on_latest: true);
                                }

                            } while (hasMore);
                        }
                        catch (Exception ex)
                        {
                            _errorTreatmentStrategy.Execute(ex, "GetVolumeGroupEvents::Mining Rubrik Events of VolumeGroup: {0}. For type: {1}. Error: {2} - Stack: {3}", volumeGroup.Name, eventType, ex.Message, ex.StackTrace);
                        }
                    }
                );
            }
        );

        return resultManagedVolumeEvents;
    }

    /// <summary>
    /// Turns one page of events into VolumeGroupEvent records, resolving snapshots from the
    /// preloaded list instead of the API. One event can add zero, one or several records.
    /// </summary>
    private void LoadEvent(ConcurrentBag<VolumeGroupEvent> volumeGroupEvents, VolumeGroupSummary volumeGroup, ConcurrentBag<VolumeGroupSnapshotSummary> snapshots, IEnumerable<EventSummary> bEvents, Api.Event_type2 eventType)
    {
        _executionStrategy.ForEach(
        bEvents,
        new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel3 },
        bEvent =>
        {
            Logger.LogInfo("LoadEvent::VolumeGroupSummary::Mining Rubrik event logic: {0}. VolumeGroup: {1}", bEvent.Id, volumeGroup.Name);

            // Status gate: BackupLog needs a result status, InProgressJobs a progress status, and
            // any other type discards the event. The return ends only this event's callback.
            switch (_backupUpdateType)
            {
                case BackupUpdateType.BackupLog:
                    if (!ResultJobStatus.HasResultStatus(bEvent.EventStatus))
                        return;
                    break;
                case BackupUpdateType.InProgressJobs:
                    if (!InProgressJobStatus.HasProgressStatus(bEvent.EventStatus))
                        return;
                    break;
                default:
                    return;
            }

            // Any exception from here on is logged and skips the rest of this event. Records
            // already added for its earlier snapshots stay.
            try
            {
                // Fetched once per event and shared by all records it produces.
                var es = _api.EventSeriesByIdGet(bEvent.EventSeriesId);
                var listOfRelIds = _rubrikService.GetListOfRelId(bEvent.EventInfo);

                var success = false;
                foreach (var relatedId in listOfRelIds)
                {
                    // Only related ids with this prefix yield records. Two prefixed ids give two
                    // records from one event.
                    if (relatedId.StartsWith("Snapshot:::"))
                    {
                        // Removes the 11-character prefix, so "Snapshot:::abc" becomes "abc".
                        var snapshotId = relatedId.Substring("Snapshot:::".Length);
                        VolumeGroupSnapshotSummary snapshot = null;
                        SnapshotStorageStats snapshotExtra = null;
                        try
                        {
                            // The lookup makes no API call. An id absent from the list gives null,
                            // which the ?? below turns into a dummy.
                            snapshot = snapshots?.FirstOrDefault(s => s.Id == snapshotId);
                            snapshotExtra = _rubrikService.GetSnapshotStats(snapshotId, volumeGroup.Id);
                        }
                        catch (Api.RubrikException ex)
                        {
                            // Because the lookup makes no API call, this catch is reached through
                            // GetSnapshotStats. A 404 is not logged; other statuses log the full
                            // exception text. The snapshot then becomes a dummy even if the lookup
                            // had matched, and snapshotExtra stays null.
                            if (ex.StatusCode != 404)
                            {
                                Logger.LogWarn("LoadEvent::VolumeGroupSnapshotSummary::Unexpected behaviour mining the snapshot " + snapshotId
                                    + " for VolumeGroupSnapshotSummary " + volumeGroup.Name
                                    + " on the relatedId: " + relatedId + ". Error: " + ex.ToString() + ". Stack: " + ex.StackTrace);
                            }

                            snapshot = _volumeSnapshotDetailFactory.CreateDummySnapshot(volumeGroup, bEvent, snapshotId);
                        }

                        // Marks that a prefixed id was handled, which suppresses the fallback
                        // record below.
                        success = true;

                        VolumeGroupEvent volumeGroupEvent = new VolumeGroupEvent
                        {
                            Event = bEvent,
                            BackupObject = volumeGroup,
                            EventSeriesSummary = es,
                            Snapshot = snapshot ?? _volumeSnapshotDetailFactory.CreateDummySnapshot(volumeGroup, bEvent, snapshotId),
                            SnapshotStats = snapshotExtra,
                            EventType = eventType
                        };

                        volumeGroupEvents.Add(volumeGroupEvent);
                    }
                }

                // Fallback when no related id has the prefix: one record whose dummy snapshot is
                // keyed by the EventSeriesId, with SnapshotStats left unset.
                if (!success)
                {
                    VolumeGroupEvent volumeGroupEvent = new VolumeGroupEvent
                    {
                        Event = bEvent,
                        BackupObject = volumeGroup,
                        EventSeriesSummary = es,
                        Snapshot = _volumeSnapshotDetailFactory.CreateDummySnapshot(volumeGroup, bEvent, bEvent.EventSeriesId),
                        EventType = eventType
                    };

                    volumeGroupEvents.Add(volumeGroupEvent);
                }
            }
            catch (Api.RubrikException rEx)
            {
                // Both RubrikException types, public and Internal, are logged the same way. Other
                // exceptions also log the event's EventInfo.
                Logger.LogError("LoadEvent::VolumeGroupSnapshotSummary::Rubrik event logic issue:{0}", rEx.Message);
            }
            catch (Selrifen.Rubrik.Api.Internal.RubrikException rEx)
            {
                Logger.LogError("LoadEvent::VolumeGroupSnapshotSummary::Rubrik event logic issue:{0}", rEx.Message);
            }
            catch (Exception ex)
            {
                Logger.LogError("Rubrik event logic unknown error:{0}, for event  {1}", ex.Message, bEvent.EventInfo);
            }
        });
    }

}
