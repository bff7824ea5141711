namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class RegistrationDetails
    {
        [Newtonsoft.Json.JsonPropertyAttribute("registrationId", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string RegistrationId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("credentialsWrapper", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string CredentialsWrapper { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("credentialsWrapperSignature", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string CredentialsWrapperSignature { get; set; }
        
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static RegistrationDetails FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<RegistrationDetails>(data);
        }
    }
}
