/*
 * Holds one account record as it is exchanged in JSON. ToJson and FromJson convert it with the
 * default Newtonsoft.Json settings. Each of the four properties is marked Required.AllowNull, so
 * FromJson throws if a key is absent but accepts an explicit null. Id, Name and PrimaryClusterId
 * start as null until set or read.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AwsAccountSummary
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; } = default!;

        /// <summary>
        /// The enum is written and read as its member name rather than a number. Being a value type
        /// it is never null, so NullValueHandling only matters when reading: a JSON null is skipped
        /// and the zero value of AwsAccountStatus stays.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("status", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public AwsAccountStatus Status { get; set; } = default!;

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static AwsAccountSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AwsAccountSummary>(data)!;
        }
    }
}
