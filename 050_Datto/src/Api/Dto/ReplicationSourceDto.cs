/*
 * Holds a replication source's "displayName".
 */
using Datto.Common;
using Newtonsoft.Json;

namespace Datto.Api.Dto
{
    public class ReplicationSourceDto
    {
        [JsonProperty("displayName")]
        public string DisplayName { get; set; }

    }
}
