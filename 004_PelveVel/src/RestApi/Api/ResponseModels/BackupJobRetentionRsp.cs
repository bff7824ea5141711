/*
 * Wraps the retention section held under the "jobRetention" key, which stays null when that key is
 * absent.
 */
namespace PelveVel.RestApi.Api.ResponseModels
{
    using PelveVel.RestApi.Api.Dto;
    using Newtonsoft.Json;

    public class BackupJobRetentionRsp
    {
        /// <summary>
        /// jobRetention
        /// </summary>
        [JsonProperty("jobRetention")]
        public BackupJobRetentionDto JobRetention { get; set; }
    }
}
