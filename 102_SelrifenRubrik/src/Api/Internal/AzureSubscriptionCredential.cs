/*
 * Carries the tenant, client id, client secret and environment for an Azure subscription as a JSON
 * object whose four members are all mandatory. Unlike the resource group and storage account
 * credentials, it holds no subscription id. Deserialisation throws when any member is missing or
 * null.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System;

    using global::System.ComponentModel.DataAnnotations;

    using global::System.Runtime.Serialization;

    /// <summary>
    /// Credential for an Azure subscription.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AzureSubscriptionCredential
    {

        [Newtonsoft.Json.JsonPropertyAttribute("tenantId", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string TenantId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("clientId", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string ClientId { get; set; }

        /// <summary>
        /// Serialised as plain text, so any string ToJson returns contains the secret.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("clientSecret", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string ClientSecret { get; set; }

        /// <summary>
        /// Read and written by name. An unknown name throws on input, and an unset value is the
        /// enum's zero value.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("environment", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public AzureSupportedEnvironment Environment { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static AzureSubscriptionCredential FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AzureSubscriptionCredential>(data);
        }
    }
}
