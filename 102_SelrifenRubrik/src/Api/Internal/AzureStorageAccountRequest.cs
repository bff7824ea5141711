/*
 * Wraps a storage account credential and an optional compute proxy setting into one JSON request
 * body.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using global::System.Collections.ObjectModel;

    using global::System.ComponentModel.DataAnnotations;

    using global::System.Runtime.Serialization;

    /// <summary>
    /// Request to create a new Azure storage account in an existing resource group.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AzureStorageAccountRequest
    {

        /// <summary>
        /// Pre-filled with an empty credential, so it is never null on a new request. That
        /// credential's required strings start null, though, so ToJson throws until they are
        /// assigned. A JSON null here, or a missing member, makes FromJson throw.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("storageAccountCredential", Required = Newtonsoft.Json.Required.Always)]
        [Required]
        public AzureStorageAccountCredential StorageAccountCredential { get; set; } = new AzureStorageAccountCredential();

        [Newtonsoft.Json.JsonPropertyAttribute("computeProxyConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LocationProxyConfig ComputeProxyConfig { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static AzureStorageAccountRequest FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AzureStorageAccountRequest>(data);
        }
    }
}
