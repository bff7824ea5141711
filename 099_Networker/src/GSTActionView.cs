/*
 * Describes one row of the main.gst_action_view table for LINQ to SQL, so a DataContext can query
 * it and return typed objects with one property per column. The Column attributes bind each
 * property to its column name and database type. Columns that allow nulls use nullable value types
 * such as DateTime? and long?, while columns marked CanBeNull = false use plain DateTime and long.
 * The class holds no logic and no state beyond these values.
 */
using System;
using System.Data.Linq.Mapping;

namespace Networker
{
    /// <summary>
    /// The row identity is composite: ActionJobID, JobID, ServerName and WorkFlowStartTime all
    /// carry IsPrimaryKey, so the DataContext treats two objects with the same four values as the
    /// same row.
    /// </summary>
    [Table(Name = "main.gst_action_view")]
    public class GSTActionView
    {
        #region Properties

        /// <summary>
        /// Null while the column holds no end time, unlike ActionStartTime, which is declared
        /// non-nullable.
        /// </summary>
        [Column(Name = "action_end_time", DbType = "datetime")]
        public DateTime? ActionEndTime { get; set; }

        [Column(Name = "action_job_id", DbType = "bigint", IsPrimaryKey = true, CanBeNull = false)]
        public long ActionJobID { get; set; }

        [Column(Name = "action_name", DbType = "varchar(80)")]
        public string ActionName { get; set; }

        [Column(Name = "action_start_time", DbType = "datetime", CanBeNull = false)]
        public DateTime ActionStartTime { get; set; }

        [Column(Name = "action_status", DbType = "varchar(20)")]
        public string ActionStatus { get; set; }

        [Column(Name = "action_type", DbType = "varchar(80)")]
        public string ActionType { get; set; }

        [Column(Name = "client_name", DbType = "varchar(80)")]
        public string ClientName { get; set; }

        [Column(Name = "clone_id", DbType = "bigint")]
        public long? CloneID { get; set; }

        [Column(Name = "device", DbType = "varchar(255)")]
        public string Device { get; set; }

        /// <summary>
        /// CanBeNull = false states that the column holds no nulls, though code can still assign
        /// null to the string property.
        /// </summary>
        [Column(Name = "group_name", DbType = "varchar(80)", CanBeNull = false)]
        public string GroupName { get; set; }

        [Column(Name = "job_id", DbType = "bigint", IsPrimaryKey = true, CanBeNull = false)]
        public long JobID { get; set; }

        [Column(Name = "job_type", DbType = "varchar(80)")]
        public string JobType { get; set; }

        [Column(Name = "level", DbType = "varchar(15)")]
        public string Level { get; set; }

        [Column(Name = "media_type", DbType = "varchar(80)")]
        public string MediaType { get; set; }

        [Column(Name = "number_files", DbType = "bigint")]
        public long? NumberFiles { get; set; }

        [Column(Name = "policy_name", DbType = "varchar(80)", CanBeNull = false)]
        public string PolicyName { get; set; }

        [Column(Name = "pool", DbType = "varchar(80)")]
        public string Pool { get; set; }

        [Column(Name = "save_set_flags", DbType = "bigint")]
        public long? SaveSetFlags { get; set; }

        /// <summary>
        /// A fixed-width character(55) column, unlike the varchar columns around it.
        /// </summary>
        [Column(Name = "save_set_id", DbType = "character(55)")]
        public string SaveSetID { get; set; }

        [Column(Name = "save_set_name", DbType = "varchar(255)")]
        public string SaveSetName { get; set; }

        [Column(Name = "save_set_size", DbType = "bigint")]
        public long? SaveSetSize { get; set; }

        [Column(Name = "saveset_type", DbType = "varchar(80)")]
        public string SaveSetType { get; set; }

        [Column(Name = "save_time", DbType = "datetime")]
        public DateTime? SaveTime { get; set; }

        [Column(Name = "server_name", DbType = "varchar(80)", IsPrimaryKey = true, CanBeNull = false)]
        public string ServerName { get; set; }

        [Column(Name = "session_size", DbType = "bigint")]
        public long? SessionSize { get; set; }

        [Column(Name = "start_time", DbType = "datetime")]
        public DateTime? StartTime { get; set; }

        [Column(Name = "status", DbType = "varchar(20)")]
        public string Status { get; set; }

        [Column(Name = "target_size", DbType = "bigint")]
        public long? TargetSize { get; set; }

        [Column(Name = "volume_name", DbType = "varchar(80)")]
        public string VolumeName { get; set; }

        [Column(Name = "workflow", DbType = "varchar(80)", CanBeNull = false)]
        public string WorkFlow { get; set; }

        /// <summary>
        /// Required but not part of the key; WorkFlowStartTime is the workflow column that joins
        /// the key.
        /// </summary>
        [Column(Name = "workflow_job_id", DbType = "bigint", CanBeNull = false)]
        public long WorkFlowJobID { get; set; }

        [Column(Name = "workflow_start_time", DbType = "datetime", IsPrimaryKey = true, CanBeNull = false)]
        public DateTime WorkFlowStartTime { get; set; }

        #endregion Properties
    }
}
