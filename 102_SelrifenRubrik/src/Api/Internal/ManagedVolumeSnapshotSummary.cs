/*
 * Describes one snapshot of a Managed Volume as carried in JSON: its identity and date, SLA
 * assignment, replication and archival locations, state codes and links. Keys marked required must
 * be present and non-null or FromJson throws, and optional ones are dropped from output when null.
 * A fresh instance cannot be serialized, because Id, SlaId and SlaName start null.
 */
#pragma warning disable

namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;

    /// <summary>
    /// Managed Volume snapshot
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ManagedVolumeSnapshotSummary
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        /// <summary>
        /// This is a value type, so it never blocks ToJson, but a missing or null date key still
        /// fails FromJson. The DataAnnotations attribute is checked only when validation runs, not
        /// by JsonConvert.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("date", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset Date { get; set; }

        [Newtonsoft.Json.JsonProperty("expirationDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? ExpirationDate { get; set; }

        [Newtonsoft.Json.JsonProperty("sourceObjectType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SourceObjectType { get; set; }

        /// <summary>
        /// Must appear in the input even when false; the C# default is not used as a fallback.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isOnDemandSnapshot", Required = Newtonsoft.Json.Required.Always)]
        public bool IsOnDemandSnapshot { get; set; }

        /// <summary>
        /// Nullable so that an absent cloudState stays null rather than becoming 0; the same holds
        /// for indexState below.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cloudState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CloudState { get; set; }

        [Newtonsoft.Json.JsonProperty("consistencyLevel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConsistencyLevel { get; set; }

        [Newtonsoft.Json.JsonProperty("indexState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? IndexState { get; set; }

        /// <summary>
        /// Required but may be empty: {"replicationLocationIds":[]} is accepted, while a missing
        /// key or null is not. The empty initializer keeps new instances from failing on this
        /// property.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("replicationLocationIds", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> ReplicationLocationIds { get; set; } = new System.Collections.ObjectModel.Collection<string>();

        /// <summary>
        /// Optional, unlike the replication list, so it is null when absent and omitted on output.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("archivalLocationIds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ArchivalLocationIds { get; set; }

        [Newtonsoft.Json.JsonProperty("slaId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SlaId { get; set; }

        [Newtonsoft.Json.JsonProperty("slaName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SlaName { get; set; }

        [Newtonsoft.Json.JsonProperty("links", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public ManagedVolumeSnapshotLinks Links { get; set; } = new ManagedVolumeSnapshotLinks();
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static ManagedVolumeSnapshotSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedVolumeSnapshotSummary>(data);
        }
    }
}
