/*
 * Builds the JSON body for changing an account, with ToJson producing it and FromJson reading it
 * back. No property is required and each is ignored when null, so only the values a caller sets
 * reach the JSON; a fresh instance serializes to {}.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AwsAccountUpdate
    {
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Name { get; set; }

        [Newtonsoft.Json.JsonProperty("accessKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? AccessKey { get; set; }

        [Newtonsoft.Json.JsonProperty("secretKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? SecretKey { get; set; }

        /// <summary>
        /// An empty list is not the same as null here: null leaves "regions" out of the JSON, while
        /// an empty collection is written as []. The same holds for RegionalBoltNetworkConfigs.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("regions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string>? Regions { get; set; }

        [Newtonsoft.Json.JsonProperty("regionalBoltNetworkConfigs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<RegionalBoltNetworkConfig>? RegionalBoltNetworkConfigs { get; set; }

        [Newtonsoft.Json.JsonProperty("disasterRecoveryArchivalLocationId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? DisasterRecoveryArchivalLocationId { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Keys missing from data leave the matching properties null.
        /// </summary>
        public static AwsAccountUpdate FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AwsAccountUpdate>(data)!;
        }
    }
}
