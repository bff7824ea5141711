/*
 * Wraps RequestManager GET calls to the cluster's REST endpoints. Each method builds a path and
 * query parameters and returns either a TokenResponse (the v1 public API, plus backupjobruns on
 * the internal v1 API) or a raw string (the v2 data-protect paths). Most methods take an optional
 * tenant id, which GetHeaderImpersonateDictionaryIfTenantIdIsNotEmpty turns into an impersonation
 * header so the same call can be made per tenant. GetProtectionRuns is the only request method
 * with a retry path: when its single request fails with the HTTP 408 message, it re-queries in
 * two-hour windows and joins the JSON arrays together. Beyond the RequestManager it is given, the
 * class keeps no state between calls.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

using System.Web;
using Cohesity.Factory;
using Cohesity.Common;

namespace Cohesity
{
    internal class CohesityRestService
    {
        /// <summary>
        /// Sent as numRuns or pageCount, so one request asks for up to a million entries instead of
        /// paging through them.
        /// </summary>
        private const long PageSize = 1000000;
        /// <summary>
        /// Matched as a substring of exception messages in GetProtectionRuns to tell a request
        /// timeout apart from any other failure.
        /// </summary>
        public const string HttpTimeOut = "HTTP Status 408 - Request Timeout";

        private RequestManager _requestManager;
        private ObjectFactory _objectFactory = new();

        private List<Tenant> _tenants;
        private bool _isMultiTenancyEnabled;

        public CohesityRestService(RequestManager requestManager)
        {
            this._requestManager = requestManager;
        }

        /// <summary>
        /// Lists tenants through the v1 public API with an empty query dictionary and no
        /// impersonation header.
        /// </summary>
        public TokenResponse GetTenants()
        {
            return _requestManager.ExecuteGetRequestTokenByForce("tenants", new Dictionary<string, string>(), true, false);
        }

        public bool IsMultiTenancyEnabled()
        {
            return _isMultiTenancyEnabled;
        }

        /// <summary>
        /// Builds a one-entry X-IMPERSONATE-TENANT-ID header map when a tenant id is given. For
        /// null or empty input it returns null, and callers pass that straight through as
        /// requestHeaders, so this class adds no header in that case.
        /// </summary>
        private Dictionary<string, string> GetHeaderImpersonateDictionaryIfTenantIdIsNotEmpty(string tenantId)
        {
            if(string.IsNullOrEmpty(tenantId) == false)
            {
                return new Dictionary<string, string>() { { "X-IMPERSONATE-TENANT-ID", tenantId } };
            }

            return null;
        }

        /// <summary>
        /// Fetches protection runs between the Usecs bounds in one request first. A success returns
        /// at once, so the windowed code below runs only after a timeout.
        /// </summary>
        public TokenResponse GetProtectionRuns(JobRequestParams requestParams, string tenantId = "")
        {
            TokenResponse tokenResponse = null;
            bool timeoutError = false;

            List<ProtectionRun> protectionRuns = new List<ProtectionRun>();

            Dictionary<string, string> queryParams = new Dictionary<string, string>() {
                { "startTimeUsecs", requestParams.StartTimeUsecs.ToString() },
                { "endTimeUsecs", requestParams.EndTimeUsecs.ToString() },
                { "numRuns", PageSize.ToString() }};

            try
            {
                return _requestManager.ExecuteGetRequestTokenByForce("protectionRuns", queryParams, 
                    isPublicApiRequest: true, isV2ApiRequest: false, requestHeaders: GetHeaderImpersonateDictionaryIfTenantIdIsNotEmpty(tenantId));
            }
            catch(Exception e)
            {
                // Only a timeout message is swallowed; the bare throw lets any other exception
                // propagate with its original stack trace.
                if (e.Message.Contains(HttpTimeOut))
                {
                    timeoutError = true;
                }
                else
                    throw;
            }

            if (timeoutError)
            {
                int timeInHoursToIncrement = 2;

                List<ProtectionRun> tempProtectionJobs = new List<ProtectionRun>();

                DateTime startLoopDateTime = requestParams.StartDatetime;
                DateTime endLoopDateTime = startLoopDateTime.AddHours(timeInHoursToIncrement);
                // The loop bound is pushed one window width past EndDateTime so that the last
                // partial window is still requested, with its end clamped to EndDateTime in the
                // query. Example: start 00:00 and end 05:00 give windows 00–02, 02–04 and 04–05
                // (06:00 clamped); the next end, 08:00, passes the 07:00 bound and the loop stops.
                // When the span is an exact multiple of two hours, a final window with equal start
                // and end is also requested.
                DateTime endDateTime = requestParams.EndDateTime.AddHours(timeInHoursToIncrement);

                string totalLogsString = string.Empty;
                TokenResponse incrementalResponse = null;

                while (endLoopDateTime <= endDateTime)
                {
                    // ToSelrifenDate times 1000 is taken to give microseconds, matching the Usecs
                    // parameters of the first request.
                    Dictionary<string, string> incrementalQueryParams = new Dictionary<string, string>() {
                        { "startTimeUsecs", ((startLoopDateTime.ToSelrifenDate() * 1000)).ToString() },
                        { "endTimeUsecs", (((endLoopDateTime > requestParams.EndDateTime) ? requestParams.EndDateTime.ToSelrifenDate() : endLoopDateTime.ToSelrifenDate()) * 1000).ToString() },
                        { "numRuns", PageSize.ToString() }
                    };

                    incrementalResponse = _requestManager.ExecuteGetRequestTokenByForce("protectionRuns", incrementalQueryParams, 
                        isPublicApiRequest: true, isV2ApiRequest: false, requestHeaders: GetHeaderImpersonateDictionaryIfTenantIdIsNotEmpty(tenantId));

                    // Empty windows come back as exactly "[]\n" and are skipped. Other tokens have
                    // trailing whitespace trimmed so that adjacent arrays meet as "][" for the
                    // merge below.
                    if (incrementalResponse.Success && incrementalResponse.Token != "[]\n")
                    {
                        totalLogsString += incrementalResponse.Token.TrimEnd();
                    }

                    startLoopDateTime = endLoopDateTime;
                    endLoopDateTime = endLoopDateTime.AddHours(timeInHoursToIncrement);
                }

                // The result takes the status of the last window; an unsuccessful window throws in
                // ExecuteGetRequestTokenByForce, so none is left out of the merged data.
                tokenResponse = incrementalResponse;

                // Replacing "][" with "," turns the concatenated arrays into one array, e.g.
                // "[a][b]" becomes "[a,b]". If every window was empty, the token is set to the
                // empty form "[]\n".
                tokenResponse.Token = !string.IsNullOrEmpty(totalLogsString) ?
                    totalLogsString.Replace("][", ",")
                    : "[]\n";
            }
            return tokenResponse;
        }

        /// <summary>
        /// Restore tasks use pageCount rather than numRuns as the size limit and are never sent
        /// with a tenant header.
        /// </summary>
        public TokenResponse GetRestoreTasks(JobRequestParams requestParams)
        {
            Dictionary<string, string> queryParams = new Dictionary<string, string>() {
                { "startTimeUsecs", requestParams.StartTimeUsecs.ToString() },
                { "endTimeUsecs", requestParams.EndTimeUsecs.ToString() },
                { "pageCount", PageSize.ToString() }};

            return _requestManager.ExecuteGetRequestTokenByForce("restore/tasks", queryParams, isPublicApiRequest: true, false);
        }

        /// <summary>
        /// This lookup and the two that follow send no query parameters, only the optional tenant
        /// header.
        /// </summary>
        public TokenResponse GetProtectionSourceNodes(string tenantId = "")
        {
            return _requestManager.ExecuteGetRequestTokenByForce("protectionSources", null, isPublicApiRequest: true, false, requestHeaders: GetHeaderImpersonateDictionaryIfTenantIdIsNotEmpty(tenantId));
        }

        public TokenResponse GetProtectionPolicies(string tenantId = "")
        {
            return _requestManager.ExecuteGetRequestTokenByForce("protectionPolicies", null, isPublicApiRequest: true, false, requestHeaders: GetHeaderImpersonateDictionaryIfTenantIdIsNotEmpty(tenantId));
        }

        public TokenResponse GetProtectionJobs(string tenantId = "")
        {
            return _requestManager.ExecuteGetRequestTokenByForce("protectionJobs", null, isPublicApiRequest: true, false, requestHeaders: GetHeaderImpersonateDictionaryIfTenantIdIsNotEmpty(tenantId));
        }

        /// <summary>
        /// fetchStats=true is sent here; MediaInventoryHelper later reads byte counts from each
        /// view box's Stats.UsagePerfStats.
        /// </summary>
        public TokenResponse GetViewBoxes(string tenantId = "")
        {
            Dictionary<string, string> queryParams = new Dictionary<string, string>() {
                { "fetchStats", "true" }
            };

            return _requestManager.ExecuteGetRequestTokenByForce("viewBoxes", queryParams, isPublicApiRequest: true, false, requestHeaders: GetHeaderImpersonateDictionaryIfTenantIdIsNotEmpty(tenantId));
        }

        /// <summary>
        /// Views, cluster partitions and remote clusters are always requested without an
        /// impersonation header.
        /// </summary>
        public TokenResponse GetViews()
        {
            return _requestManager.ExecuteGetRequestTokenByForce("views", null, isPublicApiRequest: true, false);
        }

        public TokenResponse GetClasterPartitions()
        {
            return _requestManager.ExecuteGetRequestTokenByForce("clusterPartitions", null, isPublicApiRequest: true, false);
        }

        /// <summary>
        /// fetchStats=true is sent here too; MediaInventoryHelper reads the cluster's usage and
        /// capacity from Stats.UsagePerfStats.
        /// </summary>
        public TokenResponse GetClusterInfo(string tenantId = "")
        {
            Dictionary<string, string> queryParams = new Dictionary<string, string>() {
                { "fetchStats", "true" }
            };

            return _requestManager.ExecuteGetRequestTokenByForce("cluster", queryParams, isPublicApiRequest: true, false, requestHeaders: GetHeaderImpersonateDictionaryIfTenantIdIsNotEmpty(tenantId));
        }

        public TokenResponse GetRemoteClusters()
        {
            return _requestManager.ExecuteGetRequestTokenByForce("remoteClusters", null, isPublicApiRequest: true, false);
        }
        /// <summary>
        /// Looks up the runs of one protection job whose start time matches startTimeUsecs exactly,
        /// through the exactMatchStartTimeUsecs filter.
        /// </summary>
        public TokenResponse GetBackupJobRuns(long startTimeUsecs, long protectionJobId, string tenantId = "")
        {
            List<BackupJobRunsData> backupJobRuns = new List<BackupJobRunsData>();

            Dictionary<string, string> queryParams = new Dictionary<string, string>() {
                { "exactMatchStartTimeUsecs", startTimeUsecs.ToString() },
                { "id", protectionJobId.ToString() }
            };
            // Unlike the other v1 calls this path uses isPublicApiRequest false (the internal v1 API).
            return _requestManager.ExecuteGetRequestTokenByForce("backupjobruns", queryParams, isPublicApiRequest: false, false, requestHeaders: GetHeaderImpersonateDictionaryIfTenantIdIsNotEmpty(tenantId));
        }

        /// <summary>
        /// This v2 call and those below return the response body as a raw string, leaving parsing
        /// to the caller. The ids are placed into the path as given, without encoding.
        /// </summary>
        public string GetProtectionRunDebugLogs(string protectionGroupId, string jobRunId, string tenantId = "")
        {
            string urlPath = $"data-protect/protection-groups/{protectionGroupId}/runs/{jobRunId}/debug-logs";
            return _requestManager.ExecuteGetRequestReturningRawString(urlPath, null, isPublicApiRequest: false, isV2ApiRequest: true, requestHeaders: GetHeaderImpersonateDictionaryIfTenantIdIsNotEmpty(tenantId));
        }

        public string GetProtectionGroupsV2(string tenantId = "")
        {
            string urlPath = "data-protect/protection-groups";
            // Asks for groups that are not deleted, with tenant and last-run information, and
            // allows cached data and pruned source id lists.
            Dictionary<string, string> queryParams = new Dictionary<string, string>() {
                { "useCachedData", "true" },
                { "pruneSourceIds", "true" },
                { "pruneExcludedSourceIds", "true" },
                { "isDeleted", "false" },
                { "includeTenants", "true" },
                { "includeLastRunInfo", "true" },
            };
            return _requestManager.ExecuteGetRequestReturningRawString(urlPath, queryParams, isPublicApiRequest: false, isV2ApiRequest: true, requestHeaders: GetHeaderImpersonateDictionaryIfTenantIdIsNotEmpty(tenantId));
        }

        public string GetProtectionRunDetails(string protectionGroupId, string jobRunId, string tenantId = "")
        {
            string urlPath = $"data-protect/protection-groups/{protectionGroupId}/runs/{jobRunId}";
            // includeObjectDetails=true asks for per-object details of the run as well.
            Dictionary<string, string> queryParams = new Dictionary<string, string>()
            {
                { "includeObjectDetails", "true" }
            };
            return _requestManager.ExecuteGetRequestReturningRawString(urlPath, queryParams, isPublicApiRequest: false, isV2ApiRequest: true, requestHeaders: GetHeaderImpersonateDictionaryIfTenantIdIsNotEmpty(tenantId));
        }

        /// <summary>
        /// Progress is requested for a single object of a run: objectId is sent as its decimal
        /// string, and includeEventLogs=true asks for event logs as well.
        /// </summary>
        public string GetProtectionRunProgress(string jobRunId, string runTaskPath, long objectId, string objectTaskPath, string tenantId = "")
        {
            string urlPath = $"data-protect/runs/{jobRunId}/progress";
            Dictionary<string, string> queryParams = new Dictionary<string, string>()
            {
                { "runTaskPath", runTaskPath },
                { "objects", objectId.ToString() },
                { "objectTaskPaths", objectTaskPath },
                { "includeEventLogs", "true" }
            };
            return _requestManager.ExecuteGetRequestReturningRawString(urlPath, queryParams, isPublicApiRequest: false, isV2ApiRequest: true, requestHeaders: GetHeaderImpersonateDictionaryIfTenantIdIsNotEmpty(tenantId));
        }
    }
}
