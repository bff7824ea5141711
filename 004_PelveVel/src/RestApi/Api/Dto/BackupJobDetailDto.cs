namespace PelveVel.RestApi.Api.Dto
{
    using Newtonsoft.Json;
    
    /// <summary>
    /// The detail sections of a job. Any section is null when its key is absent, and the accessors
    /// in PelveVelJobDto check each one with null-conditional access.
    /// </summary>
    public class BackupJobDetailDto
    {
        /// <summary>
        /// clientStatusInfo
        /// </summary>
        [JsonProperty("clientStatusInfo")]
        public ClientStatusInfoDto ClientStatusInfo { get; set; }

        /// <summary>
        /// detailInfo 
        /// </summary>
        [JsonProperty("detailInfo")]
        public BackupJobDetailInfoDto DetailInfo { get; set; }

        /// <summary>
        /// generalInfo
        /// </summary>
        [JsonProperty("generalInfo")]
        public BackupJobGeneralInfoDto GeneralInfo { get; set; }

        /// <summary>
        /// progressInfo
        /// </summary>
        [JsonProperty("progressInfo")]
        public BackupJobProgressInfoDto ProgressInfo { get; set; }
    }
}
