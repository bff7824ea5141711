/*
 * Builds, for each configured event type, one ManagedVolumeEventItem per managed volume that
 * bundles that volume's matching events. For every type it walks a paged event stream page by
 * page. It drops events whose series the cache reports as committed, and keeps those whose status
 * suits the update mode, whose type is loaded and whose object id is a known volume. The kept
 * events are grouped under a "volumeId::eventType" key, and once the stream ends each group
 * becomes one item in a shared bag. MediaInventory mode returns an empty bag without reading
 * events, and a failure for one type is passed to the error strategy before the next type is
 * tried.
 */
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
using Selrifen.Rubrik.Streams;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using static Selrifen.Rubrik.Mappers.Model.InProgressJobStatus;
using static Selrifen.Rubrik.Mappers.Model.ResultJobStatus;

namespace Selrifen.Rubrik.Factories
{
    internal class ManagedVolumeEventItemFactory
    {
        /// <summary>
        /// Decides which statuses pass the filter: result statuses in BackupLog mode, progress
        /// statuses in InProgressJobs mode; any other mode except MediaInventory reads the stream
        /// but keeps nothing.
        /// </summary>
        private readonly BackupUpdateType _backupUpdateType;
        private readonly JobRequestParams _jobRequestParams;
        /// <summary>
        /// Queried by event series id so that series already marked committed are skipped.
        /// </summary>
        private ICacheService _cacheService;

        private IErrorTreatmentStrategy _errorTreatmentStrategy;

        private RubrikService _rubrikService;
        /// <summary>
        /// The loop relies on its call order: Start(type) reports whether there is data, Current()
        /// returns the page to process, and Next(type) returns false when no further page follows.
        /// </summary>
        private RubrikEventGetStream _rubrikEventGetStream;

        public ManagedVolumeEventItemFactory(
            BackupUpdateType backupUpdateType,
            JobRequestParams jobRequestParams,
            ICacheService cacheService,
            IErrorTreatmentStrategy errorTreatmentStrategy,
            RubrikService rubrikService,
            RubrikEventGetStream rubrikEventGetStream)
        {
            _rubrikService = rubrikService;
            _errorTreatmentStrategy = errorTreatmentStrategy;
            _backupUpdateType = backupUpdateType;
            _jobRequestParams = jobRequestParams;
            _cacheService = cacheService;
            _rubrikEventGetStream = rubrikEventGetStream;
        }

        public ConcurrentBag<ManagedVolumeEventItem> GetEvents(ConcurrentDictionary<string, ManagedVolumeSummary> volumes)
        {
            var items = new ConcurrentBag<ManagedVolumeEventItem>();

            if (_backupUpdateType == BackupUpdateType.MediaInventory)
                return new ConcurrentBag<ManagedVolumeEventItem>();

            // Keyed by each enum value's text so that an event's string EventType can be looked
            // up; Add throws on a repeated type, and this happens outside the try, so the
            // exception leaves GetEvents.
            var loadEvents = new Dictionary<string, Api.Event_type2>();
            Constants.LoadEventTypes.ForEach(item => { loadEvents.Add(item.ToString(), item); });

            foreach (var loadEvent in loadEvents.Values)
            {
                // Recreated for every event type, so groups never mix types; grouping depends on
                // how ObjectId compares its keys.
                Dictionary<ObjectId<Tuple<ManagedVolumeSummary, Event_type2>>,
                    List<ManagedVolumeEventRelatedItem>> dic = new Dictionary<ObjectId<Tuple<ManagedVolumeSummary, Event_type2>>, List<ManagedVolumeEventRelatedItem>>();

                Logger.LogDomInfo("GetVmEvents:: Getting data for events type: " + loadEvent.ToString());

                try
                {
                    if (_rubrikEventGetStream.Start(loadEvent))
                    {
                        do
                        {
                            EventSummaryListResponse results = _rubrikEventGetStream.Current();

                            Logger.LogInfo($"GetVmEvents::Loading events iteration {_rubrikEventGetStream.Iteration()}: {results?.Data?.Count} of {results?.Total}");

                            // The null-conditional chain short-circuits as a whole, so a null page
                            // or null Data yields null rather than throwing, and the check below
                            // treats that as no events.
                            var filterEvents = results
                                ?.Data
                                ?.Select(e => e.EventSummary)
                                .Where(t => !_cacheService.IsCommitted(t.EventSeriesId));

                            // Null EventType or ObjectId is replaced by "" because dictionary
                            // lookups throw on a null key; for example, a BackupLog-mode event
                            // with a result status, a loaded type and an object id present in
                            // volumes passes.
                            var validEvents = filterEvents?.Where(t =>
                                        ((_backupUpdateType == BackupUpdateType.BackupLog &&
                                            HasResultStatus(t.EventStatus)
                                        ) ||
                                        ((_backupUpdateType == BackupUpdateType.InProgressJobs) && HasProgressStatus(t.EventStatus)
                                        )
                                        ) && loadEvents.ContainsKey(t.EventType ?? "")
                                            &&
                                            volumes.ContainsKey(t.ObjectId ?? "")
                                    );

                            if (validEvents != null && validEvents.Any())
                            {
                                var managedVolumeEvents = validEvents.Select(t => new ManagedVolumeEventRelatedItem { EventSummary = t })
                                        .ToList();
                                if (managedVolumeEvents?.Count > 0)
                                {
                                    managedVolumeEvents.ForEach((ManagedVolumeEventRelatedItem vmEventRelatedItem) =>
                                    {
                                        // The per-item checks repeat the filter in a form that
                                        // tolerates a null volumes map and empty ids, skipping the
                                        // item instead of failing.
                                        var objId = vmEventRelatedItem.ObjectId();
                                        if (string.IsNullOrEmpty(objId)) return;
                                        var volume = volumes == null ? null :
                                                volumes.ContainsKey(objId) ?
                                                volumes[objId] : null;
                                        if (volume == null) return;
                                        var eventType = vmEventRelatedItem.EventType();
                                        if (string.IsNullOrEmpty(eventType)) return;
                                        if (!loadEvents.ContainsKey(eventType)) return;
                                        // An event type text the adapter cannot convert falls back
                                        // to Backup for the item's type, while the grouping key
                                        // keeps the original text.
                                        var eventTypeId =
                                            EventTypeAdapter.Convert(eventType) ??
                                            Event_type2.Backup;
                                        // Example: volume "v1" and type text "Backup" give the key
                                        // text "v1::Backup", so all Backup events of v1 across
                                        // pages share one list.
                                        ObjectId<Tuple<ManagedVolumeSummary, Event_type2>> dbId =
                                            new ObjectId<Tuple<ManagedVolumeSummary, Event_type2>>(
                                                    $"{volume.Id}::{eventType}",
                                                    new Tuple<ManagedVolumeSummary, Event_type2>(volume, eventTypeId));
                                        if (!dic.ContainsKey(dbId))
                                        {
                                            dic.Add(dbId, new List<ManagedVolumeEventRelatedItem>());
                                        }

                                        dic[dbId].Add(vmEventRelatedItem);
                                    });
                                }
                            }
                        } while (_rubrikEventGetStream.Next(loadEvent));
                    }

                    // Runs only after all pages of this type are read; if the stream throws
                    // midway, this type's groups are never added.
                    dic.ForEach((item) =>
                    {
                        var volume = item.Key.Value.Item1;
                        var eventType = item.Key.Value.Item2;
                        var dbList = item.Value;

                        items.Add(new ManagedVolumeEventItem
                        {
                            EventType = eventType,
                            ManagedVolumeGroupSummary = volume,
                            RelatedItems = dbList
                        });
                    });
                }
                catch (Exception ex)
                {
                    // The error strategy receives a format string with the message and stack; the
                    // outer loop then moves on to the next event type, keeping items already in
                    // the bag.
                    _errorTreatmentStrategy.Execute(ex, "LoadEvent::Rubrik event logic unknown error:{0}. Stack: {1}", ex.Message, ex.StackTrace);
                }
            }

            return items;
        }
    }
}
