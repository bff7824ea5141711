/*
 * Builds a flat collection of fileset events in several passes over shared event items. Factory
 * first fetches the items, then fills in each related item's event series, then turns every
 * related snapshot id into a FilesetEvent with snapshot details and storage stats, and then gives
 * a placeholder event to any related item still without one. The passes run in that order because
 * each one reads what the earlier ones wrote onto the same FilesetEventItem and
 * FilesetEventRelatedItem objects. The parallel passes run through ExecutionStrategy, and failures
 * are logged rather than thrown.
 */
using System;
using System.Collections.Concurrent;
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

namespace Selrifen.Rubrik.Factories;

internal class FilesetEventBreathFactory : IFilesetEventFactory
{
    private readonly IRubrikApiClient _api;
    private readonly IRubrikInternalApiClient _apiInternal;
    private readonly FilesetSnapshotDetailFactory _filesetSnapshotDetailFactory;
    private readonly ExecutionStrategy _executionStrategy;
    private readonly RubrikService _rubrikService;
    private readonly FilesetEventItemFactory _filesetEventItemFactory;
    private readonly RetryStrategy _retryStrategy;
    private readonly IErrorTreatmentStrategy _errorTreatmentStrategy;
    /// <summary>
    /// Times each pass of Factory under a label that includes the item count.
    /// </summary>
    private readonly StatisticsStopwatch _statisticsStopwatch;

    /// <summary>
    /// Only stores the collaborators; no work or API call happens until Factory is called.
    /// </summary>
    public FilesetEventBreathFactory(IRubrikApiClient api, IRubrikInternalApiClient apiInternal, ExecutionStrategy executionStrategy,
                RubrikService rubrikService, FilesetSnapshotDetailFactory filesetSnapshotDetailFactory, FilesetEventItemFactory filesetEventItemFactory,
                RetryStrategy retryStrategy, IErrorTreatmentStrategy errorTreatmentStrategy, StatisticsStopwatch statisticsStopwatch)
    {
        _filesetEventItemFactory = filesetEventItemFactory;
        _rubrikService = rubrikService;
        _api = api;
        _apiInternal = apiInternal;
        _executionStrategy = executionStrategy;
        _filesetSnapshotDetailFactory = filesetSnapshotDetailFactory;

        _retryStrategy = retryStrategy;
        _errorTreatmentStrategy = errorTreatmentStrategy;
        _statisticsStopwatch = statisticsStopwatch;
    }

    /// <summary>
    /// Never throws: an exception in any pass is logged and the later passes are skipped, yet the
    /// events gathered so far are still returned. If fetching the items fails, items stays null and
    /// the result is empty.
    /// </summary>
    public ConcurrentBag<FilesetEvent> Factory(ConcurrentDictionary<string, FilesetSummary> filesets)
    {
        ConcurrentBag<FilesetEvent> results = new();


        // Declared outside the try so the flattening below can still read whatever the passes
        // managed to build.
        ConcurrentBag<FilesetEventItem> items = null;
        try
        {
            var sw1 = _statisticsStopwatch.Start("FilesetEventBreathFactory::GetFilesetEvents");
            Logger.LogDomInfo("FilesetEventBreathFactory::GetFilesetEvents");
            items = _filesetEventItemFactory.GetEvents(filesets);
            sw1.Stop();

            var sw2 = _statisticsStopwatch.Start($"FilesetEventBreathFactory::LoadEventSeries - items: {items?.Count}");
            Logger.LogDomInfo($"FilesetEventBreathFactory::LoadEventSeries - items: {items?.Count}");
            // Must run before LoadRelatedItems, because that pass copies each related item's
            // EventSeries into the events it creates.
            LoadEventSeries(items);
            sw2.Stop();

            var sw3 = _statisticsStopwatch.Start($"FilesetEventBreathFactory::LoadFilesetRelatedItems - items: {items?.Count}");
            Logger.LogDomInfo($"FilesetEventBreathFactory::LoadFilesetRelatedItems - items: {items?.Count}");
            LoadRelatedItems(items);
            sw3.Stop();

            var sw4 = _statisticsStopwatch.Start("FilesetEventBreathFactory::FactoryEmptyFilesetEvents");
            Logger.LogDomInfo("FilesetEventBreathFactory::FactoryEmptyFilesetEvents");
            // Must run after LoadRelatedItems, since it only fills related items whose Events
            // dictionary is still empty at that point.
            FactoryEmptyEvents(items);
            sw4.Stop();
        }
        catch (Exception ex)
        {
            Logger.LogDomError("FilesetEventBreathFactory Failed Ex.: {0} - Stack: {1}", ex.Message, ex.StackTrace);
        }

        // Flattens item, then related item, then event into one bag. Null related lists, null
        // related items and null event maps are skipped.
        items?.ForEach(item => { item.RelatedItems?.ForEach(relatedItem => { relatedItem?.Events?.Values?.ForEach(ve => results.Add(ve)); }); });

        return results;
    }

    /// <summary>
    /// Ensures each related item has at least one event, so that it still appears in Factory's
    /// output even when no snapshot id was loaded for it.
    /// </summary>
    private void FactoryEmptyEvents(ConcurrentBag<FilesetEventItem> items)
    {
        try
        {
            if (items is not null)
                items.ForEach(item =>
                              {
                                    item.RelatedItems?.ForEach(relatedItem =>
                                                               {
                                                                   if (relatedItem.Events is null)
                                                                   {
                                                                       // Creates the dictionary here so that the count
                                                                       // check and TryAdd below have a map to work on.
                                                                       relatedItem.Events = new ConcurrentDictionary<string, FilesetEvent>();
                                                                   }

                                                                   if (relatedItem.Events.Count == 0)
                                                                   {
                                                                       // The placeholder copies the event summary, series
                                                                       // and type, and it uses a dummy snapshot built from
                                                                       // the fileset, the event summary and its series id.
                                                                       // Any of these can be null when the related item
                                                                       // lacks a summary.
                                                                       var evt = new FilesetEvent()
                                                                                 {
                                                                                   Event = relatedItem?.EventSummary,
                                                                                   Fileset = item.FilesetSummary,
                                                                                   EventType = item.EventType,
                                                                                   EventSeriesSummary = relatedItem?.EventSeries,
                                                                                   Snapshot = _filesetSnapshotDetailFactory.CreateDummySnapshot(item.FilesetSummary, relatedItem.EventSummary, relatedItem.EventSummary
                                                                                               ?.EventSeriesId)
                                                                                 };
                                                                       // Uses the empty string as the key. No real related
                                                                       // id reaches this map with that key, because
                                                                       // LoadRelatedItems returns early on empty ids.
                                                                       relatedItem.Events?.TryAdd("", evt);
                                                                   }
                                                               });
                              });
        }
        catch (Exception ex)
        {
            Logger.LogDomError("Failed during the Fileset::FactoryEmptyEvents. Ex.: {0} - Stack: {1}", ex.Message, ex.StackTrace);
        }
    }


    /// <summary>
    /// Loads event series only for related items whose summary carries a non-empty EventSeriesId.
    /// Items without one keep EventSeries unset.
    /// </summary>
    private void LoadEventSeries(ConcurrentBag<FilesetEventItem> items)
    {
        try
        {
            // Pairs each related item with its parent item first, so the parallel pass works over
            // one flat list instead of a nested one.
            var map = new ConcurrentBag<Tuple<FilesetEventRelatedItem, FilesetEventItem>>();

            if (items is not null)
                items.ForEach(item =>
                              {
                                  item?.RelatedItems?.ForEach(rel =>
                                                              {
                                                                  if ((rel?.EventSummary?.EventSeriesId?.Length ?? 0) > 0)
                                                                  {
                                                                      map.Add(new Tuple<FilesetEventRelatedItem, FilesetEventItem>(rel, item));
                                                                  }
                                                              });
                              });

            // MaxDegreeOfParallelism caps how many event series calls run at the same time; each
            // call writes only to its own related item.
            _executionStrategy.ForEach(map, new ParallelOptions() { MaxDegreeOfParallelism = Constants.EventParallelRunsUniqueLevel }, LoadEventSerie);
        }
        catch (Exception ex)
        {
            Logger.LogError("Failed during the Fileset::LoadEventSeries. Ex.: {0} - Stack: {1}", ex.Message, ex.StackTrace);
        }
    }

    /// <summary>
    /// Creates one FilesetEvent per related id, with the snapshot fetched from the API, or with a
    /// dummy snapshot when that fetch fails.
    /// </summary>
    private void LoadRelatedItems(ConcurrentBag<FilesetEventItem> items)
    {
        try
        {
            var map = new ConcurrentBag<Tuple<string, FilesetEventRelatedItem, FilesetEventItem>>();

            if (items is not null)
                items.ForEach(item =>
                {
                    // Expands every related id into its own (id, related item, parent item) entry.
                    // A related item with three ids therefore yields three entries that run
                    // independently and add to the same Events map.
                    item?.RelatedItems?.ForEach(t => { t?.RelatedIds?.ForEach(r => { map.Add(new Tuple<string, FilesetEventRelatedItem, FilesetEventItem>(r, t, item)); }); });
                });

            _executionStrategy.ForEach(map, new ParallelOptions() { MaxDegreeOfParallelism = Constants.EventParallelRunsUniqueLevel }, entry =>
            {
                var fileset = entry.Item3?.FilesetSummary;
                var evt = entry.Item2?.EventSummary;
                var relIdStr = entry.Item1;

                Logger.LogInfo("Fileset::LoadFilesetRelatedItems::Mining Rubrik event logic: {0}. VM: {1}", evt?.Id, fileset?.Name);
                try
                {
                    // Each guard below ends only this entry; the other entries keep running.
                    if (fileset is null)
                    {
                        Logger.LogInfo("Fileset::LoadFilesetRelatedItems::Stopping mining VM is null.");
                        return;
                    }

                    if (evt is null)
                    {
                        Logger.LogInfo("Fileset::LoadFilesetRelatedItems::Stopping mining VM {0} because the event is null.", fileset?.Name);
                        return;
                    }

                    if (relIdStr is null || relIdStr.Length is 0)
                    {
                        Logger.LogInfo("Fileset::LoadFilesetRelatedItems::Stopping mining VM {0} - Event {1}, because the relIdStr is null.", fileset?.Name, evt?.EventSeriesId);
                        return;
                    }

                    // Drops as many leading characters as "Snapshot:::" has (11). For example,
                    // "Snapshot:::abc" becomes "abc". An id of exactly 11 characters becomes empty
                    // and stops here, and a shorter one makes Substring throw, which the outer
                    // catch of this entry logs as a warning.
                    var relId = relIdStr?.Substring("Snapshot:::".Length);
                    if (relId is null || relId.Length is 0)
                    {
                        Logger.LogInfo("Fileset::LoadFilesetRelatedItems::Id without 'Snapshot' prefix, current {0}. Stopping mining the VM {1}", relIdStr, fileset?.Name);
                        return;
                    }


                    FilesetSnapshotDetail protection = null;
                    SnapshotStorageStats storageStats = null;
                    try
                    {
                        // Both calls share one catch. If the stats call fails after the snapshot
                        // call succeeded, the catch replaces the fetched snapshot with a dummy,
                        // and storageStats stays null.
                        protection = _api.FilesetSnapshotByIdGet(relId, true);
                        storageStats = _rubrikService.GetSnapshotStats(relId, fileset.Id);
                    }
                    catch (Api.RubrikException ex)
                    {
                        // A 404 counts as an expected missing snapshot and is not logged; any
                        // other status logs a warning. Both cases fall back to a dummy snapshot.
                        if (ex.StatusCode != 404)
                        {
                            Logger.LogWarn("Fileset::LoadRelatedItems::Unexpected behaviour mining the snapshot " + relId + " for Fileset " + fileset.Name + " on the relatedId: " + relIdStr);
                        }

                        // Only RubrikException is handled here; any other exception goes to the
                        // outer catch of this entry, and no event is added.
                        protection = _filesetSnapshotDetailFactory.CreateDummySnapshot(fileset, evt, relId);
                    }

                    var fe = new FilesetEvent()
                    {
                        Event = evt,
                        Fileset = fileset,
                        EventSeriesSummary = entry?.Item2?.EventSeries,
                        Snapshot = protection ?? _filesetSnapshotDetailFactory.CreateDummySnapshot(fileset, evt, relId),
                        SnapshotStats = storageStats,
                        EventType = entry.Item3.EventType
                    };

                    // Keyed by the full prefixed id. TryAdd keeps the first event when the same id
                    // is listed twice on one related item.
                    entry.Item2?.Events?.TryAdd(relIdStr, fe);
                }
                catch (Exception ex)
                {
                    Logger.LogWarn("Fileset::LoadRelatedItems::Error during load of EventSeries: {0}. Error: {1} - Stack: {2}", fileset?.Name, ex.Message, ex.StackTrace);
                }
            });
        }
        catch (Exception ex)
        {
            Logger.LogDomError("Failed during the Fileset::LoadRelatedItems. Ex.: {0} - Stack: {1}", ex.Message, ex.StackTrace);
        }
    }

    /// <summary>
    /// Runs in parallel for each pair; it fetches the series by id without object filter or limit
    /// and stores it on the related item.
    /// </summary>
    private void LoadEventSerie(Tuple<FilesetEventRelatedItem, FilesetEventItem> entry)
    {
        var ev = entry?.Item1;

        try
        {
            if (ev is not null)
            {
                if (ev.EventSummary?.EventSeriesId is not null)
                {
                    // Repeats the checks above and adds the non-empty length test, because only a
                    // non-empty series id is sent to the API.
                    if (ev is not null && ((ev.EventSummary?.EventSeriesId?.Length ?? 0) > 0))
                    {
                        Logger.LogInfo("Fileset::LoadEventSeries::Loading event series: {0}.", ev.EventSummary.EventSeriesId);

                        ev.EventSeries = _api.EventSeriesByIdGet(id: ev.EventSummary.EventSeriesId,
                            object_ids: null,
                            limit: null);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // A failed fetch leaves EventSeries unset and affects no other entry.
            Logger.LogWarn("Fileset::LoadEventSerie::Error during load of EventSeries: {0}. Error: {1} - Stack: {2}", ev.EventSummary.EventSeriesId, ex.Message, ex.StackTrace);
        }
    }
}
