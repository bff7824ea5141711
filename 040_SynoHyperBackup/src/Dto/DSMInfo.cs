/*
 * Plain Json.NET containers for system replies: DSMVersionInfo holds the model and version fields,
 * and DSMServerName holds the reported hostname.
 */
using Newtonsoft.Json;

namespace SynoHyperBackup.Dto
{

    public class DSMVersionInfo
    {
        [JsonProperty("model")]
        public string Model { get; set; }
        [JsonProperty("version")]
        public string Version { get; set; }
        [JsonProperty("version_string")]
        public string VersionString { get; set; }
    }

    public class DSMServerName
    {
        [JsonProperty("hostname")]
        public string Hostname { get; set; }
    }
}
