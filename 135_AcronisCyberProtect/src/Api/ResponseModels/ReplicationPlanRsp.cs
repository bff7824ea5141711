/*
 * Response holding the list of replication plans under the JSON key items.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

using AcronisCyberProtect.Api.Dto;

namespace AcronisCyberProtect.Api.ResponseModels
{
    public class ReplicationPlanRsp
    {
        [JsonProperty("items")]
        public List<ReplicationPlanDto> ReplicationPlans { get; set; }
    }
}
