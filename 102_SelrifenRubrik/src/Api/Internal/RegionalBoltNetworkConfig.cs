namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class RegionalBoltNetworkConfig
    {
        [Newtonsoft.Json.JsonPropertyAttribute("region", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Region { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("vNetId", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string VNetId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("subnetId", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string SubnetId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("securityGroupId", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string SecurityGroupId { get; set; }
        
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static RegionalBoltNetworkConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<RegionalBoltNetworkConfig>(data);
        }
    }
}
