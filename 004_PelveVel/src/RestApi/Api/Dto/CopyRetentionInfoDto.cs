namespace PelveVel.RestApi.Api.Dto
{
    using Newtonsoft.Json;

    /// <summary>
    /// copyRetentionInfo
    /// </summary>
    public class CopyRetentionInfoDto
    {
        /// <summary>
        /// storagePolicyCopyName
        /// </summary>
        [JsonProperty("storagePolicyCopyName")]
        public string StoragePolicyCopyName { get; set; }

        /// <summary>
        /// retentionDays
        /// </summary>
        [JsonProperty("retentionDays")]
        public long? RetentionDays { get; set; }
    }
}
