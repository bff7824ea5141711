/*
 * Holds a JSON body with hostname, username, password and an optional caCerts, converted through
 * Newtonsoft.Json by ToJson and FromJson. It repeats the members of VcdClusterBaseConfig instead
 * of deriving from it, so a change to a shared member has to be made in both classes.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VcdClusterConfig 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("hostname", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string Hostname { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("username", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string Username { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("caCerts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CaCerts { get; set; }
    
        /// <summary>
        /// Password is written as plain text by ToJson. A null value here makes serialization throw
        /// because of Required.Always.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("password", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string Password { get; set; }

        /// <returns>A JSON representation of this instance.</returns>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>Creates an instance of <see cref="VcdClusterConfig" /> from JSON.</summary>
        /// <param name="data">The JSON data.</param>
        public static VcdClusterConfig FromJson(string data)
        {
            // A missing password fails here in the same way as a missing hostname or username.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VcdClusterConfig>(data);
        }
    }
}
