#pragma warning disable // Disable all warnings

#nullable enable
namespace Selrifen.Rubrik.Api {
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MountMssqlDbConfig
    {
        [Newtonsoft.Json.JsonProperty("mountedDatabaseName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string MountedDatabaseName { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("recoveryPoint", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public MssqlRecoveryPoint RecoveryPoint { get; set; } = new MssqlRecoveryPoint();
    
        [Newtonsoft.Json.JsonProperty("targetInstanceId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? TargetInstanceId { get; set; } = default!;


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MountMssqlDbConfig? FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MountMssqlDbConfig>(data);
        }

    }
}

#pragma warning restore // Restore warnings
