namespace PelveVel.RestApi.Api.ResponseModels
{
    using PelveVel.RestApi.Api.Dto;
    using Newtonsoft.Json;
    using System.Collections.Generic;

    /// <summary>
    /// commservEvents
    /// </summary>
    public class BackupJobEventsRsp
    {
        /// <summary>
        /// commservEvents
        /// </summary>
        [JsonProperty("commservEvents")]
        public List<BackupJobEventDto> JobEvents { get; set; }
    }
}
