namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ThrottlingSettings
    {
        [Newtonsoft.Json.JsonProperty("enableThrottling", Required = Newtonsoft.Json.Required.Always)]
        public bool EnableThrottling { get; set; }
        
        [Newtonsoft.Json.JsonProperty("vmwareThrottlingSettings", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public VmwareAdaptiveThrottlingSettings VmwareThrottlingSettings { get; set; }
        
        [Newtonsoft.Json.JsonProperty("hypervThrottlingSettings", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public HypervAdaptiveThrottlingSettings HypervThrottlingSettings { get; set; }
        
        [Newtonsoft.Json.JsonProperty("mssqlThrottlingSettings", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MssqlAdaptiveThrottlingSettings MssqlThrottlingSettings { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetThrottlingSettings", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public FilesetAdaptiveThrottlingSettings FilesetThrottlingSettings { get; set; }
        
        [Newtonsoft.Json.JsonProperty("nutanixThrottlingSettings", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public NutanixAdaptiveThrottlingSettings NutanixThrottlingSettings { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ThrottlingSettings FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ThrottlingSettings>(data);
        }
    
    }

}
