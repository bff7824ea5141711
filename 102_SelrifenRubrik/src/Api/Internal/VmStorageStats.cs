
namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable 108 // Member hides inherited member (no 'new' specified)

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VmStorageStats 
    {

        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("logicalBytes", Required = Newtonsoft.Json.Required.Always)]
        public long LogicalBytes { get; set; }

        [Newtonsoft.Json.JsonProperty("ingestedBytes", Required = Newtonsoft.Json.Required.Always)]
        public long IngestedBytes { get; set; }

        [Newtonsoft.Json.JsonProperty("exclusivePhysicalBytes", Required = Newtonsoft.Json.Required.Always)]
        public long ExclusivePhysicalBytes { get; set; }

        [Newtonsoft.Json.JsonProperty("sharedPhysicalBytes", Required = Newtonsoft.Json.Required.Always)]
        public long SharedPhysicalBytes { get; set; }

        [Newtonsoft.Json.JsonProperty("indexStorageBytes", Required = Newtonsoft.Json.Required.Always)]
        public long IndexStorageBytes { get; set; }

        public string ToJson()
        {
            return global::Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static VmStorageStats FromJson(string data)
        {
            return global::Newtonsoft.Json.JsonConvert.DeserializeObject<VmStorageStats>(data);
        }
    
    }

    #pragma warning restore 108
}
