namespace PelveVel.RestApi.Api.Models
{
    using PelveVel.RestApi.Api.Dto;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// One page of jobs. TotalRecordsWithoutPaging is the count across all pages and is null when
    /// the server omits it.
    /// </summary>
    class BackupJobRsp
    {
        /// <summary>
        /// Backup jobs
        /// </summary>
        [JsonProperty("jobs")]
        public List<PelveVelJobDto> Jobs { get; set; }

        /// <summary>
        /// Total number of records
        /// </summary>
        [JsonProperty("totalRecordsWithoutPaging")]
        public int? TotalRecordsWithoutPaging { get; set; }
    }
}
