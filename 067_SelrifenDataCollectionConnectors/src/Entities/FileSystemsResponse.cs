using JetBrains.Annotations;
using Newtonsoft.Json;
using DataDomain.Dto;

namespace Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;

/// <summary>
/// Represents file systems response
/// </summary>
[PublicAPI]
public class FileSystemsResponse
{
    /// <summary>
    /// Gets or sets fs cleaning info
    /// </summary>
    [JsonProperty("fs_cleaning_info")]
    public required FsCleaningInfo FsCleaningInfo { get; set; }

    /// <summary>
    /// Gets or sets hostname
    /// </summary>
    [JsonProperty("hostname")]
    public required string Hostname { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets fs status
    /// </summary>
    [JsonProperty("fs_status")]
    public required string FsStatus { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets fs clean status
    /// </summary>
    [JsonProperty("fs_clean_status")]
    public required string FsCleanStatus { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets fs expand status
    /// </summary>
    [JsonProperty("fs_expand_status")]
    public required string FsExpandStatus { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets fs uptime
    /// </summary>
    [JsonProperty("fs_uptime_secs")]
    public required long FsUptimeSecs { get; set; }

    /// <summary>
    /// Gets or sets cm partitions
    /// </summary>
    [JsonProperty("cm_partitions")]
    public required CmPartitions CmPartitions { get; set; }

    /// <summary>
    /// Gets or sets fs detailed space info
    /// </summary>
    [JsonProperty("fs_detailed_space_info")]
    public required FsDetailedSpaceInfo FsDetailedSpaceInfo { get; set; }

    /// <summary>
    /// Gets or sets fs options
    /// </summary>
    [JsonProperty("fs_options")]
    public List<FsOption>? FsOptions { get; set; }

    /// <summary>
    /// Gets or sets link
    /// </summary>
    [JsonProperty("link")]
    public List<Link>? Link { get; set; }
}

/// <summary>
/// Represents cleaning dates
/// </summary>
[PublicAPI]
public class CleaningDates
{
    /// <summary>
    /// Gets or sets start epoch
    /// </summary>
    [JsonProperty("start_epoch")]
    public required int StartEpoch { get; set; }

    /// <summary>
    /// Gets or sets end epoch
    /// </summary>
    [JsonProperty("end_epoch")]
    public required int EndEpoch { get; set; }
    
    /// <summary>
    /// Gets or sets success epoch
    /// </summary>
    [JsonProperty("success_epoch")]
    public required int SuccessEpoch { get; set; }
}

/// <summary>
/// Represents cloud clean info
/// </summary>
[PublicAPI]
public class CloudCleanInfo
{
    /// <summary>
    /// Gets or sets cleaning status
    /// </summary>
    [JsonProperty("cleaning_status")]
    public required string CleaningStatus { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets a value indicating whether the cleaning operation is aborted
    /// </summary>
    [JsonProperty("is_aborted")]
    public required bool IsAborted { get; set; }

    /// <summary>
    /// Gets or sets operation status
    /// </summary>
    [JsonProperty("operation_status")]
    public required string OperationStatus { get; set; } = string.Empty;
}

/// <summary>
/// Represents cm partitions
/// </summary>
[PublicAPI]
public class CmPartitions
{
    /// <summary>
    /// Gets or sets ddvar total
    /// </summary>
    [JsonProperty("ddvar_total")]
    public required long DdvarTotal { get; set; }

    /// <summary>
    /// Gets or sets ddvar used
    /// </summary>
    [JsonProperty("ddvar_used")]
    public required long DdvarUsed { get; set; }

    /// <summary>
    /// Gets or sets ddvar avail
    /// </summary>
    [JsonProperty("ddvar_avail")]
    public required long DdvarAvail { get; set; }

    /// <summary>
    /// Gets or sets ddvar percent used
    /// </summary>
    [JsonProperty("ddvar_percent_used")]
    public required int DdvarPercentUsed { get; set; }

    /// <summary>
    /// Gets or sets ddvar core total
    /// </summary>
    [JsonProperty("ddvar_core_total")]
    public required long DdvarCoreTotal { get; set; }

    /// <summary>
    /// Gets or sets ddvar core used
    /// </summary>
    [JsonProperty("ddvar_core_used")]
    public required long DdvarCoreUsed { get; set; }

    /// <summary>
    /// Gets or sets ddvar core avail
    /// </summary>
    [JsonProperty("ddvar_core_avail")]
    public required long DdvarCoreAvail { get; set; }

    /// <summary>
    /// Gets or sets ddvar core percent used
    /// </summary>
    [JsonProperty("ddvar_core_percent_used")]
    public required int DdvarCorePercentUsed { get; set; }

    /// <summary>
    /// Gets or sets db total
    /// </summary>
    [JsonProperty("db_total")]
    public required long DbTotal { get; set; }

    /// <summary>
    /// Gets or sets db used
    /// </summary>
    [JsonProperty("db_used")]
    public required long DbUsed { get; set; }

    /// <summary>
    /// Gets or sets db avail
    /// </summary>
    [JsonProperty("db_avail")]
    public required long DbAvail { get; set; }

    /// <summary>
    /// Gets or sets db percent used
    /// </summary>
    [JsonProperty("db_percent_used")]
    public required int DbPercentUsed { get; set; }
}

/// <summary>
/// Represents filesys clean info
/// </summary>
[PublicAPI]
public class FilesysCleanInfo
{
    /// <summary>
    /// Gets or sets cleaning dates
    /// </summary>
    [JsonProperty("cleaning_dates")]
    public CleaningDates? CleaningDates { get; set; }

    /// <summary>
    /// Gets or sets cleaning status
    /// </summary>
    [JsonProperty("cleaning_status")]
    public required string CleaningStatus { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets a value indicating whether the cleaning operation is aborted
    /// </summary>
    [JsonProperty("is_aborted")]
    public required bool IsAborted { get; set; }

    /// <summary>
    /// Gets or sets throttle
    /// </summary>
    [JsonProperty("throttle")]
    public required int Throttle { get; set; }

    /// <summary>
    /// Gets or sets schedule
    /// </summary>
    [JsonProperty("schedule")]
    public Schedule? Schedule { get; set; }
}

/// <summary>
/// Represents fs cleaning info
/// </summary>
[PublicAPI]
public class FsCleaningInfo
{
    /// <summary>
    /// Gets or sets filesys clean info
    /// </summary>
    [JsonProperty("filesys_clean_info")]
    public FilesysCleanInfo? FilesysCleanInfo { get; set; }

    /// <summary>
    /// Gets or sets cloud clean info
    /// </summary>
    [JsonProperty("cloud_clean_info")]
    public CloudCleanInfo? CloudCleanInfo { get; set; }
}

/// <summary>
/// Represents fs detailed space info
/// </summary>
[PublicAPI]
public class FsDetailedSpaceInfo
{
    /// <summary>
    /// Gets or sets system tier maximum supported capacity
    /// </summary>
    [JsonProperty("system_tier_maximum_supported_capacity")]
    public required List<SystemTierMaximumSupportedCapacity> SystemTierMaximumSupportedCapacity { get; set; }

    /// <summary>
    /// Gets or sets system tier space info
    /// </summary>
    [JsonProperty("system_tier_space_info")]
    public required List<SystemTierSpaceInfo> SystemTierSpaceInfo { get; set; }
}

/// <summary>
/// Represents schedule
/// </summary>
[PublicAPI]
public class Schedule
{
    /// <summary>
    /// Gets or sets occurence
    /// </summary>
    [JsonProperty("occurrence")]
    public required string Occurrence { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets time
    /// </summary>
    [JsonProperty("time")]
    public required string Time { get; set; } = string.Empty;
}

/// <summary>
/// Represents system tier maximum supported capacity info
/// </summary>
[PublicAPI]
public class SystemTierMaximumSupportedCapacity
{
    /// <summary>
    /// Gets or sets max supported capacity
    /// </summary>
    [JsonProperty("max_supported_capacity")]
    public required long MaxSupportedCapacity { get; set; }

    /// <summary>
    /// Gets or sets tier
    /// </summary>
    [JsonProperty("tier")]
    public required string Tier { get; set; } = string.Empty;
}

/// <summary>
/// Represents system tier space info
/// </summary>
[PublicAPI]
public class SystemTierSpaceInfo
{
    /// <summary>
    /// Gets or sets dc total
    /// </summary>
    [JsonProperty("dc_total")]
    public required double DcTotal { get; set; }

    /// <summary>
    /// Gets or sets dc used
    /// </summary>
    [JsonProperty("dc_used")]
    public required double DcUsed { get; set; }

    /// <summary>
    /// Gets or sets dc avail
    /// </summary>
    [JsonProperty("dc_avail")]
    public required double DcAvail { get; set; }

    /// <summary>
    /// Gets or sets dc use
    /// </summary>
    [JsonProperty("dc_use")]
    public required double DcUse { get; set; }

    /// <summary>
    /// Gets or sets vs used
    /// </summary>
    [JsonProperty("vs_used")]
    public required double VsUsed { get; set; }

    /// <summary>
    /// Gets or sets dc credit
    /// </summary>
    [JsonProperty("dc_credit")]
    public required double DcCredit { get; set; }

    /// <summary>
    /// Gets or sets ddvar total
    /// </summary>
    [JsonProperty("ddvar_total")]
    public required double DdvarTotal { get; set; }

    /// <summary>
    /// Gets or sets ddvar used
    /// </summary>
    [JsonProperty("ddvar_used")]
    public required double DdvarUsed { get; set; }

    /// <summary>
    /// Gets or sets ddvar avail
    /// </summary>
    [JsonProperty("ddvar_avail")]
    public required double DdvarAvail { get; set; }

    /// <summary>
    /// Gets or sets ddvar use
    /// </summary>
    [JsonProperty("ddvar_use")]
    public required double DdvarUse { get; set; }

    /// <summary>
    /// Gets or sets ddvar core total
    /// </summary>
    [JsonProperty("ddvar_core_total")]
    public required double DdvarCoreTotal { get; set; }

    /// <summary>
    /// Gets or sets ddvar core used
    /// </summary>
    [JsonProperty("ddvar_core_used")]
    public required double DdvarCoreUsed { get; set; }

    /// <summary>
    /// Gets or sets ddvar core avail
    /// </summary>
    [JsonProperty("ddvar_core_avail")]
    public required double DdvarCoreAvail { get; set; }

    /// <summary>
    /// Gets or sets ddvar core use
    /// </summary>
    [JsonProperty("ddvar_core_use")]
    public required double DdvarCoreUse { get; set; }

    /// <summary>
    /// Gets or sets tier
    /// </summary>
    [JsonProperty("tier")]
    public required string Tier { get; set; } = string.Empty;
}
