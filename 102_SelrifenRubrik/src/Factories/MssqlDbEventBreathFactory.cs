/*
 * Turns MSSQL database events into MsSqlDbEvent records, one per snapshot related to each event.
 * Factory gets grouped events from MssqlDbEventItemFactory, then runs three passes over the same
 * items in a fixed order. LoadEventSeries attaches each related item's event series.
 * LoadRelatedItems fetches snapshot details and storage stats for each related id and stores the
 * resulting events on the related item. FactoryEmptyEvents then gives a placeholder event to any
 * related item that still has none. The two lookup passes run through the execution strategy with
 * parallelism capped by Constants.EventParallelRunsUniqueLevel, and each pass is timed and logs
 * its own failures.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.Rubrik.Adapters;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Factories;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Strategies;
using Selrifen.Rubrik.Utils;

namespace Selrifen.Rubrik.Factories
{
    internal class MssqlDbEventBreathFactory : IMssqlEventFactory
    {
        private readonly IRubrikApiClient _api;
        private readonly IRubrikInternalApiClient _apiInternal;
        private readonly MssqlSnapshotDetailFactory _mssqlSnapshotDetailFactory;
        private readonly ExecutionStrategy _executionStrategy;
        private readonly RubrikService _rubrikService;
        private readonly MssqlDbEventItemFactory _mssqlEventItemFactory;
        private readonly RetryStrategy _retryStrategy;
        private readonly IErrorTreatmentStrategy _errorTreatmentStrategy;
        private readonly StatisticsStopwatch _statisticsStopwatch;

        public MssqlDbEventBreathFactory(IRubrikApiClient api, IRubrikInternalApiClient apiInternal, ExecutionStrategy executionStrategy,
                                    RubrikService rubrikService, MssqlSnapshotDetailFactory mssqlSnapshotDetailFactory,
                                    MssqlDbEventItemFactory mssqlEventItemFactory, 
                                    RetryStrategy retryStrategy, IErrorTreatmentStrategy errorTreatmentStrategy,
                                    StatisticsStopwatch statisticsStopwatch)
        {
            _mssqlEventItemFactory = mssqlEventItemFactory;
            _rubrikService = rubrikService;
            _api = api;
            _apiInternal = apiInternal;
            _executionStrategy = executionStrategy;
            _mssqlSnapshotDetailFactory = mssqlSnapshotDetailFactory;
            _retryStrategy = retryStrategy;
            _errorTreatmentStrategy = errorTreatmentStrategy;
            _statisticsStopwatch = statisticsStopwatch;
        }

        public ConcurrentBag<MsSqlDbEvent> Factory(ConcurrentDictionary<string, MssqlDbSummary> databases)
        {
            ConcurrentBag<MsSqlDbEvent> results = [];
            ConcurrentBag<MssqlEventItem> items = null;

            // If GetEvents throws, items stays null and the flattening below returns an empty bag.
            try
            {
                Logger.LogDomInfo($"{DateTime.UtcNow:o}: MssqlEventBreathFactory::GetMssqlEvents");
                var GetMssqlEventsLogSw = this._statisticsStopwatch.Start("MssqlEventBreathFactory::GetMssqlEvents");
                items = _mssqlEventItemFactory.GetEvents(databases);
                GetMssqlEventsLogSw.Stop();

                Logger.LogDomInfo($"{DateTime.UtcNow:o}: MssqlEventBreathFactory::LoadEventSeries - items: {items?.Count}");
                var LoadEventSeriesLogSw = this._statisticsStopwatch.Start($"MssqlEventBreathFactory::LoadEventSeries - items: {items?.Count}");
                // Order matters: LoadRelatedItems copies the EventSeries set by LoadEventSeries
                // into each event, and FactoryEmptyEvents runs last so it fills only related items
                // that got no snapshot event.
                LoadEventSeries(items);
                LoadEventSeriesLogSw.Stop();

                Logger.LogDomInfo($"{DateTime.UtcNow:o}: MssqlEventBreathFactory::LoadMssqlRelatedItems - items: {items?.Count}");
                var LoadMssqlRelatedItemsLogSw = this._statisticsStopwatch.Start($"MssqlEventBreathFactory::LoadMssqlRelatedItems - items: {items?.Count}");
                LoadRelatedItems(items);
                LoadMssqlRelatedItemsLogSw.Stop();

                Logger.LogDomInfo($"{DateTime.UtcNow:o}: MssqlEventBreathFactory::FactoryEmptyMssqlEvents");
                var FactoryEmptyMssqlEventsLogSw = this._statisticsStopwatch.Start("MssqlEventBreathFactory::FactoryEmptyMssqlEvents");
                FactoryEmptyEvents(items);
                FactoryEmptyMssqlEventsLogSw.Stop();
            }
            catch (Exception e)
            {
                Logger.LogError("MssqlEventBreathFactory Failed Ex.: {0} - Stack: {1}", e.Message, e.StackTrace);
            }

            // Flattens every event of every related item, placeholders under the empty key
            // included, into the single result bag.
            items?.ForEach(item =>
            {
                item.RelatedItems?.ForEach(relatedItem =>
                {
                    relatedItem?.Events?.Values?.ForEach(ve => 
                    {
                        results.Add(ve);
                    });
                });
            });

            return results;
        }

        private void FactoryEmptyEvents(ConcurrentBag<MssqlEventItem> items)
        {
            try
            {
                if (items != null)
                {
                    items.ForEach(item =>
                    {
                        item.RelatedItems?.ForEach(relatedItem =>
                        {
                            // Events is created when absent so the count check and TryAdd below
                            // work on every related item.
                            if (relatedItem.Events == null)
                                relatedItem.Events = [];

                            // A related item with no events, such as one with no snapshot related
                            // ids or whose mining stopped on a non-Rubrik error, gets exactly one
                            // placeholder so its event still reaches the results.
                            if (relatedItem.Events.Count == 0)
                            {
                                // The placeholder snapshot uses the event series id as its id,
                                // since no snapshot id is known here.
                                MsSqlDbEvent fictionalDbEvents = new()
                                {
                                    Event = relatedItem?.EventSummary,
                                    Database = item?.MssqlDbSummary,
                                    EventSeriesSummary = relatedItem?.EventSeries,
                                    Snapshot = _mssqlSnapshotDetailFactory.CreateDummySnapshot(item?.MssqlDbSummary,
                                                                                                relatedItem?.EventSummary,
                                                                                                relatedItem?.EventSummary?.EventSeriesId),
                                    EventType = item.EventType
                                };

                                // The empty string serves as key because a placeholder has no
                                // related id.
                                relatedItem.Events?.TryAdd("", fictionalDbEvents);
                            }
                        });
                    });
                }
            }
            catch (Exception e)
            {
                Logger.LogDomError("Failed during the MsSqlDbEventBreathFactory::FactoryEmptyEvents. Ex.: {0} - Stack: {1}", e.Message, e.StackTrace);
            }
        }

        private void LoadEventSeries(ConcurrentBag<MssqlEventItem> items)
        {
            try
            {
                // Related items are flattened first so series lookups run in parallel, one per
                // related item that has a non-empty series id.
                ConcurrentBag<Tuple<MssqlEventRelatedItem, MssqlEventItem?>> map = [];

                if (items != null)
                {
                    items.ForEach((item) =>
                    {
                        item?.RelatedItems?.ForEach((rel) =>
                        {
                            if (rel?.EventSummary?.EventSeriesId?.Length > 0)
                            {
                                map.Add(new Tuple<MssqlEventRelatedItem, MssqlEventItem?>(rel, item));
                            }
                        });
                    });
                }

                // Each worker writes only its own related item's EventSeries; a failed lookup is
                // logged and leaves EventSeries unchanged.
                _executionStrategy.ForEach(map, new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsUniqueLevel }, entry =>
                {
                    MssqlEventRelatedItem eventRelatedItem = entry.Item1;

                    try
                    {
                        if (eventRelatedItem != null)
                        {
                            if (eventRelatedItem.EventSummary?.EventSeriesId?.Length > 0)
                            {
                                Logger.LogInfo("LoadEventSeries::Loading event series: {0}.", eventRelatedItem.EventSummary.EventSeriesId);
                                eventRelatedItem.EventSeries = _api.EventSeriesByIdGet(eventRelatedItem.EventSummary.EventSeriesId, null, null, null);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.LogWarn("MssqlDb::LoadEventSeries::Error during load of EventSeries: {0}. Error: {1} - Stack: {2}", eventRelatedItem.EventSummary.EventSeriesId, e.Message, e.StackTrace);
                    }
                });
            }
            catch (Exception e)
            {
                Logger.LogDomError("Failed during the MsSqlDbEventBreathFactory::LoadEventSeries. Ex.: {0} - Stack: {1}", e.Message, e.StackTrace);
            }
        }

        private void LoadRelatedItems(ConcurrentBag<MssqlEventItem> items)
        {
            try
            {
                // One work entry per related id, carrying the id, its related item and the owning
                // event item, so each snapshot is mined as a separate parallel task.
                var map = new ConcurrentBag<Tuple<string, MssqlEventRelatedItem, MssqlEventItem?>>();
                if (items != null)
                {
                    items.ForEach(item =>
                    {
                        item?.RelatedItems?.ForEach(t =>
                        {
                            t?.RelatedIds?.ForEach(r =>
                            {
                                map.Add(new Tuple<string, MssqlEventRelatedItem, MssqlEventItem?>(r, t, item));
                            });
                        });
                    });
                }

                _executionStrategy.ForEach(map, new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsUniqueLevel }, entry =>
                {
                    var database = entry.Item3?.MssqlDbSummary;
                    var evt = entry.Item2?.EventSummary;
                    var relIdStr = entry.Item1;

                    Logger.LogInfo("LoadMssqlRelatedItems::Mining Rubrik event logic: {0}. Database: {1}", evt?.Id, database?.Name);

                    try
                    {
                        // A missing database, event or related id ends this entry without adding
                        // an event, so the related item may later receive a placeholder.
                        if (database == null)
                        {
                            Logger.LogInfo("LoadMssqlRelatedItems::Stopping mining VM is null.");
                            return;
                        }

                        if (evt == null)
                        {
                            Logger.LogInfo("LoadMssqlRelatedItems::Stopping mining VM {0} because the event is null.", database?.Name);
                            return;
                        }

                        if (relIdStr == null || relIdStr.Length == 0)
                        {
                            Logger.LogInfo("LoadMssqlRelatedItems::Stopping mining VM {0} - Event {1}, because the relIdStr is null.", database?.Name, evt?.EventSeriesId);
                            return;
                        }

                        // Strips the prefix by length: "Snapshot:::abc" gives "abc", and an id
                        // equal to the prefix gives an empty id that stops here. An id shorter
                        // than the prefix makes Substring throw, which the outer catch logs.
                        var snapshotId = relIdStr?.Substring("Snapshot:::".Length);
                        if (snapshotId == null || snapshotId.Length == 0)
                        {
                            Logger.LogInfo("LoadMssqlRelatedItems::Id without 'Snapshot' prefix, current {0}. Stopping mining the VM {1}", relIdStr, database?.Name);
                            return;
                        }

                        MssqlDbSnapshotDetail snapshot = null;
                        SnapshotStorageStats snapshotStats = null;

                        // If either call throws a RubrikException, snapshot is replaced by a
                        // placeholder even when the detail call had succeeded, and snapshotStats
                        // stays null; the warning is skipped for missing-resource errors.
                        try
                        {
                            snapshot = _api.MssqlDbSnapshotByIdGet2(snapshotId);
                            // Storage stats are requested with both the snapshot id and the
                            // database's snappable id from RubrikService.
                            snapshotStats = _apiInternal.SnapshotStorageStatsByIdGet(snapshotId, _rubrikService.GetSnappableId(database));
                        }
                        catch (Api.RubrikException e)
                        {
                            if (!ErrorTreatmentStrategy.IsRubrikMissingResourceApiError(e))
                            {
                                Logger.LogWarn("LoadMssqlRelatedItems::Unexpected response mining the snapshot " + snapshotId + " for Database " + database.Name + " on the relatedId: " + relIdStr);
                            }
                            snapshot = _mssqlSnapshotDetailFactory.CreateDummySnapshot(database, evt, snapshotId);
                        }

                        // EventSeriesSummary is whatever LoadEventSeries stored, possibly null,
                        // and the ?? on Snapshot covers a detail call that returned null without
                        // throwing.
                        var db = new MsSqlDbEvent
                        {
                            Event = evt,
                            Database = database,
                            EventSeriesSummary = entry.Item2.EventSeries,
                            Snapshot = snapshot ?? _mssqlSnapshotDetailFactory.CreateDummySnapshot(database, evt, snapshotId),
                            SnapshotStats = snapshotStats,
                            EventType = entry.Item3.EventType
                        };

                        // The event is keyed by the full related id, prefix included, not by the
                        // stripped snapshot id.
                        entry.Item2?.Events?.TryAdd(relIdStr, db);
                    }
                    catch (Exception e)
                    {
                        // Any other error is logged here, so one failing snapshot does not stop
                        // the remaining entries.
                        Logger.LogWarn("MssqlDb::LoadMssqlRelatedItems::Error during load of Database: {0}. Error: {1} - Stack: {2}", database.Name, e.Message, e.StackTrace);
                    }
                });
            }
            catch (Exception e)
            {
                Logger.LogDomError("Failed during the MsSqlDbEventBreathFactory::LoadRelatedItems. Ex.: {0} - Stack: {1}", e.Message, e.StackTrace);
            }
        }
    }
}
