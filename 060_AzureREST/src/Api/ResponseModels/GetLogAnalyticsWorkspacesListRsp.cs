/*
 * Log Analytics workspace list; the JSON value array maps onto Workspaces, which stays empty when
 * the key is absent.
 */
using System.Collections.Generic;
using AzureREST.Api.Dto;
using Newtonsoft.Json;

namespace AzureREST.Api.ResponseModels
{
    public class GetLogAnalyticsWorkspacesListRsp
    {
        [JsonProperty("value")]
        public List<LogAnalyticsWorkspaceDto> Workspaces { get; set; } = new List<LogAnalyticsWorkspaceDto>();
    }
}
