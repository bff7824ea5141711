/*
 * Describes a recovery point through an optional LSN point and an optional millisecond timestamp.
 * Nothing here requires either one or prevents both being set.
 */
namespace Selrifen.Rubrik.Api
{
    using global::Newtonsoft.Json;
    using global::System.Collections.Generic;
    using global::System.ComponentModel.DataAnnotations;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlRecoveryPoint
    {
        [JsonProperty("lsnPoint", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LsnRecoveryPoint LsnPoint { get; set; }

        /// <summary>
        /// A millisecond count passes int's limit of 2,147,483,647 after under 25 days, so a long
        /// is needed to hold such values.
        /// </summary>
        [JsonProperty("timestampMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? TimestampMs { get; set; }

        public string ToJson() 
        {
            return JsonConvert.SerializeObject(this);
        }
        
        public static MssqlRecoveryPoint FromJson(string data) 
        {
            return JsonConvert.DeserializeObject<MssqlRecoveryPoint>(data);
        }
    }
}
