/*
 * Collects volume group events from the Rubrik event stream and groups them by volume group and
 * event type. For each configured event type it pages through the stream and drops events that are
 * already committed in the cache, whose status does not fit the update type, or that belong to
 * unknown volumes. It keeps only snapshot related ids. Groups become VolumeEventItem records once
 * paging for that type ends, and failures are logged per type.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.Rubrik.Adapters;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Model;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Streams;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.Rubrik.Factories
{
    internal class VolumeEventItemFactory
    {
        private RubrikEventGetStream _rubrikEventGetStream;
        private RubrikService _rubrikService;
        private readonly BackupUpdateType _backupUpdateType;
        private readonly JobRequestParams _jobRequestParams;
        private ICacheService _cacheService;

        public VolumeEventItemFactory(BackupUpdateType backupUpdateType, JobRequestParams jobRequestParams, ICacheService cacheService, RubrikService rubrikService, RubrikEventGetStream rubrikEventGetStream)
        {
            _rubrikEventGetStream = rubrikEventGetStream;
            _rubrikService = rubrikService;
            _backupUpdateType = backupUpdateType;
            _jobRequestParams = jobRequestParams;
            _cacheService = cacheService;
        }

        public ConcurrentBag<VolumeEventItem> GetEvents(ConcurrentDictionary<string, VolumeGroupSummary> volumes)
        {
            var items = new ConcurrentBag<VolumeEventItem>();

            // Media inventory runs collect no events and return an empty bag at once.
            if (_backupUpdateType == BackupUpdateType.MediaInventory)
            {
                return new ConcurrentBag<VolumeEventItem>();
            }

            // Keyed by the event type's name, because summaries carry the type as a string;
            // Dictionary.Add throws if LoadEventTypes repeats a name, and this throw happens
            // outside the try.
            var loadEvents = new Dictionary<string, Event_type2>();

            Constants.LoadEventTypes.ForEach(item =>
            {
                loadEvents.Add(item.ToString(), item);
            });

            foreach (Event_type2 eventType in loadEvents.Values)
            {
                Logger.LogDomInfo("VolumeEventItemFactory::Getting " + eventType.ToString() + " events.");

                try
                {
                    // Groups are rebuilt for each event type and become items only after the last
                    // page, so an exception mid-stream discards that type's partial groups.
                    var dic = new Dictionary<ObjectId<Tuple<VolumeGroupSummary, Event_type2>>, List<VolumeEventRelatedItem>>();

                    // When Start returns false this type contributes no items; otherwise Current
                    // is read for each page until Next returns false.
                    if (_rubrikEventGetStream.Start(eventType))
                    {
                        do
                        {
                            var eventSummaryListResponse = _rubrikEventGetStream.Current();

                            Logger.LogInfo($"{nameof(VolumeEventItemFactory)}::Loading events iteration {_rubrikEventGetStream.Iteration()}: {eventSummaryListResponse?.Data?.Count} of {eventSummaryListResponse?.Total}");

                            // Backup log runs keep events with a result status, in-progress runs
                            // keep events with a progress status, and any other update type keeps
                            // none. The query is lazy, so Any and the Select below each rerun the
                            // filters, including the IsCommitted lookups.
                            var results = eventSummaryListResponse?.Data?
                                .Select(e => e?.EventSummary)?
                                .Where(t => !_cacheService.IsCommitted(t?.EventSeriesId))
                                .Where(t => (
                                    (this._backupUpdateType == BackupUpdateType.BackupLog && ResultJobStatus.HasResultStatus(t?.EventStatus)) ||
                                    (this._backupUpdateType == BackupUpdateType.InProgressJobs && InProgressJobStatus.HasProgressStatus(t?.EventStatus))) &&
                                    loadEvents.ContainsKey(t?.EventType ?? "") && volumes.ContainsKey(t?.ObjectId ?? ""));

                            if (results != null && results.Any())
                            {
                                var relatedItems = results.Select(t => new VolumeEventRelatedItem()
                                {
                                    EventSummary = t
                                }).ToList();

                                relatedItems?.ForEach(relatedItem =>
                                {
                                    EventSummary e = relatedItem?.EventSummary;
                                    var relatedIds = _rubrikService.GetListOfRelId(e?.EventInfo) ?? new List<string>();
                                    // An id without the Snapshot::: prefix is dropped; a null list
                                    // from GetListOfRelId is first replaced by an empty one.
                                    relatedIds = relatedIds?.Where(t => t.StartsWith("Snapshot:::"))?.ToList();
                                    relatedItem.RelatedIds = relatedIds ?? new List<string>();
                                });

                                var volumeEventRelatedItems = relatedItems?.ToList();

                                if (volumeEventRelatedItems != null && volumeEventRelatedItems?.Count > 0)
                                {
                                    volumeEventRelatedItems.ForEach(vmEventRelatedItem =>
                                    {
                                        // These checks repeat the stream filter for each item,
                                        // returning from the lambda to skip entries with no object
                                        // id, an unknown volume or an unloaded type.
                                        var volumeId = vmEventRelatedItem?.ObjectId();

                                        if(string.IsNullOrEmpty(volumeId))
                                        {
                                            return;
                                        }

                                        VolumeGroupSummary volume = volumes.ContainsKey(volumeId) ? volumes[volumeId] : null;

                                        if (volume == null)
                                        {
                                            return;
                                        }

                                        var eventTypeString = vmEventRelatedItem?.EventType();

                                        if (string.IsNullOrEmpty(eventTypeString))
                                        {
                                            return;
                                        }

                                        if (!loadEvents.ContainsKey(eventTypeString))
                                        {
                                            return;
                                        }

                                        // If the adapter cannot convert the type string, the entry
                                        // is filed under Backup, while the key string still uses
                                        // the original text.
                                        Event_type2 eventTypeLocal = EventTypeAdapter.Convert(eventTypeString).GetValueOrDefault(Event_type2.Backup);
                                        // The key's id joins the volume id and the type string,
                                        // e.g. "vg1" and "Backup" give "vg1::Backup"; the tuple
                                        // keeps the volume and the parsed type for building the
                                        // item.
                                        var key = new ObjectId<Tuple<VolumeGroupSummary, Event_type2>>(volume?.Id + "::" + eventTypeString, new Tuple<VolumeGroupSummary, Event_type2>(volume, eventTypeLocal));

                                        if (!dic.ContainsKey(key))
                                        {
                                            dic[key] = new List<VolumeEventRelatedItem>();
                                        }

                                        dic[key].Add(vmEventRelatedItem);
                                    });
                                }
                            }
                        } while (_rubrikEventGetStream.Next(eventType));

                        dic?.ForEach(item =>
                        {
                            ObjectId<Tuple<VolumeGroupSummary, Event_type2>> attribs = item.Key;
                            List<VolumeEventRelatedItem> events = item.Value;

                            // Each group becomes one item holding the volume, its event type and
                            // all its related events.
                            items.Add(new VolumeEventItem() { EventType = attribs.Value.Item2, VolumeGroupSummary = attribs.Value.Item1, RelatedItems = events });
                        });
                    }

                }
                catch (Exception ex)
                {
                    // The error is logged and swallowed, so the loop continues with the next event
                    // type and the method still returns what was collected.
                    Logger.LogDomError("Failed during Volume::GetEvents. Ex: {0} - Stack: {1}", ex.Message, ex.StackTrace);
                }
            }

            return items;
        }
    }
}
