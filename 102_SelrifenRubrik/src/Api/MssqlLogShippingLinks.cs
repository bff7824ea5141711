
namespace Selrifen.Rubrik.Api
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlLogShippingLinks
    {
        [Newtonsoft.Json.JsonProperty("primaryDatabase", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required]
        public Link PrimaryDatabase { get; set; } = new Link();

        [Newtonsoft.Json.JsonProperty("secondaryInstance", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required]
        public Link SecondaryInstance { get; set; } = new Link();

        [Newtonsoft.Json.JsonProperty("secondaryDatabase", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Link SecondaryDatabase { get; set; }

        [Newtonsoft.Json.JsonProperty("seedRequest", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Link SeedRequest { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static MssqlLogShippingLinks FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlLogShippingLinks>(data);
        }
    }
}
