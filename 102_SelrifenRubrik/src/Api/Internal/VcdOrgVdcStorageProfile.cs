/*
 * Holds a name and id pair, both required, that converts to and from JSON through Newtonsoft.Json.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VcdOrgVdcStorageProfile 
    {
        /// <summary>
        /// Deserialization throws when name or id is missing or null, and ToJson throws when either
        /// is null. An empty string is accepted in both directions.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string Id { get; set; }

        /// <returns>A JSON representation of this instance.</returns>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>Creates an instance of <see cref="VcdOrgVdcStorageProfile" /> from JSON.</summary>
        /// <param name="data">The JSON data.</param>
        public static VcdOrgVdcStorageProfile FromJson(string data)
        {
            // Extra members in the input are ignored under default settings.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VcdOrgVdcStorageProfile>(data);
        }
    }
}
