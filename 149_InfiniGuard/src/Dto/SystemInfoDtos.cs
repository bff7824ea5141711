/*
 * Defines the Newtonsoft deserialization targets for the system endpoint. SystemInfoResponse wraps
 * a SystemInfo in the shared envelope. SystemInfo nests health counters, local time, operational
 * state, release, security and SSA express objects. Almost every scalar is nullable, and reference
 * properties default to null, so any field the server leaves out stays null and is not confused
 * with a real 0 or false. Callers must check each nested object for null before reading through
 * it. OperationalStateInfo is the only type with behaviour: its ToString falls back to a fixed
 * text.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace InfiniGuard.Dto
{
    /// <summary>Response wrapper for GET /api/rest/system</summary>
    public sealed class SystemInfoResponse : ApiEnvelope<SystemInfo>
    {
    }

    /// <summary>Single system info object from the /system endpoint result array.</summary>
    public class SystemInfo
    {
        /// <summary>
        /// Properties can be renamed freely; only the JsonProperty attribute ties each one to its
        /// JSON key.
        /// </summary>
        [JsonProperty("capacity")]
        public Capacity Capacity { get; set; }

        [JsonProperty("deployment_id")]
        public string DeploymentId { get; set; }

        [JsonProperty("entity_counts")]
        public EntityCounts EntityCounts { get; set; }

        [JsonProperty("full_model")]
        public string FullModel { get; set; }

        [JsonProperty("health_state")]
        public HealthStateInfo HealthState { get; set; }

        /// <summary>
        /// Timestamps and uptime are kept as raw long values with no conversion.
        /// </summary>
        [JsonProperty("install_timestamp")]
        public long? InstallTimestamp { get; set; }

        [JsonProperty("localtime")]
        public LocalTimeInfo LocalTime { get; set; }

        [JsonProperty("model")]
        public string Model { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("operational_state")]
        public OperationalStateInfo OperationalState { get; set; }

        [JsonProperty("product_id")]
        public string ProductId { get; set; }

        [JsonProperty("release")]
        public ReleaseInfo Release { get; set; }

        [JsonProperty("security")]
        public SecurityInfo Security { get; set; }

        [JsonProperty("serial_number")]
        public string SerialNumber { get; set; }

        [JsonProperty("ssa_express_info")]
        public SsaExpressInfo SsaExpressInfo { get; set; }

        /// <summary>
        /// double? keeps a fractional reading.
        /// </summary>
        [JsonProperty("system_power_consumption")]
        public double? SystemPowerConsumption { get; set; }

        [JsonProperty("upgrade_timestamp")]
        public long? UpgradeTimestamp { get; set; }

        [JsonProperty("uptime")]
        public long? Uptime { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("wwnn")]
        public string Wwnn { get; set; }
    }

    /// <summary>
    /// Counters and flags from the health_state object, each nullable so that absence differs from
    /// 0 or false.
    /// </summary>
    public class HealthStateInfo
    {
        [JsonProperty("active_cache_ssd_devices")]
        public int? ActiveCacheSsdDevices { get; set; }

        [JsonProperty("active_drives")]
        public int? ActiveDrives { get; set; }

        [JsonProperty("active_encrypted_cache_ssd_devices")]
        public int? ActiveEncryptedCacheSsdDevices { get; set; }

        [JsonProperty("active_encrypted_drives")]
        public int? ActiveEncryptedDrives { get; set; }

        [JsonProperty("bbu_aggregate_charge_percent")]
        public int? BbuAggregateChargePercent { get; set; }

        /// <summary>
        /// Values are read as int, so unlike the fields around it a null entry cannot be held.
        /// </summary>
        [JsonProperty("bbu_charge_level")]
        public Dictionary<string, int> BbuChargeLevel { get; set; }

        [JsonProperty("bbu_protected_nodes")]
        public int? BbuProtectedNodes { get; set; }

        [JsonProperty("enclosure_failure_safe_distribution")]
        public bool? EnclosureFailureSafeDistribution { get; set; }

        [JsonProperty("encryption_enabled")]
        public bool? EncryptionEnabled { get; set; }

        [JsonProperty("failed_drives")]
        public int? FailedDrives { get; set; }

        [JsonProperty("inactive_nodes")]
        public int? InactiveNodes { get; set; }

        [JsonProperty("missing_drives")]
        public int? MissingDrives { get; set; }

        /// <summary>
        /// Keyed like BbuChargeLevel, but with string values.
        /// </summary>
        [JsonProperty("node_bbu_protection")]
        public Dictionary<string, string> NodeBbuProtection { get; set; }

        [JsonProperty("phasing_out_drives")]
        public int? PhasingOutDrives { get; set; }

        /// <summary>
        /// The property names shorten the JSON keys; suffix 1 or 2 follows the key's suffix.
        /// </summary>
        [JsonProperty("raid_groups_pending_rebuild_1")]
        public int? RaidPending1 { get; set; }

        [JsonProperty("raid_groups_pending_rebuild_2")]
        public int? RaidPending2 { get; set; }

        [JsonProperty("ready_drives")]
        public int? ReadyDrives { get; set; }

        [JsonProperty("rebuild_1_inprogress")]
        public bool? Rebuild1InProgress { get; set; }

        [JsonProperty("rebuild_2_inprogress")]
        public bool? Rebuild2InProgress { get; set; }

        [JsonProperty("testing_drives")]
        public int? TestingDrives { get; set; }

        [JsonProperty("unknown_drives")]
        public int? UnknownDrives { get; set; }
    }

    /// <summary>
    /// Holds the single utc_time value, null when absent.
    /// </summary>
    public class LocalTimeInfo
    {
        [JsonProperty("utc_time")]
        public long? UtcTime { get; set; }
    }

    public class OperationalStateInfo
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("init_state")]
        public string InitState { get; set; }

        [JsonProperty("mode")]
        public string Mode { get; set; }

        [JsonProperty("read_only_system")]
        public bool? ReadOnlySystem { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        /// <summary>
        /// Returns State, or UNKNOWN only when State is null; an empty string is returned
        /// unchanged.
        /// </summary>
        public override string ToString()
        {
            return State ?? "UNKNOWN";
        }
    }

    /// <summary>
    /// The three components share one type, each with build mode, revision and version strings.
    /// </summary>
    public class ReleaseInfo
    {
        [JsonProperty("gui")]
        public ReleaseComponentInfo Gui { get; set; }

        [JsonProperty("infinishell")]
        public ReleaseComponentInfo InfiniShell { get; set; }

        [JsonProperty("system")]
        public ReleaseComponentInfo System { get; set; }
    }

    public class ReleaseComponentInfo
    {
        [JsonProperty("build_mode")]
        public string BuildMode { get; set; }

        [JsonProperty("revision")]
        public string Revision { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }
    }

    /// <summary>
    /// EncryptionEnabled here maps the security object's key, apart from the same-named field in
    /// HealthStateInfo, so the two values can differ.
    /// </summary>
    public class SecurityInfo
    {
        [JsonProperty("encryption_enabled")]
        public bool? EncryptionEnabled { get; set; }

        [JsonProperty("fips_best_practice")]
        public FipsBestPracticeInfo FipsBestPractice { get; set; }

        [JsonProperty("kmip_connectivity_state")]
        public string KmipConnectivityState { get; set; }

        [JsonProperty("system_security_state")]
        public string SystemSecurityState { get; set; }
    }

    /// <summary>
    /// Nested under security; every member is nullable.
    /// </summary>
    public class FipsBestPracticeInfo
    {
        [JsonProperty("certificate_strength")]
        public int? CertificateStrength { get; set; }

        [JsonProperty("is_certificate_strength_sufficient")]
        public bool? IsCertificateStrengthSufficient { get; set; }

        [JsonProperty("is_http_redirection")]
        public bool? IsHttpRedirection { get; set; }

        [JsonProperty("is_ldap_connections_secured")]
        public bool? IsLdapConnectionsSecured { get; set; }

        [JsonProperty("is_local_users_disabled")]
        public bool? IsLocalUsersDisabled { get; set; }

        [JsonProperty("local_users_password_hash")]
        public string LocalUsersPasswordHash { get; set; }

        [JsonProperty("num_users_password_hash_not_secured")]
        public int? NumUsersPasswordHashNotSecured { get; set; }
    }

    /// <summary>
    /// Short property names map the longer ssa_express keys. Capacities are long?, so values above
    /// int.MaxValue, about 2.1 billion, still fit.
    /// </summary>
    public class SsaExpressInfo
    {
        [JsonProperty("free_ssa_express_capacity")]
        public long? Free { get; set; }

        [JsonProperty("ssa_express_status")]
        public string Status { get; set; }

        [JsonProperty("total_ssa_express_capacity")]
        public long? Total { get; set; }

        [JsonProperty("used_ssa_express_capacity")]
        public long? Used { get; set; }
    }
}
