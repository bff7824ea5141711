/*
 * Maps a protection policy for Json.NET. PolicyResponse holds retry and retention numbers plus
 * nested scheduling, datalock, blackout, copy and extended-retention parts, with helper types for
 * schedules and times below. PoliciesQuery is typed to return a list of these. Id is a string
 * here, unlike the long ids of cluster and node records.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
public class PolicyResponse
{
    [JsonProperty("id")]
    public string Id { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("incrementalSchedulingPolicy")]
    public IncrementalSchedulingPolicy IncrementalSchedulingPolicy { get; set; }

    [JsonProperty("retries")]
    public int Retries { get; set; }

    [JsonProperty("retryIntervalMins")]
    public int RetryIntervalMins { get; set; }

    [JsonProperty("daysToKeep")]
    public int DaysToKeep { get; set; }

    [JsonProperty("datalockConfig")]
    public DatalockConfig DatalockConfig { get; set; }

    [JsonProperty("lastModificationTimeUsecs")]
    public long LastModificationTimeUsecs { get; set; }

    [JsonProperty("description")]
    public string Description { get; set; }

    [JsonProperty("fullSchedulingPolicy")]
    public FullSchedulingPolicy FullSchedulingPolicy { get; set; }

    [JsonProperty("logSchedulingPolicy")]
    public LogSchedulingPolicy LogSchedulingPolicy { get; set; }

    [JsonProperty("snapshotReplicationCopyPolicies")]
    public List<SnapshotReplicationCopyPolicy> SnapshotReplicationCopyPolicies { get; set; }

    [JsonProperty("blackoutPeriods")]
    public List<BlackoutPeriod> BlackoutPeriods { get; set; }

    /// <summary>
    /// The only nullable number here: an absent or null key gives null, so callers can tell "not
    /// set" apart from 0, which DaysToKeep cannot.
    /// </summary>
    [JsonProperty("daysToKeepLog")]
    public int? DaysToKeepLog { get; set; }

    [JsonProperty("snapshotArchivalCopyPolicies")]
    public List<SnapshotArchivalCopyPolicy> SnapshotArchivalCopyPolicies { get; set; }

    [JsonProperty("extendedRetentionPolicies")]
    public List<ExtendedRetentionPolicy> ExtendedRetentionPolicies { get; set; }
}

public class BlackoutPeriod
{
    /// <summary>
    /// The key is matched as a capital "Id", unlike the lowercase id keys elsewhere. Json.NET tries
    /// an exact match first and then a case-insensitive one, so either spelling binds.
    /// </summary>
    [JsonProperty("Id")]
    public string Id { get; set; }

    [JsonProperty("day")]
    public string Day { get; set; }

    [JsonProperty("startTime")]
    public StartTime StartTime { get; set; }

    [JsonProperty("endTime")]
    public EndTime EndTime { get; set; }
}

public class ContinuousSchedule
{
    [JsonProperty("backupIntervalMins")]
    public int BackupIntervalMins { get; set; }
}

public class DailySchedule
{
    [JsonProperty("frequency")]
    public int Frequency { get; set; }

    [JsonProperty("days")]
    public List<string> Days { get; set; }
}

/// <summary>
/// Has its own DaysToKeep, separate from PolicyResponse.DaysToKeep; each binds from its own object.
/// </summary>
public class DatalockConfig
{
    [JsonProperty("wormRetentionType")]
    public string WormRetentionType { get; set; }

    [JsonProperty("daysToKeep")]
    public int DaysToKeep { get; set; }
}

/// <summary>
/// Hour and Minute are plain ints with no range check, so a value like 25 or -1 is stored as
/// received.
/// </summary>
public class EndTime
{
    [JsonProperty("hour")]
    public int Hour { get; set; }

    [JsonProperty("minute")]
    public int Minute { get; set; }
}
