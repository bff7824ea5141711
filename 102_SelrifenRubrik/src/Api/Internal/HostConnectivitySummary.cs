/*
 * Pairs a required action string with a required status string, and converts them to and from JSON
 * with Newtonsoft.Json.
 */
#pragma warning disable // Disable all warnings

namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class HostConnectivitySummary 
    {
        /// <summary>
        /// Both fields use Required.Always, so null values or missing keys make reading or writing
        /// throw, while empty strings are accepted.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("action", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Action { get; set; }

        /// <summary>
        /// Any text is accepted; no fixed set of status values is checked here.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("status", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Status { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static HostConnectivitySummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HostConnectivitySummary>(data);
        }
    
    }
    
}

#pragma warning restore  // Restore warnings
