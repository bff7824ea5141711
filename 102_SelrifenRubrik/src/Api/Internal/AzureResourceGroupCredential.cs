/*
 * Holds the tenant, client, secret, subscription and environment values for an Azure resource
 * group as a JSON object in which all five members are mandatory. FromJson throws a serialization
 * error when any member is missing or null. ToJson throws while any string property is still null.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System;

    using global::System.ComponentModel.DataAnnotations;

    using global::System.Runtime.Serialization;

    /// <summary>
    /// Credentials for an Azure Resource Group.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AzureResourceGroupCredential
    {

        [Newtonsoft.Json.JsonPropertyAttribute("tenantId", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string TenantId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("clientId", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string ClientId { get; set; }

        /// <summary>
        /// Emitted as plain text by ToJson, so the string it returns contains the secret.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("clientSecret", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string ClientSecret { get; set; }

        /// <summary>
        /// Serialised by name through StringEnumConverter, and an unrecognised name makes
        /// deserialisation fail. Because the property cannot be null, an unset value is the enum's
        /// zero value.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("environment", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public AzureSupportedEnvironment Environment { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("subscriptionId", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string SubscriptionId { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static AzureResourceGroupCredential FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AzureResourceGroupCredential>(data);
        }
    }
}
