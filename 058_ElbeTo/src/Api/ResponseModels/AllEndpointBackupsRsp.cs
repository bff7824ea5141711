/*
 * One page of endpoint backup records, with the total size and next-page token. The JSON array is
 * named backups.
 */
using System.Collections.Generic;
using ElbeTo.Api.Dto;
using Newtonsoft.Json;

namespace ElbeTo.Api.ResponseModels
{
    public class AllEndpointBackupsRsp
    {
        [JsonProperty("totalSize")]
        public int TotalSize { get; set; }

        [JsonProperty("nextPageToken")]
        public string NextPageToken { get; set; }

        [JsonProperty("backups")]
        public List<EndpointBackupDto> EndpointBackups { get; set; }
    }
}
