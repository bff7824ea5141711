using Common;
using Common.Enums;

namespace Entities
{
    /// <summary>
    /// Collection settings of one backup server. Column names such as
    /// backup_collect_chunksize_hours differ from the property names, so both must be kept in step
    /// when either side changes.
    /// </summary>
    public class ServerProperties
    {
        /// <summary>
        /// Corresponds to ServerProperties.ServerId
        /// </summary>
        [FieldNameAttribute("server_id")]
        public int ServerId { get; set; }

        /// <summary>
        /// Corresponds to ServerProperties.HostNodeId
        /// </summary>
        [FieldNameAttribute("hostnode_id")]
        public int HostNodeId { get; set; }

        /// <summary>
        /// Corresponds to ServerProperties.PluginProperties
        /// </summary>
        [FieldNameAttribute("pluginproperties")]
        public string PluginProperties { get; set; }

        /// <summary>
        /// Corresponds to ServerProperties.DebugLevel
        /// </summary>
        [FieldNameAttribute("debuglevel")]
        public EDebugLevel DebugLevel { get; set; }

        /// <summary>
        /// Corresponds to ServerProperties.UpdateDays
        /// </summary>
        [FieldNameAttribute("updatedays")]
        public int UpdateDays { get; set; }

        /// <summary>
        /// Corresponds to ServerProperties.BackupChunkSizeHours
        /// </summary>
        [FieldNameAttribute("backup_collect_chunksize_hours")]
        public int BackupChunkSizeHours { get; set; }

        /// <summary>
        /// Corresponds to ServerProperties.ProductId
        /// </summary>
        [FieldNameAttribute("product_id")]
        public int ProductId { get; set; }

        /// <summary>
        /// Corresponds to ServerProperties.ProductName
        /// </summary>
        [FieldNameAttribute("productname")]
        public string ProductName { get; set; }

        /// <summary>
        /// Corresponds to ServerProperties.RunInProgressWithBackup
        /// </summary>
        [FieldNameAttribute("run_in_progress_with_backup")]
        public bool RunInProgressWithBackup { get; set; }

        /// <summary>
        /// Corresponds to ServerProperties.DisableAllCollections
        /// </summary>
        [FieldNameAttribute("disable_all_collections")]
        public bool DisableAllCollections { get; set; }

        /// <summary>
        /// Corresponds to ServerProperties.EnableInventoryMapping
        /// </summary>
        [FieldNameAttribute("enable_inventory_mapping")]
        public bool EnableInventoryMapping { get; set; }

        /// <summary>
        /// Corresponds to ServerProperties.ServerNotes
        /// </summary>
        [FieldNameAttribute("servernotes")]
        public string ServerNotes { get; set; }

        /// <summary>
        /// Corresponds to ServerProperties.RemediateUrlTemplate
        /// </summary>
        [FieldNameAttribute("remediateurltemplate")]
        public string RemediateUrlTemplate { get; set; }
    }
}
