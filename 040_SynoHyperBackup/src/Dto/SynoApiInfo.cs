/*
 * Json.NET container for one API-info entry: the endpoint path plus the minimum and maximum
 * supported version numbers.
 */
using Newtonsoft.Json;

namespace SynoHyperBackup.Dto
{
    public class SynoAPIInfo
    {
        [JsonProperty("path")]
        public string Path { get; set; }
        [JsonProperty("minVersion")]
        public int MinVersion { get; set; }
        [JsonProperty("maxVersion")]
        public int MaxVersion { get; set; }
    }
}
