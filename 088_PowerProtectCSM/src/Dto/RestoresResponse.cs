namespace PowerProtectCSM.Dto
{
using System.Collections.Generic;
using Newtonsoft.Json;

    /// <summary>
    /// Restore response class.
    /// </summary>
    public class RestoresResponse
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the resource type.
        /// </summary>
        [JsonProperty("resource_type")]
        public string ResourceType { get; set; }

        /// <summary>
        /// Gets or sets the restored resource ID.
        /// </summary>
        [JsonProperty("restored_resource_id")]
        public string RestoredResourceId { get; set; }

        /// <summary>
        /// Gets or sets the snapshot ID.
        /// </summary>
        [JsonProperty("snapshot_id")]
        public string SnapshotId { get; set; }

        /// <summary>
        /// Gets or sets the cloud account ID.
        /// </summary>
        [JsonProperty("cloud_account_id")]
        public string CloudAccountId { get; set; }

        /// <summary>
        /// Gets or sets the region ID.
        /// </summary>
        [JsonProperty("region_id")]
        public string RegionId { get; set; }

        /// <summary>
        /// Gets or sets the resource group ID.
        /// </summary>
        [JsonProperty("resource_group_id")]
        public string ResourceGroupId { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets the progress.
        /// </summary>
        [JsonProperty("progress")]
        public int Progress { get; set; }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        [JsonProperty("comment")]
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the created time.
        /// </summary>
        [JsonProperty("created_time")]
        public long CreatedTime { get; set; }

        /// <summary>
        /// Gets or sets the availability zone ID.
        /// </summary>
        [JsonProperty("availability_zone_id")]
        public string AvailabilityZoneId { get; set; }

        /// <summary>
        /// Gets or sets the subnet ID.
        /// </summary>
        [JsonProperty("subnet_id")]
        public string SubnetId { get; set; }

        /// <summary>
        /// Gets or sets the VPC ID.
        /// </summary>
        [JsonProperty("vpc_id")]
        public string VpcId { get; set; }

        /// <summary>
        /// Gets or sets the key pair.
        /// </summary>
        [JsonProperty("key_pair")]
        public string KeyPair { get; set; }

        /// <summary>
        /// Gets or sets the restore encryption key.
        /// </summary>
        [JsonProperty("restore_encryption_key")]
        public string RestoreEncryptionKey { get; set; }

        /// <summary>
        /// Gets or sets the original replicas.
        /// </summary>
        [JsonProperty("original_replicas")]
        public List<string> OriginalReplicas { get; set; }

        /// <summary>
        /// Gets or sets the restored replicas.
        /// </summary>
        [JsonProperty("restored_replicas")]
        public List<string> RestoredReplicas { get; set; }
    }
}
