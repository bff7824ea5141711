/*
 * Reads and writes a JSON record in which id, name, the configured SLA domain id and name,
 * primaryClusterId, hostname and username are mandatory, while caCerts and a nested
 * connectionStatus object are optional. ConnectionStatus is a VcdConnectionStatus, which brings
 * its own required status member into this object's reading rules. Pages of these records arrive
 * wrapped in VcdClusterSummaryListResponse.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VcdClusterSummary 
    {
        /// <summary>
        /// Each Always string here must be present and non-null in the input and set before ToJson,
        /// or Newtonsoft throws JsonSerializationException. Empty strings are accepted.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }
    
        /// <summary>
        /// Hostname and username mirror VcdClusterConfig, but that class's password has no
        /// counterpart in this summary.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("hostname", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string Hostname { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("username", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string Username { get; set; }
    
        /// <summary>
        /// Optional, and omitted from output when null.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("caCerts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CaCerts { get; set; }
    
        /// <summary>
        /// Stays null when connectionStatus is absent. When it is present, its nested status is
        /// required, so {"connectionStatus":{}} fails to deserialize.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("connectionStatus", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public VcdConnectionStatus ConnectionStatus { get; set; }

        /// <returns>A JSON representation of this instance.</returns>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>Creates an instance of <see cref="VcdClusterSummary" /> from JSON.</summary>
        /// <param name="data">The JSON data.</param>
        public static VcdClusterSummary FromJson(string data)
        {
            // Returns null for the JSON literal null, and skips members this class does not
            // declare under default settings.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VcdClusterSummary>(data);
        }
    }
}
