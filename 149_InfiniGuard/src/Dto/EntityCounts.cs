/*
 * Nullable counts of filesystems and volumes; each stays null when the JSON omits it.
 */
using Newtonsoft.Json;

namespace InfiniGuard.Dto
{
    public sealed class EntityCounts
    {
        [JsonProperty("filesystems")]
        public long? Filesystems { get; set; }

        [JsonProperty("volumes")]
        public long? Volumes { get; set; }
    }
}
