/*
 * Describes one cluster node entry in the configuration's devices array, with its devid, guid, up
 * flag and lnn.
 */
using Newtonsoft.Json;

namespace PowerScaleOneFS.Dto
{
    public class Device
    {

        [JsonProperty("devid")]
        public int Devid { get; set; }
        [JsonProperty("guid")]
        public string Guid { get; set; }
        [JsonProperty("is_up")]
        public bool IsUp { get; set; }
        [JsonProperty("lnn")]
        public int Lnn { get; set; }
    }
}
