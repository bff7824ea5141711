namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ReportDetail 
    {
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
        
        [Newtonsoft.Json.JsonProperty("reportTemplate", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ReportTemplate ReportTemplate { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filters", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public FilterSummary Filters { get; set; } = new FilterSummary();
        
        [Newtonsoft.Json.JsonProperty("chart0", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public ChartSummary Chart0 { get; set; } = new ChartSummary();
        
        [Newtonsoft.Json.JsonProperty("chart1", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public ChartSummary Chart1 { get; set; } = new ChartSummary();
        
        [Newtonsoft.Json.JsonProperty("table", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public TableSummary Table { get; set; } = new TableSummary();
        
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
        
        [Newtonsoft.Json.JsonProperty("reportType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ReportType ReportType { get; set; }
        
        [Newtonsoft.Json.JsonProperty("updateStatus", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ReportUpdateStatus UpdateStatus { get; set; }
        
        [Newtonsoft.Json.JsonProperty("updatedTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UpdatedTime { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ReportDetail FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ReportDetail>(data);
        }
    }
}
