
namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable 108 // Member hides inherited member (no 'new' specified)

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VlanIp 
    {

        [Newtonsoft.Json.JsonProperty("vlan", Required = Newtonsoft.Json.Required.Always)]
        public int Vlan { get; set; }

        [Newtonsoft.Json.JsonProperty("ip", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Ip { get; set; }

        public string ToJson()
        {
            return global::Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static VlanIp FromJson(string data)
        {
            return global::Newtonsoft.Json.JsonConvert.DeserializeObject<VlanIp>(data);
        }
    
    }

    #pragma warning restore 108
}
