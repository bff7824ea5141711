/*
 * Shape of a replication plan: its id, name, source display names, and a scheme whose schedule
 * carries only a type string.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace AcronisCyberProtect.Api.Dto
{
    public class ReplicationPlanDto
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("sources")]
        public List<ReplicationSourceDto> Sources { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("scheme")]
        public ReplicationPlanSchemeDto Scheme { get; set; }
    }
}
