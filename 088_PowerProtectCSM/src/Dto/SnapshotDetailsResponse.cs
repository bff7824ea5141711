namespace PowerProtectCSM.Dto
{
using System.Collections.Generic;
using Newtonsoft.Json;

    /// <summary>
    /// Snapshot Details response class.
    /// </summary>
    public class SnapshotDetailsResponse
    {
        // Intentionally using nullable for some properties to differentiate between null and zero value. 
        #region Instance Properties

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the resource ID.
        /// </summary>
        [JsonProperty("resource_id")]
        public string ResourceId { get; set; }

        /// <summary>
        /// Gets or sets the resource type.
        /// </summary>
        [JsonProperty("resource_type")]
        public string ResourceType { get; set; }

        /// <summary>
        /// Gets or sets the cloud account id.
        /// </summary>
        [JsonProperty("cloud_account_id")]
        public string CloudAccountId { get; set; }

        /// <summary>
        /// Gets or sets the region id.
        /// </summary>
        [JsonProperty("region_id")]
        public string RegionId { get; set; }

        /// <summary>
        /// Gets or sets the zone.
        /// </summary>
        [JsonProperty("zone")]
        public string Zone { get; set; }

        /// <summary>
        /// Gets or sets the resource name.
        /// </summary>
        [JsonProperty("resource_name")]
        public string ResourceName { get; set; }

        /// <summary>
        /// Gets or sets the resource group id.
        /// </summary>
        [JsonProperty("resource_group_id")]
        public string ResourceGroupId { get; set; }

        /// <summary>
        /// Gets or sets the snapshot status.
        /// </summary>
        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets the snapshot progress.
        /// </summary>
        [JsonProperty("progress")]
        public int? Progress { get; set; }

        /// <summary>
        /// Gets or sets the snapshot comment.
        /// </summary>
        [JsonProperty("comment")]
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the snapshot created time.
        /// </summary>
        [JsonProperty("created_time")]
        public long? CreatedTime { get; set; }

        /// <summary>
        /// Gets or sets the snapshot expiry time.
        /// </summary>
        [JsonProperty("expiry_time")]
        public long? ExpiryTime { get; set; }

        /// <summary>
        /// Gets or sets the snapshot storage type.
        /// </summary>
        [JsonProperty("storage_type")]
        public string StorageType { get; set; }

        /// <summary>
        /// Gets or sets the replicas.
        /// </summary>
        [JsonProperty("replicas")]
        public List<string> Replicas { get; set; }

        #endregion
    }
}
