/*
 * Holds an optional list of basic privilege names and converts it to and from JSON. When Basic is
 * null the key is omitted, so a fresh instance serializes to {}, and input without basic leaves it
 * null.
 */
#pragma warning disable

namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ManagedVolumeAdminPrivileges
    {
        [Newtonsoft.Json.JsonProperty("basic", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> Basic { get; set; }
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static ManagedVolumeAdminPrivileges FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedVolumeAdminPrivileges>(data);
        }
    }
}
