/*
 * Carries a storage unit's server id, path and capacity under snake_case JSON keys for Newtonsoft.
 */
using Newtonsoft.Json;

namespace Selrifen.MachineLearning.DTO
{
    public class AIStorageUnit
    {
        [JsonProperty("server_id")]
        public int ServerId { get; set; }

        [JsonProperty("path")]
        public string Path { get; set; }
        [JsonProperty("capacity")]
        public long Capacity { get; set; }
    }
}
