
namespace Selrifen.Rubrik.Api.Internal
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class StorageArrayVolumeGroupExportSnapshotJobConfig
    {
        [Newtonsoft.Json.JsonProperty("hostId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HostId { get; set; }
        
        [Newtonsoft.Json.JsonProperty("volumeExportConfigs", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Collections.Generic.ICollection<StorageArrayVolumeExportConfig> VolumeExportConfigs { get; set; } = new System.Collections.ObjectModel.Collection<StorageArrayVolumeExportConfig>();

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static StorageArrayVolumeGroupExportSnapshotJobConfig FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<StorageArrayVolumeGroupExportSnapshotJobConfig>(data);
        }
    }
}
