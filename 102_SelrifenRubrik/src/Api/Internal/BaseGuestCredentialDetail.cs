/*
 * Describes a guest operating system credential by its username alone and serialises it to and
 * from JSON.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using global::System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Guest os credential details.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BaseGuestCredentialDetail
    {

        /// <summary>
        /// Mandatory in JSON, so a missing or null username makes FromJson throw and ToJson throws
        /// while it is null. This type has no password member.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("username", Required = Newtonsoft.Json.Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Username { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static BaseGuestCredentialDetail FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<BaseGuestCredentialDetail>(data);
        }
    }
}
