/*
 * Describes one snapshot of an EC2 instance, with its timing, SLA, location, account and volume
 * data. ToJson and FromJson convert it using the Newtonsoft.Json defaults. Keys marked
 * Required.AllowNull must be present when read. The rest may be missing, and ToJson leaves them
 * out while null.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AwsEc2InstanceSnapshotSummary
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; } = default!;

        /// <summary>
        /// DateTimeOffset is a value type, so the key must be present but the property itself is
        /// never null. An unset instance holds default(DateTimeOffset), which equals
        /// DateTimeOffset.MinValue.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("date", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset Date { get; set; } = default!;

        /// <summary>
        /// Nullable, so a snapshot without an expiration simply has no key; ToJson writes the key
        /// only when a date is set.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("expirationDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? ExpirationDate { get; set; }

        [Newtonsoft.Json.JsonProperty("sourceObjectType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? SourceObjectType { get; set; }

        /// <summary>
        /// Must appear as a key; false when never set.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isOnDemandSnapshot", Required = Newtonsoft.Json.Required.AllowNull)]
        public bool IsOnDemandSnapshot { get; set; } = default!;

        /// <summary>
        /// Both numeric states are kept as raw long values with no enum mapping here; absent keys
        /// leave them null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cloudState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CloudState { get; set; }

        [Newtonsoft.Json.JsonProperty("consistencyLevel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? ConsistencyLevel { get; set; }

        [Newtonsoft.Json.JsonProperty("indexState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? IndexState { get; set; }

        /// <summary>
        /// Archival ids may be missing and then stay null. The replication ids below are required
        /// and start empty, so only a JSON null can leave them null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("archivalLocationIds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string>? ArchivalLocationIds { get; set; }

        [Newtonsoft.Json.JsonProperty("replicationLocationIds", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> ReplicationLocationIds { get; set; } = new System.Collections.ObjectModel.Collection<string>();

        [Newtonsoft.Json.JsonProperty("slaId", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SlaId { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("slaName", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SlaName { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("accountId", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string AccountId { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("instanceId", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string InstanceId { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("imageId", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ImageId { get; set; } = default!;

        /// <summary>
        /// Starts empty like ReplicationLocationIds. Items in the JSON array are added in order,
        /// and an empty array leaves it empty rather than null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snapshotVolumeIds", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> SnapshotVolumeIds { get; set; } = new System.Collections.ObjectModel.Collection<string>();

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static AwsEc2InstanceSnapshotSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AwsEc2InstanceSnapshotSummary>(data)!;
        }
    }
}
