/*
 * Builds the flat list of VM events for the given machines in four timed stages that share one bag
 * of VmEventItem objects. An injected item factory first loads the events and their related items,
 * and LoadEventSeries then fetches each related item's event series. LoadVmRelatedItems turns
 * every related snapshot id into a VmEvent carrying snapshot detail and storage stats.
 * FactoryEmptyVmEvents gives each related item that has no VmEvent a placeholder one. The two
 * loading stages make their API calls in parallel through the execution strategy, and each stage
 * logs its own failures so that later stages and the final flattening still work on whatever was
 * loaded.
 */
using System.Diagnostics;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Strategies;
using Selrifen.Rubrik.Utils;
using System;
using System.Collections.Generic;
using Selrifen.Rubrik.Mappers.Model;
using System.Linq;
using VmEvent = Selrifen.Rubrik.Mappers.Model.VmEvent;

namespace Selrifen.Rubrik.Factories
{
    /// <summary>
    /// Every field is injected and read-only; the only data changed is the VmEventItem objects
    /// passed through Factory.
    /// </summary>
    class VmEventBreathFactory : IVmEventFactory
    {
        private readonly IRubrikApiClient _api;
        private readonly VmSnapshotDetailFactory _vmSnapshotDetailFactory;
        private readonly ExecutionStrategy _executionStrategy;
        private readonly RubrikService _rubrikService;
        private readonly IVmEventItemFactory _vmEventItemFactory;
        private readonly RetryStrategy _retryStrategy;
        private readonly IErrorTreatmentStrategy _errorTreatmentStrategy;
        private readonly StatisticsStopwatch _statisticsStopwatch;

        public VmEventBreathFactory(
            IRubrikApiClient api,
            ExecutionStrategy executionStrategy,
            RubrikService rubrikService,
            VmSnapshotDetailFactory vmSnapshotDetailFactory,
            IVmEventItemFactory vmEventItemFactory,
            RetryStrategy retryStrategy,
            IErrorTreatmentStrategy errorTreatmentStrategy,
            StatisticsStopwatch statisticsStopwatch)
        {
            _vmEventItemFactory = vmEventItemFactory;
            _rubrikService = rubrikService;
            _api = api;
            _executionStrategy = executionStrategy;
            _vmSnapshotDetailFactory = vmSnapshotDetailFactory;
            _retryStrategy = retryStrategy;
            _errorTreatmentStrategy = errorTreatmentStrategy;
            _statisticsStopwatch = statisticsStopwatch;
        }

        public ConcurrentBag<Mappers.Model.VmEvent> Factory(ConcurrentDictionary<string, VirtualMachineSummary> machines)
        {
            #region Load events

            // Stays null if GetVmEvents throws; every later stage is then skipped and Factory
            // returns an empty bag.
            ConcurrentBag<VmEventItem> items = null;
            try
            {
                Logger.LogDomInfo("VmEventBreathFactory::GetVmEvents");
                var sw1 = _statisticsStopwatch.Start("VmEventBreathFactory::GetVmEvents");
                items = _vmEventItemFactory.GetVmEvents(machines); //Load VmReport.RelatedItems dictionary from VM rubrik

                sw1.Stop();
                Logger.LogDomInfo($"VmEventBreathFactory::LoadEventSeries - items: {items?.Count}");
                var sw2 = _statisticsStopwatch.Start($"VmEventBreathFactory::LoadEventSeries - items: {items?.Count}");
                // The order matters: LoadVmRelatedItems copies each related item's EventSeries
                // into its VmEvents, so the series must be fetched first. FactoryEmptyVmEvents
                // must run last so it can see which related items got no VmEvent.
                LoadEventSeries(items); //Load the event series of each related item

                sw2.Stop();
                Logger.LogDomInfo($"VmEventBreathFactory::LoadVmRelatedItems - items: {items?.Count}");
                var sw3 = _statisticsStopwatch.Start($"VmEventBreathFactory::LoadVmRelatedItems - items: {items?.Count}");
                LoadVmRelatedItems(items); //Load VmReport.RelatedItems.VmEvent

                sw3.Stop();
                var sw4 = _statisticsStopwatch.Start($"VmEventBreathFactory::FactoryEmptyVmEvents");
                FactoryEmptyVmEvents(items); //Factory empty vm events

                sw4.Stop();
            }
            catch (Exception e1)
            {
                // This mainly catches failures from the item factory; the three loading stages
                // catch their own exceptions, so whatever they loaded still reaches the flattening
                // below.
                Logger.LogDomError("VmEventBreathFactory Failed Ex.: {0} - Stack: {1}", e1.Message, e1.StackTrace);
            }

            #endregion

            ConcurrentBag<Selrifen.Rubrik.Mappers.Model.VmEvent> results = new ConcurrentBag<Selrifen.Rubrik.Mappers.Model.VmEvent>();
            // Flattens every VmEvent of every related item into one bag; ConcurrentBag keeps no
            // order.
            items?.ForEach(item =>
            {
                item.VmRelatedItems?.ForEach(relatedItem =>
                 {
                     relatedItem?.VmEvents?.Values?.ForEach(ve =>
                         {
                             results.Add(ve); //Add to the result.
                        }
                    );
                }
                );
            });

            return results;
        }

        /// <summary>
        /// Fills EventSeries for each related item whose summary has a non-empty event series id;
        /// related items without one are not queued and keep whatever series they had.
        /// </summary>
        void LoadEventSeries(ConcurrentBag<VmEventItem> items)
        {
            try
            {
                // Pairs are collected first so the parallel loop works on a flat list and still
                // has the owning item for its warning log.
                ConcurrentBag<Tuple<VmEventRelatedItem, VmEventItem>> relatedItemsList = new ConcurrentBag<Tuple<VmEventRelatedItem, VmEventItem>>();

                if (items != null)
                {
                    items.ForEach(item =>
                    {
                        item?.VmRelatedItems?.ForEach(rel =>
                         {
                             if (rel?.EventSummary?.EventSeriesId?.Length > 0)
                             {
                                 relatedItemsList.Add(new Tuple<VmEventRelatedItem, VmEventItem>(rel, item));
                             }
                         });
                    });
                }
                //Parallel for to load event series.

                _executionStrategy.ForEach(relatedItemsList, new ParallelOptions()
                { MaxDegreeOfParallelism = Constants.EventParallelRunsUniqueLevel }, entry =>
                {
                    // Each parallel call writes only the EventSeries of its own related item, and
                    // the parallel options cap it at Constants.EventParallelRunsUniqueLevel.
                    var rel = entry.Item1;
                    var item = entry.Item2;
                    try
                    {
                        // A failed fetch is logged as a warning with the VM name and leaves that
                        // related item's EventSeries as it was, while the other entries go on.
                        if(rel?.EventSummary?.EventSeriesId?.Length > 0)
                        {
                            Logger.LogInfo($"LoadEventSeries::Loading event series: {rel.EventSummary.EventSeriesId}.");
                            rel.EventSeries = _api.EventSeriesByIdGet(rel.EventSummary.EventSeriesId);
                        }
                    }
                    catch (Exception e1)
                    {
                        Logger.LogWarn("Vm::LoadEventSeries::Error during load of VM: {0}. Error: {1} - Stack: {2}",
                            item.VirtualMachine?.Name, e1.Message, e1.StackTrace);
                    }
                });
            }
            catch (Exception e)
            {
                Logger.LogDomError("Failed during the VmEventBreathFactory::LoadEventSeries. Ex.: {0} - Stack: {1}", e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// Creates one VmEvent per related id of every related item, using the snapshot detail and
        /// storage stats fetched for that id, and stores it in the related item's VmEvents under
        /// the id.
        /// </summary>
        private void LoadVmRelatedItems(ConcurrentBag<VmEventItem> items)
        {
            try
            {
                // Each tuple holds the related id, its related item and its event item, so every
                // id is handled as a separate parallel entry.
                ConcurrentBag<Tuple<string, VmEventRelatedItem, VmEventItem>> relatedItemsList = new ConcurrentBag<Tuple<string, VmEventRelatedItem, VmEventItem>>();

                if (items != null)
                {
                    items.ForEach(item => //Event Item
                    {
                        item?.VmRelatedItems?.ForEach(t => //Event Item related item
                         {
                             t?.RelatedIds?.ForEach(
                                 r =>
                                 { //Event Item related Id. with this ID I will get more information
                                     relatedItemsList.Add(new Tuple<string, VmEventRelatedItem, VmEventItem>(r, t, item));
                                 }
                             );
                         });
                    });
                }

                //Parallel for to load vm related items.
                _executionStrategy.ForEach(relatedItemsList, new ParallelOptions()
                { MaxDegreeOfParallelism = Constants.EventParallelRunsUniqueLevel }, (Tuple<string, VmEventRelatedItem, VmEventItem> entry) =>
                {
                    VirtualMachineSummary vm = entry?.Item3?.VirtualMachine;
                    EventSummary evsum = entry?.Item2?.EventSummary;
                    string relIdStr = entry?.Item1;
                    Logger.LogInfo("LoadVmRelatedItems::Mining Rubrik event logic: {0}. VM: {1}", evsum?.Id, vm?.Name);
                    try
                    {
                        // A missing VM, event summary or id ends the entry with an info log and
                        // adds no VmEvent; FactoryEmptyVmEvents later covers related items left
                        // empty.
                        if (vm == null)
                        {
                            Logger.LogInfo("LoadVmRelatedItems::Stopping mining VM is null.");
                            return;
                        }

                        if (evsum == null)
                        {
                            Logger.LogInfo("LoadVmRelatedItems::Stopping mining VM {0} because the event is null.", vm?.Name);
                            return;
                        }

                        if (relIdStr == null || relIdStr.Length == 0)
                        {
                            Logger.LogInfo("LoadVmRelatedItems::Stopping mining VM {0} - Event {1}, because the relIdStr is null.", vm?.Name, evsum?.EventSeriesId);
                            return;
                        }
                        // Drops the first eleven characters, the length of "Snapshot:::", without
                        // checking the text. An id exactly that long leaves nothing and stops
                        // here, while a shorter one makes Substring throw, which the catch below
                        // logs as a warning.
                        var relId = relIdStr?.Substring("Snapshot:::".Length);
                        if (relId == null || relId.Length == 0)
                        {
                            Logger.LogInfo("LoadVmRelatedItems::Id without 'Snapshot' prefix, current {0}. Stopping mining the VM {1}", relIdStr, vm?.Name);
                            return;
                        }

                        #region Load snapshot detail

                        Selrifen.Rubrik.Api.VmSnapshotDetail snapshotDetail = null;
                        SnapshotStorageStats stats = null;

                        try
                        {
                            // A RubrikException from either call replaces the detail with a dummy
                            // snapshot built from the VM, event and id; a 404 is not logged, while
                            // any other status logs a warning. If only the stats call fails, the
                            // detail already fetched is still replaced and stats stays null. Any
                            // other exception type goes to the outer catch, and no VmEvent is
                            // added for this id.
                            snapshotDetail = _api.VmwareVmSnapshotByIdGet2(relId);

                            stats = _rubrikService.GetSnapshotStats(relId, vm.Id);
                        }
                        catch (Api.RubrikException reEx)
                        {
                            if (reEx.StatusCode != 404)
                            {
                                Logger.LogWarn("LoadEvent::Unexpected behaviour mining the snapshot " + relId + " for VM " + vm.Name + " on the relatedId: " + relIdStr);
                            }
                            snapshotDetail = _vmSnapshotDetailFactory.CreateDummySnapshot(vm, evsum, relId);
                        }

                        #endregion

                        #region Load detailed snapshot info for VM.

                        // The snapshot also falls back to a dummy when the API returns null, so
                        // every VmEvent here has a Snapshot, though SnapshotStats may still be
                        // null.
                        Selrifen.Rubrik.Mappers.Model.VmEvent vmEvent = new Selrifen.Rubrik.Mappers.Model.VmEvent
                        {
                            Event = evsum,
                            Machine = vm,
                            EventSeriesSummary = entry.Item2.EventSeries,
                            Snapshot = snapshotDetail ?? _vmSnapshotDetailFactory.CreateDummySnapshot(vm, evsum, relId),
                            SnapshotStats = stats,//Grouped Metrics for snapshots Snapshot summaries.
                            EventType = entry.Item3.EventType
                        };

                        #endregion

                        // Keyed by the full id including its prefix. If one related item lists the
                        // same id twice, only one VmEvent is kept, and a null VmEvents dictionary
                        // drops the event.
                        entry.Item2?.VmEvents?.TryAdd(relIdStr, vmEvent);

                    }
                    catch (Exception e1)
                    {
                        Logger.LogWarn(
                            "Vm::LoadVmRelateditem::Error during load of VM: {0}. Error: {1} - Stack: {2}",
                            vm?.Id, e1.Message, e1.StackTrace);
                    }

                });
            }
            catch (Exception e)
            {
                Logger.LogError("Failed during the VmEventBreathFactory::LoadVmRelatedItems. Ex.: {0} - Stack: {1}", e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// Makes every related item contribute at least one VmEvent to the result. A missing
        /// dictionary is created, and an empty one gets a placeholder event whose dummy snapshot is
        /// built from the event series id rather than a snapshot id.
        /// </summary>
        private void FactoryEmptyVmEvents(ConcurrentBag<VmEventItem> items)
        {
            try
            {
                if (items != null)
                {
                    items.ForEach(item =>
                    {
                        // A null item throws here, and the catch below then ends the stage for all
                        // remaining items.
                        item.VmRelatedItems?.ForEach(relatedItem =>
                        {
                            if (relatedItem.VmEvents == null)
                            {
                                relatedItem.VmEvents = new ConcurrentDictionary<string, VmEvent>();
                            }
                            if (relatedItem.VmEvents.Count == 0)
                            {
                                Mappers.Model.VmEvent vmEvent = new Mappers.Model.VmEvent
                                {
                                    Event = relatedItem.EventSummary,
                                    Machine = item.VirtualMachine,
                                    EventSeriesSummary = relatedItem.EventSeries,
                                    Snapshot = _vmSnapshotDetailFactory.CreateDummySnapshot(item.VirtualMachine, relatedItem.EventSummary, relatedItem.EventSummary?.EventSeriesId),//Snapshot detail for VM.
                                    EventType = item.EventType
                                };
                                // The placeholder goes under an empty key, apart from the
                                // non-empty snapshot id keys that LoadVmRelatedItems uses.
                                relatedItem.VmEvents?.TryAdd("", vmEvent);
                            }
                        });
                    });
                }
            }
            catch (Exception e)
            {
                Logger.LogDomError("Failed during the VmEventBreathFactory::FactoryEmptyVmEventsFactoryEmptyVmEvents. Ex.: {0} - Stack: {1}", e.Message, e.StackTrace);
            }
        }
    }
}
