/*
 * Collects backup or in-progress job events for virtual machines from the REST event API. It makes
 * one paged request series for each machine and event type, and runs these in parallel inside a
 * retry wrapper. The work list is every pairing of the given machines with
 * Constants.LoadEventTypes. Each entry drops events whose series the cache service marks as
 * committed and keeps those whose status fits the update mode. Kept events are wrapped with their
 * snapshot-related ids and added to a shared ConcurrentBag, one VmEventItem per page.
 * MediaInventory mode returns an empty bag without calling the API.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.Rubrik.Adapters;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Api.Model;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Strategies;
using EventType = System.String;

#endregion

namespace Selrifen.Rubrik.Factories
{
    /// <inheritdoc />
    internal class VmEventItemFactory : IVmEventItemFactory
    {
        /// <summary>
        /// v1 new
        /// </summary>
        private readonly ExecutionStrategy _executionStrategy;

        /// <summary>
        /// Receives any exception thrown while loading one machine and event type, so that entry
        /// does not stop the others.
        /// </summary>
        private readonly IErrorTreatmentStrategy _errorTreatmentStrategy;

        /// <summary>
        /// All collaborators are stored as given. The update mode, the time window in
        /// jobRequestParams and the retry settings stay fixed for every later GetVmEvents call on
        /// this instance.
        /// </summary>
        public VmEventItemFactory(IRubrikApiClient api, IRubrikInternalApiClient apiInternal,
            BackupUpdateType backupUpdateType, JobRequestParams jobRequestParams, ICacheService cacheService,
            ExecutionStrategy executionStrategy, IErrorTreatmentStrategy errorTreatmentStrategy, RubrikService rubrikService, VmSnapshotDetailFactory vmSnapshotDetailFactory, RetryStrategy retryStrategy)
        {
            _rubrikService = rubrikService;
            _errorTreatmentStrategy = errorTreatmentStrategy;
            _backupUpdateType = backupUpdateType;
            _api = api;
            _apiInternal = apiInternal;
            _jobRequestParams = jobRequestParams;
            _cacheService = cacheService;
            _executionStrategy = executionStrategy;
            _vmSnapshotDetailFactory = vmSnapshotDetailFactory;
            _retryStrategy = retryStrategy;
        }

        private readonly BackupUpdateType _backupUpdateType;
        private readonly IRubrikApiClient _api;
        private readonly IRubrikInternalApiClient _apiInternal;
        private readonly JobRequestParams _jobRequestParams;
        private VmSnapshotDetailFactory _vmSnapshotDetailFactory;

        /// <inheritdoc />
        public ConcurrentBag<VmEventItem> GetVmEvents(ConcurrentDictionary<string, VirtualMachineSummary> machines)
        {
            // The bag is concurrent because parallel workers add to it at the same time.
            var items = new ConcurrentBag<VmEventItem>();

            // Media inventory runs need no event data, so the result is empty and no requests are
            // made.
            if (_backupUpdateType == BackupUpdateType.MediaInventory)
            {
                return items;
            }

            // v1
            // preload all work to be executed
            var all = new List<Tuple<VirtualMachineSummary, Event_type2>>();
            // The machines are first flattened into (machine, event type) pairs. For example, 3
            // machines and 2 load event types give 6 entries, which are then spread over at most
            // Constants.EventParallelRunsUniqueLevel workers.
            machines.Values.ForEach(virtualMachine =>
            {
                Constants.LoadEventTypes.ForEach(eventType =>
                {
                    all.Add(new Tuple<VirtualMachineSummary, Event_type2>(virtualMachine, eventType));
                });
            });

            // parallelize
            _executionStrategy.ForEach(all,
                new ParallelOptions() { MaxDegreeOfParallelism = Constants.EventParallelRunsUniqueLevel },
                entry =>
                {
                    // v1
                    _retryStrategy.Execute(() =>
                    {
                        // entry.Item1 VM / entry.Item2 T
                        try
                        {
                            // Item1 is the machine and Item2 is the event type to query for it.
                            var virtualMachine = entry.Item1;
                            Event_type2 eventType = entry.Item2;

                            // Each request is limited to this one object id and to the job's start
                            // and end time window.
                            var objectId = virtualMachine.Id;

                            /*
                                useLastUpdatedTimeGt - Enabling this results in SLA retention being applied for
                                on-demand snapshots
                             */

                            // v1 API
                            EventSummaryListResponse restEvents = _api
                                .EventGet(
                                    Constants.RecordLimit
                                    ,
                                    null
                                    ,
                                    null
                                    ,
                                    null
                                    ,
                                    event_type: eventType
                                    ,
                                    object_ids: new[] { objectId }
                                    ,
                                    null
                                    ,
                                    before_date: _jobRequestParams.EndTime
                                    ,
                                    after_date: _jobRequestParams.StartTime
                                    ,
                                    null
                                    ,
                                    show_only_latest: true
                                    ,
                                    filter_only_on_latest: true
                                );

                            // v1 streaming
                            bool hasMore = false;

                            // Iteration is only used in the log line, to number the pages fetched
                            // for this machine and event type.
                            int iteration = 1;
                            do
                            {
                                // HasMore is read before this page is processed, and a missing
                                // value counts as no further page. It decides both whether another
                                // request is made and whether the loop repeats.
                                hasMore = restEvents.HasMore.GetValueOrDefault(false);

                                Logger.LogInfo(
                                    $"GetVmEvents::Loading events iteration {iteration}: {restEvents.Data.Count} of {restEvents.Total} Virtual Machine '{virtualMachine.Name}' events type {eventType}");

                                // Pending is a deferred query, so the committed-series check
                                // against the cache runs again each time it is enumerated: in the
                                // logging pass, in Any, and in ToList.
                                var pending = restEvents?.Data?.Select(e => e?.EventSummary)?.Where(t =>
                                    {
                                        return !_cacheService.IsCommitted(t.EventSeriesId);
                                    });

                                // This pass only logs events whose status does not fit the current
                                // mode. It removes nothing; the filter below does that. Any mode
                                // other than BackupLog or InProgressJobs logs nothing here.
                                pending?.ForEach(bEvent =>
                                {
                                    switch (_backupUpdateType)
                                    {
                                        case BackupUpdateType.BackupLog:
                                            // In BackupLog mode, only events carrying a result
                                            // status count as finished jobs to report.
                                            var hasResultStatus = ResultJobStatus.HasResultStatus(bEvent.EventStatus);
                                            if (!hasResultStatus)
                                            {
                                                Logger.LogInfo("LoadEvent::VirtualMachineSummary::BackupLog:Stopping mining event " + bEvent.Id + " of VM: " + virtualMachine.Id + ". Status: " + bEvent.EventStatus);

                                            }
                                            break;
                                        case BackupUpdateType.InProgressJobs:
                                            // In InProgressJobs mode, only events carrying a
                                            // progress status are kept.
                                            var hasProgressStatus = InProgressJobStatus.HasProgressStatus(bEvent.EventStatus);
                                            if (!hasProgressStatus)
                                            {
                                                Logger.LogInfo("LoadEvent::VirtualMachineSummary::InProgressJobs:Stopping mining event " + bEvent.Id + " of VM: " + virtualMachine.Id + ". Status: " + bEvent.EventStatus);

                                            }
                                            break;
                                    }
                                });

                                // EventStatus ::: SUCCESS etc
                                var bEvents = pending?.Where(t =>
                                {
                                    // An event is kept only when its status fits the active mode.
                                    // In any other mode this is false for every event, so no items
                                    // are produced.
                                    var hasSomethingResultMode =
                                        (_backupUpdateType == BackupUpdateType.BackupLog &&
                                         ResultJobStatus.HasResultStatus(
                                             t.EventStatus))
                                        || (_backupUpdateType ==
                                            BackupUpdateType.InProgressJobs &&
                                            InProgressJobStatus.HasProgressStatus(t.EventStatus));
                                    return hasSomethingResultMode;
                                });

                                // Bails out when every event on this page was already committed or
                                // had the wrong status, so no empty item is added.
                                if (bEvents != null && bEvents.Any())
                                {
                                    // RelatedIds is set on the objects of this materialized list,
                                    // and ToList below copies the same objects, so the list stored
                                    // in the item keeps those ids.
                                    var eventRelatedItems = bEvents
                                        .Select(t => new VmEventRelatedItem
                                        {
                                            EventSummary = t
                                        }).ToList();
                                    // Each related item gets the ids that GetListOfRelId extracts
                                    // from the event info.
                                    eventRelatedItems.ForEach(relatedItem =>
                                    {
                                        var e = relatedItem.EventSummary;

                                        // A null result from GetListOfRelId becomes an empty list,
                                        // so RelatedIds is never null.
                                        var relIds = _rubrikService.GetListOfRelId(e.EventInfo) ??
                                                     new List<string>();
                                        // Only ids with the "Snapshot:::" prefix are kept. For
                                        // example, from ["Snapshot:::a", "Vm:::b"] only
                                        // "Snapshot:::a" remains.
                                        relIds = relIds.Where(t => t.StartsWith("Snapshot:::")).ToList();
                                        relatedItem.RelatedIds = relIds ?? new List<string>();
                                    });

                                    // The copy holds the same item objects, so the RelatedIds set
                                    // above carry over.
                                    var vmEventRelatedItems = eventRelatedItems.ToList();
                                    if (vmEventRelatedItems?.Count > 0)
                                    {
                                        // One item is added per page, so a machine and event type
                                        // spread over two pages yields two separate VmEventItems
                                        // in the bag.
                                        items.Add(new VmEventItem
                                        {
                                            EventType = eventType,
                                            VirtualMachine = virtualMachine,
                                            VmRelatedItems = vmEventRelatedItems
                                        });
                                    }
                                }

                                // The next page starts after the last record of the current page,
                                // using the id that GetAfterId derives from it. The filters are
                                // the same as on the first request.
                                if(hasMore)
                                {
                                    restEvents = _api
                                    .EventGet(
                                        Constants.RecordLimit,
                                        _rubrikService.GetAfterId(restEvents.Data.Last()),
                                        null, null,
                                        event_type: eventType
                                        ,
                                        object_ids: new[] { objectId }
                                        ,
                                        null
                                        ,
                                        before_date: _jobRequestParams.EndTime
                                        ,
                                        after_date: _jobRequestParams.StartTime
                                        ,
                                        null
                                        ,
                                        show_only_latest: true
                                        ,
                                        filter_only_on_latest: true
                                    );
                                }

                                // The counter is advanced even on the last page; it only affects
                                // logging.
                                iteration++;

                            } while (hasMore);
                        }
                        catch (Exception ex)
                        {
                            // The exception is caught inside the retried block and handed to the
                            // error strategy along with the machine id and event type. Items
                            // already added from earlier pages of this entry stay in the bag.
                            _errorTreatmentStrategy.Execute(ex, "LoadEvent::Rubrik event logic unknown error:{0}, for VM {1}, event {2}. Stack: {3}", ex.Message, entry.Item1.Id, entry.Item2, ex.StackTrace);
                        }
                    }, Constants.MaxAttempts, Constants.MinWaitingTime, Constants.MaxWaitingTime, false);
                });

            // The order of items in the bag does not follow machine or event type order, because
            // workers finish in any order.
            return items;
        }

        /// <summary>
        /// Used to extract related ids from event info and to compute the after-id cursor for
        /// paging.
        /// </summary>
        private RubrikService _rubrikService;

        /// <summary>
        /// Decides whether an event series is already committed and should be skipped.
        /// </summary>
        private ICacheService _cacheService;

        /// <summary>
        /// v1
        /// </summary>
        private RetryStrategy _retryStrategy;
    }
}
