using Common;
using System;

namespace Entities
{
    /// <summary>
    /// Row joining a backup server's zone assignment with the server, product and zone names read
    /// alongside it.
    /// </summary>
    public class BackupServerZoningAssignment
    {
        /// <summary>
        /// Corresponds to BackupServerZoningAssignment.ServerId
        /// </summary>
        [FieldNameAttribute("server_id")]
        public int ServerId { get; set; }

        /// <summary>
        /// Corresponds to BackupServerZoningAssignment.ZoneId
        /// </summary>
        [FieldNameAttribute("zone_id")]
        public int? ZoneId { get; set; }

        /// <summary>
        /// Corresponds to BackupServerZoningAssignment.ZoneTypeId
        /// </summary>
        [FieldNameAttribute("zonetype_id")]
        public int? ZoneTypeId { get; set; }

        /// <summary>
        /// Corresponds to BackupServerZoningAssignment.UserName
        /// </summary>
        [FieldNameAttribute("username")]
        public string UserName { get; set; }

        /// <summary>
        /// Corresponds to BackupServerZoningAssignment.DateUpdated
        /// </summary>
        [FieldNameAttribute("dateupdated")]
        public DateTime? DateUpdated { get; set; }

        /// <summary>
        /// Corresponds to BackupServer.FQName
        /// </summary>
        [FieldNameAttribute("serverfqname")]
        public string ServerFqName { get; set; }

        /// <summary>
        /// Corresponds to BackupProduct.Name
        /// </summary>
        [FieldNameAttribute("productname")]
        public string ProductName { get; set; }

        /// <summary>
        /// Corresponds to Zone.Name
        /// </summary>
        [FieldNameAttribute("zonename")]
        public string ZoneName { get; set; }

        /// <summary>
        /// Corresponds to Zone.FQName
        /// </summary>
        [FieldNameAttribute("fqzonename")]
        public string FqZoneName { get; set; }

        /// <summary>
        /// Corresponds to Zone.Type
        /// </summary>
        [FieldNameAttribute("zonetypename")]
        public string ZoneTypeName { get; set; }
    }
}
