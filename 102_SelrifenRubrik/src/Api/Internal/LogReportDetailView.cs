namespace Selrifen.Rubrik.Api.Internal {
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    
    /// <summary>The relevant details about a report</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class LogReportDetailView 
    {
        /// <summary>The data type of the report. Possible values: BackupReport, ArchivalReport, ObjectSpecificReport, ActivityStatusReport, SummaryReport, ReplicationSummaryReport, ReplicationDownloadReport, BackupPerformanceReport, ActivityPerformanceReport, ProtectionTasksReport, TopObjectBackupThroughputReport, RecentFailureReport and ThroughputReport.</summary>
        [Newtonsoft.Json.JsonProperty("reportType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string ReportType { get; set; }
        
        /// <summary>Report Template</summary>
        [Newtonsoft.Json.JsonProperty("reportTemplate", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string ReportTemplate { get; set; }
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static LogReportDetailView FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LogReportDetailView>(data);
        }
    }
}
