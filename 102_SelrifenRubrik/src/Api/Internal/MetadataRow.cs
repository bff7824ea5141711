using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>A row of the requested table containing a composite id and serialized data.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MetadataRow
    {
        [Newtonsoft.Json.JsonPropertyAttribute("compositeId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string CompositeId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("serializedData", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SerializedData { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static MetadataRow FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MetadataRow>(data);
        }
    }
}
