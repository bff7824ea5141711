
/*
 * Holds one error event within a missed recoverable range: a mandatory time plus an optional
 * series id and message, serialized with Newtonsoft.Json defaults.
 */
namespace Selrifen.Rubrik.Api
{
    using global::Newtonsoft.Json;
    using global::System.Collections.Generic;
    using global::System.ComponentModel.DataAnnotations;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlMissedRecoverableRangeError
    {
        /// <summary>
        /// Must appear in the JSON. Because it is a non-nullable DateTimeOffset, a new instance
        /// whose Time was never set serializes as DateTimeOffset.MinValue rather than failing.
        /// </summary>
        [JsonProperty("time", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset Time { get; set; }

        [JsonProperty("eventSeriesId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EventSeriesId { get; set; }

        [JsonProperty("eventMessage", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EventMessage { get; set; }

        public string ToJson() 
        {
            return JsonConvert.SerializeObject(this);
        }
        
        public static MssqlMissedRecoverableRangeError FromJson(string data) 
        {
            return JsonConvert.DeserializeObject<MssqlMissedRecoverableRangeError>(data);
        }
    }
}
