
namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable 108 // Member hides inherited member (no 'new' specified)

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VmPathPoint 
    {

        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("managedId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ManagedId { get; set; }

        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        public string ToJson()
        {
            return global::Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static VmPathPoint FromJson(string data)
        {
            return global::Newtonsoft.Json.JsonConvert.DeserializeObject<VmPathPoint>(data);
        }
    
    }

    #pragma warning restore 108
}
