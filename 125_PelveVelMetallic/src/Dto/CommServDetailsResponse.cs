/*
 * Carries the version text read from a single JSON field.
 */
using Newtonsoft.Json;

namespace PelveVelMetallic.Dto
{
    public class CommServDetailsResponse
    {
        [JsonProperty("csVersionInfo")]
        public string CsVersionInfo { get; set; }
    }
}
