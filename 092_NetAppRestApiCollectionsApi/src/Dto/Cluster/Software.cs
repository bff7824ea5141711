/*
 * Holds the cluster software version string read from the "version" key.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Cluster
{   
    public class Software
    {
        [JsonProperty("version")]
        public string Version { get; set; }
    }
}
