namespace Selrifen.Rubrik.Api
{
    #pragma warning disable // Disable all warnings

    /// <summary>
    /// A paginated response containing a list of WindowsClusterSummary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class WindowsClusterSummaryListResponse 
    {
        /// <summary>
        /// Specifies whether there are more pages of results.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }

        /// <summary>
        /// List of WindowsClusterSummary objects.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<WindowsClusterSummary> Data { get; set; }

        /// <summary>
        /// Specifies the total number of objects returned by REST API.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static WindowsClusterSummaryListResponse FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<WindowsClusterSummaryListResponse>(data);
        }
    }
}

#pragma warning restore
