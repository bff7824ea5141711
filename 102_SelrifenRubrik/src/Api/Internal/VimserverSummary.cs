namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    /// <summary>Summary of a vCenter server.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VimserverSummary 
    {
        /// <summary>ID of the object.</summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        /// <summary>Name of the object.</summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        /// <summary>Internal vCenter ID.</summary>
        [Newtonsoft.Json.JsonProperty("vcenterId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string VcenterId { get; set; }
    
        /// <summary>VMware vCloud Director cluster ID.</summary>
        [Newtonsoft.Json.JsonProperty("vcdClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string VcdClusterId { get; set; }
    
        /// <summary>VMware vCloud Director cluster name.</summary>
        [Newtonsoft.Json.JsonProperty("vcdClusterName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string VcdClusterName { get; set; }
    
        /// <summary>Hostname or IP Address of vCenter server.</summary>
        [Newtonsoft.Json.JsonProperty("hostname", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Hostname { get; set; }
    
        /// <summary>Connection status description.</summary>
        [Newtonsoft.Json.JsonProperty("connectionStatus", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public VcdConnectionStatus ConnectionStatus { get; set; } = new VcdConnectionStatus();
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static VimserverSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VimserverSummary>(data);
        }
    
    }
}
