/*
 * Maps one JSON object with the members name, vcdMoid, storagePolicyId and networkConnections to
 * and from this class through Newtonsoft.Json. ToJson and FromJson pass the whole instance to
 * JsonConvert with default settings, so the attributes on each property alone decide the JSON
 * names and the null checks.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VappVmSummary 
    {
        /// <summary>
        /// Starts as an empty collection so a new instance writes networkConnections as [] instead
        /// of failing its Always rule. Assigning null through the setter makes ToJson throw.
        /// </summary>
        private global::System.Collections.Generic.ICollection<VappVmNetworkConnection> _networkConnections = new global::System.Collections.ObjectModel.Collection<VappVmNetworkConnection>();
    
        /// <summary>
        /// Required.Always makes reading fail when name is absent or null. AllowEmptyStrings lets
        /// an empty string pass DataAnnotations validation, which Newtonsoft does not run.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("vcdMoid", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string VcdMoid { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("storagePolicyId", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string StoragePolicyId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("networkConnections", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute()]
        public global::System.Collections.Generic.ICollection<VappVmNetworkConnection> NetworkConnections
        {
            get => _networkConnections;
            set => _networkConnections = value;
        }

        /// <returns>A JSON representation of this instance.</returns>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>Creates an instance of <see cref="VappVmSummary" /> from JSON.</summary>
        /// <param name="data">The JSON data.</param>
        public static VappVmSummary FromJson(string data)
        {
            // Throws JsonSerializationException when any of the four members is missing or null in
            // the input.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VappVmSummary>(data);
        }
    }
}
