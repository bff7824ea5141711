#pragma warning disable // Disable all warnings

#nullable enable
namespace Selrifen.Rubrik.Api {
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class LsnRecoveryPoint
    {
        [Newtonsoft.Json.JsonProperty("lsn", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Lsn { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("recoveryForkGuid", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? RecoveryForkGuid { get; set; } = default!;


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static LsnRecoveryPoint? FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LsnRecoveryPoint>(data);
        }

    }
}

#pragma warning restore // Restore warnings
