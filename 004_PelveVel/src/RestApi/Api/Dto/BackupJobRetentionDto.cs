/*
 * Wraps the storagePolicyRetentionInfoList JSON array as storage policy entries; a missing key
 * leaves the list null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PelveVel.RestApi.Api.Dto{
    public class BackupJobRetentionDto {
        [JsonProperty( "storagePolicyRetentionInfoList" )]
        public List<StoragePolicyEntityDto> StoragePolicyRetentionInfoList {
            get;
            set;
        }
    }
}
