using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SlaDomainDefinition 
    {
        [JsonProperty("name", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        [JsonProperty("frequencies", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<SlaFrequency> Frequencies { get; set; } = new System.Collections.ObjectModel.Collection<SlaFrequency>();
    
        [JsonProperty("allowedBackupWindows", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<BackupWindow> AllowedBackupWindows { get; set; }
    
        [JsonProperty("firstFullAllowedBackupWindows", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<BackupWindow> FirstFullAllowedBackupWindows { get; set; } = new System.Collections.ObjectModel.Collection<BackupWindow>();
    
        [JsonProperty("localRetentionLimit", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? LocalRetentionLimit { get; set; }
    
        [JsonProperty("archivalSpecs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ArchivalSpec> ArchivalSpecs { get; set; }
    
        [JsonProperty("replicationSpecs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ReplicationSpec> ReplicationSpecs { get; set; }
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static SlaDomainDefinition FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SlaDomainDefinition>(data);
        }
    }
}
