/*
 * Holds the cluster timezone nested in the configuration response: abbreviation, custom value,
 * name and path, all as strings.
 */
using Newtonsoft.Json;

namespace PowerScaleOneFS.Dto
{
    public class Timezone
    {

        [JsonProperty("abbreviation")]
        public string Abbreviation { get; set; }
        [JsonProperty("custom")]
        public string Custom { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("path")]
        public string Path { get; set; }
    }
}
