/*
 * Replication plan with id, name, scheme and source list, each mapped by its JSON key through
 * Newtonsoft attributes.
 */
using Datto.Common;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Datto.Api.Dto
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
