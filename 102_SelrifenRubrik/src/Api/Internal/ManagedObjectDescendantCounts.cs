namespace Selrifen.Rubrik.Api.Internal {
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    
    /// <summary>Descendant counts by type</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ManagedObjectDescendantCounts 
    {
        /// <summary>Count of vSphere VMs</summary>
        [Newtonsoft.Json.JsonProperty("virtualMachine", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VirtualMachine { get; set; }
        
        /// <summary>Count of Fileset</summary>
        [Newtonsoft.Json.JsonProperty("fileset", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Fileset { get; set; }
        
        /// <summary>Count of MSSQL DB</summary>
        [Newtonsoft.Json.JsonProperty("mssqlDatabase", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MssqlDatabase { get; set; }
        
        /// <summary>Count of Share Fileset</summary>
        [Newtonsoft.Json.JsonProperty("shareFileset", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ShareFileset { get; set; }
        
        /// <summary>Count of Volume Group</summary>
        [Newtonsoft.Json.JsonProperty("volumeGroup", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VolumeGroup { get; set; }
        
        /// <summary>Count of vApp</summary>
        [Newtonsoft.Json.JsonProperty("vapp", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Vapp { get; set; }
        
        /// <summary>Count of array volume group</summary>
        [Newtonsoft.Json.JsonProperty("storageArrayVolumeGroup", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? StorageArrayVolumeGroup { get; set; }
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ManagedObjectDescendantCounts FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedObjectDescendantCounts>(data);
        }
    }
}
