/*
 * Describes a OneDrive user listing: a record total plus the user list, where each user carries
 * backup sizes, item counts, last-backup times, its plan and a list of AdGroup entries. The plan
 * type Office365Plan is shared with the Exchange and SharePoint listings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelveVelMetallic.Dto.Endpoints
{
    public class ListOfOneDriveUsersResponse
    {
        [JsonProperty("totalRecords")]
        public int TotalRecords { get; set; }

        [JsonProperty("users")]
        public List<OneDriveUser> Users { get; set; }
    }

    /// <summary>
    /// A group reference with only a GUID and a name; OneDriveUser.AdGroup holds a list of these,
    /// null if the key is absent.
    /// </summary>
    public class AdGroup
    {
        [JsonProperty("GUID")]
        public string GUID { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    public class OneDriveUser
    {
        /// <summary>
        /// Sizes, counts and times are non-nullable longs, so an absent key becomes 0 rather than
        /// null.
        /// </summary>
        [JsonProperty("totalBackupSize")]
        public long TotalBackupSize { get; set; }

        [JsonProperty("lastAttemptJobId")]
        public long LastAttemptJobId { get; set; }

        [JsonProperty("TotalItemsBackedUp")]
        public long TotalItemsBackedUp { get; set; }

        [JsonProperty("lastBackupAttempt")]
        public long LastBackupAttempt { get; set; }

        [JsonProperty("GUID")]
        public string GUID { get; set; }

        [JsonProperty("InactiveItemsBackedUp")]
        public long InactiveItemsBackedUp { get; set; }

        [JsonProperty("lastBackup")]
        public long LastBackup { get; set; }

        [JsonProperty("emailAddress")]
        public string EmailAddress { get; set; }

        [JsonProperty("activeBackupSize")]
        public long ActiveBackupSize { get; set; }

        [JsonProperty("activeItemsBackedUp")]
        public long ActiveItemsBackedUp { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("inactiveBackupSize")]
        public long InactiveBackupSize { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("adGroup")]
        public List<AdGroup> AdGroup { get; set; }

        [JsonProperty("office365Plan")]
        public Office365Plan Office365Plan { get; set; }
    }
}
