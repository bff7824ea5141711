/*
 * Builds a partial-update JSON body in which every member is optional. Any property left null is
 * dropped from ToJson output, so the output contains only the members that were set. Compared with
 * VcdClusterConfig, password is optional here and configuredSlaDomainId is added.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VcdClusterPatch 
    {
        /// <summary>
        /// Because null means the member is left out, this class cannot write an explicit JSON
        /// null. An empty string, by contrast, is written as "".
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("hostname", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Hostname { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("username", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Username { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("password", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Password { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("caCerts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CaCerts { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConfiguredSlaDomainId { get; set; }

        /// <returns>A JSON representation of this instance.</returns>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>Creates an instance of <see cref="VcdClusterPatch" /> from JSON.</summary>
        /// <param name="data">The JSON data.</param>
        public static VcdClusterPatch FromJson(string data)
        {
            // No member is required, so {} yields an instance with all five properties null, and
            // the JSON literal null yields a null reference.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VcdClusterPatch>(data);
        }
    }
}
