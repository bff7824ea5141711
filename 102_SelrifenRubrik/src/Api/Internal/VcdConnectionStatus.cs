/*
 * Pairs a required status value with an optional message for JSON exchange. VcdClusterSummary and
 * VcdHierarchyObjectSummary embed it as connectionStatus.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VcdConnectionStatus 
    {
        /// <summary>
        /// StringEnumConverter writes the RefreshableObjectConnectionStatusType member by name and
        /// accepts a name or an integer on input. Because Status is a value type, an unset Status
        /// still serializes, as the enum's default member.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("status", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RefreshableObjectConnectionStatusType Status { get; set; }
    
        /// <summary>
        /// Dropped from output when null.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("message", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Message { get; set; }

        /// <returns>A JSON representation of this instance.</returns>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>Creates an instance of <see cref="VcdConnectionStatus" /> from JSON.</summary>
        /// <param name="data">The JSON data.</param>
        public static VcdConnectionStatus FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VcdConnectionStatus>(data);
        }
    }
}
