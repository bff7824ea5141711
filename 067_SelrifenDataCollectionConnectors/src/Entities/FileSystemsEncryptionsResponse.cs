using JetBrains.Annotations;
using Newtonsoft.Json;
using DataDomain.Dto;

namespace Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;

/// <summary>
/// Represents file systems encryptions response
/// </summary>
[PublicAPI]
public class FileSystemsEncryptionsResponse
{
    /// <summary>
    /// Gets or sets encryption info
    /// </summary>
    [JsonProperty("encryption_info")]
    public required List<EncryptionInfo> EncryptionInfo { get; set; }

    /// <summary>
    /// Gets or sets algorithm info
    /// </summary>
    [JsonProperty("algorithm_info")]
    public required AlgorithmInfo AlgorithmInfo { get; set; }

    /// <summary>
    /// Gets or sets filesys lock info
    /// </summary>
    [JsonProperty("filesys_lock_info")]
    public required string? FilesysLockInfo { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether key rotation is enabled
    /// </summary>
    [JsonProperty("key_rotation_without_fs_restart")]
    public required bool KeyRotationWithoutFsRestart { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether system level encryption is enabled
    /// </summary>
    [JsonProperty("system_wide_encryption")]
    public required bool SystemWideEncryption { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether cloud tier level encryption is enabled
    /// </summary>
    [JsonProperty("cloud_tier_wide_encryption")]
    public required bool CloudTierWideEncryption { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether active tier level encryption is enabled
    /// </summary>
    [JsonProperty("active_tier_wide_encryption")]
    public required bool ActiveTierWideEncryption { get; set; }

    /// <summary>
    /// Gets or sets link
    /// </summary>
    [JsonProperty("link")]
    public List<Link>? Link { get; set; }
}

/// <summary>
/// Represents encryption algorithm information
/// </summary>
[PublicAPI]
public class AlgorithmInfo
{
    /// <summary>
    /// Gets or sets algorithm
    /// </summary>
    [JsonProperty("algorithm")]
    public required string Algorithm { get; set; }
}

/// <summary>
/// Represents encryption information
/// </summary>
[PublicAPI]
public class EncryptionInfo
{
    /// <summary>
    /// Gets or sets a value indicating whether encryption is enabled
    /// </summary>
    [JsonProperty("enabled")]
    public required bool Enabled { get; set; }

    /// <summary>
    /// Gets or sets tier
    /// </summary>
    [JsonProperty("tier")]
    public required string Tier { get; set; }

    /// <summary>
    /// Gets or sets unit name
    /// </summary>
    [JsonProperty("unit_name")]
    public required string UnitName { get; set; }
}
