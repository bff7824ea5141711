/*
 * Maps one alert from a protection domain alerts response. Most fields come from JSON by the
 * attribute names. ProtectionDomainDto is filled afterwards.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Nutanix.Api.Dto
{
    public class AlertDto
    {
        [JsonProperty("alert_type_uuid")]
        public string AlertTypeUuid { get; set; }
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("lastOccurrenceTimeStampInUsecs")]
        public long LastOccurenceTimeStampInUsecs { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
        [JsonProperty("contextTypes")]
        public List<string> ContextTypes { get; set; }
        [JsonProperty("contextValues")]
        public List<string> ContextValues { get; set; }
        /// <summary>
        /// GetAllEventsAndAlerts sets this to the domain whose alerts URL returned the alert.
        /// </summary>
        public ProtectionDomainDto ProtectionDomainDto { get; set; }
    }
}
