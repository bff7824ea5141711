/*
 * Maps a Log Analytics workspace list response. Each workspace has properties with SKU, retention,
 * feature flags, a daily ingestion cap and network access settings, and its dates are kept as raw
 * strings.
 */
namespace AzureREST.Api.Dto
{
    public class LogAnalyticsWorkspaceDto : BaseAzureResourceDto
    {
        public WorkspacesListRspProperties properties { get; set; }
    }

    public class WorkspacesListRspProperties
    {
        public string source { get; set; }
        public string customerId { get; set; }
        public string provisioningState { get; set; }
        public WorkspacesListRspSku sku { get; set; }
        /// <summary>
        /// Nullable, so an absent retention stays null rather than reading as 0 days.
        /// </summary>
        public int? retentionInDays { get; set; }
        public WorkspacesListRspFeatures features { get; set; }
        public WorkspaceCapping workspaceCapping { get; set; }
        public string publicNetworkAccessForIngestion { get; set; }
        public string publicNetworkAccessForQuery { get; set; }
        public string createdDate { get; set; }
        public string modifiedDate { get; set; }
    }

    public class WorkspacesListRspSku
    {
        public string name { get; set; }
        public string lastSkuUpdate { get; set; }
    }

    public class WorkspacesListRspFeatures
    {
        /// <summary>
        /// The feature values are nullable, so flags missing from the response stay null.
        /// </summary>
        public int? legacy { get; set; }
        public int? searchVersion { get; set; }
        public bool? enableLogAccessUsingOnlyResourcePermissions { get; set; }

        //Cluster not included
    }

    public class WorkspaceCapping
    {
        /// <summary>
        /// Nullable float, so an absent daily quota is null; the reset time and ingestion status
        /// stay unparsed strings.
        /// </summary>
        public float? dailyQuotaGb { get; set; }
        public string quotaNextResetTime { get; set; }
        public string dataIngestionStatus { get; set; }
    }
}
