/*
 * Describes an AWS account as a JSON object: its name, access key and regions, with optional
 * per-region network settings and a disaster recovery archival location. The name, access key and
 * regions are mandatory, so FromJson throws when any of them is missing or null.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System.Collections.Generic;

    using global::System.Collections.ObjectModel;

    using global::System.ComponentModel.DataAnnotations;

    using global::System.Runtime.Serialization;

    /// <summary>
    /// AWS account
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BaseAwsAccount
    {

        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("accessKey", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string AccessKey { get; set; }

        /// <summary>
        /// Starts as an empty collection, so a new account serialises its regions as an empty array
        /// rather than failing. An empty JSON array is accepted on input, while null or a missing
        /// member throws.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("regions", Required = Newtonsoft.Json.Required.Always)]
        [Required]
        public ICollection<string> Regions { get; set; } = new Collection<string>();

        /// <summary>
        /// Null and omitted from the output when not supplied.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("regionalBoltNetworkConfigs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ICollection<RegionalBoltNetworkConfig> RegionalBoltNetworkConfigs { get; set; }

        /// <summary>
        /// Optional; it stays null when the input lacks it.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("disasterRecoveryArchivalLocationId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisasterRecoveryArchivalLocationId { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static BaseAwsAccount FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<BaseAwsAccount>(data);
        }
    }
}
