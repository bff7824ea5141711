/*
 * Collects managed volume backup events for a job's time window from the Rubrik API and pairs each
 * event with a snapshot. Factory walks the volumes and then the configured event types, pages
 * through the matching events, drops event series the cache already marks as committed, and passes
 * each page to LoadEvent. LoadEvent keeps events whose status suits the backup update type,
 * fetches their event series, and matches a snapshot by the date in the event info, otherwise
 * building a placeholder. Every callback adds to one shared ConcurrentBag, so the result has no
 * set order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Api.Model;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Strategies;
using Newtonsoft.Json;

namespace Selrifen.Rubrik.Factories;

/// <summary>
/// Turns volume summaries into ManagedVolumeEvent items; all collaborators come in through the
/// constructor and are only read afterwards.
/// </summary>
internal class ManagedVolumeEventDeepFactory : IManagedVolumeEventFactory
{
    private readonly JobRequestParams _jobRequestParams;

    private readonly ExecutionStrategy _executionStrategy;

    private readonly BackupUpdateType _backupUpdateType;

    private readonly RubrikService _rubrikService;

    private readonly RubrikApiClient _api;

    private readonly RubrikInternalApiClient _apiInternal;

    private readonly ManagedVolumeSnapshotDetailFactory _managedVolumeSnapshotDetailFactory;

    private readonly ICacheService _cacheService;
    private readonly IErrorTreatmentStrategy _errorTreatmentStrategy;

    public ManagedVolumeEventDeepFactory(
        JobRequestParams jobRequestParams,
        ExecutionStrategy executionStrategy,
        BackupUpdateType backupUpdateType,
        RubrikService rubrikService,
        RubrikApiClient api,
        RubrikInternalApiClient apiInternal,
        ManagedVolumeSnapshotDetailFactory managedVolumeSnapshotDetailFactory,
        ICacheService cacheService,
        IErrorTreatmentStrategy errorTreatmentStrategy)
    {
        _errorTreatmentStrategy = errorTreatmentStrategy;

        _jobRequestParams = jobRequestParams;

        _executionStrategy = executionStrategy;

        _backupUpdateType = backupUpdateType;

        _rubrikService = rubrikService;

        _api = api;

        _managedVolumeSnapshotDetailFactory = managedVolumeSnapshotDetailFactory;

        _cacheService = cacheService;

        _apiInternal = apiInternal;
    }

    /// <summary>
    /// Returns one bag holding events of all given volumes; failures are logged or passed to the
    /// error strategy rather than thrown, so a partly filled bag is possible.
    /// </summary>
    public ConcurrentBag<ManagedVolumeEvent> Factory(ConcurrentDictionary<string, ManagedVolumeSummary> managedVolumeSummaries)
    {
        var resultManagedVolumeEvents = new ConcurrentBag<ManagedVolumeEvent>();

        // Media inventory runs need no events, so no API call is made and an empty bag comes back.
        if (_backupUpdateType == BackupUpdateType.MediaInventory)
            return resultManagedVolumeEvents;

        // Volumes and, inside each, event types both use EventParallelRunsLevel1, so the number of
        // concurrent calls can reach that limit squared.
        _executionStrategy.ForEach(managedVolumeSummaries.Values, new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel1 }, (managedVolume) =>
        {
            Logger.LogInfo("GetMangedVolumeEvents::Mining Rubrik Events of ManagedVolume: {0}.", managedVolume.Name);

            // Snapshots are loaded once per volume and shared by every event type and event of
            // that volume. A null response gives an empty bag, so every event then gets a
            // placeholder snapshot; a failure is passed to the error strategy and does the same.
            ConcurrentBag<ManagedVolumeSnapshotSummary> snapshots;
            try
            {
                snapshots = new ConcurrentBag<ManagedVolumeSnapshotSummary>(_apiInternal.ManagedVolumeSnapshotByIdGet2(managedVolume.Id)?.Data ?? Enumerable.Empty<ManagedVolumeSnapshotSummary>());
            }
            catch (Exception ex)
            {
                _errorTreatmentStrategy.Execute(ex, "GetMangedVolumeEvents::Loading snapshots of ManagedVolume: {0}. Error: {1} - Stack: {2}", managedVolume.Name, ex.Message, ex.StackTrace);
                snapshots = new ConcurrentBag<ManagedVolumeSnapshotSummary>();
            }

            _executionStrategy.ForEach(Constants.LoadEventTypes, new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel1 }, (eventType) =>
            {
                Logger.LogInfo("GetMangedVolumeEvents::Mining Rubrik Events of ManagedVolume: {0}. For type: {1}", managedVolume.Name, eventType);

                try
                {
                    // First page: one volume id, one event type and the job's start and end as the
                    // date window, asking only for the latest event of each series.
                    var bEvents = _api.EventGet(limit: Constants.RecordLimit,
                                                object_ids: new List<string>() { managedVolume.Id },
                                                event_type: eventType,
                                                after_date: (DateTimeOffset)_jobRequestParams.StartTime,
                                                before_date: (DateTimeOffset)_jobRequestParams.EndTime,
                                                show_only_latest: true,
                                                filter_only_on_latest: true);

                    bool hasMore = false;

                    do
                    {
                        // HasMore is read before the page is processed so the loop condition
                        // reflects this page; a null HasMore counts as the last page.
                        hasMore = bEvents.HasMore ?? false;
                        Logger.LogInfo($"Loaded {bEvents.Data.Count} of {bEvents.Total} Managed Volume '{managedVolume.Name}' events type {eventType}");

                        // Events whose series is already committed in the cache are skipped here,
                        // before any series or snapshot lookups.
                        LoadEvent(resultManagedVolumeEvents, managedVolume, snapshots, bEvents.Data?.Select(e => e.EventSummary).Where(t => !_cacheService.IsCommitted(t.EventSeriesId)));

                        if (hasMore)
                        {
                            // Next page starts after the last event of the current one, with the
                            // other filters repeated so paging stays within the same query; for
                            // example, a full page with HasMore true leads to one more call keyed
                            // on its last event.
                            bEvents = _api.EventGet(limit: Constants.RecordLimit,
                                                    after_id: _rubrikService.GetAfterId(bEvents.Data.Last()),
                                                    event_type: eventType,
                                                    object_ids: new List<string>() { managedVolume.Id },
                                                    show_only_latest: true,
                                                    filter_only_on_latest: true,
                                                    after_date: (DateTimeOffset)_jobRequestParams.StartTime,
                                                    before_date: (DateTimeOffset)_jobRequestParams.EndTime);
                        }

                    } while (hasMore);
                }
                catch (Exception ex)
                {
                    // A failure ends paging for this event type only; events already added stay in
                    // the bag and other types still run.
                    _errorTreatmentStrategy.Execute(ex, "GetMangedVolumeEvents::Mining Rubrik Events of ManagedVolume: {0}. For type: {1}. Error: {2} - Stack: {3}", managedVolume.Name, eventType, ex.Message, ex.StackTrace);
                }
            });
        });

        return resultManagedVolumeEvents;
    }

    /// <summary>
    /// Adds at most one ManagedVolumeEvent per incoming event, running the events with
    /// EventParallelRunsLevel3.
    /// </summary>
    private void LoadEvent(ConcurrentBag<ManagedVolumeEvent> results, ManagedVolumeSummary volume, ConcurrentBag<ManagedVolumeSnapshotSummary> snapshots, IEnumerable<EventSummary> bEvents)
    {
        _executionStrategy.ForEach(bEvents, new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel3 }, (bEvent) =>
        {
            Logger.LogInfo("LoadEvent::ManagedVolumeSummary::Mining Rubrik event logic: {0}. ManagedVolumeSummary: {1}", bEvent.Id, volume.Name);

            // Only two pairings continue: a backup log run with a finished result status, or an
            // in-progress run with an in-progress status. For example, an in-progress event seen
            // during a BackupLog run falls to the default case and is dropped.
            switch (_backupUpdateType)
            {
                case BackupUpdateType.BackupLog when ResultJobStatus.HasResultStatus(bEvent.EventStatus):
                case BackupUpdateType.InProgressJobs when InProgressJobStatus.HasProgressStatus(bEvent.EventStatus):
                    break;

                default:
                    return;
            }

            try
            {
                // The series is loaded for each kept event before snapshot matching; if this call
                // fails, the outer catches log it and the event is dropped with no placeholder.
                var eventSeriesSummaryListResponse = _api.EventSeriesByIdGet(bEvent.EventSeriesId);

                var snapshotAdded = false;

                if (bEvent.EventInfo != null && bEvent.EventInfo.Length > 0)
                {
                    try
                    {
                        // EventInfo is JSON whose params object may hold the snapshot date under
                        // the literal key "${snapshotDate}".
                        dynamic data = JsonConvert.DeserializeObject(bEvent.EventInfo);
                        string snapshotDate = data?.@params["${snapshotDate}"]?.ToString();

                        if (snapshotDate != null)
                        {
                            // A date that fails to parse becomes DateTimeOffset.MinValue, which
                            // only a snapshot stamped with that value would match.
                            var snapshotDateParsed = DateHelper.ToDateTimeOffset(snapshotDate, DateTimeOffset.MinValue);
                            // Matching needs exact equality of the dates, and the first match
                            // found is used.
                            var snapshot = snapshots?.FirstOrDefault(s => s.Date == snapshotDateParsed);

                            if (snapshot != null)
                            {
                                // Snapshot stats are loaded only for a matched snapshot; if that
                                // call throws, nothing is added and the flag stays false.
                                var managedVolumeEvent = new ManagedVolumeEvent
                                {
                                    Event = bEvent,
                                    BackupObject = volume,
                                    EventSeriesSummary = eventSeriesSummaryListResponse,
                                    Snapshot = snapshot,
                                    SnapshotStats = _rubrikService.GetSnapshotStats(snapshot.Id, volume.Id)
                                };

                                results.Add(managedVolumeEvent);
                                // Set only after the add, so any earlier failure leaves the event
                                // for the placeholder path below.
                                snapshotAdded = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // JSON or stats failures are only logged, so the event still gets a
                        // placeholder snapshot.
                        Logger.LogError("LoadEvent::ManagedVolumeEvent::Rubrik event logic issue threating EventInfo:{0}. Stack: {1}", ex.Message, ex.StackTrace);
                    }
                }

                // If no snapshot found, add event with dummy snapshot
                if (!snapshotAdded)
                {
                    // Placeholder events carry no SnapshotStats and get a snapshot built from the
                    // volume, the event and its series id.
                    var managedVolumeEvent = new ManagedVolumeEvent
                    {
                        Event = bEvent,
                        BackupObject = volume,
                        EventSeriesSummary = eventSeriesSummaryListResponse,
                        Snapshot = _managedVolumeSnapshotDetailFactory.CreateDummySnapshot(volume, bEvent, bEvent.EventSeriesId),
                    };
                    results.Add(managedVolumeEvent);
                }
            }
            catch (Api.RubrikException ex)
            {
                Logger.LogError("Rubrik event logic issue:{0}", ex.Message);
            }
            catch (Api.Internal.RubrikException ex)
            {
                Logger.LogError("Rubrik event logic issue:{0}", ex.Message);
            }
            catch (Exception ex)
            {
                // Other errors log the raw EventInfo to help identify the event that failed.
                Logger.LogError("Rubrik event logic unknown error:{0}, for event  {1}", ex.Message, bEvent.EventInfo);
            }
        });
    }
}
