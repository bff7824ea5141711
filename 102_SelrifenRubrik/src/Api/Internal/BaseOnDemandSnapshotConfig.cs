/*
 * Holds the optional SLA id for an on-demand snapshot and converts it to and from JSON.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// On-demand Snapshot base configurations.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BaseOnDemandSnapshotConfig
    {

        /// <summary>
        /// When this is null, ToJson yields an empty JSON object, and an absent slaId on input
        /// leaves it null.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("slaId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SlaId { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static BaseOnDemandSnapshotConfig FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<BaseOnDemandSnapshotConfig>(data);
        }
    }
}
