#pragma warning disable // Disable all warnings

#nullable enable
namespace Selrifen.Rubrik.Api {
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlBackupJobConfig
    {
        [Newtonsoft.Json.JsonProperty("slaId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? SlaId { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("forceFullSnapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ForceFullSnapshot { get; set; } = default!;


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlBackupJobConfig? FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlBackupJobConfig>(data);
        }

    }
}

#pragma warning restore // Restore warnings
