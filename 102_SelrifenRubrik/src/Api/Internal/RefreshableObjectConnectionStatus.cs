namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;
    
    
    /// <summary>
    /// Aggregated status of all the refreshable objects
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class RefreshableObjectConnectionStatus
    {
        [Newtonsoft.Json.JsonPropertyAttribute("status", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RefreshableObjectConnectionStatusType Status { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("message", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Message { get; set; }
        
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static RefreshableObjectConnectionStatus FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<RefreshableObjectConnectionStatus>(data);
        }
    }
}
