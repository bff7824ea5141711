/*
 * Builds the JSON body for a resource group request. It names the source of the group's details
 * and can also carry a credential, a data location id and a compute proxy setting. Only the source
 * is mandatory. The other three members are dropped from the output when null and stay null when
 * absent from the input.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using global::System.ComponentModel.DataAnnotations;

    using global::System.Runtime.Serialization;

    /// <summary>
    /// Request to get the resource group in Azure.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AzureResourceGroupRequest
    {

        /// <summary>
        /// Sent as the enum member's name. Because it is a required value type, JSON input must
        /// always carry it, and a new request sends the zero value unless this is set.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("source", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public AzureResourceGroupInfoSource Source { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("resourceGroupCredential", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AzureResourceGroupCredential ResourceGroupCredential { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("dataLocationId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DataLocationId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("computeProxyConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LocationProxyConfig ComputeProxyConfig { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static AzureResourceGroupRequest FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AzureResourceGroupRequest>(data);
        }
    }
}
