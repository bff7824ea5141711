using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Selrifen.Rubrik.Api.Internal
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class RequestFilters 
    {
        [JsonProperty("organization", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Organization { get; set; }
    
        [JsonProperty("slaDomain", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SlaDomain { get; set; }
    
        [JsonProperty("taskType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public ReportableTaskType? TaskType { get; set; }
    
        [JsonProperty("taskStatus", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public TaskStatus? TaskStatus { get; set; }
    
        [JsonProperty("objectType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public ReportableObjectType? ObjectType { get; set; }
    
        [JsonProperty("complianceStatus", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public ComplianceStatus? ComplianceStatus { get; set; }
    
        [JsonProperty("clusterLocation", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public ClusterLocation1? ClusterLocation { get; set; }
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static RequestFilters FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<RequestFilters>(data);
        }
    }
}
