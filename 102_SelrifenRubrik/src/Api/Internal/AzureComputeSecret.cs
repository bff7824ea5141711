/*
 * Wraps a single client secret string, sent as JSON under clientSecret.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using global::System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Client secret used to establish communication with Azure.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AzureComputeSecret
    {

        /// <summary>
        /// Newtonsoft rejects a JSON object that lacks this member or sets it to null, and ToJson
        /// throws while it is null; an empty string passes both that check and the data-annotation
        /// check.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("clientSecret", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string ClientSecret { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static AzureComputeSecret FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AzureComputeSecret>(data);
        }
    }
}
