/*
 * Pairs a managed-volume event summary with its event series and a thread-safe map of mapped
 * events. ObjectId and EventType return null when EventSummary is missing. HasFailed passes the
 * summary's status, which may be null, to ResultJobStatus.HasFailed.
 */
using Selrifen.Rubrik.Api;
using System.Collections.Concurrent;

namespace Selrifen.Rubrik.Models
{
    internal class ManagedVolumeEventRelatedItem
    {
        public EventSummary EventSummary { get; set; }
        public EventSeriesSummaryListResponse EventSeries { get; internal set; }
        public ConcurrentDictionary<string, Selrifen.Rubrik.Mappers.Model.ManagedVolumeEvent> Events = new ConcurrentDictionary<string, Mappers.Model.ManagedVolumeEvent>();
        internal string ObjectId()
        {
            return this.EventSummary?.ObjectId;
        }
        internal string EventType()
        {
            return this.EventSummary?.EventType;
        }
        internal bool HasFailed()
        {
            if (Selrifen.Rubrik.Mappers.Model.ResultJobStatus.HasFailed(this.EventSummary?.EventStatus))
            {
                return true;
            }
            return false;
        }
    }
}
