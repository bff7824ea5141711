namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    /// <summary>Snapshot information of a VCD vApp.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VcdVappSnapshotDetail 
    {
        /// <summary>ID of the snapshot.</summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        /// <summary>(Obsolete) Use 'snapshotTimestamp'. Date when the snapshot was taken.</summary>
        [Newtonsoft.Json.JsonProperty("date", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset Date { get; set; }
        
        /// <summary>(Obsolete) Use 'snapshotExpiration'. Date when the snapshot expires.</summary>
        [Newtonsoft.Json.JsonProperty("expirationDate", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? ExpirationDate { get; set; }
    
        /// <summary>Object type of the source object of the snapshot. Examples include 'VSphereVirtualMachine', 'VApp'.</summary>
        [Newtonsoft.Json.JsonProperty("sourceObjectType", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SourceObjectType { get; set; }
    
        /// <summary>Specifies whether the snapshot was taken on-demand.</summary>
        [Newtonsoft.Json.JsonProperty("isOnDemandSnapshot", Required = Newtonsoft.Json.Required.Always)]
        public bool IsOnDemandSnapshot { get; set; }
    
        /// <summary>Specifies which stage of the lifecycle the snapshot is in.</summary>
        [Newtonsoft.Json.JsonProperty("cloudState", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CloudState { get; set; }
    
        /// <summary>Specifies the consistency level of the snapshot.</summary>
        [Newtonsoft.Json.JsonProperty("consistencyLevel", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConsistencyLevel { get; set; }
    
        /// <summary>Specifies the indexing state of the snapshot.</summary>
        [Newtonsoft.Json.JsonProperty("indexState", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? IndexState { get; set; }
    
        /// <summary>IDs of the archival locations containing a copy of the snapshot.</summary>
        [Newtonsoft.Json.JsonProperty("archivalLocationIds", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ArchivalLocationIds { get; set; }
    
        /// <summary>ID of the SLA Domain the snapshot was taken with.</summary>
        [Newtonsoft.Json.JsonProperty("slaId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SlaId { get; set; }
        
        /// <summary>Name of the SLA Domain the snapshot was taken with.</summary>
        [Newtonsoft.Json.JsonProperty("slaName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SlaName { get; set; }
        
        /// <summary>Name of the vApp.</summary>
        [Newtonsoft.Json.JsonProperty("vappName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string VappName { get; set; }
    
        /// <summary>Whether the object snapshot was synchronized for the current search.</summary>
        [Newtonsoft.Json.JsonProperty("isSynchronized", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsSynchronized { get; set; }
    
        /// <summary>
        /// List of the VmSnapshot MOIDs excluded from the VAppSnapshot.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("excludedVcdVmMoids", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ExcludedVcdVmMoids { get; set; }
    
        /// <summary>IDs of the replication locations containing a copy of the snapshot.</summary>
        [Newtonsoft.Json.JsonProperty("replicationLocationIds", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> ReplicationLocationIds { get; set; } = new System.Collections.ObjectModel.Collection<string>();
    
        /// <summary>Information about the VM snapshots in the vApp snapshot.</summary>
        [Newtonsoft.Json.JsonProperty("vmSnapshots", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<VcdVmSnapshotSummary> VmSnapshots { get; set; } = new System.Collections.ObjectModel.Collection<VcdVmSnapshotSummary>();
    
        /// <summary>Networks that the vApp is connected to.</summary>
        [Newtonsoft.Json.JsonProperty("networks", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<VappNetworkSummary> Networks { get; set; } = new System.Collections.ObjectModel.Collection<VappNetworkSummary>();
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static VcdVappSnapshotDetail FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VcdVappSnapshotDetail>(data);
        }
    
    }
}
