namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;
    
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Net.Http;
    using System.Net.Http.Headers;
    /// <summary>
    /// Nutanix VM snapshot on-demand or scheduled.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NutanixVmSnapshotSummary 
    {
        
        [Newtonsoft.Json.JsonPropertyAttribute("replicationLocationIds", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> ReplicationLocationIds { get; set; } = new System.Collections.ObjectModel.Collection<string>();

        /// <summary>
        /// The snapshot id.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
        
        /// <summary>
        /// The date the snapshot was taken.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("date", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset Date { get; set; }
        
        /// <summary>
        /// The date the snapshot will expire and be removed.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("expirationDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? ExpirationDate { get; set; }
        
        /// <summary>
        /// If the snapshot was applied to a cluster or to an individual VM.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("sourceObjectType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SourceObjectType { get; set; }
        
        /// <summary>
        /// True if the snapshot was taken on-demand, false if it was part of a scheduled automatic snapshot.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("isOnDemandSnapshot", Required = Newtonsoft.Json.Required.Always)]
        public bool IsOnDemandSnapshot { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("cloudState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CloudState { get; set; }
        
        /// <summary>
        /// Snapshot consistency level.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("consistencyLevel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConsistencyLevel { get; set; }
        
        /// <summary>
        /// Indicates the state of the snapshot's content index.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("indexState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? IndexState { get; set; }
        
        /// <summary>
        /// Locations where archived copies of the snapshot are stored.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("archivalLocationIds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ArchivalLocationIds { get; set; }
        
        /// <summary>
        /// The id of the backup SLA domain with which the snapshot was taken.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("slaId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SlaId { get; set; }

        /// <summary>
        /// The name of the backup SLA domain with which the snapshot was taken.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("slaName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SlaName { get; set; }

        /// <summary>
        /// The name of the VM.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vmName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string VmName { get; set; }


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static NutanixVmSnapshotSummary FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NutanixVmSnapshotSummary>(data);
        }
    
    }

}
