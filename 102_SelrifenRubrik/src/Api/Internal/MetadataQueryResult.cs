using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>Rows with requested ids in a table.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MetadataQueryResult
    {
        [Newtonsoft.Json.JsonPropertyAttribute("rows", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<MetadataRow> Rows { get; set; } = new System.Collections.ObjectModel.Collection<MetadataRow>();

        [Newtonsoft.Json.JsonPropertyAttribute("tableName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string TableName { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static MetadataQueryResult FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MetadataQueryResult>(data);
        }
    }
}
