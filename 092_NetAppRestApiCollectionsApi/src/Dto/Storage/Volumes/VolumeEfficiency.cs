/*
 * Wraps the volume's space savings under the "space_savings" key.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Storage.Volumes
{
    public class VolumeEfficiency
    {
        [JsonProperty("space_savings")]
        public SpaceSavings SpaceSavings { get; set; }
    }
}
