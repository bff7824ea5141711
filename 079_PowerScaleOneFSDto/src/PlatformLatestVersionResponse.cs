/*
 * Reads the "latest" key of a platform version response as a string.
 */
using Newtonsoft.Json;

namespace PowerScaleOneFS.Dto
{
    public class PlatformLatestVersionResponse
    {

        [JsonProperty("latest")]
        public string Latest { get; set; }
    }
}
