/*
 * Deserialization shape for a JSON reply listing applications, each carrying a name and a
 * specification type read from the "specType" key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DataProtector.RestPlugin.Models.ApiResponse
{
    class GetApplicationSpecification
    {
        [JsonProperty("applications")]
        public List<Application> Applications { get; set; }
    }

    class Application
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("specType")]
        public string SpecificationType { get; set; }
    }
}
