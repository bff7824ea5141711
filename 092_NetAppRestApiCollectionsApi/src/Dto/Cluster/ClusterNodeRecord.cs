/*
 * One node entry of the cluster, keeping only its model and serial number strings.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Cluster
{
    public class ClusterNodeRecord
    {
        [JsonProperty("model")]
        public string Model { get; set; }

        [JsonProperty("serial_number")]
        public string SerialNumber { get; set; }
    }
}
