namespace Selrifen.Rubrik.Api
{
    /// <summary>
    /// The latest event of an event series, with the cursor that pages past it.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class EventLatestSummary
    {
        [Newtonsoft.Json.JsonProperty("eventSummary", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public EventSummary EventSummary { get; set; }

        [Newtonsoft.Json.JsonProperty("afterId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AfterId { get; set; }
    }
}
