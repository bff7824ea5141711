/*
 * Collects fileset job events from the Rubrik event stream and groups them by fileset and event
 * type. For each type in Constants.LoadEventTypes, GetEvents starts _rubrikEventGetStream and
 * reads pages with Current until Next returns false. It drops events whose series the cache
 * service reports as committed, whose status does not suit the configured update type, or whose
 * object is not one of the given filesets. Each remaining event becomes a FilesetEventRelatedItem
 * holding its snapshot related ids and is added to a group in a shared dictionary. When a type's
 * pages run out, those groups become FilesetEventItem entries.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.Rubrik.Adapters;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Streams;
using Selrifen.Rubrik.Strategies;
using Selrifen.Rubrik.Utils;
using DbLinq.Vendor.Sybase;
using Logger = Selrifen.ManagedAPI.Logger;

namespace Selrifen.Rubrik.Factories
{
    internal class FilesetEventItemFactory
    {
        /// <summary>
        /// Decides both whether GetEvents reads anything and which event statuses pass its filter.
        /// </summary>
        private readonly BackupUpdateType _backupUpdateType;
        private ICacheService _cacheService;
        private RubrikService _rubrikService;
        private RubrikEventGetStream _rubrikEventGetStream;

        public FilesetEventItemFactory(   BackupUpdateType backupUpdateType,
                                        ICacheService cacheService,
                                        RubrikService rubrikService,
                                        RubrikEventGetStream rubrikEventGetStream)
        {
            _rubrikEventGetStream = rubrikEventGetStream;
            _rubrikService = rubrikService;
            _backupUpdateType = backupUpdateType;
            _cacheService = cacheService;
        }

        public ConcurrentBag<FilesetEventItem> GetEvents(ConcurrentDictionary<string, FilesetSummary> filesets)
        {
            var items = new ConcurrentBag<FilesetEventItem>();
            // Groups related items by a key built from fileset id and event type; the same
            // dictionary is reused for every event type and emptied after each type's groups are
            // copied into items.
            var dic = new Dictionary<ObjectId<Tuple<FilesetSummary, Event_type2>>, List<FilesetEventRelatedItem>>();
 
            // MediaInventory returns an empty bag before any stream call, so no events are fetched
            // for that update type.
            if (_backupUpdateType == BackupUpdateType.MediaInventory) return [];

            var loadEvents = new Dictionary<string, Event_type2>();

            // Maps each configured Event_type2 name to its value; the names filter events by their
            // EventType text and the values choose which streams to start. Dictionary.Add throws
            // on a repeated name outside any try, so the configured types must have distinct
            // names.
            Constants.LoadEventTypes.ForEach(item =>
            {
                loadEvents.Add(item.ToString(), item);
            });

            foreach (var _currentEvent in loadEvents.Values)
            {
                Logger.LogDomInfo($"GetVmEvents::Getting {_currentEvent} events...");

                // A failure while reading or grouping one event type is logged by the catch below,
                // and the loop moves on to the next type.
                try
                {
                    // A false Start skips this type; otherwise the do-while reads Current before
                    // each Next, so the first page is always processed.
                    if (_rubrikEventGetStream.Start(_currentEvent))
                    {
                        do
                        {
                            EventSummaryListResponse eventResults = _rubrikEventGetStream.Current();

                            Logger.LogInfo($"GetVmEvents::Loading events iteration {_rubrikEventGetStream.Iteration()}: {eventResults?.Data?.Count} of {eventResults?.Total}");

                            // Events whose series id IsCommitted reports as committed are dropped
                            // before any further filtering.
                            var events = eventResults?.Data?.Select(e => e?.EventSummary)
                                                           .Where(t => !_cacheService.IsCommitted(t?.EventSeriesId));

                            // BackupLog keeps only events that have a result status and
                            // InProgressJobs keeps only running ones. Any other update type keeps
                            // nothing.
                            var vmEvents = events?.Where(t => (_backupUpdateType == BackupUpdateType.BackupLog && ResultJobStatus.HasResultStatus(t?.EventStatus)) ||
                                                            (_backupUpdateType == BackupUpdateType.InProgressJobs     && InProgressJobStatus.HasProgressStatus(t?.EventStatus)))
                                                  .Where(t => loadEvents.ContainsKey(t?.EventType ?? ""))
                                                  .Where(t => filesets.ContainsKey(t?.ObjectId ?? ""));

                            if (vmEvents?.Any() == true)
                            {
                                // Converts the EventSummary into a EventRelatedItem type
                                var rItems = vmEvents?.Select(t => new FilesetEventRelatedItem
                                {
                                    EventSummary = t
                                }).ToList();

                                // Extracts the related ID related to the event
                                rItems?.ForEach(relatedItem =>
                                {
                                    EventSummary? eventSummary = relatedItem?.EventSummary;
                                    // GetListOfRelId works on the event's EventInfo; only ids
                                    // starting with "Snapshot:::" are kept, and a null result
                                    // becomes an empty list, so RelatedIds is never left null.
                                    var relIds = _rubrikService?.GetListOfRelId(eventSummary?.EventInfo) ?? [];
                                    relIds = relIds?.Where(t => t.StartsWith("Snapshot:::")).ToList();
                                    relatedItem.RelatedIds = relIds ?? [];
                                });

                                // Collects the FilesetEventRelatedItems into a list
                                List<FilesetEventRelatedItem>? relatedItems = rItems?.ToList();

                                // Builds a dictionary that maps each fileset and event type to its related items
                                if (relatedItems != null && relatedItems?.Count > 0)
                                {
                                    relatedItems.ForEach((vmEventRelatedItem) =>
                                    {
                                        try
                                        {
                                            // The ConcurrentDictionary indexer throws on a missing
                                            // or null key; the catch below logs that as a warning
                                            // and skips only this item.
                                            FilesetSummary sla = filesets[vmEventRelatedItem?.ObjectId()];
                                            if (sla == null)
                                                return;

                                            var eventType = vmEventRelatedItem?.EventType();
                                            if (string.IsNullOrEmpty(eventType))
                                                return;

                                            if (loadEvents.ContainsKey(eventType) == false)
                                                return;

                                            // An event type name that the adapter cannot convert
                                            // falls back to Event_type2.Backup.
                                            var eventEnumType = EventTypeAdapter.Convert(eventType) ?? Event_type2.Backup;

                                            // The key text joins fileset id and type name, so
                                            // "fs-7" and "Backup" give "fs-7::Backup"; the tuple
                                            // carries the fileset and converted type that later
                                            // fill FilesetEventItem.
                                            var key = new ObjectId<Tuple<FilesetSummary, Event_type2>>(sla?.Id + "::" + eventType, new Tuple<FilesetSummary, Event_type2>(sla, eventEnumType));
                                            if (!dic.ContainsKey(key))
                                                dic[key] = [];

                                            dic[key].Add(vmEventRelatedItem);

                                        }
                                        catch (Exception e)
                                        {
                                            Logger.LogWarn("Fileset::LoadEventSeries::Filed during of one fileset event mining. Error: {0} - Stack: {1}", e.Message, e.StackTrace);
                                        }
                                    });
                                }
                            }
                        } while (_rubrikEventGetStream.Next(_currentEvent));

                        // Once Next returns false, each group collected for this event type
                        // becomes one FilesetEventItem whose type and fileset come from the key's
                        // tuple.
                        dic?.ForEach(item =>
                        {
                            var key = item.Key.Value;
                            var ev = item.Value;

                            items.Add(new FilesetEventItem
                            {
                                EventType = key.Item2,
                                FilesetSummary = key.Item1,
                                RelatedItems = ev
                            });
                        });
                        // Clearing here keeps this type's groups from being added again when the
                        // next event type is flushed.
                        dic?.Clear();
                    }
                }
                catch (Exception e)
                {
                    Logger.LogDomError($"Fileset::LoadEventSeries::Error during load of GetEvents {_currentEvent}: " + " Error: {0} - Stack: {1}", e.Message, e.StackTrace);
                }
            }

            return items;
        }
    }
}
