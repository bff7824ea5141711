namespace PelveVel.RestApi.Api.ResponseModels
{
    using PelveVel.RestApi.Api.Dto;
    using Newtonsoft.Json;
    using System.Collections.Generic;

    /// <summary>
    /// BackupPlansRsp
    /// </summary>
    public class BackupPlanRsp
    {
        /// <summary>
        /// plans
        /// </summary>
        [JsonProperty("plans")]
        public List<BackupPlanDto> Plans { get; set; }
    }
}
