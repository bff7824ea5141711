/*
 * Holds Azure credentials, environment, subscription and region for a storage account, plus an
 * optional account type, as a JSON object. Six members are mandatory, so FromJson throws when any
 * of them is missing or null, and ToJson throws while any mandatory string is null. Only the
 * account type may be left out.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System;

    using global::System.ComponentModel.DataAnnotations;

    using global::System.Runtime.Serialization;

    /// <summary>
    /// An Azure storage account credential.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AzureStorageAccountCredential
    {

        [Newtonsoft.Json.JsonPropertyAttribute("tenantId", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string TenantId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("clientId", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string ClientId { get; set; }

        /// <summary>
        /// Included verbatim in the ToJson output.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("clientSecret", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string ClientSecret { get; set; }

        /// <summary>
        /// Written as the AzureSupportedEnvironment member name. An unset value is the enum's zero
        /// value, and an unknown name in the input throws.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("environment", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public AzureSupportedEnvironment Environment { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("subscriptionId", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string SubscriptionId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("regionName", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string RegionName { get; set; }

        /// <summary>
        /// Being nullable, an unset value omits storageAccountType from the JSON entirely instead
        /// of sending the enum's zero value. When set, it is written by name.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("storageAccountType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public StorageAccountType? StorageAccountType { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static AzureStorageAccountCredential FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AzureStorageAccountCredential>(data);
        }
    }
}
