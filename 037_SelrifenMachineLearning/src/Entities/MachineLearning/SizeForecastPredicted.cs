/*
 * Holds one forecast size for a path at a date; the Order values make JSON output list path, then
 * size, then size_date.
 */
using System;

#nullable disable
namespace Entities.MachineLearning
{
    public class SizeForecastPredicted
    {
        [Newtonsoft.Json.JsonProperty("path", Order = 1)]
        public string Path { get; set; }
        [Newtonsoft.Json.JsonProperty("size_date", Order = 3)]
        public DateTime SizeDate { get; set; }
        [Newtonsoft.Json.JsonProperty("size", Order = 2)]
        public float Size { get; set; }
    }
}
