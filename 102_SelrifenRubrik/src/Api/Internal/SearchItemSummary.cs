using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Selrifen.Rubrik.Api.Internal
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SearchItemSummary 
    {
        [JsonProperty("location", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<ManagedHierarchyObjectAncestor> Location { get; set; } = new System.Collections.ObjectModel.Collection<ManagedHierarchyObjectAncestor>();
    
        [JsonProperty("id", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [JsonProperty("name", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        [JsonProperty("primaryClusterId", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }
    
        [JsonProperty("effectiveSlaDomainId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EffectiveSlaDomainId { get; set; }
    
        [JsonProperty("effectiveSlaDomainName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EffectiveSlaDomainName { get; set; }
    
        [JsonProperty("objectType", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [JsonConverter(typeof(StringEnumConverter))]
        public ObjectType ObjectType { get; set; }
    
        [JsonProperty("isRelic", Required = Required.Always)]
        public bool IsRelic { get; set; }
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static SearchItemSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SearchItemSummary>(data);
        }
    }
}
