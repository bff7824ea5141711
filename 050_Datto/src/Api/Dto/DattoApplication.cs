/*
 * Customer-level record holding suites, name and id; SaasCustomerId is marked JsonIgnore, so
 * Json.NET neither reads nor writes it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Datto.Api.Dto
{
    public class DattoApplication
    {
        [JsonProperty("suites")]
        public List<DattoSuite> Suites { get; set; }
        [JsonProperty("customerName")]
        public string CustomerName { get; set; }
        [JsonProperty("customerId")]
        public string CustomerId { get; set; }
        [JsonIgnore]
        public string SaasCustomerId { get; set; }
    }
}
