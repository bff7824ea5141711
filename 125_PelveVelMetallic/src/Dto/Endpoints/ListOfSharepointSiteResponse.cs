/*
 * Describes a SharePoint site listing: a record total plus the site list, each site carrying
 * backup sizes, item counts, last-backup status, its URL and plan. It also defines Office365Plan,
 * the id-and-name pair that the Exchange mailbox and OneDrive user types reference too.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelveVelMetallic.Dto.Endpoints
{
    public class ListOfSharepointSitesResponse
    {
        [JsonProperty("totalRecords")]
        public int TotalRecords { get; set; }

        [JsonProperty("sites")]
        public List<SharepointSite> Sites { get; set; }
    }

    public class SharepointSite
    {
        /// <summary>
        /// Numeric fields are non-nullable longs, so missing keys read as 0, while LastBackupStatus
        /// and the other strings stay null.
        /// </summary>
        [JsonProperty("lastBackup")]
        public long LastBackup { get; set; }

        [JsonProperty("activeBackupSize")]
        public long ActiveBackupSize { get; set; }

        [JsonProperty("inactiveBackupSize")]
        public long InactiveBackupSize { get; set; }

        [JsonProperty("totalBackupSize")]
        public long TotalBackupSize { get; set; }

        [JsonProperty("activeItemsBackedUp")]
        public long ActiveItemsBackedUp { get; set; }

        [JsonProperty("InactiveItemsBackedUp")]
        public long InactiveItemsBackedUp { get; set; }

        [JsonProperty("TotalItemsBackedUp")]
        public long TotalItemsBackedUp { get; set; }

        [JsonProperty("lastBackupStatus")]
        public string LastBackupStatus { get; set; }

        [JsonProperty("lastBackupAttempt")]
        public long LastBackupAttempt { get; set; }

        [JsonProperty("lastAttemptJobId")]
        public long LastAttemptJobId { get; set; }

        [JsonProperty("failedItemsCount")]
        public long FailedItemsCount { get; set; }

        [JsonProperty("GUID")]
        public string GUID { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("office365Plan")]
        public Office365Plan Office365Plan { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("cvSharepointGUID")]
        public string CvSharepointGUID { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        /// <summary>
        /// ItemType and Type come from two separate keys; both are kept as raw strings with no
        /// mapping to known values.
        /// </summary>
        [JsonProperty("ItemType")]
        public string ItemType { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }

    /// <summary>
    /// Id is a non-nullable int, so a plan object without an id key reads as 0.
    /// </summary>
    public class Office365Plan
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
