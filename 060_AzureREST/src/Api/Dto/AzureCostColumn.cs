using Newtonsoft.Json;

namespace AzureREST.Api.Dto
{
    /// <summary>
    /// One column of a Cost Management query result: its name (PreTaxCost, UsageDate, ResourceId, ...) and type.
    /// </summary>
    public class AzureCostColumn
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
