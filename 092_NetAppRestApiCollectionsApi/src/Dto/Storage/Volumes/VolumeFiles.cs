/*
 * File usage count of a volume, read from the "used" key.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Storage.Volumes
{
    public class VolumeFiles
    {
        [JsonProperty("used")]
        public long Used { get; set; }
    }
}
