/*
 * Describes a guest credential to send: username and password are required, and domain is
 * optional. Conversion to and from JSON is done with Newtonsoft.Json.
 */
#pragma warning disable // Disable all warnings

namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class GuestCredentialDefinition 
    {
        /// <summary>
        /// Missing or null "username" makes FromJson throw, and a null Username makes ToJson throw.
        /// An empty string passes both.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("username", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Username { get; set; }

        /// <summary>
        /// ToJson writes the password as plain text in the output string, under the same
        /// required-value rules as Username.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("password", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Password { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("domain", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Domain { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static GuestCredentialDefinition FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GuestCredentialDefinition>(data);
        }
    
    }
    
}

#pragma warning restore  // Restore warnings
