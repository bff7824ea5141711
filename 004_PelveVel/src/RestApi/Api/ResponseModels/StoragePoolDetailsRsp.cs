namespace PelveVel.RestApi.Api.ResponseModels
{
    using PelveVel.RestApi.Api.Dto;
    using Newtonsoft.Json;

    /// <summary>
    /// StoragePoolDetailsRsp
    /// </summary>
    public class StoragePoolDetailsRsp
    {
        /// <summary>
        /// storagePoolDetails
        /// </summary>
        [JsonProperty("storagePoolDetails")]
        public StoragePoolDetailsDto StoragePoolDetails { get; set; }
    }
}
