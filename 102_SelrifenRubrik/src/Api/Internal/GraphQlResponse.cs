/*
 * Holds a GraphQL-style reply with required data and an optional error string, and converts it to
 * and from JSON with Newtonsoft.Json.
 */
#pragma warning disable // Disable all warnings

namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class GraphQlResponse 
    {
        /// <summary>
        /// Starts as a bare object, so a new instance serializes as {"data":{}}. Reading JSON where
        /// "data" is missing or null throws, because Required.Always rejects both.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("data", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public object Data { get; set; } = new object();

        /// <summary>
        /// An error string is allowed alongside data; nothing here makes them exclusive.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("error", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Error { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static GraphQlResponse FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GraphQlResponse>(data);
        }
    
    }
    
}

#pragma warning restore  // Restore warnings
