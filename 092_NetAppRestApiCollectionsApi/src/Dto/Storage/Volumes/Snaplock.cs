/*
 * Snaplock settings of a volume: its type string and nested minimum and maximum retention.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Storage.Volumes
{
    public class Snaplock
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("retention")]
        public SnaplockRetention Retention { get; set; }
    }
}
