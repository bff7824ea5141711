/*
 * Settings for Azure requests: login, management, portal and log analytics endpoints, app
 * credentials, a retry count, and optional wait seconds split between HTTP 429 responses and other
 * failures.
 */
using AzureREST.Helper;

namespace AzureREST.Api.Models;

public class AzureRequestManagerSettings
{
    public string LoginUrl { get; set; }
    public string AzureManagementUrl { get; set; }
    public string AzurePortalUrl { get; set; }
    public string LogAnalyticsUrl { get; set; }
    public string ClientId { get; set; }
    public string ClientSecret { get; set; }
    public string TenantId { get; set; }
    public int? SecondsRetryWaitFor429 { get; set; }
    public int? SecondsRetryWaitForCommon { get; set; }
    public int RetryCount { get; set; }
    public BoolWithDefaultNoEnum SkipFailedApiEndpointsWithWarnings { get; set; }
    public string CostManagementClientType { get; set; }
}
