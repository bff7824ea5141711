/*
 * Builds a partial-update JSON body with four optional members. Any property left null is dropped
 * from ToJson output, so the output holds only the members that were set. VcdVappDetail carries
 * the same four members and requires two of them.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VcdVappPatch 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConfiguredSlaDomainId { get; set; }
    
        /// <summary>
        /// Nullable so that an unset value is omitted rather than sent as false. To send false, set
        /// it to false explicitly.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("isPaused", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsPaused { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("isBestEffortSynchronizationEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsBestEffortSynchronizationEnabled { get; set; }
    
        /// <summary>
        /// Null leaves the member out, while an empty collection is written as [].
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vcdVmMoidsToExcludeFromSnapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.Generic.ICollection<string> VcdVmMoidsToExcludeFromSnapshot { get; set; }

        /// <returns>A JSON representation of this instance.</returns>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>Creates an instance of <see cref="VcdVappPatch" /> from JSON.</summary>
        /// <param name="data">The JSON data.</param>
        public static VcdVappPatch FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VcdVappPatch>(data);
        }
    }
}
