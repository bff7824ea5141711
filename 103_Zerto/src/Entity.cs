/*
 * Holds four integer values that Json.NET reads from the JSON properties Source, Protected, Target
 * and Recovery.
 */
using Newtonsoft.Json;

namespace Zerto
{
    public class Entity
    {
        [JsonProperty("Source")]
        public int Source { get; set; }
        [JsonProperty("Protected")]
        public int Protected { get; set; }
        [JsonProperty("Target")]
        public int Target { get; set; }
        [JsonProperty("Recovery")]
        public int Recovery { get; set; }
    }
}
