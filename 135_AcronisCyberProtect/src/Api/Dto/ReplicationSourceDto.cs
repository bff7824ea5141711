/*
 * Carries just the display name of one replication plan source.
 */
using Newtonsoft.Json;

namespace AcronisCyberProtect.Api.Dto
{
    public class ReplicationSourceDto
    {
        [JsonProperty("displayName")]
        public string DisplayName { get; set; }
    }
}
