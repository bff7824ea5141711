using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.Rubrik.Mappers.Model
{
    /// <summary>
    /// General event class that all other events should inherit from
    /// General event properties only
    /// </summary>
    public class RubrikEventBase
    {
        private List<EventSeriesSummary> _eventSeries;

        /// <summary>
        /// The main event object from Rubrik server
        /// </summary>
        public EventSummary Event { get; set; }

        /// <summary>
        /// Response holding event series from Rubrik server
        /// </summary>
        public EventSeriesSummaryListResponse EventSeriesSummary { get; set; }

        /// <summary>
        /// List of event series will provide the parent child relationship - Only available for Log backups
        /// </summary>
        public List<EventSeriesSummary> EventSeries
        {
            // A list set explicitly wins. Otherwise a new list is built on every read, so changes
            // to the returned list are not kept.
            get => _eventSeries ?? EventSeriesSummary?.Data?.ToList();
            set => _eventSeries = value;
        }

        /// <summary>
        /// Stores the snapshot storage stats
        /// </summary>
        public SnapshotStorageStats SnapshotStats { get; set; }

        /// <summary>
        /// Used to determine if statistics needed - only available for backups
        /// </summary>
        public Event_type2 EventType { get; set; }

        /// <summary>
        /// Added to determine if a job has failed, given multiple top level status values
        /// </summary>
        /// <returns></returns>
        public bool HasFailed()=> Event?.EventStatus is "Failure" or "Error" or "Canceled" or "Canceling";
    }

    /// <summary>
    /// Generic event class that all other events should inherit from
    /// Use this class if event has a corresponding snapshot object
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class RubrikEventBase<T> : RubrikEventBase where T : class, new()
    {
        /// <summary>
        /// The specific object type that matches the event - used for pulling statistics information
        /// Only used if the event has a corresponding snapshot
        /// </summary>
        public T BackupObject { get; set; }
    }
}
