
/*
 * Envelope for recoverable ranges in the shared list shape. The hasMore, data and total members
 * are optional, and ToJson leaves out whichever are null.
 */
namespace Selrifen.Rubrik.Api
{
    using global::Newtonsoft.Json;
    using global::System.Collections.Generic;
    using global::System.ComponentModel.DataAnnotations;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlRecoverableRangeListResponse
    {
        [JsonProperty("hasMore", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }

        /// <summary>
        /// Null when absent. Each range requires beginTime, endTime and status, so one range
        /// missing any of them makes FromJson throw for the whole list.
        /// </summary>
        [JsonProperty("data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<MssqlRecoverableRange> Data { get; set; }

        [JsonProperty("total", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Total { get; set; }

        public string ToJson() 
        {
            return JsonConvert.SerializeObject(this);
        }
        
        public static MssqlRecoverableRangeListResponse FromJson(string data) 
        {
            return JsonConvert.DeserializeObject<MssqlRecoverableRangeListResponse>(data);
        }
    }
}
