/*
 * Describes an Azure compute credential together with its region, storage account, container and
 * cloud environment as a JSON object whose seven members are all mandatory. FromJson throws when
 * any member is missing or null. ToJson throws while any string property is still null, so a new
 * instance must be filled in completely before it is serialised.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System;

    using global::System.ComponentModel.DataAnnotations;

    using global::System.Runtime.Serialization;

    /// <summary>
    /// Representation of a compute credential
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AzureComputeSummary
    {

        /// <summary>
        /// Every string here carries Required(AllowEmptyStrings = true), so DataAnnotations
        /// validation rejects only null and accepts an empty string.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("tenantId", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string TenantId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("subscriptionId", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string SubscriptionId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("clientId", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string ClientId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("region", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Region { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("generalPurposeStorageAccountName", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string GeneralPurposeStorageAccountName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("containerName", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string ContainerName { get; set; }

        /// <summary>
        /// Written and read as the enum member's name rather than its number, and a string that
        /// names no member of AzureSupportedEnvironment makes FromJson throw. Being a value type it
        /// is never null, so an unset property holds the enum's zero value and is serialised as
        /// that.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("environment", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public AzureSupportedEnvironment Environment { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static AzureComputeSummary FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AzureComputeSummary>(data);
        }
    }
}
