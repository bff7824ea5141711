/*
 * Reads a periodicity string and a nested dailySchedule object from JSON via Newtonsoft
 * attributes.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;

public class FullSchedulingPolicy
{
    [JsonProperty("periodicity")]
    public string Periodicity { get; set; }

    [JsonProperty("dailySchedule")]
    public DailySchedule DailySchedule { get; set; }
}
