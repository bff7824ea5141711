/*
 * Describes a stored guest credential by id, username and optional domain, without any password
 * field. Conversion to and from JSON is done with Newtonsoft.Json.
 */
#pragma warning disable // Disable all warnings

namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class GuestCredentialDetail 
    {
        /// <summary>
        /// Required on both read and write; null fails, while an empty string is accepted.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("username", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Username { get; set; }

        /// <summary>
        /// Id follows the same required rule. JSON that lacks "id" cannot be read into this type.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        /// <summary>
        /// A "password" key in incoming JSON has no matching property and is skipped.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("domain", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Domain { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static GuestCredentialDetail FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GuestCredentialDetail>(data);
        }
    
    }
    
}

#pragma warning restore  // Restore warnings
