/*
 * Describes one job activity with its timing, state, result, log lines, asset, host, stats,
 * policy, storage target and steps. Fields marked NullValueHandling.Ignore are left out when
 * serialized as null and keep their default when the JSON gives null. Properties without
 * JsonProperty rely on Newtonsoft's case-insensitive name matching when deserializing. IsVMWareVM
 * lets callers test the asset kind without first checking Asset for null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PowerProtectDM.Api.Dto
{
    public class JobActivityDto
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("activityInitiatedType")]
        public string ActivityInitiatedType { get; set; }

        [JsonProperty("classType")]
        public string ClassType { get; set; }

        [JsonProperty("category", NullValueHandling = NullValueHandling.Ignore)]
        public string Category { get; set; }

        /// <summary>
        /// Left null when the JSON gives no parent id.
        /// </summary>
        [JsonProperty("parentId", NullValueHandling = NullValueHandling.Ignore)]
        public string ParentId { get; set; }

        [JsonProperty("subcategory", NullValueHandling = NullValueHandling.Ignore)]
        public string Subcategory { get; set; }

        /// <summary>
        /// Timestamps stay as the raw JSON strings; no date parsing happens here, so callers must
        /// parse them.
        /// </summary>
        [JsonProperty("createTime")]
        public string CreateTime { get; set; }

        [JsonProperty("startTime")]
        public string StartTime { get; set; }

        [JsonProperty("endTime")]
        public string EndTime { get; set; }

        /// <summary>
        /// Nullable, so a missing duration stays null instead of reading as zero.
        /// </summary>
        [JsonProperty("duration", NullValueHandling = NullValueHandling.Ignore)]
        public int? Duration { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("hasChildren", NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasChildren { get; set; }

        [JsonProperty("result")]
        public JobActivityResultDto Result { get; set; }

        [JsonProperty("logInfo")]
        public JobActivityLogInfoDto LogInfo { get; set; }

        [JsonProperty("asset")]
        public AssetDto Asset { get; set; }

        public JobActivityHostDto Host { get; set; }
        public JobActivityStatsDto Stats { get; set; }
        public ProtectionPolicyDto ProtectionPolicy { get; set; }

        [JsonProperty("scheduleInfo", NullValueHandling = NullValueHandling.Ignore)]
        public ScheduleInfoDto ScheduleInfo { get; set; }
        public StorageSystemsDto StorageSystem { get; set; }
        public List<JobActivityStepsDto> Steps { get; set; }

        [JsonProperty("displayId", NullValueHandling = NullValueHandling.Ignore)]
        public string DisplayId { get; set; }

        /// <summary>
        /// Returns false when Asset is null, so a job without an asset never counts as a VMware VM;
        /// otherwise defers to AssetDto.IsVMWareVM, which checks the asset's Type.
        /// </summary>
        public bool IsVMWareVM()
        {
            if (Asset == null)
            {
                return false;
            }

            return Asset.IsVMWareVM;
        }
    }

    public class ScheduleInfoDto
    {
        public string Description { get; set; }
        public string Type { get; set; }
    }

    public class JobActivityResultDto
    {
        public string Status { get; set; }
        public string[] Summaries { get; set; }
        public JobActivityResultErrorDto Error { get; set; }
    }

    public class JobActivityResultErrorDto
    {
        public string Code { get; set; }
        public string DetailedDescription { get; set; }
        public string ExtendedReason { get; set; }
        public string Reason { get; set; }
        public string Remediation { get; set; }
    }

    public class JobActivityLogInfoDto
    {
        public string[] LogText { get; set; }
    }
    public class JobActivityStatsDto
    {
        /// <summary>
        /// All counters are nullable, so an absent figure stays null and is not confused with a
        /// real zero.
        /// </summary>
        public int? NumberOfAssets { get; set; }
        public long? AssetSizeInBytes { get; set; }
        public long? PreCompBytes { get; set; }
        public long? PostCompBytes { get; set; }
    }

    public class JobActivityHostDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class JobActivityStepsDto
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string StartTime { get; set; }
        /// <summary>
        /// A long, unlike the int JobActivityDto.Duration, so large millisecond counts fit: an int
        /// tops out at 2^31 - 1 ms, about 24.8 days.
        /// </summary>
        public long? DurationInMillis { get; set; }
        public string Status { get; set; }
    }
}
