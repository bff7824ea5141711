namespace PelveVel.RestApi.Api.ResponseModels
{
    using System.Collections.Generic;
    using PelveVel.RestApi.Api.Dto;

    /// <summary>
    /// MediaAgentsEntityRsp
    /// </summary>
    public class MediaAgentRsp
    {
        /// <summary>
        /// mediaAgentList
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mediaAgentList")]
        public List<MediaAgentDto> MediaAgents { get; set; }
    }
}
