namespace Selrifen.Rubrik.Api
{
    /// <summary>
    /// An event series: its totals and its events.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class EventSeriesSummaryListResponse
    {
        [Newtonsoft.Json.JsonProperty("isFirstFullSnapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsFirstFullSnapshot { get; set; }

        [Newtonsoft.Json.JsonProperty("isTransactionLogEventSeries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsTransactionLogEventSeries { get; set; }

        [Newtonsoft.Json.JsonProperty("logicalSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? LogicalSize { get; set; }

        [Newtonsoft.Json.JsonProperty("dataTransferred", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DataTransferred { get; set; }

        [Newtonsoft.Json.JsonProperty("dataToTransfer", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DataToTransfer { get; set; }

        [Newtonsoft.Json.JsonProperty("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<EventSeriesSummary> Data { get; set; } = new System.Collections.ObjectModel.Collection<EventSeriesSummary>();
    }
}
