/*
 * Plain data classes that Newtonsoft.Json fills from snake_case JSON, with one class per nested
 * object. VolumeSpace holds LogicalSpace and Snapshot, Snapshot holds Autodelete, Snapmirror holds
 * Destinations, and Snaplock holds Retention. The only computed member is IsThinProvisioned on
 * VolumeSpace. Nullable properties stay null when their field is absent. Non-nullable ones fall
 * back to 0 or false, so a caller cannot tell a missing non-nullable field from a real zero.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities
{
    /// <summary>
    /// Byte counts use long? and percentages use double?, so fractional percents survive and an
    /// absent field reads as null rather than 0.
    /// </summary>
    public class SpaceSavings
    {
        [JsonProperty("compression")]
        public long? Compression { get; set; }

        [JsonProperty("compression_percent")]
        public double? CompressionPercent { get; set; }

        [JsonProperty("dedupe")]
        public long? Dedupe { get; set; }

        [JsonProperty("dedupe_percent")]
        public double? DedupePercent { get; set; }

        [JsonProperty("dedupe_sharing")]
        public long? DedupeSharing { get; set; }

        [JsonProperty("total")]
        public long? Total { get; set; }

        [JsonProperty("total_percent")]
        public double? TotalPercent { get; set; }
    }

    public class Scanner
    {
        [JsonProperty("state")]
        public string State { get; set; }
    }

    public class ActivityTracking
    {
        [JsonProperty("supported")]
        public bool Supported { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }
    }

    public class Analytics
    {
        [JsonProperty("supported")]
        public bool Supported { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }
    }

    public class AntiRansomware
    {
        [JsonProperty("state")]
        public string State { get; set; }
    }

    public class Clone
    {
        [JsonProperty("is_flexclone")]
        public bool IsFlexclone { get; set; }
    }

    public class Destinations
    {
        [JsonProperty("is_ontap")]
        public bool IsOntap { get; set; }

        [JsonProperty("is_cloud")]
        public bool IsCloud { get; set; }
    }

    /// <summary>
    /// Enabled is bool? so an absent flag stays null instead of reading as false; the other members
    /// here are free-form strings passed through unparsed.
    /// </summary>
    public class Encryption
    {
        [JsonProperty("enabled")]
        public bool? Enabled { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("key_id")]
        public string KeyId { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }

    public class Guarantee
    {
        [JsonProperty("type")]
        public string Type { get; set; }
    }

    public class LogicalSpace
    {
        [JsonProperty("used_by_afs")]
        public long? UsedByAfs { get; set; }

        [JsonProperty("used")]
        public long? Used { get; set; }

        [JsonProperty("used_by_snapshots")]
        public long? UsedBySnapshots { get; set; }

        [JsonProperty("used_percent")]
        public double? UsedPercent { get; set; }
    }

    public class Nas
    {
        [JsonProperty("security_style")]
        public string SecurityStyle { get; set; }

        [JsonProperty("export_policy")]
        public ExportPolicy ExportPolicy { get; set; }
    }

    public class Quota
    {
        [JsonProperty("state")]
        public string State { get; set; }
    }

    /// <summary>
    /// The ? on these strings and on Retention is only a nullable-reference annotation with no
    /// runtime effect; any reference property in this file can be null after deserialization.
    /// </summary>
    public class Snaplock
    {
        [JsonProperty("type")]
        public string? Type { get; set; }

        [JsonProperty("retention")]
        public Retention? Retention { get; set; }
    }

    /// <summary>
    /// Retention periods stay as raw strings; nothing here parses them into durations, so callers
    /// must interpret the text themselves.
    /// </summary>
    public class Retention
    {
        [JsonProperty("default")]
        public string? Default { get; set; }

        [JsonProperty("minimum")]
        public string? Minimum { get; set; }

        [JsonProperty("maximum")]
        public string? Maximum { get; set; }
    }

    public class Snapmirror
    {
        [JsonProperty("is_protected")]
        public bool IsProtected { get; set; }

        [JsonProperty("destinations")]
        public Destinations Destinations { get; set; }
    }

    public class VolumeSpace
    {
        [JsonProperty("size")]
        public long? Size { get; set; }

        [JsonProperty("available")]
        public long? Available { get; set; }

        [JsonProperty("used")]
        public long? Used { get; set; }

        /// <summary>
        /// A plain bool, so a response without is_used_stale yields false.
        /// </summary>
        [JsonProperty("is_used_stale")]
        public bool IsUsedStale { get; set; }

        [JsonProperty("over_provisioned")]
        public long? OverProvisioned { get; set; }

        [JsonProperty("dedupe_metafiles_footprint")]
        public long? DedupeMetafilesFootprint { get; set; }

        [JsonProperty("delayed_free_footprint")]
        public long? DelayedFreeFootprint { get; set; }

        [JsonProperty("file_operation_metadata")]
        public long? FileOperationMetadata { get; set; }

        [JsonProperty("effective_total_footprint")]
        public long? EffectiveTotalFootprint { get; set; }

        [JsonProperty("user_data")]
        public long? UserData { get; set; }

        [JsonProperty("used_by_afs")]
        public long? UsedByAfs { get; set; }

        /// <summary>
        /// From here the numeric members are non-nullable long. An absent field becomes 0. An
        /// explicit JSON null makes Newtonsoft raise a serialization error by default rather than
        /// setting 0. Percent values in this block are whole numbers, unlike the double? percents
        /// above.
        /// </summary>
        [JsonProperty("snapshot_spill")]
        public long SnapshotSpill { get; set; }

        [JsonProperty("afs_total")]
        public long AfsTotal { get; set; }

        [JsonProperty("full_threshold_percent")]
        public long FullThresholdPercent { get; set; }

        [JsonProperty("nearly_full_threshold_percent")]
        public long NearlyFullThresholdPercent { get; set; }

        [JsonProperty("overwrite_reserve")]
        public long OverwriteReserve { get; set; }

        [JsonProperty("overwrite_reserve_used")]
        public long OverwriteReserveUsed { get; set; }

        [JsonProperty("size_available_for_snapshots")]
        public long SizeAvailableForSnapshots { get; set; }

        [JsonProperty("fractional_reserve")]
        public long FractionalReserve { get; set; }

        [JsonProperty("physical_used_percent")]
        public long PhysicalUsedPercent { get; set; }

        [JsonProperty("physical_used")]
        public long PhysicalUsed { get; set; }

        [JsonProperty("expected_available")]
        public long ExpectedAvailable { get; set; }

        [JsonProperty("filesystem_size")]
        public long FilesystemSize { get; set; }

        [JsonProperty("filesystem_size_fixed")]
        public long FilesystemSizeFixed { get; set; }

        /// <summary>
        /// Declared as long, so the JSON value must be numeric; a JSON true or false here would not
        /// bind as a boolean.
        /// </summary>
        [JsonProperty("large_size_enabled")]
        public long LargeSizeEnabled { get; set; }

        [JsonProperty("logical_space")]
        public LogicalSpace LogicalSpace { get; set; }

        [JsonProperty("snapshot")]
        public Snapshot Snapshot { get; set; }

        /// <summary>
        /// Computed on each read and excluded from JSON by JsonIgnore. It is true only if all three
        /// reserve values are 0 and PhysicalUsedPercent is at least 100. Example: reserves 0, 0, 0
        /// with PhysicalUsedPercent 100 gives true, while 99 gives false. Because absent reserve
        /// fields default to 0, a response that omits them passes the first three checks.
        /// </summary>
        [JsonIgnore]
        public bool IsThinProvisioned => FractionalReserve == 0 &&
                            OverwriteReserve == 0 &&
                            OverwriteReserveUsed == 0 &&
                            PhysicalUsedPercent >= 100;
    }

    /// <summary>
    /// All numbers here are non-nullable, so a missing snapshot field reads as 0 or false. The
    /// whole Snapshot object is still null if the snapshot key is absent.
    /// </summary>
    public class Snapshot
    {
        [JsonProperty("used")]
        public long Used { get; set; }

        [JsonProperty("reserve_percent")]
        public long ReservePercent { get; set; }

        /// <summary>
        /// Both this flag and Autodelete.Enabled are mapped; they come from separate JSON fields
        /// and nothing here keeps them in agreement.
        /// </summary>
        [JsonProperty("autodelete_enabled")]
        public bool AutodeleteEnabled { get; set; }

        [JsonProperty("reserve_size")]
        public long ReserveSize { get; set; }

        [JsonProperty("space_used_percent")]
        public long SpaceUsedPercent { get; set; }

        [JsonProperty("reserve_available")]
        public long ReserveAvailable { get; set; }

        /// <summary>
        /// Also a separate field from Autodelete.Trigger; the two are read independently.
        /// </summary>
        [JsonProperty("autodelete_trigger")]
        public string AutodeleteTrigger { get; set; }

        [JsonProperty("autodelete")]
        public Autodelete Autodelete { get; set; }
    }

    public class Autodelete
    {
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        [JsonProperty("trigger")]
        public string Trigger { get; set; }

        [JsonProperty("delete_order")]
        public string DeleteOrder { get; set; }

        [JsonProperty("defer_delete")]
        public string DeferDelete { get; set; }

        [JsonProperty("commitment")]
        public string Commitment { get; set; }

        /// <summary>
        /// The only nullable number in Autodelete, so an absent target_free_space stays null
        /// instead of 0.
        /// </summary>
        [JsonProperty("target_free_space")]
        public long? TargetFreeSpace { get; set; }

        [JsonProperty("prefix")]
        public string Prefix { get; set; }
    }
}
