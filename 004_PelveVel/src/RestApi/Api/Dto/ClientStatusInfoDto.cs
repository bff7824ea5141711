namespace PelveVel.RestApi.Api.Dto
{
    using Newtonsoft.Json;
    
    /// <summary>
    /// clientStatusInfo
    /// </summary>
    public class ClientStatusInfoDto
    {
        /// <summary>
        /// vmStatus
        /// </summary>
        [JsonProperty("vmStatus")]
        public VmStatusDto[] VMStatus { get; set; }
    }
}
