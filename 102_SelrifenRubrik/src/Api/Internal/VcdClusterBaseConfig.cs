/*
 * Carries hostname and username, which must be present, and an optional caCerts string as JSON.
 * VcdClusterConfig repeats these three members with the same rules and adds password.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VcdClusterBaseConfig 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("hostname", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string Hostname { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("username", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string Username { get; set; }
    
        /// <summary>
        /// With Required.Default and NullValueHandling.Ignore, a null CaCerts is left out of ToJson
        /// output, and a missing caCerts leaves the property null after FromJson.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("caCerts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CaCerts { get; set; }

        /// <returns>A JSON representation of this instance.</returns>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>Creates an instance of <see cref="VcdClusterBaseConfig" /> from JSON.</summary>
        /// <param name="data">The JSON data.</param>
        public static VcdClusterBaseConfig FromJson(string data)
        {
            // Fails with JsonSerializationException if hostname or username is missing or null.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VcdClusterBaseConfig>(data);
        }
    }
}
