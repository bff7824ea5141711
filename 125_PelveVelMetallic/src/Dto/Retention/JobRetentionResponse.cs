/*
 * Models the retention reply as a list of storage policies, each with a list of copies and their
 * retention days.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PelveVelMetallic.Dto.Retention
{
    public class CopyRetentionInfoDto
    {
        [JsonProperty("storagePolicyCopyName")]
        public string StoragePolicyCopyName { get; set; }

        /// <summary>
        /// Nullable, so a missing value can be skipped; GetExpirationDate takes the largest
        /// non-null value across every policy and copy.
        /// </summary>
        [JsonProperty("retentionDays")]
        public long? RetentionDays { get; set; }
    }

    public class StoragePolicyEntityDto
    {
        [JsonProperty("storagePolicyName")]
        public string StoragePolicyName { get; set; }

        [JsonProperty("storagePolicyId")]
        public long? StoragePolicyId { get; set; }

        [JsonProperty("copyRetentionInfoList")]
        public List<CopyRetentionInfoDto> CopyRetentionInfoList { get; set; }
    }

    public class JobRetentionResponse
    {
        [JsonProperty("storagePolicyRetentionInfoList")]
        public List<StoragePolicyEntityDto> StoragePolicyRetentionInfoList { get; set; }
    }
}
