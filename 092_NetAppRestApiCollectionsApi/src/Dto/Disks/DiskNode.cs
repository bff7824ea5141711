/*
 * Names the node a disk belongs to, from the "name" key.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Disks
{
    public class DiskNode
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
