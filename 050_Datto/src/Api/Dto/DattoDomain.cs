/*
 * Carries only the "saasCustomerId" value read from JSON.
 */
using Newtonsoft.Json;

namespace Datto.Api.Dto
{
    public class DattoDomain
    {
        [JsonProperty("saasCustomerId")]
        public string SaasCustomerId { get; set; }
    }
}
