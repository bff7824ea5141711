
/*
 * Describes a time span that could not be recovered: its begin and end, an error type and a
 * description, plus optional first and last errors. Each of these objects is converted to and from
 * JSON with Newtonsoft.Json defaults.
 */
namespace Selrifen.Rubrik.Api
{
    using global::Newtonsoft.Json;
    using global::System.Collections.Generic;
    using global::System.ComponentModel.DataAnnotations;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlMissedRecoverableRange
    {
        /// <summary>
        /// DateTimeOffset is a value type, so the Required attribute here can never fail
        /// validation; the check that matters is Required.Always, which rejects JSON without
        /// beginTime. An unset value serializes as DateTimeOffset.MinValue.
        /// </summary>
        [JsonProperty("beginTime", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset BeginTime { get; set; }

        [JsonProperty("endTime", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset EndTime { get; set; }

        [JsonProperty("errorType", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string ErrorType { get; set; }

        [JsonProperty("description", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Description { get; set; }

        /// <summary>
        /// FirstError and LastError are independent optional objects, so either, both or neither
        /// may be present. When present, each must carry its own time.
        /// </summary>
        [JsonProperty("firstError", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public MssqlMissedRecoverableRangeError FirstError { get; set; }

        [JsonProperty("lastError", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public MssqlMissedRecoverableRangeError LastError { get; set; }

        public string ToJson() 
        {
            return JsonConvert.SerializeObject(this);
        }
        
        public static MssqlMissedRecoverableRange FromJson(string data) 
        {
            return JsonConvert.DeserializeObject<MssqlMissedRecoverableRange>(data);
        }
    }
}
