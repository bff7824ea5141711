/*
 * Maps the file-system encryption report. It holds a list of enabled flags per tier and unit, the
 * algorithm name wrapped in its own object, a lock-info string, and booleans for key rotation
 * without restart and for system-, cloud-tier- and active-tier-wide encryption. A missing boolean
 * deserializes as false, so an absent key looks the same as a reported false.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DataDomain.Dto.Storage
{
    public class FileSystemsEncryptionsResponse
    {
        [JsonProperty("encryption_info")]
        public List<EncryptionInfo> EncryptionInfo { get; set; }

        [JsonProperty("algorithm_info")]
        public AlgorithmInfo AlgorithmInfo { get; set; }

        [JsonProperty("filesys_lock_info")]
        public string FilesysLockInfo { get; set; }

        [JsonProperty("key_rotation_without_fs_restart")]
        public bool KeyRotationWithoutFsRestart { get; set; }

        [JsonProperty("system_wide_encryption")]
        public bool SystemWideEncryption { get; set; }

        [JsonProperty("cloud_tier_wide_encryption")]
        public bool CloudTierWideEncryption { get; set; }

        [JsonProperty("active_tier_wide_encryption")]
        public bool ActiveTierWideEncryption { get; set; }

        /// <summary>
        /// Link resolves to DataDomain.Dto.Link from the enclosing namespace, the same rel/href
        /// type the other responses use.
        /// </summary>
        [JsonProperty("link")]
        public System.Collections.Generic.List<Link> Link { get; set; }
    }

    public class AlgorithmInfo
    {
        [JsonProperty("algorithm")]
        public string Algorithm { get; set; }
    }

    public class EncryptionInfo
    {
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        [JsonProperty("tier")]
        public string Tier { get; set; }

        [JsonProperty("unit_name")]
        public string UnitName { get; set; }
    }
}
