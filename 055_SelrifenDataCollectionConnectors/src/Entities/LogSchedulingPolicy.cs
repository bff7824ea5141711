/*
 * Reads a periodicity string and a nested continuousSchedule object, instead of a daily schedule,
 * from JSON.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;

public class LogSchedulingPolicy
{
    [JsonProperty("periodicity")]
    public string Periodicity { get; set; }

    [JsonProperty("continuousSchedule")]
    public ContinuousSchedule ContinuousSchedule { get; set; }
}
