/*
 * Collects Rubrik events for each fileset within the job's time window and turns them into
 * FilesetEvent records. Factory walks every fileset and every type in Constants.LoadEventTypes.
 * For each pair it pages through EventGet, taking after_id from the last event of the previous
 * page. Each page, minus events whose series the cache reports as committed, goes to LoadEvent.
 * LoadEvent keeps only events whose status suits the configured BackupUpdateType and fetches their
 * event series and snapshots. All records land in one ConcurrentBag shared by the nested ForEach
 * calls.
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
/// Implements IFilesetEventFactory. The job window and the BackupUpdateType are fixed at
/// construction, so one instance serves one kind of run.
/// </summary>
internal class FilesetEventDeepFactory : IFilesetEventFactory
{
    /// <summary>
    /// Its StartTime and EndTime are passed as after_date and before_date on every EventGet call,
    /// first page and later pages alike.
    /// </summary>
    private readonly Model.JobRequestParams _jobRequestParams;
    private readonly ExecutionStrategy _executionStrategy;
    /// <summary>
    /// Decides which event statuses LoadEvent keeps. Any value other than BackupLog or
    /// InProgressJobs makes LoadEvent drop every event.
    /// </summary>
    private readonly BackupUpdateType _backupUpdateType;
    private readonly RubrikService _rubrikService;
    private readonly RubrikApiClient _api;
    private readonly FilesetSnapshotDetailFactory _filesetSnapshotDetailFactory;
    /// <summary>
    /// Consulted once per event. An event whose EventSeriesId is committed is filtered out before
    /// LoadEvent handles it.
    /// </summary>
    private readonly ICacheService _cacheService;
    private readonly IErrorTreatmentStrategy _errorTreatmentStrategy;
    public FilesetEventDeepFactory(Model.JobRequestParams jobRequestParams, ExecutionStrategy executionStrategy, BackupUpdateType backupUpdateType, RubrikService rubrikService, RubrikApiClient api, FilesetSnapshotDetailFactory filesetSnapshotDetailFactory, ICacheService cacheService, IErrorTreatmentStrategy errorTreatmentStrategy)
    {
        _errorTreatmentStrategy = errorTreatmentStrategy;
        _jobRequestParams = jobRequestParams;
        _executionStrategy = executionStrategy;
        _backupUpdateType = backupUpdateType;
        _rubrikService = rubrikService;
        _api = api;
        _filesetSnapshotDetailFactory = filesetSnapshotDetailFactory;
        _cacheService = cacheService;
    }

    /// <summary>
    /// Returns one bag holding the events of all filesets. A null dictionary yields an empty bag,
    /// and only the dictionary's Values are used.
    /// </summary>
    public ConcurrentBag<FilesetEvent> Factory(ConcurrentDictionary<string, FilesetSummary> filesets)
    {
        var resultFilesets = new ConcurrentBag<FilesetEvent>();

        if (filesets == null)
        {
            return resultFilesets;
        }

        // The outer level runs over filesets with the EventParallelRunsLevel1 cap. The event-type
        // level uses Level2, and LoadEvent passes Level3.
        _executionStrategy.ForEach(
            filesets.Values,
            new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel1 },
            fileset =>
            {
                Logger.LogInfo("GetFilesetsEvents::Mining Rubrik Events of Fileset: {0}", fileset.Name);
                _executionStrategy.ForEach(
                    Constants.LoadEventTypes,
                    new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel2 },
                    eventType =>
                    {
                        Logger.LogInfo("GetFilesetsEvents::Mining Rubrik Events of Fileset: {0}. For type: {1}", fileset.Name, eventType);

                        // An exception anywhere in this block, including on a later page, is
                        // caught inside the lambda. It ends paging for this fileset and event type
                        // only, and records already added stay in the bag.
                        try
                        {
                            // First page: after_id is null, and show_only_latest and
                            // filter_only_on_latest are both true, as they are on every later
                            // page.
                            var filesetEvents = _api.EventGet(
                                limit: Constants.RecordLimit,
                                status: null,
                                after_id: null,
                                event_type: eventType,
                                object_ids: new List<string> { fileset.Id },
                                before_date: _jobRequestParams.EndTime,
                                after_date: _jobRequestParams.StartTime,
                                show_only_latest: true,
                                filter_only_on_latest: true
                            );

                            bool hasMore;
                            do
                            {
                                // HasMore is read from the page just received, before LoadEvent
                                // runs. A missing value counts as false and ends the loop after
                                // this page.
                                hasMore = filesetEvents.HasMore.GetValueOrDefault(false);
                                Logger.LogInfo($"Loaded {filesetEvents?.Data?.Count} of {filesetEvents?.Total} Fileset '{fileset?.Name}' events type {eventType}");
                                // The Where is lazy, so IsCommitted runs per event while LoadEvent
                                // enumerates the page, not all at once beforehand.
                                LoadEvent(resultFilesets, fileset, filesetEvents?.Data?.Select(e => e.EventSummary).Where(t => !_cacheService.IsCommitted(t.EventSeriesId)), eventType);

                                if (hasMore)
                                {
                                    // The next page starts after the last event of the current
                                    // page, via GetAfterId. Every other argument repeats the first
                                    // call, so all pages cover the same fileset, type and window.
                                    filesetEvents = _api.EventGet(
                                        limit: Constants.RecordLimit,
                                        status: null,
                                        after_id: _rubrikService.GetAfterId(filesetEvents.Data.Last()),
                                        event_type: eventType,
                                        object_ids: new List<string> { fileset.Id },
                                        before_date: _jobRequestParams.EndTime,
                                        after_date: _jobRequestParams.StartTime,
                                        show_only_latest: true,
                                        filter_only_on_latest: true);
                                }

                            } while (hasMore);
                        }
                        catch (Exception ex)
                        {
                            _errorTreatmentStrategy.Execute(ex, "GetFilesetsEvents::Mining Rubrik Events of Fileset: {0}. For type: {1}. Error: {2} - Stack: {3}", fileset.Name, eventType, ex.Message, ex.StackTrace);
                        }
                    }
                );
            }
        );

        return resultFilesets;
    }

    /// <summary>
    /// Turns one page of events into FilesetEvent records added to results. A single event can add
    /// zero, one or several records.
    /// </summary>
    private void LoadEvent(ConcurrentBag<FilesetEvent> results, FilesetSummary fileset, IEnumerable<EventSummary> bEvents, Api.Event_type2 eventType)
    {
        _executionStrategy.ForEach(
        bEvents,
        new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel3 },
        bEvent =>
        {
            Logger.LogInfo("LoadEvent::FilesetSummary::Mining Rubrik event logic: {0}. FilesetSummary: {1}", bEvent.Id, fileset.Name);

            // Status gate: BackupLog keeps events with a result status, InProgressJobs keeps
            // events with a progress status, and any other type discards the event. The return
            // ends only this event's callback.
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
            // already added for its earlier snapshots remain in the bag.
            try
            {
                // Fetched once per event and shared by every record that event produces.
                var es = _api.EventSeriesByIdGet(bEvent.EventSeriesId);
                var listOfRelIds = _rubrikService.GetListOfRelId(bEvent.EventInfo);

                var success = false;
                foreach (var relatedId in listOfRelIds)
                {
                    // Only related ids with this prefix yield records. For example, a list with
                    // two prefixed ids and one other id produces two records from this event.
                    if (relatedId.StartsWith("Snapshot:::"))
                    {
                        // Strips the 11-character prefix, so "Snapshot:::abc" gives "abc".
                        var snapshotId = relatedId.Substring("Snapshot:::".Length);
                        FilesetSnapshotDetail snapshot = null;
                        SnapshotStorageStats snapshotExtra = null;
                        // A RubrikException from either call replaces the snapshot with a dummy,
                        // even when the detail call succeeded. It leaves snapshotExtra null if the
                        // stats call did not finish. A 404 is not logged; any other status logs a
                        // warning.
                        try
                        {
                            snapshot = _api.FilesetSnapshotByIdGet(snapshotId, true);
                            snapshotExtra = _rubrikService.GetSnapshotStats(snapshotId, fileset.Id);
                        }
                        catch (Api.RubrikException ex)
                        {
                            if (ex.StatusCode != 404)
                            {
                                Logger.LogWarn("LoadEvent::FilesetSummary::Unexpected behaviour mining the snapshot " + snapshotId
                                    + " for Fileset " + fileset.Name
                                    + " on the relatedId: " + relatedId + ". Error: " + ex.Message + ". Stack: " + ex.StackTrace);
                            }

                            //SnapshotSummary approach is best to handle, but to keep consistency we assume that is an old one not available anymore
                            snapshot = _filesetSnapshotDetailFactory.CreateDummySnapshot(fileset, bEvent, snapshotId);
                        }

                        // The ?? also covers a null returned without an exception, so Snapshot is
                        // never null in these records.
                        FilesetEvent filesetEvent = new FilesetEvent
                        {
                            Event = bEvent,
                            Fileset = fileset,
                            EventSeriesSummary = es,
                            Snapshot = snapshot  ?? _filesetSnapshotDetailFactory.CreateDummySnapshot(fileset, bEvent, snapshotId),
                            SnapshotStats = snapshotExtra,
                            EventType = eventType
                        };

                        // Records that at least one prefixed id was handled, which suppresses the
                        // fallback record below.
                        success = true;
                        results.Add(filesetEvent);
                    }
                }

                // Fallback when no related id has the prefix: one record whose dummy snapshot is
                // keyed by the EventSeriesId instead of a snapshot id, with SnapshotStats left
                // unset.
                if (!success)
                {
                    FilesetEvent filesetEvent = new FilesetEvent
                    {
                        Event = bEvent,
                        Fileset = fileset,
                        EventSeriesSummary = es,
                        Snapshot = _filesetSnapshotDetailFactory.CreateDummySnapshot(fileset, bEvent, bEvent.EventSeriesId),
                        EventType = eventType
                    };

                    results.Add(filesetEvent);
                }
            }
            catch (Api.RubrikException rEx)
            {
                // The public and Internal RubrikException types get the same log line. Any other
                // exception is logged together with the event's EventInfo.
                Logger.LogError("LoadEvent::FilesetSummary - Rubrik event logic issue:{0}", rEx.Message);
            }
            catch (Selrifen.Rubrik.Api.Internal.RubrikException rEx)
            {
                Logger.LogError("LoadEvent::FilesetSummary - Rubrik event logic issue:{0}", rEx.Message);
            }
            catch (Exception ex)
            {
                Logger.LogError("LoadEvent::FilesetSummary - Rubrik event logic unknown error:{0}, for event  {1}", ex.Message, bEvent.EventInfo);
            }
        });
    }

}
