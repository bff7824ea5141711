/*
 * Flag for whether volume encryption is enabled; false when the key is absent.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Storage.Volumes
{
    public class VolumeEncryption
    {
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }
    }
}
