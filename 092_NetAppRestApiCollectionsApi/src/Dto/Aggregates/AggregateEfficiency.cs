/*
 * Efficiency figures for an aggregate: logical usage, savings and a floating-point ratio, read
 * from their snake_case keys.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Aggregates;

public class AggregateEfficiency
{
    [JsonProperty("logical_used")]
    public long LogicalUsed { get; set; }

    [JsonProperty("savings")]
    public long Savings { get; set; }

    [JsonProperty("ratio")]
    public double Ratio { get; set; }
}
