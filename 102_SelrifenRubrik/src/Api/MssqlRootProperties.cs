/*
 * Names the root a database lives under, using a required RootType enum, a required name and an
 * optional id. It is converted to and from JSON with Newtonsoft.Json defaults.
 */
namespace Selrifen.Rubrik.Api
{
    using global::Newtonsoft.Json;
    using global::System.Collections.Generic;
    using global::System.ComponentModel.DataAnnotations;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlRootProperties
    {
        /// <summary>
        /// StringEnumConverter reads and writes RootType by member name. A JSON string naming no
        /// RootType member makes FromJson throw, and a missing rootType fails Required.Always.
        /// </summary>
        [JsonProperty("rootType", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        [JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public RootType RootType { get; set; }

        [JsonProperty("rootId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string RootId { get; set; }

        [JsonProperty("rootName", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string RootName { get; set; }

        public string ToJson() 
        {
            return JsonConvert.SerializeObject(this);
        }
        
        public static MssqlRootProperties FromJson(string data) 
        {
            return JsonConvert.DeserializeObject<MssqlRootProperties>(data);
        }
    }
}
