/*
 * Describes one page of quota records as read from JSON with Newtonsoft.Json. QuotasResponse holds
 * the Quota list and a resume string. Each Quota nests a Thresholds object for its limits and a
 * QuotaUsage object for its consumption. Figures that may be missing are nullable, while flags
 * typed as plain bool read as false when absent.
 */
using Newtonsoft.Json;
using System;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;

public class QuotasResponse
{
    /// <summary>
    /// Starts empty, so a missing "quotas" key gives zero quotas instead of null.
    /// </summary>
    [JsonProperty("quotas")]
    public List<Quota> Quotas { get; set; } = [];

    [JsonProperty("resume")]
    public string Resume { get; set; } = string.Empty;
}

public class Quota
{
    [JsonProperty("container")]
    public bool Container { get; set; }

    [JsonProperty("efficiency_ratio")]
    public double? EfficiencyRatio { get; set; }

    [JsonProperty("enforced")]
    public bool Enforced { get; set; }

    /// <summary>
    /// Quota ids are strings here, unlike the numeric ids used for snapshots and storage pools.
    /// </summary>
    [JsonProperty("id")]
    public string Id { get; set; } = string.Empty;

    [JsonProperty("include_snapshots")]
    public bool IncludeSnapshots { get; set; }

    [JsonProperty("linked")]
    public bool Linked { get; set; }

    /// <summary>
    /// Bound as a plain string, so a JSON object or array under this key would fail to deserialize
    /// into it.
    /// </summary>
    [JsonProperty("notifications")]
    public string Notifications { get; set; }= string.Empty;

    [JsonProperty("path")]
    public string Path { get; set; } = string.Empty;

    [JsonProperty("persona")]
    public string Persona { get; set; } = string.Empty;

    [JsonProperty("ready")]
    public bool Ready { get; set; }

    /// <summary>
    /// Marked non-null with null! but only assigned by the deserializer; a quota without a
    /// "thresholds" key leaves it null.
    /// </summary>
    [JsonProperty("thresholds")]
    public Thresholds Thresholds { get; set; } = null!;

    [JsonProperty("thresholds_on")]
    public string ThresholdsOn { get; set; } = string.Empty;

    [JsonProperty("type")]
    public string Type { get; set; } = string.Empty;

    /// <summary>
    /// Like Thresholds, this is null! by default and stays null when the payload has no "usage"
    /// key.
    /// </summary>
    [JsonProperty("usage")]
    public QuotaUsage Usage { get; set; } = null!;
}

/// <summary>
/// Limit values are nullable doubles, so an unset limit stays null and is distinct from a limit of
/// 0; each *_exceeded flag is a plain bool that reads false when absent.
/// </summary>
public class Thresholds
{
    [JsonProperty("advisory")]
    public double? Advisory { get; set; }

    [JsonProperty("advisory_exceeded")]
    public bool AdvisoryExceeded { get; set; }

    /// <summary>
    /// The *_last_exceeded values and SoftGrace are nullable longs; their units are not interpreted
    /// anywhere in these types.
    /// </summary>
    [JsonProperty("advisory_last_exceeded")]
    public long? AdvisoryLastExceeded { get; set; }

    [JsonProperty("hard")]
    public double? Hard { get; set; }

    [JsonProperty("hard_exceeded")]
    public bool HardExceeded { get; set; }

    [JsonProperty("hard_last_exceeded")]
    public long? HardLastExceeded { get; set; }

    [JsonProperty("percent_advisory")]
    public double? PercentAdvisory { get; set; }

    [JsonProperty("percent_soft")]
    public double? PercentSoft { get; set; }

    [JsonProperty("soft")]
    public double? Soft { get; set; }

    [JsonProperty("soft_exceeded")]
    public bool SoftExceeded { get; set; }

    [JsonProperty("soft_grace")]
    public long? SoftGrace { get; set; }

    [JsonProperty("soft_last_exceeded")]
    public long? SoftLastExceeded { get; set; }

}

/// <summary>
/// Each usage figure pairs with a *_ready flag. The figures are nullable; ShadowRefsReady alone is
/// a nullable bool, so its absence gives null rather than false.
/// </summary>
public class QuotaUsage
{
    [JsonProperty("applogical")]
    public long? Applogical { get; set; }

    [JsonProperty("applogical_ready")]
    public bool ApplogicalReady { get; set; }

    [JsonProperty("fslogical")]
    public long? Fslogical { get; set; }

    [JsonProperty("fslogical_ready")]
    public bool FslogicalReady { get; set; }

    [JsonProperty("fsphysical")]
    public long? Fsphysical { get; set; }

    [JsonProperty("fsphysical_ready")]
    public bool FsphysicalReady { get; set; }

    [JsonProperty("inodes")]
    public long? Inodes { get; set; }

    [JsonProperty("inodes_ready")]
    public bool InodesReady { get; set; }

    /// <summary>
    /// Physical is the only double among these figures; the rest are longs.
    /// </summary>
    [JsonProperty("physical")]
    public double? Physical { get; set; }

    [JsonProperty("physical_ready")]
    public bool PhysicalReady { get; set; }

    [JsonProperty("shadow_refs")]
    public long? ShadowRefs { get; set; }

    [JsonProperty("shadow_refs_ready")]
    public bool? ShadowRefsReady { get; set; }
}
