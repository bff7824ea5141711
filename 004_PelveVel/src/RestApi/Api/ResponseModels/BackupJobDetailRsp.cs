/*
 * Wraps the single job held under the "job" key of a job-detail response, read into
 * PelveVelJobDto.
 */
namespace PelveVel.RestApi.Api.ResponseModels
{
    using PelveVel.RestApi.Api.Dto;
    using Newtonsoft.Json;

    public class BackupJobDetailRsp
    {
        /// <summary>
        /// job
        /// </summary>
        [JsonProperty("job")]
        public PelveVelJobDto Job { get; set; }
    }
}
