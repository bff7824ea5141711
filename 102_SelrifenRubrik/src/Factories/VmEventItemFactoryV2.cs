/*
 * Collects backup or in-progress job events for virtual machines through a shared event stream,
 * one stream pass per event type, instead of one request per machine. Each page is filtered
 * against the commit cache, the status rule of the active mode, the set of load event types and
 * the given machines. Kept events get their snapshot-related ids and are grouped by machine id
 * plus event type text. Once a type's stream is exhausted, each group becomes one VmEventItem.
 * MediaInventory mode returns an empty bag.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.Rubrik.Adapters;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Model;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Streams;

#endregion

namespace Selrifen.Rubrik.Factories
{
    /// <inheritdoc />
    internal class VmEventItemFactoryV2 : IVmEventItemFactory
    {
        private readonly BackupUpdateType _backupUpdateType;
        private ICacheService _cacheService;
        private RubrikService _rubrikService;
        /// <summary>
        /// The stream keeps its own paging state between Start, Current, Iteration and Next, so the
        /// calls must follow that order for one event type at a time.
        /// </summary>
        private RubrikEventGetStream _rubrikEventGetStream;

        public VmEventItemFactoryV2(BackupUpdateType backupUpdateType, ICacheService cacheService,
            RubrikService rubrikService, RubrikEventGetStream rubrikEventGetStream)
        {
            _rubrikEventGetStream = rubrikEventGetStream;
            _rubrikService = rubrikService;
            _backupUpdateType = backupUpdateType;
            _cacheService = cacheService;
        }

        /// <inheritdoc />
        public ConcurrentBag<VmEventItem> GetVmEvents(ConcurrentDictionary<string, VirtualMachineSummary> machines)
        {
            var items = new ConcurrentBag<VmEventItem>();

            if (_backupUpdateType == BackupUpdateType.MediaInventory)
            {
                return items;
            }

            // Event types are keyed by their ToString text so that event type strings from the API
            // can be matched. A repeated entry in LoadEventTypes makes Add throw before any
            // loading starts.
            var loadEvents = new Dictionary<string, Event_type2>();

            Constants.LoadEventTypes.ForEach(item => { loadEvents.Add(item.ToString(), item); });

            foreach (var eventType in loadEvents.Values)
            {
                Logger.LogDomInfo("VmEventItemFactoryV2::GetVmEvents for " + eventType + " events.");
                try
                {
                    // The grouping is rebuilt for each event type, so groups never mix types.
                    var dic = new Dictionary<ObjectId<Tuple<VirtualMachineSummary, Event_type2>>,
                        List<VmEventRelatedItem>>();

                    // When Start returns false for a type, nothing is added for that type.
                    if (_rubrikEventGetStream.Start(eventType))
                    {
                        // For each iteration (each one is a group of data with a max of e.g 200..)
                        do
                        {
                            var events = _rubrikEventGetStream.Current();
                            // The iteration object
                            Logger.LogInfo(
                                $"VmEventItemFactoryV2::GetVmEvents iteration {_rubrikEventGetStream.Iteration()}: {events?.Data?.Count} of {events?.Total}");


                            // A deferred query; the committed-series check runs again each time it
                            // is enumerated.
                            var all = events?.Data?.Select(e => e.EventSummary)?.Where(t => { return !_cacheService.IsCommitted(t.EventSeriesId); });

                            // A null event type or object id is replaced with an empty string,
                            // because ContainsKey throws on a null key.
                            var bEvents = all?.Where(t =>
                                ((_backupUpdateType == BackupUpdateType.BackupLog && ResultJobStatus.HasResultStatus(t.EventStatus)) ||
                                 (_backupUpdateType == BackupUpdateType.InProgressJobs && InProgressJobStatus.HasProgressStatus(t.EventStatus)))
                                && loadEvents.ContainsKey(t.EventType ?? "")
                                && machines.ContainsKey(t.ObjectId ?? ""));
                            

                            if (bEvents != null && bEvents.Any())
                            {
                                var eventRelatedItems = bEvents
                                    .Select(t => new VmEventRelatedItem { EventSummary = t }).ToList();
                                // The items are built once, so this pass sets RelatedIds on the
                                // same objects that are grouped below.
                                eventRelatedItems.ForEach(relatedItem =>
                                {
                                    var e = relatedItem.EventSummary;

                                    var relIds = _rubrikService.GetListOfRelId(e.EventInfo) ??
                                                 new List<string>();
                                    relIds = relIds.Where(t => t.StartsWith("Snapshot:::")).ToList();
                                    relatedItem.RelatedIds = relIds ?? new List<string>();
                                });

                                var vmEventRelatedItems = eventRelatedItems.ToList();
                                if (vmEventRelatedItems?.Count > 0)
                                {
                                    vmEventRelatedItems.ForEach(vmEventRelatedItem =>
                                    {
                                        // The object id and event type are read from the related
                                        // item through helpers. Items with no id, an unknown
                                        // machine or an event type outside loadEvents are skipped.
                                        var virtualMachineId = vmEventRelatedItem.ObjectId();
                                        if (string.IsNullOrEmpty(virtualMachineId))
                                            return;
                                        var virtualMachine = machines.ContainsKey(virtualMachineId)
                                            ? machines[virtualMachineId]
                                            : null;
                                        if (virtualMachine == null)
                                            return;
                                        var eventType2Text = vmEventRelatedItem.EventType();
                                        if (string.IsNullOrEmpty(eventType2Text))
                                            return;
                                        if (!loadEvents.ContainsKey(eventType2Text)) return;
                                        // If the text cannot be converted, the tuple uses Backup;
                                        // the key string still uses the original text.
                                        var eventType2 =
                                            EventTypeAdapter.Convert(eventType2Text) ?? Event_type2.Backup;
                                        // For example, machine "vm-1" with type text "Backup"
                                        // gives the key "vm-1::Backup", and all its events across
                                        // pages go into one list.
                                        var key = new ObjectId<Tuple<VirtualMachineSummary, Event_type2>>(
                                            virtualMachine.Id + "::" + eventType2Text,
                                            new Tuple<VirtualMachineSummary, Event_type2>(virtualMachine,
                                                eventType2));
                                        if (!dic.ContainsKey(key)) dic[key] = new List<VmEventRelatedItem>();
                                        dic[key].Add(vmEventRelatedItem);
                                    });
                                }
                            }

                        } while (_rubrikEventGetStream.Next(eventType));
                        
                        // Items are added only after the whole stream for this type has been read,
                        // so each machine and type gives at most one VmEventItem.
                        dic.ForEach(item =>
                        {
                            var t = item.Key.Value;
                            var eventRelatedPairs = item.Value;
                            items.Add(new VmEventItem
                            {
                                EventType = t.Item2, VirtualMachine = t.Item1, VmRelatedItems = eventRelatedPairs
                            });
                        });
                    }
                }
                catch (Exception e)
                {
                    // A failure drops every group collected so far for this event type, because
                    // none were added yet. The loop then moves on to the next type.
                    Logger.LogWarn("VmEventItemFactoryV2::GetVmEvents logic unknown error:{0}. Stack: {1}", e.Message,
                        e.StackTrace);
                }
            }

            return items;
        }
    }
}
