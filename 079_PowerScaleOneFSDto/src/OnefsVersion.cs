/*
 * Carries the OneFS version details nested in the cluster configuration, mostly as strings.
 * Reldate is an int, so a non-numeric reldate value fails deserialization.
 */
using Newtonsoft.Json;

namespace PowerScaleOneFS.Dto
{
    public class OnefsVersion
    {

        [JsonProperty("build")]
        public string Build { get; set; }
        [JsonProperty("copyright")]
        public string Copyright { get; set; }
        [JsonProperty("reldate")]
        public int Reldate { get; set; }
        [JsonProperty("release")]
        public string Release { get; set; }
        [JsonProperty("revision")]
        public string Revision { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("version")]
        public string Version { get; set; }
    }
}
