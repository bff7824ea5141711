#pragma warning disable // Disable all warnings

#nullable enable
namespace Selrifen.Rubrik.Api {
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class LdapServiceInfoUpdate
    {
        [Newtonsoft.Json.JsonProperty("authServers", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.Generic.ICollection<string>? AuthServers { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("dynamicDnsName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? DynamicDnsName { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("baseDn", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? BaseDn { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("bindUserName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? BindUserName { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("bindUserPassword", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? BindUserPassword { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Name { get; set; } = default!;


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static LdapServiceInfoUpdate? FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LdapServiceInfoUpdate>(data);
        }

    }
}

#pragma warning restore // Restore warnings
