/*
 * Holds nullable integer counts under the keys vcdCluster, connectedVimServer,
 * disconnectedVimServer, org, orgVdc and vApp, read from and written to JSON.
 * VcdHierarchyObjectSummary creates one of these for its descendantCount, so the counts that are
 * set decide what that nested object contains.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VcdHierarchyObjectDescendantCount 
    {
        /// <summary>
        /// A null count means absent, not zero. It is left out of ToJson output, and a member
        /// missing from the input stays null, while an explicit 0 is kept and written back.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vcdCluster", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VcdCluster { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("connectedVimServer", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ConnectedVimServer { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("disconnectedVimServer", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DisconnectedVimServer { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("org", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Org { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("orgVdc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? OrgVdc { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("vApp", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VApp { get; set; }

        /// <returns>A JSON representation of this instance.</returns>
        public string ToJson() 
        {
            // A fresh instance serializes to {} because every count is null.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>Creates an instance of <see cref="VcdHierarchyObjectDescendantCount" /> from JSON.</summary>
        /// <param name="data">The JSON data.</param>
        public static VcdHierarchyObjectDescendantCount FromJson(string data)
        {
            // A JSON number too large for an int, such as 3000000000, makes deserialization throw
            // instead of wrapping around.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VcdHierarchyObjectDescendantCount>(data);
        }
    }
}
