using Common;
using System;

namespace Entities
{
    /// <summary>
    /// Read-only listing row for a server; each captioned field appears under the caption given.
    /// </summary>
    public class ServerView
    {
        /// <summary>
        /// Corresponds to BackupServer.ServerId
        /// </summary>
        [FieldNameAttribute("server_id")]
        public int ServerId { get; set; }

        /// <summary>
        /// Corresponds to BackupServer.ServerFqName
        /// </summary>
        [FieldNameAttribute("serverfqname")]
        [FieldForDisplayAttribute("Name")]
        public string ServerFqName { get; set; }

        /// <summary>
        /// Corresponds to BackupProduct.Name
        /// </summary>
        [FieldNameAttribute("productname")]
        [FieldForDisplayAttribute("Backup Product")]
        public string BackupProductName { get; set; }

        /// <summary>
        /// Corresponds to BackupServer.HostName
        /// </summary>
        [FieldNameAttribute("hostname")]
        [FieldForDisplayAttribute("Data Collection Server")]
        public string HostName { get; set; }

        /// <summary>
        /// Corresponds to TimeZone.TimeZoneName
        /// </summary>
        [FieldNameAttribute("timezonename")]
        [FieldForDisplayAttribute("Time Zone")]
        public string TimeZoneName { get; set; }
    }
}
