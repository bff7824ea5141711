/*
 * Holds the "policyName" value of a replication context.
 */
using Datto.Common;
using Newtonsoft.Json;

namespace Datto.Api.Dto
{
    public class ReplicateionContextDto
    {
        [JsonProperty("policyName")]
        public string PolicyName { get; set; }
    }
}
