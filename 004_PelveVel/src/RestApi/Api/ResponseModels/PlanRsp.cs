namespace PelveVel.RestApi.Api.ResponseModels
{
    using PelveVel.RestApi.Api.Dto;
    using Newtonsoft.Json;
    using System.Collections.Generic;

    /// <summary>
    /// Plan Rsp
    /// https://api.pelvevel.com/api#operation/GetPlans
    /// </summary>
    public class PlanRsp
    {
        /// <summary>
        /// plans
        /// </summary>
        [JsonProperty("plans")]
        public List<PlanDto> Plans { get; set; }
    }
}
