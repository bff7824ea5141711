/*
 * Carries a GraphQL request body: a required query string plus optional variables and operation
 * name. It converts to and from JSON with Newtonsoft.Json.
 */
#pragma warning disable // Disable all warnings

namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class GraphQlQuery 
    {
        /// <summary>
        /// Required.Always makes FromJson throw if "query" is missing or null, and makes ToJson
        /// throw if Query is null. An empty string passes both checks and also passes
        /// data-annotation validation.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("query", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Query { get; set; }

        /// <summary>
        /// Typed as object, so Newtonsoft reads a JSON object here as a JObject rather than any
        /// concrete type.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("variables", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public object Variables { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("operationName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OperationName { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static GraphQlQuery FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GraphQlQuery>(data);
        }
    
    }
    
}

#pragma warning restore  // Restore warnings
