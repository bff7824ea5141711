/*
 * Holds a guest operating system username and password as a JSON object in which both members are
 * mandatory.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using global::System.ComponentModel.DataAnnotations;

    using global::System.Runtime.Serialization;

    /// <summary>
    /// guestOsCredential to setup.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BaseGuestCredential
    {

        [Newtonsoft.Json.JsonPropertyAttribute("username", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Username { get; set; }

        /// <summary>
        /// Written in clear text by ToJson. FromJson throws when the password member is absent or
        /// null, though an empty string is accepted.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("password", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Password { get; set; }

        /// <summary>
        /// Throws a serialization error while either property is null.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static BaseGuestCredential FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<BaseGuestCredential>(data);
        }
    }
}
