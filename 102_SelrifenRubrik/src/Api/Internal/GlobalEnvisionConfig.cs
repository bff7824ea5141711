using System.ComponentModel.DataAnnotations;

namespace Selrifen.Rubrik.Api.Internal
{
#pragma warning disable // Disable all warnings

    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalEnvisionConfig
    {
        [Newtonsoft.Json.JsonProperty("reportsPrefixPathInSdSnapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReportsPrefixPathInSdSnapshot { get; set; }

        [Newtonsoft.Json.JsonProperty("reportsPrefixPathInSdScratch", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReportsPrefixPathInSdScratch { get; set; }

        [Newtonsoft.Json.JsonProperty("reportsDirTtlInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ReportsDirTtlInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("reportsScratchDirTtlInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ReportsScratchDirTtlInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("reportsCsvDirTtlInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ReportsCsvDirTtlInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("generateReportDataSourcesJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GenerateReportDataSourcesJobFrequencyInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("generateReportDataSourcesJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GenerateReportDataSourcesJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("generateReportDataSourcesJobStaggeringOffsetInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GenerateReportDataSourcesJobStaggeringOffsetInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("generateCustomReportsJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GenerateCustomReportsJobFrequencyInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("generateCustomReportsJobStaggeringOffsetInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GenerateCustomReportsJobStaggeringOffsetInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("emailReportsJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? EmailReportsJobFrequencyInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("emailReportsJobStaggeringOffsetInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? EmailReportsJobStaggeringOffsetInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("updateReportStatsFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UpdateReportStatsFrequencyInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("uploadReportBundleFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UploadReportBundleFrequencyInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("cleanupReportsJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CleanupReportsJobFrequencyInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("cleanupReportJobInstancesFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CleanupReportJobInstancesFrequencyInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("cleanupReportJobInstanceRetentionDays", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CleanupReportJobInstanceRetentionDays { get; set; }

        [Newtonsoft.Json.JsonProperty("cleanupReportJobInstanceIntervalDays", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CleanupReportJobInstanceIntervalDays { get; set; }

        [Newtonsoft.Json.JsonProperty("cleanupReportStatsFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CleanupReportStatsFrequencyInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("cleanupSlaTimeSeriesFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CleanupSlaTimeSeriesFrequencyInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("useHistoricSlaForReports", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseHistoricSlaForReports { get; set; }

        [Newtonsoft.Json.JsonProperty("enableManagedChildObjectsForReports", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableManagedChildObjectsForReports { get; set; }

        [Newtonsoft.Json.JsonProperty("enableCustomReports", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableCustomReports { get; set; }

        [Newtonsoft.Json.JsonProperty("enableReportsCleanup", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableReportsCleanup { get; set; }

        [Newtonsoft.Json.JsonProperty("enableReportBundleUpload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableReportBundleUpload { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static GlobalEnvisionConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalEnvisionConfig>(data);
        }
    }

#pragma warning restore
}
