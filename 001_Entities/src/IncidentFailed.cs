/*
 * Holds one failed incident record: the alert configuration, backup, server, client and asset
 * involved, when it was inserted and its error message, each property tagged with a
 * FieldNameAttribute name.
 */
using Common;
using System;

namespace Entities
{
    public class IncidentFailed
    {
        [FieldNameAttribute("incidentfailed_id")]
        public int IncidentFailedId { get; set; }

        [FieldNameAttribute("alertconfig_id")]
        public int AlertConfig_Id { get; set; }

        [FieldNameAttribute("insertiontime")]
        public DateTime InsertionTime { get; set; }

        /// <summary>
        /// BackupId is a long, while every other identifier in this class is an int.
        /// </summary>
        [FieldNameAttribute("backup_id")]
        public long BackupId { get; set; }

        [FieldNameAttribute("server_id")]
        public int ServerId { get; set; }

        [FieldNameAttribute("client_id")]
        public int ClientId { get; set; }

        [FieldNameAttribute("asset_id")]
        public int AssetId { get; set; }

        [FieldNameAttribute("errormessage")]
        public string ErrorMessage { get; set; }

    }
}
