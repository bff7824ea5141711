/*
 * Holds the latest API version string, which fills the version slot in method URLs.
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
