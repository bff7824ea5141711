/*
 * Builds the flat set of managed volume events for a batch of managed volume summaries by running
 * a fixed pipeline over the event items. The pipeline first gets event items from the item
 * factory, then attaches event series, then group snapshot lists, then per-snapshot stats, and
 * finally adds placeholder events for related items that still have none. Each stage mutates the
 * same shared item graph in place, so later stages see what earlier ones attached. Each stage
 * catches and logs its own failures, so one failing stage or one failing remote call leaves the
 * other stages and entries to run.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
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
    internal class ManagedVolumeEventBreathFactory : IManagedVolumeEventFactory
    {
        private readonly IRubrikApiClient _api;
        private readonly IRubrikInternalApiClient _apiInternal;
        private readonly ManagedVolumeSnapshotDetailFactory _managedVolumeSnapshotDetailFactory;
        /// <summary>
        /// Runs the per-key remote calls in parallel for each load stage, with the parallelism
        /// capped by Constants.EventParallelRunsUniqueLevel.
        /// </summary>
        private readonly ExecutionStrategy _executionStrategy;
        private readonly RubrikService _rubrikService;
        private readonly ManagedVolumeEventItemFactory _managedVolumeEventItemFactory;
        private readonly RetryStrategy _retryStrategy;
        private readonly IErrorTreatmentStrategy _errorTreatmentStrategy;
        /// <summary>
        /// Times each pipeline stage; every Start is paired with a Stop in Factory.
        /// </summary>
        private readonly StatisticsStopwatch _statisticsStopwatch;

        public ManagedVolumeEventBreathFactory(IRubrikApiClient api, IRubrikInternalApiClient apiInternal, ExecutionStrategy executionStrategy, RubrikService rubrikService, ManagedVolumeSnapshotDetailFactory managedVolumeSnapshotDetailFactory, ManagedVolumeEventItemFactory managedVolumeEventItemFactory, RetryStrategy retryStrategy, IErrorTreatmentStrategy errorTreatmentStrategy, StatisticsStopwatch statisticsStopwatch)
        {
            _managedVolumeEventItemFactory = managedVolumeEventItemFactory;
            _rubrikService = rubrikService;
            _api = api;
            _apiInternal = apiInternal;
            _executionStrategy = executionStrategy;
            _managedVolumeSnapshotDetailFactory = managedVolumeSnapshotDetailFactory;
            _retryStrategy = retryStrategy;
            _errorTreatmentStrategy = errorTreatmentStrategy;
            _statisticsStopwatch = statisticsStopwatch;
        }

        /// <summary>
        /// Returns every event held in the related items of every event item, including the
        /// placeholders added last. If GetEvents throws, items stays null, the catch logs the
        /// error, and an empty bag is returned. A failure in a later stage still returns whatever
        /// events were already gathered.
        /// </summary>
        public ConcurrentBag<ManagedVolumeEvent> Factory(ConcurrentDictionary<string, ManagedVolumeSummary> managedVolumes)
        {
            ConcurrentBag<ManagedVolumeEventItem> items = null;
            try
            {
                var getGroupEventInfo = _statisticsStopwatch.Start($"ManagedVolumeGroupEventBreathFactory::GetEvents");
                Logger.LogDomInfo("ManagedVolumeGroupEventBreathFactory::GetEvents");
                // Items is the shared graph that every following stage reads and mutates, so this
                // call must come first.
                items = _managedVolumeEventItemFactory.GetEvents(managedVolumes);
                getGroupEventInfo.Stop();

                var groupItemsDetailSw = _statisticsStopwatch.Start($"ManagedVolumeGroupEventBreathFactory::LoadEventSeries - items: {items?.Count}");
                Logger.LogDomInfo($"ManagedVolumeGroupEventBreathFactory::LoadEventSeries");
                // Event series are loaded before the placeholders are built, because each
                // placeholder copies the related item's EventSeries into its EventSeriesSummary.
                LoadEventSeries(items);
                groupItemsDetailSw.Stop();

                var getSnapshotsFromVolumeGroupSw = _statisticsStopwatch.Start($"ManagedVolumeGroupEventBreathFactory::LoadSnapshots from VolumeGroups: {items?.Count}");
                Logger.LogDomInfo($"ManagedVolumeGroupEventBreathFactory::LoadSnapshots from VolumeGroups: {items?.Count}");
                // Snapshots are loaded before stats, because LoadStats resolves each event's
                // snapshot from the item and skips events whose snapshot cannot be found.
                LoadSnapshots(items);
                getSnapshotsFromVolumeGroupSw.Stop();

                var getStatsFromVolumeGroupSw = _statisticsStopwatch.Start($"ManagedVolumeGroupEventBreathFactory::LoadStats from VolumeGroups: {items?.Count}");
                Logger.LogDomInfo($"ManagedVolumeGroupEventBreathFactory::LoadStats from VolumeGroups: {items?.Count}");
                LoadStats(items);
                getStatsFromVolumeGroupSw.Stop();

                var fetchEventsEgss = _statisticsStopwatch.Start($"ManagedVolumeGroupEventBreathFactory::FactoryEmptyVolumeGroupEvents");
                Logger.LogDomInfo($"ManagedVolumeGroupEventBreathFactory::FactoryEmptyVolumeGroupEvents");
                // Runs after LoadStats, so placeholder events never receive SnapshotStats;
                // LoadStats only walks events that already exist.
                FactoryEmptyEvents(items);
                fetchEventsEgss.Stop();
            }
            catch (Exception ex)
            {
                Logger.LogError("ManagedVolumeEventBreathFactory Failed Ex.: {0} - Stack: {1}", ex.Message, ex.StackTrace);
                Logger.LogDomError("ManagedVolumeEventBreathFactory Failed Ex.: {0} - Stack: {1}", ex.Message, ex.StackTrace);
            }

            // Null items, related items or event maps are skipped, so a partly built graph still
            // flattens without throwing.
            var results = new ConcurrentBag<ManagedVolumeEvent>();
            items?.ForEach(item =>
            {
                item.RelatedItems?.ForEach(relatedItem =>
                {
                    relatedItem?.Events?.Values?.ForEach(ve => results.Add(ve));
                });
            });
            return results;
        }

        /// <summary>
        /// Groups every (item, related item, event) triple under a snapshot-and-group key, then
        /// fetches stats once per key and writes the same stats object onto every event in that
        /// key's bag. Events with a null value or with no resolvable snapshot are left without
        /// stats.
        /// </summary>
        private void LoadStats(ConcurrentBag<ManagedVolumeEventItem> items)
        {
            ConcurrentDictionary<SnapshotKey, ConcurrentBag<Tuple<ManagedVolumeEventItem, ManagedVolumeEventRelatedItem, ManagedVolumeEvent>>> snapshotIdsByRelatedEvents = null;
            try
            {
                snapshotIdsByRelatedEvents = new ConcurrentDictionary<SnapshotKey, ConcurrentBag<Tuple<ManagedVolumeEventItem, ManagedVolumeEventRelatedItem, ManagedVolumeEvent>>>();

                items.ForEach(item =>
                {
                    item.RelatedItems.ForEach(relatedItem =>
                    {
                        relatedItem.Events?.ForEach(evt =>
                        {
                            if (evt.Value == null) return;
                            // Depends on item.Snapshots set by LoadSnapshots; an item whose
                            // snapshot load failed yields no snapshot here, and its events are
                            // skipped.
                            var snapshotFromEvent = item.GetSnapshotFromEvent(evt.Value);
                            if (snapshotFromEvent == null) return;
                            // The second part of the key is the managed volume group id, which
                            // GetSnapshotStats receives as its volume id.
                            var snapshotKey = new SnapshotKey(snapshotFromEvent.Id, item.ManagedVolumeGroupSummary.Id);

                            var entry = new Tuple<ManagedVolumeEventItem, ManagedVolumeEventRelatedItem, ManagedVolumeEvent>(item, relatedItem, evt.Value);
                            // Appends to the existing bag for this key, or starts a new bag
                            // holding just this entry.
                            if (snapshotIdsByRelatedEvents.ContainsKey(snapshotKey))
                            {
                                snapshotIdsByRelatedEvents[snapshotKey].Add(entry);
                            }
                            else
                            {
                                snapshotIdsByRelatedEvents.TryAdd(snapshotKey, new ConcurrentBag<Tuple<ManagedVolumeEventItem, ManagedVolumeEventRelatedItem, ManagedVolumeEvent>> { entry });
                            }
                        });
                    });
                });

                _executionStrategy.ForEach(snapshotIdsByRelatedEvents.Keys, new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsUniqueLevel }, (SnapshotKey snapshotKey) =>
                {
                    try
                    {
                        string snapshotId = snapshotKey.SnapshotId;
                        string volumeId = snapshotKey.VolumeId;
                        // Keys built from an item whose group id is null or empty are skipped
                        // before any remote call.
                        if (string.IsNullOrEmpty(volumeId)) return;
                        var stats = _rubrikService.GetSnapshotStats(snapshotId, volumeId);

                        // Reads the bag built in the grouping pass above; the dictionary is only
                        // read during the parallel pass.
                        var listOfEvents = snapshotIdsByRelatedEvents[snapshotKey];
                        if (listOfEvents == null || listOfEvents.Count == 0) return;

                        foreach (var group in listOfEvents)
                        {
                            if (group.Item3 != null)
                            {
                                group.Item3.SnapshotStats = stats;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs one failed key and moves on, so the remaining snapshots still get
                        // their stats.
                        Logger.LogWarn("Failed during LoadStats of SnapshotId: {0} - Volume: {1}. Exception: {2} - Stack: {3}", snapshotKey.SnapshotId, snapshotKey.VolumeId, ex.Message, ex.StackTrace);
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.LogError("Failed during the ManagedVolumeGroupEventBreathFactory::LoadStats. Ex.: {0} - Stack: {1}", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Groups event items by managed volume group id, fetches the snapshot summaries once per
        /// group, and assigns that one list instance to every item of the group, so all items of a
        /// group share the same list. Items without a group id keep their Snapshots untouched.
        /// </summary>
        private void LoadSnapshots(ConcurrentBag<ManagedVolumeEventItem> items)
        {
            ConcurrentDictionary<string, ConcurrentBag<ManagedVolumeEventItem>> managedVolumeIdsByItems = null;
            try
            {
                managedVolumeIdsByItems = new ConcurrentDictionary<string, ConcurrentBag<ManagedVolumeEventItem>>();
                items.ForEach(item =>
                {
                    var managedVolumeGroupId = item.ManagedVolumeGroupSummary?.Id;
                    if (string.IsNullOrEmpty(managedVolumeGroupId)) return;

                    if (managedVolumeIdsByItems.ContainsKey(managedVolumeGroupId))
                    {
                        managedVolumeIdsByItems[managedVolumeGroupId].Add(item);
                    }
                    else
                    {
                        managedVolumeIdsByItems.TryAdd(managedVolumeGroupId, new ConcurrentBag<ManagedVolumeEventItem> { item });
                    }
                });

                _executionStrategy.ForEach(managedVolumeIdsByItems.Keys, new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsUniqueLevel }, id =>
                {
                    if (string.IsNullOrEmpty(id)) return;
                    try
                    {
                        Logger.LogInfo("GetManagedVolumeGroupSpashot::Getting snapshots to Manage Group Volume: {0}", id);

                        var managedVolumeSnapshotSummaryListResponse = _apiInternal.ManagedVolumeSnapshotByIdGet2(id);
                        // A null response or null Data becomes an empty list, so items of that
                        // group get an empty snapshot list rather than null.
                        var managedVolumeSnapshotSummaryList = managedVolumeSnapshotSummaryListResponse?.Data != null ? new List<ManagedVolumeSnapshotSummary>(managedVolumeSnapshotSummaryListResponse.Data) : new List<ManagedVolumeSnapshotSummary>();

                        // Safe to index because every key enumerated here was inserted with at
                        // least one item in the grouping pass.
                        var groupItems = managedVolumeIdsByItems[id];
                        foreach (var item in groupItems)
                        {
                            item.Snapshots = managedVolumeSnapshotSummaryList;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure for one group leaves that group's items without snapshots; the
                        // other groups still load.
                        Logger.LogWarn("Failed during LoadSnapshots of Managed Volume: {0}. Exception: {1} - Stack: {2}", id, ex.Message, ex.StackTrace);
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.LogError("Failed during the ManagedVolumeGroupEventBreathFactory::LoadSnapshots. Ex.: {0} - Stack: {1}", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Gives every related item that has no events exactly one placeholder event built from the
        /// item's group summary, event type, event summary and loaded event series, with a dummy
        /// snapshot from CreateDummySnapshot. Related items that already hold one or more events
        /// are left unchanged.
        /// </summary>
        private void FactoryEmptyEvents(ConcurrentBag<ManagedVolumeEventItem> items)
        {
            try
            {
                items.ForEach(item =>
                {
                    item.RelatedItems?.ForEach(relatedItem =>
                    {
                        // Creates the map when it is missing so that the placeholder can be stored
                        // and the final flattening in Factory finds it.
                        if (relatedItem.Events == null) relatedItem.Events = new ConcurrentDictionary<string, ManagedVolumeEvent>();

                        if (relatedItem.Events.Count == 0)
                        {
                            var voe = new ManagedVolumeEvent()
                            {
                                Event = relatedItem.EventSummary,
                                EventSeriesSummary = relatedItem.EventSeries,
                                BackupObject = item.ManagedVolumeGroupSummary,
                                EventType = item.EventType,
                                Snapshot = _managedVolumeSnapshotDetailFactory.CreateDummySnapshot(item.ManagedVolumeGroupSummary, relatedItem.EventSummary, relatedItem.EventSummary?.EventSeriesId)
                            };

                            // The placeholder is stored under a fixed key; TryAdd keeps any entry
                            // that is already present under that key.
                            relatedItem.Events?.TryAdd("", voe);
                        }
                    });
                });
            }
            catch (Exception ex)
            {
                Logger.LogError("Failed during the ManagedVolumeGroupEventBreathFactory::FactoryEmptyEvents. Ex.: {0} - Stack: {1}", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Collects each related item that has a non-empty event series id, then fetches that
        /// series in parallel and stores it on the related item. Related items that share a series
        /// id each trigger their own fetch, and a failed fetch leaves that item's EventSeries as it
        /// was.
        /// </summary>
        private void LoadEventSeries(ConcurrentBag<ManagedVolumeEventItem> items)
        {
            try
            {
                ConcurrentBag<Tuple<ManagedVolumeEventRelatedItem, ManagedVolumeEventItem>> map = new ConcurrentBag<Tuple<ManagedVolumeEventRelatedItem, ManagedVolumeEventItem>>();
                items.ForEach(item =>
                {
                    item?.RelatedItems?.ForEach(rel =>
                    {
                        // The null-conditional chain treats a null item, related item, summary or
                        // id as not qualifying, so only a real non-empty series id is queued.
                        if (rel?.EventSummary?.EventSeriesId?.Length > 0)
                        {
                            map.Add(new Tuple<ManagedVolumeEventRelatedItem, ManagedVolumeEventItem>(rel, item));
                        }
                    });
                });

                _executionStrategy.ForEach(map, new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsUniqueLevel }, entry =>
                {
                    var item1 = entry.Item1;

                    try
                    {
                        // Repeats the check inside the parallel body so that the id is never read
                        // from a null summary.
                        if (item1?.EventSummary?.EventSeriesId?.Length > 0)
                        {
                            Logger.LogInfo("ManagedVolume::LoadEventSeries::Loading event series: {0}.", item1.EventSummary.EventSeriesId);
                            item1.EventSeries = _api.EventSeriesByIdGet(item1.EventSummary.EventSeriesId);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs the failure for this one related item and continues with the rest.
                        Logger.LogWarn("Failed during LoadEventSeries of Managed Volume: {0}. Exception: {1} - Stack: {2}", item1.ObjectId(), ex.Message, ex.StackTrace);
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.LogError("Failed during the ManagedVolumeGroupEventBreathFactory::LoadEventSeries. Ex.: {0} - Stack: {1}", ex.Message, ex.StackTrace);
            }
        }
    }

    /// <summary>
    /// Pairs a snapshot id with a group id as the grouping key in LoadStats, and implements
    /// equality as an IEqualityComparer over two keys.
    /// </summary>
    class SnapshotKey : IEqualityComparer<SnapshotKey>
    {
        internal string SnapshotId;
        internal string VolumeId;
        public SnapshotKey(string snapshotId, string volumeId)
        {
            SnapshotId = snapshotId;
            VolumeId = volumeId;
        }

        /// <summary>
        /// Two keys match when both id strings compare as equal, for example ("a","v") against
        /// ("a","v") is true. A null SnapshotId or VolumeId on x makes the result false.
        /// </summary>
        public bool Equals(SnapshotKey x, SnapshotKey y) => x.SnapshotId?.CompareTo(y.SnapshotId ?? "") == 0 && x.VolumeId?.CompareTo(y.VolumeId ?? "") == 0;

        /// <summary>
        /// Adds the two string hashes, treating null as 0, so ("a","b") and ("b","a") get the same
        /// hash and are told apart only by Equals.
        /// </summary>
        public int GetHashCode(SnapshotKey x) => (x.SnapshotId?.GetHashCode() ?? 0) + (x.VolumeId?.GetHashCode() ?? 0);
        
    }
}
