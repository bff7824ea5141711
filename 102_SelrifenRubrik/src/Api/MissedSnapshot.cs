#pragma warning disable // Disable all warnings

#nullable enable
namespace Selrifen.Rubrik.Api {
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MissedSnapshot
    {
        [Newtonsoft.Json.JsonProperty("missedSnapshotTime", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset MissedSnapshotTime { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("archivalLocationType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public global::System.Collections.Generic.ICollection<string> ArchivalLocationType { get; set; } = new global::System.Collections.ObjectModel.Collection<string>();


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MissedSnapshot? FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MissedSnapshot>(data);
        }

    }
}

#pragma warning restore // Restore warnings
