/*
 * Maps an Azure Monitor metrics response through Newtonsoft.Json attribute names. Each metric
 * carries a name pair, a unit, an optional error code and time series whose data points hold a
 * timestamp and a total.
 */
using Newtonsoft.Json;
using System;

namespace AzureREST.Api.Dto
{
    /// <summary>
    /// Represents a Azure Metric 
    /// </summary>
    public class MetricsDto : BaseAzureResourceDto
    {
        /// <summary>
        /// The attributes pin the JSON names, so renaming these C# properties does not change the
        /// mapping.
        /// </summary>
        [JsonProperty("name")]
        public Name Name { get; set; }

        [JsonProperty("displayDescription")]
        public string DisplayDescription { get; set; }


        [JsonProperty("unit")]
        public string Unit { get; set; }

        [JsonProperty("timeseries")]
        public Timeseries[] Timeseries { get; set; }

        [JsonProperty("errorCode")]
        public string ErrorCode { get; set; }
    }

    public class Name
    {
        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("localizedValue")]
        public string LocalizedValue { get; set; }
    }

    public class Timeseries
    {
        [JsonProperty("data")]
        public Data[] Data { get; set; }
    }

    public class Data
    {
        [JsonProperty("timeStamp")]
        public DateTimeOffset TimeStamp { get; set; }

        /// <summary>
        /// A non-nullable long, so a data point with no total member stays 0.
        /// </summary>
        [JsonProperty("total")]
        public long Total { get; set; }
    }
}
