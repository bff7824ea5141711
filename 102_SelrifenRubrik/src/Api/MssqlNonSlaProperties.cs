
/*
 * Three optional settings: a log backup frequency, a log retention period and a copy-only flag.
 * Any of them may be null and is then dropped from the JSON written by ToJson.
 */
namespace Selrifen.Rubrik.Api
{
    using global::Newtonsoft.Json;
    using global::System.Collections.Generic;
    using global::System.ComponentModel.DataAnnotations;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlNonSlaProperties
    {
        /// <summary>
        /// The unit is seconds, so 900 means 15 minutes. The next member uses hours instead, so a
        /// retention of 168 means seven days.
        /// </summary>
        [JsonProperty("logBackupFrequencyInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? LogBackupFrequencyInSeconds { get; set; }

        [JsonProperty("logRetentionHours", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? LogRetentionHours { get; set; }

        [JsonProperty("copyOnly", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? CopyOnly { get; set; }

        public string ToJson() 
        {
            return JsonConvert.SerializeObject(this);
        }
        
        public static MssqlNonSlaProperties FromJson(string data) 
        {
            return JsonConvert.DeserializeObject<MssqlNonSlaProperties>(data);
        }
    }
}
