namespace Common.Constants
{
    /// <summary>
    /// These constants represent the serverproperty names used in the database.
    /// </summary>
    public class ServerProperties
    {
        /// <summary>
        /// The id of the DUS that's hosting this server.
        /// </summary>
        public const string DUSId = "hostnode_id";
        /// <summary>
        /// The list of DUSes that this server has been associated with (in the past).
        /// </summary>
        public const string DUSes = "hostnode_dict";
        /// <summary>
        /// A value indicating what level of logging is used for this server.
        /// </summary>
        public const string Logging = "debuglevel";
        /// <summary>
        /// How many days back data should be updated from for this server.
        /// </summary>
        public const string UpdateDays = "updatedays";
        /// <summary>
        /// Breaks up the job collection for this server into chunks of this duration (specified in hours).
        /// </summary>
        public const string BackupChunkSizeHours = "backup_collect_chunksize_hours";
        /// <summary>
        /// Properties that are passed to the 3rd party plugin.
        /// </summary>
        public const string PluginProperties = "pluginproperties";
        /// <summary>
        /// What flavor this server is.
        /// </summary>
        public const string CommandType = "commandtype_id";
        /// <summary>
        /// The timezone in which this server's job data is being reported.
        /// </summary>
        public const string TimeZoneId = "timezone_id";
        /// <summary>
        /// The product_id that tape drives attached to this server should be assigned to.
        /// </summary>
        public const string ProductId = "product_id";
        /// <summary>
        /// The servergroup (smartzone) that this server belongs to.
        /// </summary>
        public const string ServerGroupId = "servergroup_id";
        /// <summary>
        /// The schedule group for the schedule that the TapeAlert is running on.
        /// </summary>
        public const string ScheduleGroupId = "schedule_id";
        /// <summary>
        /// Whether collection and importing from this schedule have been enabled.
        /// </summary>
        public const string IsScheduleEnabled = "scheduledyesno";
        /// <summary>
        /// The collection priority of this schedule.
        /// </summary>
        public const string SchedulePriority = "priority";
        /// <summary>
        /// Indicates that the eServerPlugin status should be updated to reflect the current backup window
        /// info when it is being reported by the ReportServerPluginStatus() method.
        /// </summary>
        public const string RunInProgressWithBackup = "run_in_progress_with_backup";
        // This server property will cause n_gcs_report_server_status() to not run the n_gcs_s_standard_data_collection 
        // processes if 'No' - otherwise run_in_progress_with_backup will be used whether 'Yes' or 'No'
        /// <summary>
        /// An indicator that tells the system to not perform any collection for this server (server or client).
        /// </summary>
        public const string DisableAllCollections = "disable_all_collections";
        /// <summary>
        /// Notes for this server.
        /// </summary>
        public const string ServerNotes = "servernotes";
        /// <summary>
        /// A value indicating whether the inventory of assets is used to map them to the server
        /// when otherwise unable to do so.
        /// </summary>
        public const string EnableInventoryMapping = "enable_inventory_mapping";
        /// <summary>
        /// The URL template for assisted repair sent to us by an external plugin.
        /// </summary>
        public const string RemediateUrlTemplate = "remediateurltemplate";
    }
}
