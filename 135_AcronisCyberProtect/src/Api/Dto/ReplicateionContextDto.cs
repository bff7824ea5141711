/*
 * Binds the policy name from a replication context's "policyName" key.
 */
using Newtonsoft.Json;

namespace AcronisCyberProtect.Api.Dto
{
    public class ReplicateionContextDto
    {
        [JsonProperty("policyName")]
        public string PolicyName { get; set; }
    }
}
