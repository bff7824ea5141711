namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ReplicationStorage 
    {
        [Newtonsoft.Json.JsonProperty("remoteVmStorageOnPremise", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Collections.Generic.ICollection<RemoteClusterStorageStats> RemoteVmStorageOnPremise { get; set; } = new System.Collections.ObjectModel.Collection<RemoteClusterStorageStats>();
        
        [Newtonsoft.Json.JsonProperty("localVmStorageAcrossAllTargets", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Collections.Generic.ICollection<RemoteClusterStorageStats> LocalVmStorageAcrossAllTargets { get; set; } = new System.Collections.ObjectModel.Collection<RemoteClusterStorageStats>();
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ReplicationStorage FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ReplicationStorage>(data);
        }
    }
}
