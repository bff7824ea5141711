/*
 * Builds volume group events from volume group summaries in a fixed sequence of stages. The item
 * factory first creates event items. Event series, then snapshots, then per-snapshot events are
 * loaded into those shared VolumeEventItem objects in place, and a placeholder event is added last
 * to any related item still left without one. Each loading stage runs its work through the
 * execution strategy with a bounded degree of parallelism and catches and logs its own failures,
 * so later stages still run on whatever was loaded. The returned bag flattens the Events
 * dictionaries of all related items.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Strategies;
using Selrifen.Rubrik.Utils;

namespace Selrifen.Rubrik.Factories
{
    /// <summary>
    /// Volume Event Factory
    /// </summary>
    internal class VolumeEventBreathFactory : IVolumeEventFactory
    {
        private readonly IRubrikApiClient _api;
        private readonly IRubrikInternalApiClient _apiInternal;
        private readonly VolumeSnapshotDetailFactory _volumeSnapshotDetailFactory;
        private readonly ExecutionStrategy _executionStrategy;
        private readonly RubrikService _rubrikService;

        private readonly VolumeEventItemFactory _volumeEventItemFactory;

        private readonly RetryStrategy _retryStrategy;

        private readonly IErrorTreatmentStrategy _errorTreatmentStrategy;
        
        /// <summary>
        /// Times each stage under its own label, which also records the item count for the later
        /// stages.
        /// </summary>
        private readonly StatisticsStopwatch _statisticsStopwatch;

        /// <summary>
        /// Factory to create VolumeEventManager with needed parameters
        /// </summary>
        /// <param name="api"></param>
        /// <param name="apiInternal"></param>
        /// <param name="executionStrategy"></param>
        /// <param name="rubrikService"></param>
        /// <param name="volumeSnapshotDetailFactory"></param>
        /// <param name="volumeEventItemFactory"></param>
        /// <param name="retryStrategy"></param>
        /// <param name="errorTreatmentStrategy"></param>
        /// <param name="statisticsStopwatch"></param>
        public VolumeEventBreathFactory(
            IRubrikApiClient api,
            IRubrikInternalApiClient apiInternal,
            ExecutionStrategy executionStrategy,
            RubrikService rubrikService,
            VolumeSnapshotDetailFactory volumeSnapshotDetailFactory,
            VolumeEventItemFactory volumeEventItemFactory,
            RetryStrategy retryStrategy,
            IErrorTreatmentStrategy errorTreatmentStrategy,
            StatisticsStopwatch statisticsStopwatch)
        {
            _volumeEventItemFactory = volumeEventItemFactory;
            _rubrikService = rubrikService;
            _api = api;
            _apiInternal = apiInternal;
            _executionStrategy = executionStrategy;
            _volumeSnapshotDetailFactory = volumeSnapshotDetailFactory;
            _retryStrategy = retryStrategy;
            _errorTreatmentStrategy = errorTreatmentStrategy;
            _statisticsStopwatch = statisticsStopwatch;
        }

        /// <summary>
        /// This method should be called to create a set of Volume Events.
        /// It should always create Volume Events.
        /// If a VolumeEvent could not be created because the Event, or Snapshot, or any other source could not yield proper results,
        /// the factory should create a dummy VolumeEvent that simply will not yield then imported, but wll allso be seena in the datacollector record.
        /// </summary>
        /// <param name="volumes"></param>
        public ConcurrentBag<VolumeGroupEvent> Factory(ConcurrentDictionary<string, VolumeGroupSummary> volumes)
        {
            // The result bag is returned even when the pipeline fails; if GetEvents throws, items
            // stays null and the result is empty.
            var results = new ConcurrentBag<VolumeGroupEvent>();
            ConcurrentBag<VolumeEventItem> items = null;
            try
            {
                // Stage order matters: LoadRelatedItems reads the Snapshots set by LoadSnapshots
                // and the EventSeries set by LoadEventSeries. FactoryEmptyEvents must run last,
                // because it only fills related items that are still empty after LoadRelatedItems.
                var swGetVolumeGroupEvents = _statisticsStopwatch.Start("VolumeEventBreathFactory::GetVolumeGroupEvents");

                items = _volumeEventItemFactory.GetEvents(volumes);

                swGetVolumeGroupEvents.Stop();


                // If GetEvents returns null, reading items.Count throws here; the catch below logs
                // it and the mapping step yields nothing.
                var swLoadSnapshotsFromVolumeGroups = _statisticsStopwatch.Start($"VolumeEventBreathFactory::LoadEventSeries - items: {items.Count}");

                LoadEventSeries(items);

                swLoadSnapshotsFromVolumeGroups.Stop();


                var swLoadSnapshots = _statisticsStopwatch.Start($"VolumeEventBreathFactory::LoadSnapshots from VolumeGroups: {items.Count}");

                LoadSnapshots(items);

                swLoadSnapshots.Stop();


                var swLoadItems = _statisticsStopwatch.Start($"VolumeEventBreathFactory::LoadVolumeRelatedItems - items: {items.Count}");

                LoadRelatedItems(items);

                swLoadItems.Stop();


                var swFactoryEmptyEvents = _statisticsStopwatch.Start("VolumeEventBreathFactory::FactoryEmptyVolumeGroupEvents");

                FactoryEmptyEvents(items);

                swFactoryEmptyEvents.Stop();
            }
            catch(Exception ex)
            {
                // The loading stages catch their own exceptions, so this mainly catches failures
                // from GetEvents or the stopwatch. Any stage that had already run still
                // contributes what it loaded to the mapping below.
                Logger.LogError("VolumeEventBreathFactory Failed Ex.: {0} - Stack: {1}", ex.Message, ex.StackTrace);
            }

            //// Mapping from the list of granular events to the type VolumeEvent
            items?.ForEach(item => 
                item.RelatedItems?.ForEach(relatedItem => 
                    relatedItem?.Events?.Values?.ForEach(ve => 
                        results.Add(ve))));


            // Every event in every related item's Events dictionary is added. For example, two
            // items, each with one related item holding three snapshot events, yield six entries.
            return results;
        }



        /// <summary>
        /// Loads the snapshots of each volume group and assigns them to its items.
        /// </summary>
        private void LoadSnapshots(ConcurrentBag<VolumeEventItem> items)
        {
            // Groups items by volume group id so that each group's snapshots are requested once
            // and shared. For example, three items of the same group cause one API call.
            try
            {
                // create thread-safe dictionary for parallelization
                var volumeIdsByItems = new ConcurrentDictionary<string, ConcurrentBag<VolumeEventItem>>();
                items.ForEach(item =>
                {
                    // Items whose group summary or id is null or empty are skipped and keep
                    // whatever Snapshots they already had.
                    var id = item.VolumeGroupSummary?.Id ?? null;
                    if(string.IsNullOrEmpty(id))
                        return;

                    // start new bag or add current Volumes in
                    if (volumeIdsByItems.ContainsKey(id))
                        volumeIdsByItems[id].Add(item);
                    else
                        volumeIdsByItems.TryAdd(id, new ConcurrentBag<VolumeEventItem> {item});
                });

                // Each distinct group id is processed independently, with the concurrency capped
                // by Constants.EventParallelRunsUniqueLevel.
                _executionStrategy.ForEach(volumeIdsByItems.Keys, new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsUniqueLevel }, volumeId =>
                {
                    try
                    {
                        if (volumeId == null) return;

                        Logger.LogInfo("Volume::LoadSnapshots VolumeGroup: {0}", volumeId);

                        // A null response or null Data becomes an empty list, so every item of the
                        // group still gets a non-null Snapshots list.
                        var snapshots = _api.VolumeGroupSnapshotByIdGet2(volumeId);
                        var statusIdResponseList =
                            snapshots?.Data != null ? new List<VolumeGroupSnapshotSummary>(snapshots.Data) : new List<VolumeGroupSnapshotSummary>();
                        
                        /*
                         * Set the same snapshot to all items required (matching by volume event)
                         */
                        foreach (var item in volumeIdsByItems[volumeId])
                        {
                            // The same list instance is assigned to every item of the group, so
                            // changing it through one item affects the others.
                            item.Snapshots = statusIdResponseList;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure for one group only logs a warning and leaves those items'
                        // Snapshots unchanged; the other groups continue, and LoadTask later falls
                        // back to dummy snapshots when no snapshot matches.
                        Logger.LogWarn("Volume::LoadSnapshots - Error during load of EventInfo: {0}. Error: {1} - Stack: {2}",
                            volumeId, ex.Message, ex.StackTrace);
                    }
                });
            }
            catch (Exception ex)
            {
                // Reached only if the grouping or the strategy call itself throws, rather than a
                // single group's request.
                Logger.LogError("Failed during the VolumeEventBreathFactory::LoadSnapshots. Ex.: {0} - Stack: {1}",
                    ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Once all events are mined, run an analysis to create all dummy events - which is a volume group event related to a vm that either:
        ///  - contains NO events to be imported
        ///  - or / and failed somehow to be mined
        /// </summary>
        /// <param name="items"></param>
        private void FactoryEmptyEvents(ConcurrentBag<VolumeEventItem> items)
        {
            // Must run after LoadRelatedItems, since it treats any related item with zero events
            // as failed or empty.
            try
            {
                items.ForEach(item =>
                    item.RelatedItems?.ForEach(relatedItem =>
                    {
                        // A null dictionary is replaced so that the placeholder can be stored and
                        // the mapping step in Factory will see it.
                        if (relatedItem.Events == null)
                            relatedItem.Events = new ConcurrentDictionary<string, VolumeGroupEvent>();

                        // Only empty related items get a placeholder. These are related items that
                        // have no related ids, or whose every LoadTask returned early or failed.
                        if (relatedItem.Events.Count == 0)
                        {
                            // Here the event series id is passed where LoadTask passes the
                            // snapshot id parsed from the related id.
                            var snapshot = _volumeSnapshotDetailFactory.CreateDummySnapshot(item.VolumeGroupSummary,
                                relatedItem.EventSummary, relatedItem.EventSummary?.EventSeriesId);

                            var ve = new VolumeGroupEvent
                            {
                                Event = relatedItem.EventSummary,
                                VolumeGroupSummary = item.VolumeGroupSummary,
                                EventSeriesSummary = relatedItem.EventSeries,
                                BackupObject = item.VolumeGroupSummary,
                                Snapshot = snapshot,
                                EventType = item.EventType
                            };

                            // The placeholder is the only entry, so this related item contributes
                            // exactly one event to the results.
                            relatedItem.Events?.TryAdd("", ve);
                        }
                    }));
            }
            catch (Exception ex)
            {
                // A throw aborts the remaining placeholders; those already added stay in place.
                Logger.LogError("Failed during the VolumeEventBreathFactory::FactoryEmptyEvents. Ex.: {0} - Stack: {1}",
                    ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Loads the event series of each related item that has an event series id.
        /// </summary>
        private void LoadEventSeries(ConcurrentBag<VolumeEventItem> items)
        {
            // Flattens all related items with an event series id into (related item, parent item)
            // pairs, so series requests run in parallel across all items rather than item by item.
            try
            {
                // Create a tuple and execute the actions of the data collection for EventSeries in paralller
                var mapEventSeries = new ConcurrentBag<Tuple<VolumeEventRelatedItem, VolumeEventItem>>();

                items.ForEach(item =>
                    item?.RelatedItems?.ForEach(rel =>
                    {
                        // The lifted comparison is false when any link is null, so related items
                        // with a null or empty series id are skipped.
                        if (rel?.EventSummary?.EventSeriesId?.Length > 0)
                        {
                            mapEventSeries.Add(new Tuple<VolumeEventRelatedItem, VolumeEventItem>(rel, item));
                        }
                    }));

                // invoke method that creates event series in parallel
                _executionStrategy.ForEach(mapEventSeries, new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsUniqueLevel }, 
                    LoadEventSeriesRun);
            }
            catch (Exception ex)
            {
                // Reached only if building the pairs or the strategy call throws; per-entry
                // failures are handled in LoadEventSeriesRun.
                Logger.LogError("Failed during the VolumeEventBreathFactory::LoadEventSeries. Ex.: {0} - Stack: {1}",
                    ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// This contains methods related to the execution that creates event series in parallel
        /// </summary>
        /// <param name="entry"></param>
        private void LoadEventSeriesRun(Tuple<VolumeEventRelatedItem, VolumeEventItem> entry)
        {
            var rel = entry.Item1;

            try
            {
                // Repeats the filter from LoadEventSeries, so the request is only made for a
                // non-null related item with a non-empty series id.
                if (rel != null && rel.EventSummary?.EventSeriesId?.Length > 0)
                {
                    Logger.LogInfo("Volume::LoadEventSeries::Loading event series: {0}.", rel.EventSummary.EventSeriesId);

                    // The series stored here is later copied into EventSeriesSummary by LoadTask
                    // and FactoryEmptyEvents. If the call fails, EventSeries keeps its previous
                    // value.
                    rel.EventSeries = _api.EventSeriesByIdGet(rel.EventSummary.EventSeriesId);
                }
            }
            catch (Exception ex)
            {
                // One failed series request is logged as a warning and does not stop the other
                // entries.
                Logger.LogWarn("Volume::LoadEventSeries::Error during load of EventSeries: {0}. Error: {1} - Stack: {2}",
                    rel.EventSummary.EventSeriesId, ex.Message, ex.StackTrace);
            }
        }


        /// <summary>
        /// Get a volume event item for each event, get related volume group and events to create related items based on the relationship.
        /// </summary>
        /// <param name="items"></param>
        private void LoadRelatedItems(ConcurrentBag<VolumeEventItem> items)
        {
            try
            {
                // Holds one entry per related id. For example, a related item with two related ids
                // yields two tasks, and each task adds its own event to that related item.
                var map = new ConcurrentBag<Tuple<string, VolumeEventRelatedItem, VolumeEventItem>>();

                items.ForEach(item =>
                {
                    item?.RelatedItems?.ForEach(t =>
                    {
                        t?.RelatedIds?.ForEach(r =>
                        {
                            map.Add(new Tuple<string, VolumeEventRelatedItem, VolumeEventItem>(r, t, item));
                        });
                    });
                });

                // This builds the list of tasks and params, runs and awaits to complete the vm data tasks
                _executionStrategy.ForEach(map, new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsUniqueLevel }, 
                    LoadTask);
            }
            catch (Exception ex)
            {
                // Reached only if building the map or the strategy call throws; failures inside
                // individual tasks are logged by LoadTask.
                Logger.LogError("Failed during the VolumeEventBreathFactory::LoadRelatedItems. Ex.: {0} - Stack: {1}",
                    ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// This is mining tasks
        /// </summary>
        /// <param name="entry"></param>
        private void LoadTask(Tuple<string, VolumeEventRelatedItem, VolumeEventItem> entry)
        {
            // Item1 is the related id, Item2 the related item that receives the event, and Item3
            // the parent item that supplies the group, snapshots and event type.
            var volumeGrp = entry.Item3?.VolumeGroupSummary;
            var eventVal = entry.Item2?.EventSummary;
            var relIdStr = entry.Item1;

            Logger.LogInfo("LoadVolumeRelatedItems::Mining Rubrik event logic: {0}. VM: {1}", eventVal?.Id, volumeGrp?.Name);
            try
            {
                // Every early return adds no event, which leaves the related item eligible for a
                // placeholder in FactoryEmptyEvents.
                if (volumeGrp == null)
                {
                    Logger.LogInfo("LoadVolumeRelatedItems::Stopping mining VM is null.");
                    return;
                }

                if (eventVal == null)
                {
                    Logger.LogInfo("LoadVolumeRelatedItems::Stopping mining VM {0} because the event is null.",
                        volumeGrp?.Name);
                    return;
                }

                if (relIdStr == null || relIdStr.Length == 0)
                {
                    Logger.LogInfo("LoadVolumeRelatedItems::Stopping mining VM {0} - Event {1}, because the relIdStr is null.",
                        volumeGrp?.Name, eventVal?.EventSeriesId);
                    return;
                }

                // Strips the "Snapshot:::" prefix by length without checking it; for example,
                // "Snapshot:::abc" gives "abc". An id shorter than the prefix throws, the outer
                // catch logs it, and no event is added.
                var snapshotId = relIdStr.Substring("Snapshot:::".Length);

                VolumeGroupSnapshotSummary snapshot = null;
                SnapshotStorageStats snapshotLunStats = null;

                try
                {
                    // Looks up the snapshot among those loaded by LoadSnapshots, comparing ids by
                    // a comparison result of zero. Stats are only requested when a matching
                    // snapshot exists.
                    snapshot = entry.Item3?.Snapshots?.FirstOrDefault(s => s.Id?.CompareTo(snapshotId) == 0);

                    if (snapshot != null)
                    {
                        snapshotLunStats = _rubrikService.GetSnapshotStats(snapshotId, volumeGrp.Id);
                    }
                }
                catch (Api.RubrikException rubrikException)
                {
                    // A 404 is silently tolerated, while other status codes are logged; in both
                    // cases a dummy snapshot replaces the missing one. Other exception types skip
                    // to the outer catch and add nothing.
                    if (rubrikException.StatusCode != 404)
                    {
                        Logger.LogWarn(
                            "LoadEvent::VolumeSnapshotSummary::Unexpected behaviour mining the snapshot " + snapshotId +
                            " for VolumeSnapshotSummary " +
                            volumeGrp.Name + " on the relatedId: " +
                            relIdStr +
                            ". Error: " + rubrikException + ". Stack: " + rubrikException.StackTrace);
                    }

                    snapshot = _volumeSnapshotDetailFactory.CreateDummySnapshot(volumeGrp, eventVal, snapshotId);
                }

                // Commit related item (snapshot)
                var ve = new VolumeGroupEvent
                {
                    Event = eventVal,
                    VolumeGroupSummary = volumeGrp,
                    BackupObject = volumeGrp,
                    EventSeriesSummary = entry.Item2.EventSeries,
                    Snapshot = snapshot ?? _volumeSnapshotDetailFactory.CreateDummySnapshot(volumeGrp, eventVal, snapshotId),
                    SnapshotStats = snapshotLunStats,
                    EventType = entry.Item3.EventType
                };

                // Events are keyed by the full related id, so TryAdd keeps the first event for a
                // duplicate id. When no snapshot matched, a dummy built from the snapshot id is
                // used and SnapshotStats stays null.
                entry.Item2?.Events?.TryAdd(relIdStr, ve);
            }
            catch (Exception ex)
            {
                // A failure here loses only this related id's event; the other entries continue
                // running.
                Logger.LogWarn("Volume::LoadRelatedItems::Error during load of EventInfo: {0}. Error: {1} - Stack: {2}",
                    eventVal.EventInfo, ex.Message, ex.StackTrace);
            }
        }

    }


}
