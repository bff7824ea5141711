/*
 * Replication plan list; it does not derive from GeneralRsp, so it has no pagination.
 */
using Datto.Api.Dto;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Datto.Api.ResponseModels
{
    public class ReplicationPlanRsp
    {
        [JsonProperty("items")]
        public List<ReplicationPlanDto> ReplicationPlans { get; set; }
    }
}
