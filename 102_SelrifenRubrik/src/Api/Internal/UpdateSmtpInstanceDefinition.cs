namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class UpdateSmtpInstanceDefinition
    {
        [Newtonsoft.Json.JsonProperty("smtpHostname", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SmtpHostname { get; set; }
        
        [Newtonsoft.Json.JsonProperty("smtpPort", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? SmtpPort { get; set; }
        
        [Newtonsoft.Json.JsonProperty("smtpSecurity", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SmtpSecurity { get; set; }
        
        [Newtonsoft.Json.JsonProperty("smtpUsername", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SmtpUsername { get; set; }
        
        [Newtonsoft.Json.JsonProperty("smtpPassword", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SmtpPassword { get; set; }
        
        [Newtonsoft.Json.JsonProperty("fromEmailId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FromEmailId { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static UpdateSmtpInstanceDefinition FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<UpdateSmtpInstanceDefinition>(data);
        }
    
    }

}
