/*
 * Describes one row of main.nsr_mm_info for LINQ to SQL using auto-properties, so loading a row
 * sets values through the property setters. A row is identified by SaveSetID and VolumeID
 * together, both marked IsPrimaryKey, so the same SaveSetID can occur in several rows as long as
 * VolumeID differs. NSRSaveSet collects these objects in its media operation lists.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace Networker
{
    /// <summary>
    /// Equals is not overridden, so List.Contains in NSRSaveSet.AddMediaOperation treats two
    /// objects with identical column values as different entries.
    /// </summary>
    [Table(Name = "main.nsr_mm_info")]
    public class NSRMMInfo
    {
        /// <summary>
        /// It carries no Column attribute, so it is never read from or written to the table and
        /// stays null unless code sets it.
        /// </summary>
        public string Device { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "barcode", DbType = "text")]
        public string BarCode { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "capacity", DbType = "bigint")]
        public long? Capacity { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "client_name", DbType = "text")]
        public string ClientName { get; set; }

        /// <summary>
        /// Unlike the other columns, CloneID has no DebuggerNonUserCode attribute, so the debugger
        /// can step into its accessors.
        /// </summary>
        [Column(Name = "clone_id", DbType = "bigint")]
        public long? CloneID { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "complete_time", DbType = "datetime")]
        public DateTime? CompleteTime { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "create_time", DbType = "datetime")]
        public DateTime? CreateTime { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "flags", DbType = "text")]
        public string Flags { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "group_name", DbType = "text")]
        public string GroupName { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "policy_name", DbType = "text")]
        public string PolicyName { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "schedule_name", DbType = "text")]
        public string ScheduleName { get; set; }

        /// <summary>
        /// A required bit column read into a non-nullable bool, so every loaded row yields true or
        /// false.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Name = "is_vcenter_client", DbType = "bit", CanBeNull = false)]
        public bool isVCenterClient { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "labeled_date", DbType = "datetime")]
        public DateTime? LabeledDate { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "level", DbType = "text")]
        public string Level { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "location", DbType = "text")]
        public string Location { get; set; }

        /// <summary>
        /// The only date property that is not nullable, because its column is declared required.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Name = "nsr_cache_time", DbType = "timestamp", CanBeNull = false)]
        public DateTime NsrCacheTime { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "number_files", DbType = "bigint")]
        public long? NumberFiles { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "pool", DbType = "text")]
        public string Pool { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "reported_end_date", DbType = "datetime")]
        public DateTime? ReportedEndDate { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "retention_time", DbType = "datetime")]
        public DateTime? RetentionTime { get; set; }

        /// <summary>
        /// Here SaveSetID is a text column, while MediaSaveSet maps save_set_id as CHAR(55).
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Name = "save_set_id", DbType = "text", IsPrimaryKey = true, CanBeNull = false)]
        public string SaveSetID { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "save_set_name", DbType = "text", CanBeNull = false)]
        public string SaveSetName { get; set; }

        /// <summary>
        /// The save time is kept as raw text, unlike the DateTime columns around it, so any parsing
        /// is left to the caller.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Name = "savetime", DbType = "text")]
        public string SaveTime { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "size_on_media", DbType = "bigint")]
        public long? SizeOnMedia { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "total_size", DbType = "bigint")]
        public long? TotalSize { get; set; }

        [DebuggerNonUserCode]
        [Column(Name = "volume", DbType = "text")]
        public string Volume { get; set; }

        /// <summary>
        /// Forms the composite key together with SaveSetID.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Name = "volume_id", DbType = "bigint", IsPrimaryKey = true, CanBeNull = false)]
        public long VolumeID { get; set; }
    }
}
