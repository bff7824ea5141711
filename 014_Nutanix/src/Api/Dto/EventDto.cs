/*
 * Maps one protection domain event from JSON, then carries the domain and its snapshots, which the
 * client attaches.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Nutanix.Api.Dto
{
    public class EventDto
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("created_time_stamp_in_usecs")]
        public long CreatedTimeStampInUsecs { get; set; }
        /// <summary>
        /// Nullable, so an absent or null value in the JSON stays null rather than 0.
        /// </summary>
        [JsonProperty("resolved_time_stamp_in_usecs")]
        public long? ResolvedTimeStampInUsecs { get; set; }
        [JsonProperty("cluster_uuid")]
        public string ClusterUuid { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
        [JsonProperty("context_types")]
        public List<string> ContextTypes { get; set; }
        [JsonProperty("context_values")]
        public List<string> ContextValues { get; set; }
        /// <summary>
        /// GetAllEventsAndAlerts sets this and SnapshotDtos. All events of one domain share the
        /// same snapshot list instance.
        /// </summary>
        public ProtectionDomainDto ProtectionDomainDto { get; set; }
        public List<SnapshotDto> SnapshotDtos { get; set; }
    }
}
