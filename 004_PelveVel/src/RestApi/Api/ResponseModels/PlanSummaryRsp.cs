/*
 * Maps a plan summary response: the plan type string and, nested under "serverPlan", the list of
 * backup destinations.
 */
namespace PelveVel.RestApi.Api.ResponseModels
{
    using PelveVel.RestApi.Api.Dto;
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public class PlanSummaryRsp
    {
        /// <summary>
        /// Plan Type
        /// </summary>
        [JsonProperty("planType")]
        public string PlanType { get; set; }

        /// <summary>
        /// serverPlan
        /// </summary>
        [JsonProperty("serverPlan")]
        public ServerPlanRsp ServerPlanRsp { get; set; }
    }

    /// <summary>
    /// Filled only when the "serverPlan" key is present; otherwise PlanSummaryRsp.ServerPlanRsp
    /// stays null, so reaching the destinations needs a null check first.
    /// </summary>
    public class ServerPlanRsp
    {
        /// <summary>
        /// List of backup destinations
        /// </summary>
        [JsonProperty("backupDestinations")]
        public List<BackupDestinationRsp> BackupDestinationsRsp { get; set; }
    }
}
