/*
 * Describes the JSON shape of storage aggregate records, which Newtonsoft.Json fills by matching
 * each JsonProperty key. An Aggregate nests block-storage space figures, encryption flags and
 * efficiency numbers in their own small classes. It is also the element type of a volume's
 * aggregates array. Its four public fields have no JsonProperty key and keep their initial values
 * unless the JSON carries keys of those names.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Aggregates


{
    public class DataEncryption
    {
        /// <summary>
        /// Specifies whether drive protection (NSE) is enabled.
        /// </summary>
        [JsonProperty("drive_protection_enabled")]
        public bool DriveProtectionEnabled { get; set; }

        /// <summary>
        /// Mapped from software_encryption_enabled; a missing key leaves false, the bool default.
        /// </summary>
        [JsonProperty("software_encryption_enabled")]
        public bool SoftwareEncryptionEnabled { get; set; }
    }
    public class AggregateEfficiency
    {
        [JsonProperty("logical_used")]
        public long LogicalUsed { get; set; }

        [JsonProperty("savings")]
        public long Savings { get; set; }

        /// <summary>
        /// A double, so fractional ratios such as 1.5 survive deserialization.
        /// </summary>
        [JsonProperty("ratio")]
        public double Ratio { get; set; }
    }

    public class AggregateSpace
    {
        [JsonProperty("block_storage")]
        public AggregateSpaceBlockStorage BlockStorage { get; set; }
    }

    public class AggregateSpaceBlockStorage
    {
        /// <summary>
        /// Total size in bytes, excluding WAFL reserve and aggregate Snapshot reserve.
        /// </summary>
        [JsonProperty("size")]
        public long Size { get; set; }

        /// <summary>
        /// Available space
        /// </summary>
        [JsonProperty("available")]
        public long Available { get; set; }

        [JsonProperty("used")]
        public long Used { get; set; }

        /// <summary>
        /// Specifies the used disk space
        /// </summary>
        [JsonProperty("physical_used")]
        public long PhysicalUsed { get; set; }
    }

    #region Aggregate

    /// <summary>
    /// DTO representing the Aggregate object.
    /// </summary>
    public class Aggregate
    {
        /// <summary>
        /// The JSON uuid key is exposed under the name Id.
        /// </summary>
        [JsonProperty("uuid")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("space")]
        public AggregateSpace Space { get; set; }

        [JsonProperty("data_encryption")]
        public DataEncryption DataEncryption { get; set; }

        [JsonProperty("snaplock_type")]
        public string SnaplockType { get; set; }

        [JsonProperty("efficiency")]
        public AggregateEfficiency Efficiency { get; set; }

        [JsonProperty("root")]
        public bool Root { get; set; }

        /// <summary>
        /// These defaults are set on construction, before Newtonsoft.Json fills the mapped
        /// properties, so a deserialized aggregate starts with them.
        /// </summary>
        public long InventoryID = 1;
        public string TypeName = "Aggregate";
        public string ProprietaryType = "Aggregate";
        public string CanonicalType = "Disk";
    }

    #endregion
}
