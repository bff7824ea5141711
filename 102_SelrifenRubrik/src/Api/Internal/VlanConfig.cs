
namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable 108 // Member hides inherited member (no 'new' specified)

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VlanConfig 
    {

        [Newtonsoft.Json.JsonProperty("vlan", Required = Newtonsoft.Json.Required.Always)]
        public int Vlan { get; set; }

        [Newtonsoft.Json.JsonProperty("netmask", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Netmask { get; set; }

        [Newtonsoft.Json.JsonProperty("interfaces", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<NodeIp> Interfaces { get; set; } = new System.Collections.ObjectModel.Collection<NodeIp>();

        public string ToJson()
        {
            return global::Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static VlanConfig FromJson(string data)
        {
            return global::Newtonsoft.Json.JsonConvert.DeserializeObject<VlanConfig>(data);
        }
    
    }

    #pragma warning restore 108
}
