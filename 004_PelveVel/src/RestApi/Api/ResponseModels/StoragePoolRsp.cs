namespace PelveVel.RestApi.Api.ResponseModels
{
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using PelveVel.RestApi.Api.Dto;

    /// <summary>
    /// StoragePoolListRsp
    /// </summary>
    public class StoragePoolRsp
    {
        /// <summary>
        /// storagePoolList
        /// </summary>
        [JsonProperty("storagePoolList")]
        public List<StoragePoolDto> StoragePools { get; set; }
    }
}
