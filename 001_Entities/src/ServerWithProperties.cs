using Common;
using Common.Enums;
using System.Collections.Generic;

namespace Entities
{
    /// <summary>
    /// Composite of a server with its settings and schedules. No property has a FieldNameAttribute,
    /// so it is filled in code rather than by column mapping.
    /// </summary>
    public class ServerWithProperties
    {
        /// <summary>
        /// Corresponds to Server
        /// </summary>
        public Server Server { get; set; }

        /// <summary>
        /// Corresponds to ServerProperties.ServerGroupId
        /// </summary>
        public int ServerGroupId { get; set; }

        /// <summary>
        /// Gets the schedules assigned to server
        /// </summary>
        public List<ServerSchedule> ServerSchedules { get; set; }

        /// <summary>
        /// Corresponds to ServerProperties.DusId
        /// </summary>
        public int DusId { get; set; }

        /// <summary>
        /// Corresponds to ServerProperties.UpdateDays
        /// </summary>
        public int UpdateDays { get; set; }

        /// <summary>
        /// Corresponds to ServerProperties.ChunkSizeHours
        /// </summary>
        public int? ChunkSizeHours { get; set; }

        /// <summary>
        /// Corresponds to ServerProperties.DebugLevel
        /// </summary>
        public EDebugLevel DebugLevel { get; set; }

        /// <summary>
        /// Corresponds to ServerProperties.PluginProperties
        /// </summary>
        public string PluginProperties { get; set; }

        /// <summary>
        /// Corresponds to Server.TimeZoneId
        /// </summary>
        public int TimeZoneId { get; set; }

        /// <summary>
        /// Corresponds to Server.RunInProgressWithBackup
        /// </summary>
        public bool RunInProgressWithBackupFlag { get; set; }

        /// <summary>
        /// Corresponds to Server.DisableAllCollections
        /// </summary>
        public bool DisableAllCollectionsFlag { get; set; }

        /// <summary>
        /// Corresponds to Server.ServerNotes
        /// </summary>
        public string ServerNotes { get; set; }

        /// <summary>
        /// Corresponds to Server.EnableInventoryMapping
        /// </summary>
        public bool EnableInventoryMapping { get; set; }

        /// <summary>
        /// Corresponds to Server.RemediateUrlTemplate
        /// </summary>
        public string RemediateUrlTemplate { get; set; }

    }
}
