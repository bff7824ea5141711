namespace Selrifen.Rubrik.Api.Internal {
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class LogMessage 
    {
        /// <summary>The log level</summary>
        [Newtonsoft.Json.JsonProperty("logLevel", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string LogLevel { get; set; }
        
        /// <summary>The log component</summary>
        [Newtonsoft.Json.JsonProperty("component", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Component { get; set; }
        
        /// <summary>The log message</summary>
        [Newtonsoft.Json.JsonProperty("message", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Message { get; set; }
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static LogMessage FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LogMessage>(data);
        }
    }
}
