/*
 * Maps the file-system status reply as a tree. FileSystemsResponse holds status strings, uptime,
 * partition usage, cleaning info, detailed space info, key/value options and links. Cleaning info
 * splits into a file-system branch, with dates, throttle and schedule, and a cloud branch with
 * status only. Detailed space info is two separate lists that share a tier string rather than
 * being nested per tier. Numeric and boolean members are non-nullable, so a key missing from the
 * JSON leaves 0 or false, which looks the same as a reported zero.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DataDomain.Dto.Storage
{
    public class FileSystemsResponse
    {
        [JsonProperty("hostname")]
        public string Hostname { get; set; }

        [JsonProperty("fs_status")]
        public string FsStatus { get; set; }

        [JsonProperty("fs_clean_status")]
        public string FsCleanStatus { get; set; }

        /// <summary>
        /// This is null when fs_cleaning_info is absent, so a walk down to
        /// FsCleaningInfo.FilesysCleanInfo.CleaningDates needs a null check at every level.
        /// </summary>
        [JsonProperty("fs_cleaning_info")]
        public FsCleaningInfo FsCleaningInfo { get; set; }

        [JsonProperty("fs_expand_status")]
        public string FsExpandStatus { get; set; }

        /// <summary>
        /// Uptime is held as long here, while SystemResponse.UptimeSecs is an int.
        /// </summary>
        [JsonProperty("fs_uptime_secs")]
        public long FsUptimeSecs { get; set; }

        [JsonProperty("cm_partitions")]
        public CmPartitions CmPartitions { get; set; }

        [JsonProperty("fs_detailed_space_info")]
        public FsDetailedSpaceInfo FsDetailedSpaceInfo { get; set; }

        /// <summary>
        /// Options arrive as a list of string key/value pairs rather than typed members. Finding
        /// one means scanning the list by Key, and duplicate keys are kept as separate entries.
        /// </summary>
        [JsonProperty("fs_options")]
        public List<FsOption> FsOptions { get; set; }

        [JsonProperty("link")]
        public List<Link> Link { get; set; }
    }

    /// <summary>
    /// Epoch values are held as int, so they must fit in 32 bits (at most 2,147,483,647). A larger
    /// JSON number makes deserialization fail rather than wrap.
    /// </summary>
    public class CleaningDates
    {
        [JsonProperty("start_epoch")]
        public int StartEpoch { get; set; }

        [JsonProperty("end_epoch")]
        public int EndEpoch { get; set; }

        [JsonProperty("success_epoch")]
        public int SuccessEpoch { get; set; }
    }

    /// <summary>
    /// Cloud-tier cleaning carries only status strings and an abort flag. Unlike FilesysCleanInfo,
    /// it has no dates, throttle or schedule.
    /// </summary>
    public class CloudCleanInfo
    {
        [JsonProperty("cleaning_status")]
        public string CleaningStatus { get; set; }

        [JsonProperty("is_aborted")]
        public bool IsAborted { get; set; }

        [JsonProperty("operation_status")]
        public string OperationStatus { get; set; }
    }

    /// <summary>
    /// Sizes for the ddvar, ddvar core and db partitions are held as long, with their percentages
    /// as int. SystemTierSpaceInfo repeats the ddvar names as double, so the same figure differs in
    /// type between the two classes.
    /// </summary>
    public class CmPartitions
    {
        [JsonProperty("ddvar_total")]
        public long DdvarTotal { get; set; }

        [JsonProperty("ddvar_used")]
        public long DdvarUsed { get; set; }

        [JsonProperty("ddvar_avail")]
        public long DdvarAvail { get; set; }

        [JsonProperty("ddvar_percent_used")]
        public int DdvarPercentUsed { get; set; }

        [JsonProperty("ddvar_core_total")]
        public long DdvarCoreTotal { get; set; }

        [JsonProperty("ddvar_core_used")]
        public long DdvarCoreUsed { get; set; }

        [JsonProperty("ddvar_core_avail")]
        public long DdvarCoreAvail { get; set; }

        [JsonProperty("ddvar_core_percent_used")]
        public int DdvarCorePercentUsed { get; set; }

        [JsonProperty("db_total")]
        public long DbTotal { get; set; }

        [JsonProperty("db_used")]
        public long DbUsed { get; set; }

        [JsonProperty("db_avail")]
        public long DbAvail { get; set; }

        [JsonProperty("db_percent_used")]
        public int DbPercentUsed { get; set; }
    }

    public class FilesysCleanInfo
    {
        [JsonProperty("cleaning_status")]
        public string CleaningStatus { get; set; }

        [JsonProperty("cleaning_dates")]
        public CleaningDates CleaningDates { get; set; }

        [JsonProperty("is_aborted")]
        public bool IsAborted { get; set; }

        [JsonProperty("throttle")]
        public int Throttle { get; set; }

        [JsonProperty("schedule")]
        public Schedule Schedule { get; set; }
    }

    public class FsCleaningInfo
    {
        [JsonProperty("filesys_clean_info")]
        public FilesysCleanInfo FilesysCleanInfo { get; set; }

        [JsonProperty("cloud_clean_info")]
        public CloudCleanInfo CloudCleanInfo { get; set; }
    }

    /// <summary>
    /// Both lists are keyed only by their Tier string. Pairing a tier's capacity limit with its
    /// space info means matching Tier values across the two lists, and either list is null if its
    /// key is absent.
    /// </summary>
    public class FsDetailedSpaceInfo
    {
        [JsonProperty("system_tier_maximum_supported_capacity")]
        public List<SystemTierMaximumSupportedCapacity> SystemTierMaximumSupportedCapacity { get; set; }

        [JsonProperty("system_tier_space_info")]
        public List<SystemTierSpaceInfo> SystemTierSpaceInfo { get; set; }
    }

    public class FsOption
    {
        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// Occurrence and Time stay as raw strings; nothing here parses them into a schedule or a clock
    /// time.
    /// </summary>
    public class Schedule
    {
        [JsonProperty("occurrence")]
        public string Occurrence { get; set; }

        [JsonProperty("time")]
        public string Time { get; set; }
    }

    public class SystemTierMaximumSupportedCapacity
    {
        [JsonProperty("tier")]
        public string Tier { get; set; }

        [JsonProperty("max_supported_capacity")]
        public long MaxSupportedCapacity { get; set; }
    }

    /// <summary>
    /// Per-tier space figures are held as double, so both whole and fractional JSON numbers
    /// deserialize. The dc_* members and vs_used have no counterpart in CmPartitions, while the
    /// ddvar_* members repeat its partition names.
    /// </summary>
    public class SystemTierSpaceInfo
    {
        [JsonProperty("tier")]
        public string Tier { get; set; }

        [JsonProperty("dc_total")]
        public double DcTotal { get; set; }

        [JsonProperty("dc_used")]
        public double DcUsed { get; set; }

        [JsonProperty("dc_avail")]
        public double DcAvail { get; set; }

        [JsonProperty("dc_use")]
        public double DcUse { get; set; }

        [JsonProperty("vs_used")]
        public double VsUsed { get; set; }

        [JsonProperty("dc_credit")]
        public double DcCredit { get; set; }

        [JsonProperty("ddvar_total")]
        public double DdvarTotal { get; set; }

        [JsonProperty("ddvar_used")]
        public double DdvarUsed { get; set; }

        [JsonProperty("ddvar_avail")]
        public double DdvarAvail { get; set; }

        [JsonProperty("ddvar_use")]
        public double DdvarUse { get; set; }

        [JsonProperty("ddvar_core_total")]
        public double DdvarCoreTotal { get; set; }

        [JsonProperty("ddvar_core_used")]
        public double DdvarCoreUsed { get; set; }

        [JsonProperty("ddvar_core_avail")]
        public double DdvarCoreAvail { get; set; }

        [JsonProperty("ddvar_core_use")]
        public double DdvarCoreUse { get; set; }
    }
}
