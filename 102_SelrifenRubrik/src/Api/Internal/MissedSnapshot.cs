using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>Snapshot that was missed.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MissedSnapshot
    {
        [Newtonsoft.Json.JsonPropertyAttribute("missedSnapshotTime", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset MissedSnapshotTime { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("archivalLocationType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> ArchivalLocationType { get; set; } = new System.Collections.ObjectModel.Collection<string>();

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static MissedSnapshot FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MissedSnapshot>(data);
        }
    }
}
