using System;
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Storage.Volumes.Snapshots
{
    public class SnapshotPolicy
    {
        /// <summary>
        /// Unique identifier of the snapshot policy
        /// </summary>
        [JsonProperty("uuid")]
        public string Id { get; set; }

        /// <summary>
        /// Name of the snapshot policy
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }
    }
    
    /// <summary>
    /// Volume nests the full StorageVolume type, though the response may fill only some of its
    /// fields.
    /// </summary>
    public class Snapshot
    {

        /// <summary>
        /// Unique identifier of the snapshot
        /// </summary>
        [JsonProperty("uuid")]
        public string Id { get; set; }

        /// <summary>
        /// Name of the snapshot
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// SVM containing the snapshot
        /// </summary>
        [JsonProperty("svm")]
        public Svm Svm { get; set; }

        /// <summary>
        /// Volume containing the snapshot
        /// </summary>
        [JsonProperty("volume")]
        public StorageVolume Volume { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        /// <summary>
        /// Size
        /// </summary>
        [JsonProperty("size")]
        public long Size { get; set; }

        [JsonProperty("create_time")]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Nullable because snapshots may have no expiry.
        /// </summary>
        [JsonProperty("expiry_time")]
        public DateTime? ExpiryTime { get; set; }
        
        /// <summary>
        /// No JSON mapping; it stays 0 unless assigned after fetching.
        /// </summary>
        public long FileCount { get; set; }
        
        /// <summary>
        /// Defaults to 1 and is never read from JSON.
        /// </summary>
        public long InventoryID = 1;

    }
}
