
/*
 * One time span with a begin, an end and a status string, all three required, mapped to and from
 * JSON with Newtonsoft.Json defaults.
 */
namespace Selrifen.Rubrik.Api
{
    using global::Newtonsoft.Json;
    using global::System.Collections.Generic;
    using global::System.ComponentModel.DataAnnotations;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlRecoverableRange
    {
        [JsonProperty("beginTime", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset BeginTime { get; set; }

        [JsonProperty("endTime", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset EndTime { get; set; }

        /// <summary>
        /// Status is a plain string rather than an enum, so any value the JSON holds is accepted.
        /// Nothing here checks that BeginTime comes before EndTime.
        /// </summary>
        [JsonProperty("status", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Status { get; set; }

        public string ToJson() 
        {
            return JsonConvert.SerializeObject(this);
        }
        
        public static MssqlRecoverableRange FromJson(string data) 
        {
            return JsonConvert.DeserializeObject<MssqlRecoverableRange>(data);
        }
    }
}
