/*
 * Turns paged Rubrik event summaries into MssqlEventItem objects for the MSSQL databases passed
 * in, one per database and event type. GetEvents first builds the set of event types to load,
 * dropping replication and archive when the constructor flags say so. For each type it pages
 * through RubrikEventGetStream using Start, Current and Next. Each page drops events whose series
 * the cache service reports as committed, keeps those that pass the update type's status filter, a
 * loaded type and a known database, and attaches their snapshot related ids. Matching events are
 * grouped per database and type, and a failure in one type goes to the error strategy while the
 * other types still load.
 */
using System.Collections.Concurrent;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Strategies;
using Selrifen.Rubrik.Streams;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.Rubrik.Adapters;

namespace Selrifen.Rubrik.Factories
{
    internal class MssqlDbEventItemFactory
    {
        private readonly BackupUpdateType _backupUpdateType;
        private readonly bool _ignoreSQLReplicationJobs;
        private readonly bool _ignoreSQLArchiveJobs;
        private ICacheService _cacheService;
        private IErrorTreatmentStrategy _errorTreatmentStrategy;
        private RubrikService _rubrikService;
        private RubrikEventGetStream _rubrikEventGetStream;

        public MssqlDbEventItemFactory(
            BackupUpdateType backupUpdateType,
            ICacheService cacheService,
            IErrorTreatmentStrategy errorTreatmentStrategy,
            RubrikService rubrikService,
            RubrikEventGetStream rubrikEventGetStream,
            YesNoSelection ignoreSQLReplicationJobs,
            YesNoSelection ignoreSQLArchiveJobs)
        {
            _rubrikEventGetStream = rubrikEventGetStream;
            _rubrikService = rubrikService;
            _errorTreatmentStrategy = errorTreatmentStrategy;
            _backupUpdateType = backupUpdateType;
            _cacheService = cacheService;

            // Only an explicit Yes turns the filter on; any other YesNoSelection value leaves
            // those event types loaded.
            _ignoreSQLReplicationJobs = ignoreSQLReplicationJobs == YesNoSelection.Yes;
            _ignoreSQLArchiveJobs = ignoreSQLArchiveJobs == YesNoSelection.Yes;
        }

        public ConcurrentBag<MssqlEventItem> GetEvents(ConcurrentDictionary<string, MssqlDbSummary> databases)
        {
            ConcurrentBag<MssqlEventItem> items = new ConcurrentBag<MssqlEventItem>();

            // A media inventory run loads no events at all, so the stream and the cache are never
            // touched.
            if (_backupUpdateType == BackupUpdateType.MediaInventory)
            {
                return new ConcurrentBag<MssqlEventItem>();
            }

            Dictionary<string, Event_type2> loadEvents = new Dictionary<string, Event_type2>();
            // Keys are the enum names as text so they can be matched against each summary's string
            // EventType. A repeated entry in Constants.LoadEventTypes would make Add throw, and
            // since this runs before the per-type try, that exception would leave GetEvents.
            Constants.LoadEventTypes.ForEach((item) =>
            {
                loadEvents.Add(item.ToString(), item);
            });

            if (_ignoreSQLReplicationJobs)
            {
                Logger.LogDomInfo("MssqlDbEventItemFactory::GetEvents - Removing SQL Replication events from the list of events to load");
                loadEvents.Remove(Event_type2.Replication.ToString());
            }
            if (_ignoreSQLArchiveJobs)
            {
                Logger.LogDomInfo("MssqlDbEventItemFactory::GetEvents - Removing SQL Archive events from the list of events to load");
                loadEvents.Remove(Event_type2.Archive.ToString());
            }

            // Each event type is paged and grouped on its own, and dic is rebuilt for every type.
            // Groups are added to items only after the type's last page, so an exception
            // mid-paging discards that type's groups while earlier types stay in the result.
            foreach (Event_type2 eventValue in loadEvents.Values)
            {
                Logger.LogDomInfo("MssqlDbEventItemFactory::GetEvents - Getting SQL events for events type: " + eventValue.ToString());

                try
                {
                    Dictionary<ObjectId<Tuple<MssqlDbSummary, Event_type2>>, List<MssqlEventRelatedItem>> dic =
                        new Dictionary<ObjectId<Tuple<MssqlDbSummary, Event_type2>>, List<MssqlEventRelatedItem>>();

                    // When Start returns false there is no first page for this type, and nothing
                    // is added for it.
                    if (_rubrikEventGetStream.Start(eventValue))
                    {
                        do
                        {
                            EventSummaryListResponse current = _rubrikEventGetStream.Current();
                            Logger.LogInfo($"MssqlDbEventItemFactory::Loading events iteration {_rubrikEventGetStream.Iteration()}: {current?.Data?.Count} of {current?.Total}");

                            // Events whose series id the cache service reports as committed are
                            // dropped before any other check.
                            var currentField = current?.Data?.Select(e => e?.EventSummary)?
                                .Where(t => !_cacheService.IsCommitted(t?.EventSeriesId));
                            // Only BackupLog and InProgressJobs can pass this filter: BackupLog
                            // keeps events with a result status, InProgressJobs keeps events still
                            // in progress, and any other update type drops every event. The event
                            // type must also be a loaded type, and its ObjectId must be a key in
                            // databases; null values are matched as an empty string.
                            var currentEventSummary = currentField?
                                .Where(t =>
                                    ((_backupUpdateType == BackupUpdateType.BackupLog && ResultJobStatus.HasResultStatus(t?.EventStatus))
                                    || (_backupUpdateType == BackupUpdateType.InProgressJobs && InProgressJobStatus.HasProgressStatus(t?.EventStatus)))
                                    && loadEvents.ContainsKey(t?.EventType ?? "")
                                    && databases.ContainsKey(t?.ObjectId ?? "")
                                );
                            // The query is lazy, so Any and the Select below each run the cache
                            // and status filters over the page again.
                            if (currentEventSummary != null && currentEventSummary.Any())
                            {
                                var events = currentEventSummary.Select(t => new MssqlEventRelatedItem() { EventSummary = t }).ToList();
                                events.ForEach(relatedItem =>
                                {
                                    var evsum = relatedItem?.EventSummary;
                                    // A null list from the service becomes empty, and only ids
                                    // with the Snapshot::: prefix are kept, so an event with no
                                    // snapshot ids gets an empty RelatedIds list.
                                    List<string> relIdsFields = _rubrikService.GetListOfRelId(evsum?.EventInfo) ?? new List<string>();
                                    relIdsFields = relIdsFields?.Where(t => t.StartsWith("Snapshot:::")).ToList();
                                    var relIds = relIdsFields ?? new List<string>();
                                    relatedItem.RelatedIds = relIds;
                                });
                                List<MssqlEventRelatedItem> itemList = events?.ToList();
                                if (itemList != null && itemList?.Count > 0)
                                {
                                    //LoadEvents is a type of event to load with all possibilities. 
                                    itemList.ForEach(vmEventRelatedItem =>
                                    {
                                        var eventType = vmEventRelatedItem?.EventType();
                                        if (string.IsNullOrEmpty(eventType))
                                        {
                                            return; //Continue.
                                        }
                                        if (!loadEvents.ContainsKey(eventType))
                                        {
                                            return; //Continue.
                                        }
                                        var db = databases[vmEventRelatedItem?.ObjectId()];
                                        if (db == null)
                                        {
                                            return; //Continue;
                                        }
                                        // Event type text that the adapter cannot convert falls
                                        // back to Backup for the item's EventType, while the key
                                        // below still uses the raw text.
                                        Event_type2 eventtype = EventTypeAdapter.Convert(eventType) ?? Event_type2.Backup;
                                        // The key text joins the database Id and the event type
                                        // text, so database Id 7 with type Backup gives
                                        // "7::Backup". The tuple carries the database and the
                                        // converted type, which become the MssqlEventItem fields.
                                        ObjectId<Tuple<MssqlDbSummary, Event_type2>> tupleObject =
                                            new ObjectId<Tuple<MssqlDbSummary, Event_type2>>(
                                                db?.Id + "::" + eventType //<--- this adds a new constrain on the event per database same event type. 
                                                , new Tuple<MssqlDbSummary, Event_type2>(db, eventtype));

                                        // The first event for a key creates its list and events
                                        // with an equal key append to it, so one group collects
                                        // matching events of a database and type across all pages.
                                        if (!dic.ContainsKey(tupleObject))
                                            dic[tupleObject] = new List<MssqlEventRelatedItem>();

                                        dic[tupleObject].Add(vmEventRelatedItem);
                                    });
                                }
                            }
                        } while (_rubrikEventGetStream.Next(eventValue));

                        //All loaded events are in the dictionary.
                        dic.ForEach(item =>
                        {
                            ObjectId<Tuple<MssqlDbSummary, Event_type2>> key = item.Key;
                            List<MssqlEventRelatedItem> vmRelatedItems = item.Value;

                            var mssqlEventItem = new MssqlEventItem()
                            {
                                EventType = key.Value.Item2,
                                MssqlDbSummary = key.Value.Item1,
                                RelatedItems = vmRelatedItems
                            };

                            items.Add(mssqlEventItem);
                        });
                    }
                }
                catch (Exception e)
                {
                    // Paging or grouping failures for one event type are handed to the error
                    // strategy, and the loop moves on to the next type.
                    _errorTreatmentStrategy.Execute(e, "MssqlDbEventItemFactory::GetEvents logic unknown error:{0}. Stack: {1}",
                        e.Message, e.StackTrace);
                }
            }

            return items;
        }
    }
}
