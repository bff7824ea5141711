namespace PelveVel.RestApi.Api.ResponseModels
{
    using PelveVel.RestApi.Api.Dto;
    using Newtonsoft.Json;
    using System.Collections.Generic;

    /// <summary>
    /// The RSP model 
    /// </summary>
    public class StoragePolicyRsp
    {
        /// <summary>
        /// List of policies
        /// </summary>
        [JsonProperty("policies")]
        public List<StoragePolicyDto> Policies { get; set; }
    }
}
