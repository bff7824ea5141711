using NasConfig = Selrifen.Rubrik.Api.Internal.NasConfig;
#pragma warning disable // Disable all warnings

#nullable enable
namespace Selrifen.Rubrik.Api {
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HostUpdate
    {
        [Newtonsoft.Json.JsonProperty("hostname", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Hostname { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("compressionEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CompressionEnabled { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("nasConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public NasConfig? NasConfig { get; set; } = default!;


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static HostUpdate? FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HostUpdate>(data);
        }

    }
}

#pragma warning restore // Restore warnings
