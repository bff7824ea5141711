
/*
 * API connection settings: vendor type and username are required, while the certificate is
 * optional and left out of the output when null. The object converts to and from JSON with
 * Newtonsoft.Json defaults.
 */
namespace Selrifen.Rubrik.Api
{
    using global::Newtonsoft.Json;
    using global::System.Collections.Generic;
    using global::System.ComponentModel.DataAnnotations;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NasBaseConfig
    {
        /// <summary>
        /// VendorType is a plain string, not an enum, so its value is not checked on
        /// deserialization. Required.Always only insists that the key is present and non-null.
        /// </summary>
        [JsonProperty("vendorType", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string VendorType { get; set; }

        [JsonProperty("apiUsername", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string ApiUsername { get; set; }

        [JsonProperty("apiCertificate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ApiCertificate { get; set; }

        public string ToJson() 
        {
            return JsonConvert.SerializeObject(this);
        }
        
        public static NasBaseConfig FromJson(string data) 
        {
            return JsonConvert.DeserializeObject<NasBaseConfig>(data);
        }
    }
}
