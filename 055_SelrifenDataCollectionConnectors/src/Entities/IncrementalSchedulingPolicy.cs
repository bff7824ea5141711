/*
 * Has the same JSON shape as the full scheduling policy: a periodicity string plus a nested
 * dailySchedule object.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;

public class IncrementalSchedulingPolicy
{
    [JsonProperty("periodicity")]
    public string Periodicity { get; set; }

    [JsonProperty("dailySchedule")]
    public DailySchedule DailySchedule { get; set; }
}
