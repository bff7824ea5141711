namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable 1591

    using System = global::System;
    using System.Net.Http;
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class InternalSessionSummary 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("status", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Status { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("session", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public InternalSession Session { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static InternalSessionSummary FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<InternalSessionSummary>(data);
        }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class InternalSession 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("token", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Token { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static InternalSession FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<InternalSession>(data);
        }
    
    }

    #pragma warning restore 1591
}
