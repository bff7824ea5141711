/*
 * Describes the JSON of one cluster record for Json.NET to fill. ClusterResponse is the root, its
 * object-valued properties point at the smaller classes below, and ClusterStats in turn nests the
 * usage, local usage, logical and data usage blocks. Each JsonProperty string binds one JSON key
 * to its property. Renaming a C# property leaves binding intact, but editing an attribute string
 * breaks it. A key missing from the JSON leaves its default: zero, false, or null for strings,
 * lists and nested objects. Callers must therefore null-check before walking into Stats or
 * HardwareInfo.
 */
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
/// <summary>
/// Root cluster record. Its scalar properties are non-nullable value types. Under default Json.NET
/// settings, a JSON null in a key such as nodeCount throws instead of becoming zero, while a
/// missing key silently leaves zero or false.
/// </summary>
public class ClusterResponse
{
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("incarnationId")]
    public long IncarnationId { get; set; }

    /// <summary>
    /// Held in long because a count such as 1,700,000,000,000 is far past int's 2,147,483,647
    /// ceiling and would not fit an int property.
    /// </summary>
    [JsonProperty("createdTimeMsecs")]
    public long CreatedTimeMsecs { get; set; }

    [JsonProperty("currentTimeMsecs")]
    public long CurrentTimeMsecs { get; set; }

    [JsonProperty("nodeCount")]
    public int NodeCount { get; set; }

    [JsonProperty("clusterSoftwareVersion")]
    public string ClusterSoftwareVersion { get; set; }

    [JsonProperty("targetSoftwareVersion")]
    public string TargetSoftwareVersion { get; set; }

    [JsonProperty("currentOperation")]
    public string CurrentOperation { get; set; }

    /// <summary>
    /// Null when hardwareInfo is absent, so reading HardwareModels needs a null check on this
    /// object first.
    /// </summary>
    [JsonProperty("hardwareInfo")]
    public HardwareInfo HardwareInfo { get; set; }

    /// <summary>
    /// Reaching a counter such as Stats.DataUsageStats.TotalLogicalUsageBytes passes two object
    /// steps, and each step is null if its key is missing.
    /// </summary>
    [JsonProperty("stats")]
    public ClusterStats Stats { get; set; }

    [JsonProperty("encryptionEnabled")]
    public bool EncryptionEnabled { get; set; }

    [JsonProperty("eulaConfig")]
    public EulaConfig EulaConfig { get; set; }

    [JsonProperty("licenseState")]
    public LicenseState LicenseState { get; set; }

    [JsonProperty("clusterType")]
    public string ClusterType { get; set; }

    [JsonProperty("supportedConfig")]
    public SupportedConfig SupportedConfig { get; set; }

    [JsonProperty("availableMetadataSpace")]
    public long AvailableMetadataSpace { get; set; }

    /// <summary>
    /// A double, so fractions such as 12.5 survive; whether the scale runs 0 to 1 or 0 to 100 is
    /// not fixed by this code.
    /// </summary>
    [JsonProperty("usedMetadataSpacePct")]
    public double UsedMetadataSpacePct { get; set; }

    [JsonProperty("proxyVMSubnet")]
    public string ProxyVMSubnet { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    /// <summary>
    /// Null, not an empty list, when the key is missing; it is empty only when the JSON holds [].
    /// DomainNames behaves the same way.
    /// </summary>
    [JsonProperty("dnsServerIps")]
    public List<string> DnsServerIps { get; set; }

    [JsonProperty("domainNames")]
    public List<string> DomainNames { get; set; }

    [JsonProperty("reverseTunnelEnabled")]
    public bool ReverseTunnelEnabled { get; set; }

    [JsonProperty("enableUpgradePkgPolling")]
    public bool EnableUpgradePkgPolling { get; set; }

    [JsonProperty("enableActiveMonitoring")]
    public bool EnableActiveMonitoring { get; set; }

    [JsonProperty("clusterAuditLogConfig")]
    public ClusterAuditLogConfig ClusterAuditLogConfig { get; set; }

    [JsonProperty("filerAuditLogConfig")]
    public FilerAuditLogConfig FilerAuditLogConfig { get; set; }

    [JsonProperty("tieringAuditLogConfig")]
    public TieringAuditLogConfig TieringAuditLogConfig { get; set; }

    [JsonProperty("isDocumentationLocal")]
    public bool IsDocumentationLocal { get; set; }

    [JsonProperty("languageLocale")]
    public string LanguageLocale { get; set; }

    [JsonProperty("timezone")]
    public string Timezone { get; set; }

    [JsonProperty("smbAdDisabled")]
    public bool SmbAdDisabled { get; set; }

    [JsonProperty("smbMultichannelEnabled")]
    public bool SmbMultichannelEnabled { get; set; }

    [JsonProperty("turboMode")]
    public bool TurboMode { get; set; }

    [JsonProperty("ntpSettings")]
    public NtpSettings NtpSettings { get; set; }

    [JsonProperty("multiTenancyEnabled")]
    public bool MultiTenancyEnabled { get; set; }

    [JsonProperty("tenantViewboxSharingEnabled")]
    public bool TenantViewboxSharingEnabled { get; set; }

    [JsonProperty("metadataFaultToleranceFactor")]
    public int MetadataFaultToleranceFactor { get; set; }

    [JsonProperty("faultToleranceLevel")]
    public string FaultToleranceLevel { get; set; }

    [JsonProperty("appsSubnet")]
    public AppsSubnet AppsSubnet { get; set; }

    [JsonProperty("googleAnalyticsEnabled")]
    public bool GoogleAnalyticsEnabled { get; set; }

    [JsonProperty("pcieSsdTierRebalanceDelaySecs")]
    public int PcieSsdTierRebalanceDelaySecs { get; set; }

    /// <summary>
    /// A zero here cannot be told apart from an absent key, because long has no null state. Compare
    /// PolicyResponse.DaysToKeepLog, which is nullable.
    /// </summary>
    [JsonProperty("kmsServerId")]
    public long KmsServerId { get; set; }

    [JsonProperty("aesEncryptionMode")]
    public string AesEncryptionMode { get; set; }

    /// <summary>
    /// One string, unlike the DnsServerIps list, so several addresses come through unsplit as
    /// whatever single text the JSON holds.
    /// </summary>
    [JsonProperty("nodeIps")]
    public string NodeIps { get; set; }

    [JsonProperty("ipPreference")]
    public int IpPreference { get; set; }

    [JsonProperty("chassisCount")]
    public int ChassisCount { get; set; }

    [JsonProperty("assignedRacksCount")]
    public int AssignedRacksCount { get; set; }

    [JsonProperty("isClusterMfaEnabled")]
    public bool IsClusterMfaEnabled { get; set; }

    [JsonProperty("trustDomain")]
    public string TrustDomain { get; set; }

    [JsonProperty("isAthenaSubnetClash")]
    public bool IsAthenaSubnetClash { get; set; }

    /// <summary>
    /// Uses the DiskCountByTier class from GroupList.cs, which NodeResponse also uses, so changing
    /// that class changes how both cluster and node records bind.
    /// </summary>
    [JsonProperty("diskCountByTier")]
    public List<DiskCountByTier> DiskCountByTier { get; set; }

    /// <summary>
    /// Read independently of UpgradeFailureErrorString; nothing here ties this flag to that text
    /// being present.
    /// </summary>
    [JsonProperty("isUpgradeAborted")]
    public bool IsUpgradeAborted { get; set; }

    [JsonProperty("upgradeFailureErrorString")]
    public string UpgradeFailureErrorString { get; set; }
}

/// <summary>
/// Subnet settings. The three access fields are raw strings, so any allowed access values are
/// checked by callers, not here.
/// </summary>
public class AppsSubnet
{
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("ip")]
    public string Ip { get; set; }

    [JsonProperty("netmaskBits")]
    public long NetmaskBits { get; set; }

    [JsonProperty("description")]
    public string Description { get; set; }

    [JsonProperty("component")]
    public string Component { get; set; }

    [JsonProperty("nfsAccess")]
    public string NfsAccess { get; set; }

    [JsonProperty("smbAccess")]
    public string SmbAccess { get; set; }

    [JsonProperty("s3Access")]
    public string S3Access { get; set; }
}

/// <summary>
/// Has the same two fields as FilerAuditLogConfig and TieringAuditLogConfig, yet is a separate
/// type, so a field added to one must be added to each that needs it.
/// </summary>
public class ClusterAuditLogConfig
{
    [JsonProperty("enabled")]
    public bool Enabled { get; set; }

    [JsonProperty("retentionPeriodDays")]
    public int RetentionPeriodDays { get; set; }
}

/// <summary>
/// Byte counters kept in long: an int caps at 2,147,483,647 bytes, about 2 GiB, while 5 TiB is
/// 5,497,558,138,880 bytes.
/// </summary>
public class DataUsageStats
{
    [JsonProperty("totalLogicalUsageBytes")]
    public long TotalLogicalUsageBytes { get; set; }

    [JsonProperty("dataProtectLogicalUsageBytes")]
    public long DataProtectLogicalUsageBytes { get; set; }

    [JsonProperty("dataProtectPhysicalUsageBytes")]
    public long DataProtectPhysicalUsageBytes { get; set; }

    [JsonProperty("fileServicesLogicalUsageBytes")]
    public long FileServicesLogicalUsageBytes { get; set; }

    [JsonProperty("fileServicesPhysicalUsageBytes")]
    public long FileServicesPhysicalUsageBytes { get; set; }

    [JsonProperty("dataInBytes")]
    public long DataInBytes { get; set; }

    [JsonProperty("dataInBytesAfterDedup")]
    public long DataInBytesAfterDedup { get; set; }

    [JsonProperty("dataWrittenBytes")]
    public long DataWrittenBytes { get; set; }

    [JsonProperty("localDataWrittenBytes")]
    public long LocalDataWrittenBytes { get; set; }

    [JsonProperty("localTierResiliencyImpactBytes")]
    public long LocalTierResiliencyImpactBytes { get; set; }

    [JsonProperty("localTotalPhysicalUsageBytes")]
    public long LocalTotalPhysicalUsageBytes { get; set; }
}

/// <summary>
/// Both values stay zero when their keys are absent, and the whole object is null when eulaConfig
/// is.
/// </summary>
public class EulaConfig
{
    [JsonProperty("signedTime")]
    public long SignedTime { get; set; }

    [JsonProperty("signedByUser")]
    public string SignedByUser { get; set; }

    [JsonProperty("signedVersion")]
    public int SignedVersion { get; set; }
}

public class FilerAuditLogConfig
{
    [JsonProperty("enabled")]
    public bool Enabled { get; set; }

    [JsonProperty("retentionPeriodDays")]
    public int RetentionPeriodDays { get; set; }
}

/// <summary>
/// Two separate string lists; nothing here pairs the model at one index with the vendor at the same
/// index.
/// </summary>
public class HardwareInfo
{
    [JsonProperty("hardwareModels")]
    public List<string> HardwareModels { get; set; }

    [JsonProperty("hardwareVendors")]
    public List<string> HardwareVendors { get; set; }
}

/// <summary>
/// State is a raw string, and FailedAttempts defaults to zero when absent.
/// </summary>
public class LicenseState
{
    [JsonProperty("state")]
    public string State { get; set; }

    [JsonProperty("failedAttempts")]
    public int FailedAttempts { get; set; }
}

/// <summary>
/// Capacities, byte counts, I/O counts and latencies are all long, so a latency cannot hold a
/// fraction of its unit.
/// </summary>
public class LocalUsagePerfStats
{
    [JsonProperty("physicalCapacityBytes")]
    public long PhysicalCapacityBytes { get; set; }

    [JsonProperty("systemCapacityBytes")]
    public long SystemCapacityBytes { get; set; }

    [JsonProperty("minUsablePhysicalCapacityBytes")]
    public long MinUsablePhysicalCapacityBytes { get; set; }

    [JsonProperty("totalPhysicalUsageBytes")]
    public long TotalPhysicalUsageBytes { get; set; }

    [JsonProperty("totalPhysicalRawUsageBytes")]
    public long TotalPhysicalRawUsageBytes { get; set; }

    [JsonProperty("systemUsageBytes")]
    public long SystemUsageBytes { get; set; }

    [JsonProperty("numBytesRead")]
    public long NumBytesRead { get; set; }

    [JsonProperty("numBytesWritten")]
    public long NumBytesWritten { get; set; }

    [JsonProperty("readIos")]
    public long ReadIos { get; set; }

    [JsonProperty("writeIos")]
    public long WriteIos { get; set; }

    [JsonProperty("readLatencyMsecs")]
    public long ReadLatencyMsecs { get; set; }

    [JsonProperty("writeLatencyMsecs")]
    public long WriteLatencyMsecs { get; set; }
}

/// <summary>
/// Holds only one total. DataUsageStats has a key of the same name, and each binds from its own
/// nested object.
/// </summary>
public class LogicalStats
{
    [JsonProperty("totalLogicalUsageBytes")]
    public long TotalLogicalUsageBytes { get; set; }
}

public class NtpSettings
{
    [JsonProperty("ntpServersInternal")]
    public bool NtpServersInternal { get; set; }

    [JsonProperty("ntpAuthenticationEnabled")]
    public bool NtpAuthenticationEnabled { get; set; }
}

/// <summary>
/// Groups the statistics blocks reached through ClusterResponse.Stats. Each block is null when its
/// key is absent, independently of the others.
/// </summary>
public class ClusterStats
{
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("usagePerfStats")]
    public UsagePerfStats UsagePerfStats { get; set; }

    [JsonProperty("localUsagePerfStats")]
    public LocalUsagePerfStats LocalUsagePerfStats { get; set; }

    [JsonProperty("logicalStats")]
    public LogicalStats LogicalStats { get; set; }

    [JsonProperty("dataUsageStats")]
    public DataUsageStats DataUsageStats { get; set; }
}

public class SupportedConfig
{
    [JsonProperty("minNodesAllowed")]
    public int MinNodesAllowed { get; set; }
}

public class TieringAuditLogConfig
{
    [JsonProperty("enabled")]
    public bool Enabled { get; set; }

    [JsonProperty("retentionPeriodDays")]
    public int RetentionPeriodDays { get; set; }
}
