/*
 * Pairs an Azure subscription credential with an optional compute proxy setting as one JSON
 * request body.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using global::System.Collections.ObjectModel;

    using global::System.ComponentModel.DataAnnotations;

    using global::System.Runtime.Serialization;

    /// <summary>
    /// Request to add an Azure subscription to Rubrik.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AzureSubscriptionRequest
    {

        /// <summary>
        /// Starts as an empty credential object, so it is never null on a fresh request. Its
        /// required strings start unset, however, and ToJson throws until they are filled in.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("subscriptionCredential", Required = Newtonsoft.Json.Required.Always)]
        [Required]
        public AzureSubscriptionCredential SubscriptionCredential { get; set; } = new AzureSubscriptionCredential();

        /// <summary>
        /// Omitted from the JSON when null, and left null when the input lacks it.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("computeProxyConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LocationProxyConfig ComputeProxyConfig { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static AzureSubscriptionRequest FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AzureSubscriptionRequest>(data);
        }
    }
}
