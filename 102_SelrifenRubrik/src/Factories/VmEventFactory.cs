/*
 * Mines the events of one VM and one event type within a time window given by the caller, paging
 * through the Rubrik event API and turning each accepted event into VmEvent records. Within a
 * page, events are processed in parallel under Constants.EventParallelRunsLevel3. Only events with
 * a result status are kept, and no commit cache is consulted. Paging errors are logged and
 * rethrown to the caller, while per-event errors are logged and swallowed. Placeholder snapshots
 * are built locally from the VM and the event when real snapshot details cannot be read.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Strategies;
using RubrikException = Selrifen.Rubrik.Api.RubrikException;
using Selrifen.Rubrik.Api.Internal;

namespace Selrifen.Rubrik.Factories
{
    /// <summary>
    /// Single-VM, single-type event factory. It reads the record limit from RubrikService and uses
    /// its own placeholder builder.
    /// </summary>
    internal class VmEventFactory
    {
        private readonly IRubrikApiClient _api;
        private readonly IRubrikInternalApiClient _apiInternal;
        private readonly RubrikService _rubrikService;
        private readonly ExecutionStrategy _executionStrategy;

        public VmEventFactory(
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
        /// Returns the accumulated records. If any page request or processing step throws, the
        /// exception propagates and the records gathered so far are not returned.
        /// </summary>
        public ConcurrentBag<VmEvent> Factory(Event_type2 eventType, VirtualMachineSummary vm,
            DateTime startTime, DateTime endTime)
        {
            var results = new ConcurrentBag<VmEvent>();
            Logger.LogInfo("GetVmEvents::Mining Rubrik Events of Vm: {0}", vm.Name);
            try
            {
                Logger.LogInfo("GetVmEvents::Mining Rubrik Events of Vm: {0}. For type: {1}", vm.Name, eventType);
                // First page, without a cursor. The page size comes from
                // RubrikService.RecordLimit, and only the latest event of each series within
                // startTime and endTime is requested.
                var response = _api.EventGet(
                    limit: _rubrikService.RecordLimit,
                    after_id: null,
                    event_type: eventType,
                    object_ids: new[] { vm.Id },
                    status: null,
                    before_date: endTime,
                    after_date: startTime,
                    object_name: null,
                    show_only_latest: true,
                    filter_only_on_latest: true);

                var hasMoreResults = false;
                // The loop ends once a page reports HasMore as false or null. The break runs
                // before any further request, so no empty trailing page is fetched.
                do
                {
                    hasMoreResults = response.HasMore.GetValueOrDefault(false);
                    Logger.LogInfo(
                        $"Loaded {response.Data.Count} of {response.Total} Volume Group '{vm.Name}' events type {eventType}");

                    // Each page is loaded fully before the next request is made.
                    LoadEvent(results, vm, response, eventType);

                    if (!hasMoreResults)
                        break;

                    // The next page starts after the last record of the current page, as resolved
                    // by GetAfterId.
                    response = _api.EventGet(
                        limit: _rubrikService.RecordLimit,
                        after_id: _rubrikService.GetAfterId(response.Data.Last()),
                        event_type: eventType,
                        object_ids: new[] { vm.Id },
                        status: null,
                        before_date: endTime,
                        after_date: startTime,
                        object_name: null,
                        show_only_latest: true,
                        filter_only_on_latest: true);
                }
                while (hasMoreResults);
            }
            catch (Exception ex)
            {
                // The failure is logged with the VM and event type before being rethrown, so the
                // caller decides how to continue.
                Logger.LogError(
                        "GetVmEvents::Mining Rubrik Events of Vm: {0}. For type: {1}. Error: {2} - Stack: {3}",
                        vm.Name,
                        eventType,
                        ex.Message,
                        ex.StackTrace);
                throw ex;
            }

            return results;
        }

        /// <summary>
        /// Builds VmEvent records from one page, processing events in parallel. The bag is shared,
        /// so additions from concurrent workers are safe to interleave.
        /// </summary>
        private void LoadEvent(ConcurrentBag<VmEvent> results, VirtualMachineSummary virtualMachine,
            EventSummaryListResponse bEvents, Event_type2 eventType)
        {
            _executionStrategy.ForEach(bEvents?.Data?.Select(e => e.EventSummary),
                new ParallelOptions() { MaxDegreeOfParallelism = Constants.EventParallelRunsLevel3 },
                bEvent =>
                {
                    Logger.LogInfo("LoadEvent::VirtualMachineSummary::Mining Rubrik event logic: {0}. VM: {1}",
                        bEvent.Id, virtualMachine.Name);
                    // Keeps only events that ResultJobStatus accepts, whatever update type the
                    // caller is running. Other events are logged and skipped.
                    if (ResultJobStatus.HasResultStatus(bEvent.EventStatus) == false)
                    {
                        Logger.LogInfo(
                            "LoadEvent::VirtualMachineSummary::BackupLog:Stopping mining event " + bEvent.Id +
                            " of VM: " + virtualMachine.Id + ". Status: " + bEvent.EventStatus);
                        return;
                    }

                    try
                    {
                        // The series summary is fetched once and reused for every snapshot record
                        // of this event.
                        var eventSeriesSummary = _api.EventSeriesByIdGet(bEvent.EventSeriesId);
                        var relIds = _rubrikService.GetListOfRelId(bEvent.EventInfo);
                        var hasSnapshotRelIds = false;

                        foreach (var relId in relIds)
                        {
                            // Only dealing with snapshots associated with an Event for now.
                            if (relId.StartsWith("Snapshot:::"))
                            {
                                var snapshotId = relId.Substring("Snapshot:::".Length);
                                VmSnapshotDetail snapshot = null;
                                SnapshotStorageStats snapshotStats = null;
                                try
                                {
                                    snapshot = _api.VmwareVmSnapshotByIdGet2(snapshotId);
                                    snapshotStats = _rubrikService.GetSnapshotStats(snapshotId, virtualMachine.Id);
                                }
                                catch (RubrikException rex)
                                {
                                    if (rex.StatusCode != 404)
                                    {
                                        Logger.LogWarn(
                                            $"LoadEvent::Unexpected behaviour mining the snapshot {snapshotId} " +
                                            $"for VM {virtualMachine.Name} on the relatedId: {relId}");
                                    }

                                    snapshot = CreateDummySnapshot(virtualMachine, bEvent, snapshotId);
                                }

                                var vmEvent = new VmEvent
                                {
                                    Event = bEvent,
                                    Machine = virtualMachine,
                                    EventSeriesSummary = eventSeriesSummary,
                                    Snapshot = snapshot ?? CreateDummySnapshot(virtualMachine, bEvent, snapshotId),
                                    SnapshotStats = snapshotStats,
                                    EventType = eventType
                                };
                                hasSnapshotRelIds = true;
                                results.Add(vmEvent);
                            }
                        }

                        // An event with no snapshot reference yields one record whose placeholder
                        // uses the event series id and which carries no stats.
                        if (!hasSnapshotRelIds)
                        {
                            var vmEvent = new VmEvent
                            {
                                Event = bEvent,
                                Machine = virtualMachine,
                                EventSeriesSummary = eventSeriesSummary,
                                Snapshot = CreateDummySnapshot(virtualMachine, bEvent, bEvent.EventSeriesId),
                                EventType = eventType
                            };
                            results.Add(vmEvent);
                        }
                    }
                    catch (RubrikException rex)
                    {
                        Logger.LogError("LoadEvent::Rubrik event logic issue:{0}", rex.Message);
                    }
                    catch (Selrifen.Rubrik.Api.Internal.RubrikException rex)
                    {
                        Logger.LogError("LoadEvent::Api.Internal.Rubrik event logic issue:{0}", rex.Message);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(
                            "LoadEvent::Rubrik event logic unknown error:{0}, for event  {1}", ex.Message,
                            bEvent.EventInfo);
                    }
                });
        }

        private static VmSnapshotDetail CreateDummySnapshot(VirtualMachineSummary virtualMachine, EventSummary bEvent,
            string snapshotId)
        {
            return new VmSnapshotDetail
            {
                Id = snapshotId, VmName = virtualMachine.Name, Date = DateHelper.ToDateTimeOffset(bEvent.Time, DateTimeOffset.UtcNow),
                SlaName = virtualMachine.EffectiveSlaDomainName, SlaId = virtualMachine.EffectiveSlaDomainId,
                CloudState = 0
            };
        }
    }
}
