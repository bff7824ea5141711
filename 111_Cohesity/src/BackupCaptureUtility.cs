/*
 * Fetches cluster, tenant, job, run, restore and source data from a Cohesity REST service, with a
 * capture layer that can record each response under a tag or replay a recorded one instead of
 * calling the service. Typed list fetches go through one generic helper that turns a token
 * response into objects. The constructor loads tenants first; when any exist, the list fetches
 * query each tenant and fall back to one untenanted call if the combined result is empty. A
 * constructor flag gates the v2 run-detail methods, which return raw JSON tokens or log lines
 * pulled out of a JSON payload. The capture name, chosen from the update type, groups every tag
 * one instance reads or writes.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Cohesity.Common;
using Cohesity.Factory;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cohesity
{
    class BackupCaptureUtility
    {
        private BackupUpdateType _backupUpdateType;
        private RequestManager _requestManager;
        private CohesityRestService _cohesityRestService;
        private JobRequestParams _jobRequestParams;
        private string _captureName;
        private ObjectFactory _objectFactory;
        private List<Tenant> _tenants;
        /// <summary>
        /// Set only by GetTenantsWithCapture; true when a non-null, non-empty tenant list was
        /// loaded, and it switches the list fetches to per-tenant queries.
        /// </summary>
        private bool _isMultiTenancyEnabled;
        /// <summary>
        /// False unless the caller passes something other than No; when false the v2 methods return
        /// null or an empty list without reading captures or calling the service.
        /// </summary>
        private bool _enableV2RunDetails;

        public BackupCaptureUtility(BackupUpdateType backupUpdateType, RequestManager requestManager, JobRequestParams jobRequestParams, YesNoSelection enableV2RunDetails = YesNoSelection.No)
        {
            _backupUpdateType = backupUpdateType;
            _requestManager = requestManager;
            _cohesityRestService = new CohesityRestService(requestManager);
            _jobRequestParams = jobRequestParams;
            // BackupLog maps to the completed-jobs capture and every other update type to the
            // in-progress one, so recording and replaying must use the same update type to find
            // the same tags.
            _captureName = _backupUpdateType == BackupUpdateType.BackupLog ? "CompletedJobsCapture" : "InProgressJobsCapture";
            _objectFactory = new ObjectFactory();
            _enableV2RunDetails = enableV2RunDetails != YesNoSelection.No;
            // Must come after the REST service and capture name are set, because the tenant fetch
            // uses both; the call also sets _tenants and the multi-tenancy flag itself.
            _tenants = GetTenantsWithCapture();
        }

        public string GetCaptureName() => _captureName;

        /// <summary>
        /// In playback the REST call is skipped and the recorded token is treated as successful;
        /// live, a failed response throws, and only successful tokens are written to the capture,
        /// so failures are never recorded.
        /// </summary>
        private T GetEntityWithCapture<T>(string tag, Func<TokenResponse> restApiCall) where T : class, new()
        {
            var response = new TokenResponse();

            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                response.Token = CaptureUtil.Get(_captureName).ReadPlayback(tag);
                response.Success = true;
            }
            else
            {
                response = restApiCall.Invoke();

                if (response.Success)
                {
                    if (CaptureUtil.Get(_captureName).Capturing(tag))
                    {
                        CaptureUtil.Get(_captureName).WriteCapture(tag, response.Token);
                    }
                }
                else
                {
                    // Only the tenant load catches this; every other public fetch built on this
                    // helper lets it reach the caller.
                    throw new CollectBackupException("Could not collect info for " + typeof(T).Name);
                }
            }

            return _objectFactory.Factory<T>(response);
        }

        /// <summary>
        /// A failed tenant fetch is logged and leaves an empty list, which turns multi-tenancy off
        /// so every later fetch uses the untenanted call.
        /// </summary>
        private List<Tenant> GetTenantsWithCapture()
        {
            var tenants = new List<Tenant>();
            try
            {
                tenants = GetEntityWithCapture<List<Tenant>>("TenantsTag", () => _cohesityRestService.GetTenants());
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Error while trying to get the tenants: " + ex.Message);
            }
            _tenants = tenants;
            // The null check keeps the flag false if the factory returns no list.
            _isMultiTenancyEnabled = _tenants != null && _tenants.Count > 0;
            return tenants;
        }

        public ClusterInfo GetClusterInfoWithCapture(string tag)
        {
            // Uses the same empty tenant argument that the list fetches use for their untenanted
            // fallback.
            return GetEntityWithCapture<ClusterInfo>(tag, () => _cohesityRestService.GetClusterInfo(""));
        }

        public List<RemoteClusterInfo> GetRemoteClustersWithCapture(string tag)
        {
            return GetEntityWithCapture<List<RemoteClusterInfo>>(tag, () => _cohesityRestService.GetRemoteClusters());
        }

        public List<ProtectionPolicy> GetProtectionPoliciesWithCapture(string tag)
        {
            return GetEntityWithCapture<List<ProtectionPolicy>>(tag, () => _cohesityRestService.GetProtectionPolicies(""));
        }

        /// <summary>
        /// Merges the jobs of all tenants into one list; every tenant call and the fallback use the
        /// same tag.
        /// </summary>
        public List<ProtectionJob> GetProtectionJobsWithCapture(string tag)
        {
            var retVal = new List<ProtectionJob>();
            if (_isMultiTenancyEnabled)
            {
                foreach (var tenant in _tenants)
                {
                    var protectionJobs = GetEntityWithCapture<List<ProtectionJob>>(tag, () => _cohesityRestService.GetProtectionJobs(tenant.tenantId));
                    LogHelper.AddLog("/protectionJobs", tenant.tenantId, protectionJobs.Count + " total");
                    retVal.AddRange(protectionJobs);
                }
            }
            // Covers both no tenants and tenants that all returned nothing: with two tenants
            // returning 0 jobs each, retVal is still empty and is replaced by one untenanted call.
            if(!retVal.Any())
            {
                retVal = GetEntityWithCapture<List<ProtectionJob>>(tag, () => _cohesityRestService.GetProtectionJobs(""));
            }
            return retVal;
        }

        public List<ProtectionSourceObjectNode> GetProtectionSourceObjects(string tag)
        {
            var retVal = new List<ProtectionSourceObjectNode>();
            if (_isMultiTenancyEnabled)
            {
                foreach (var tenant in _tenants)
                {
                    var protectionSourceNodesResponse = GetEntityWithCapture<List<ProtectionSourceObjectNode>>(tag, () => _cohesityRestService.GetProtectionSourceNodes(tenant.tenantId));
                    LogHelper.AddLog("/protectionSources", tenant.tenantId, protectionSourceNodesResponse.Count + " total");
                    retVal.AddRange(protectionSourceNodesResponse);
                }
            }
            if(!retVal.Any())
            {
                retVal = GetEntityWithCapture<List<ProtectionSourceObjectNode>>(tag, () => _cohesityRestService.GetProtectionSourceNodes(""));
            }
            return retVal;
        }

        /// <summary>
        /// Flattens the source tree into a list of distinct sources; the id set is shared across
        /// the whole recursion so duplicates anywhere in the tree are dropped.
        /// </summary>
        public List<ProtectionSourceObject> GetProtectionSourceObjectsWithCapture(string tag)
        {
            var result = new List<ProtectionSourceObject>();
            var protectionSourceObjectIds = new HashSet<long>();

            var protectionSourceNodes = GetProtectionSourceObjects(tag);
            ProcessProtectionSourceObjectNodes(protectionSourceNodes, result, protectionSourceObjectIds);

            return result;
        }

        /// <summary>
        /// Depth-first walk that adds a node's source before its children, so the first occurrence
        /// of an id wins; children in Nodes and ApplicationNodes are visited even when the node's
        /// own source was null or a duplicate.
        /// </summary>
        private void ProcessProtectionSourceObjectNodes(List<ProtectionSourceObjectNode> nodes, List<ProtectionSourceObject> result, HashSet<long> protectionSourceObjectIds)
        {
            foreach (var node in nodes)
            {
                if (node.protectionSource != null && !protectionSourceObjectIds.Contains(node.protectionSource.Id))
                {
                    result.Add(node.protectionSource);
                    protectionSourceObjectIds.Add(node.protectionSource.Id);
                }

                if (node.Nodes != null && node.Nodes.Any())
                {
                    ProcessProtectionSourceObjectNodes(node.Nodes, result, protectionSourceObjectIds);
                }

                if (node.ApplicationNodes != null && node.ApplicationNodes.Any())
                {
                    ProcessProtectionSourceObjectNodes(node.ApplicationNodes, result, protectionSourceObjectIds);
                }
            }
        }

        /// <summary>
        /// Same per-tenant merge and empty-result fallback as the job fetch, with the shared job
        /// request parameters passed to every call.
        /// </summary>
        public List<ProtectionRun> GetProtectionRunsWithCapture(string tag)
        {
            var retVal = new List<ProtectionRun>();
            if (_isMultiTenancyEnabled)
            {
                Logger.LogInfo("Multitenant Enabled, getting protection runs per tenant.");
                foreach (var tenant in _tenants)
                {
                    var protectionRuns = GetEntityWithCapture<List<ProtectionRun>>(tag, () => _cohesityRestService.GetProtectionRuns(_jobRequestParams, tenant.tenantId));
                    LogHelper.AddLog("/protectionRuns", tenant.tenantId, protectionRuns.Count + " total");
                    retVal.AddRange(protectionRuns);
                }
            }
            if (!retVal.Any())
            {
                retVal = GetEntityWithCapture<List<ProtectionRun>>(tag, () => _cohesityRestService.GetProtectionRuns(_jobRequestParams, ""));
            }
            return retVal;
        }

        public List<RestoreTask> GetRestoreTasksWithCapture(string tag)
        {
            // Not split per tenant; a single call with the job request parameters.
            return GetEntityWithCapture<List<RestoreTask>>(tag, () => _cohesityRestService.GetRestoreTasks(_jobRequestParams));
        }

        public List<BackupJobRunsData> GetBackupJobRunsWithCapture(string tag, long startTimeUsecs, long protectionJobId)
        {
            var retVal = new List<BackupJobRunsData>();
            if (_isMultiTenancyEnabled)
            {
                foreach (var tenant in _tenants)
                {
                    // The start time and job id are passed unchanged to each tenant's call and to
                    // the fallback.
                    var backupJobRuns = GetEntityWithCapture<List<BackupJobRunsData>>(tag, () => _cohesityRestService.GetBackupJobRuns(startTimeUsecs, protectionJobId, tenant.tenantId));
                    LogHelper.AddLog("/backupjobruns", tenant.tenantId, backupJobRuns.Count + " total");
                    retVal.AddRange(backupJobRuns);
                }
            }
            if(!retVal.Any())
            {
                retVal = GetEntityWithCapture<List<BackupJobRunsData>>(tag, () => _cohesityRestService.GetBackupJobRuns(startTimeUsecs, protectionJobId, ""));
            }
            return retVal;
        }

        /// <summary>
        /// Unlike the typed fetches, any exception here is logged and turned into an empty list,
        /// and a null service response becomes an empty string that is still recorded.
        /// </summary>
        public List<string> GetProtectionRunDebugLogsWithCapture(string protectionGroupId, string jobRunId)
        {
            if (!_enableV2RunDetails)
            {
                return new List<string>();
            }

            // Each group and run gets its own capture entry; for example group "12:34" and run
            // "56" give "ProtectionRunDebugLogsTag_12_34_56".
            var tag = $"ProtectionRunDebugLogsTag_{SanitizeCaptureTagValue(protectionGroupId)}_{SanitizeCaptureTagValue(jobRunId)}";
            string rawResponse = string.Empty;

            try
            {
                if (CaptureUtil.Get(_captureName).PlayingBack(tag))
                {
                    rawResponse = CaptureUtil.Get(_captureName).ReadPlayback(tag);
                }
                else
                {
                    // Coalescing to empty keeps the capture write and the parse from receiving
                    // null.
                    rawResponse = _cohesityRestService.GetProtectionRunDebugLogs(protectionGroupId, jobRunId, "") ?? string.Empty;

                    if (CaptureUtil.Get(_captureName).Capturing(tag))
                    {
                        CaptureUtil.Get(_captureName).WriteCapture(tag, rawResponse);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarn($"Unable to fetch protection run debug logs for GroupId={protectionGroupId}, RunId={jobRunId}: {ex.Message}");
                return new List<string>();
            }

            // Parsing is outside the try because ParseDebugLogLines handles its own parse
            // failures.
            return ParseDebugLogLines(rawResponse);
        }

        /// <summary>
        /// Returns null when the flag is off or the payload is empty or not JSON; service
        /// exceptions from the raw fetch are not caught here.
        /// </summary>
        public JToken GetProtectionRunDetailsWithCapture(string protectionGroupId, string jobRunId)
        {
            if (!_enableV2RunDetails)
            {
                return null;
            }

            var tag = $"ProtectionRunDetailsTag_{SanitizeCaptureTagValue(protectionGroupId)}_{SanitizeCaptureTagValue(jobRunId)}";
            var rawResponse = GetRawResponseWithCapture(tag, () => _cohesityRestService.GetProtectionRunDetails(protectionGroupId, jobRunId, ""));
            return ParseRawJsonToken(rawResponse);
        }

        public JToken GetProtectionRunProgressWithCapture(string jobRunId, string runTaskPath, long objectId, string objectTaskPath)
        {
            if (!_enableV2RunDetails)
            {
                return null;
            }

            // The tag leaves out runTaskPath, so calls that differ only in that argument share one
            // capture entry; objectId is a number and needs no sanitizing.
            var tag = $"ProtectionRunProgressTag_{SanitizeCaptureTagValue(jobRunId)}_{objectId}_{SanitizeCaptureTagValue(objectTaskPath)}";
            var rawResponse = GetRawResponseWithCapture(tag, () => _cohesityRestService.GetProtectionRunProgress(jobRunId, runTaskPath, objectId, objectTaskPath, ""));
            return ParseRawJsonToken(rawResponse);
        }

        public JToken GetProtectionGroupsV2WithCapture()
        {
            if (!_enableV2RunDetails)
            {
                return null;
            }

            var rawResponse = GetRawResponseWithCapture("ProtectionGroupsV2Tag", () => _cohesityRestService.GetProtectionGroupsV2(""));
            return ParseRawJsonToken(rawResponse);
        }

        /// <summary>
        /// Untyped counterpart of GetEntityWithCapture: there is no success check, null becomes
        /// empty and is recorded as well, and exceptions from the call reach the caller.
        /// </summary>
        private string GetRawResponseWithCapture(string tag, Func<string> restApiCall)
        {
            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                return CaptureUtil.Get(_captureName).ReadPlayback(tag);
            }

            var response = restApiCall.Invoke() ?? string.Empty;
            if (CaptureUtil.Get(_captureName).Capturing(tag))
            {
                CaptureUtil.Get(_captureName).WriteCapture(tag, response);
            }
            return response;
        }

        /// <summary>
        /// Tries JSON first and collects strings found under log-named properties; a valid JSON
        /// scalar such as a number or bare string yields an empty list, since only objects and
        /// arrays are walked.
        /// </summary>
        private static List<string> ParseDebugLogLines(string rawResponse)
        {
            if (string.IsNullOrWhiteSpace(rawResponse))
            {
                return new List<string>();
            }

            try
            {
                var token = JToken.Parse(rawResponse);
                var lines = new List<string>();
                // One case-insensitive set covers the whole document, so the first spelling of a
                // repeated line is kept.
                var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                CollectDebugLogLines(token, lines, seen);
                return lines;
            }
            catch
            {
                // Non-JSON text is split into lines instead: "a\n A \n\nb" gives "a", " A ", "b",
                // trimmed to "a", "A", "b", and the case-insensitive Distinct leaves "a", "b".
                return rawResponse
                    .Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(line => line.Trim())
                    .Where(line => !string.IsNullOrEmpty(line))
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .ToList();
            }
        }

        /// <summary>
        /// Every failure path returns null, so callers cannot tell an empty payload from an
        /// unparseable one; only the parse failure is logged.
        /// </summary>
        private static JToken ParseRawJsonToken(string rawResponse)
        {
            if (string.IsNullOrWhiteSpace(rawResponse))
            {
                return null;
            }

            try
            {
                return JToken.Parse(rawResponse);
            }
            catch (Exception ex)
            {
                Logger.LogWarn($"Unable to parse Cohesity v2 payload: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Null or empty becomes "empty"; the six separator characters become underscores, so
        /// values such as "a/b" and "a:b" both map to "a_b" and share a tag.
        /// </summary>
        private static string SanitizeCaptureTagValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "empty";
            }

            return value
                .Replace('\\', '_')
                .Replace('/', '_')
                .Replace(':', '_')
                .Replace('?', '_')
                .Replace('&', '_')
                .Replace('=', '_');
        }

        /// <summary>
        /// Walks objects and arrays; under a log-named property it takes that value's strings and
        /// still recurses into it, so {"logs":["x",{"message":"y"}]} yields "x" and then "y";
        /// strings under other names are skipped.
        /// </summary>
        private static void CollectDebugLogLines(JToken token, List<string> results, HashSet<string> seen)
        {
            if (token == null)
            {
                return;
            }

            if (token.Type == JTokenType.Object)
            {
                foreach (var property in token.Children<JProperty>())
                {
                    if (IsLogProperty(property.Name))
                    {
                        AddTokenStrings(property.Value, results, seen);
                    }

                    CollectDebugLogLines(property.Value, results, seen);
                }
            }
            else if (token.Type == JTokenType.Array)
            {
                foreach (var item in token.Children())
                {
                    CollectDebugLogLines(item, results, seen);
                }
            }
        }

        /// <summary>
        /// Takes trimmed strings directly or from arrays, including nested arrays; objects and
        /// numbers are skipped here, and seen.Add returning false drops duplicates.
        /// </summary>
        private static void AddTokenStrings(JToken token, List<string> results, HashSet<string> seen)
        {
            if (token == null)
            {
                return;
            }

            if (token.Type == JTokenType.String)
            {
                var value = token.Value<string>()?.Trim();
                if (!string.IsNullOrEmpty(value) && seen.Add(value))
                {
                    results.Add(value);
                }
                return;
            }

            if (token.Type == JTokenType.Array)
            {
                foreach (var item in token.Children())
                {
                    AddTokenStrings(item, results, seen);
                }
            }
        }

        /// <summary>
        /// Case-insensitive match against ten property names whose values are read as log text.
        /// </summary>
        private static bool IsLogProperty(string propertyName)
        {
            return propertyName.Equals("message", StringComparison.OrdinalIgnoreCase)
                || propertyName.Equals("messages", StringComparison.OrdinalIgnoreCase)
                || propertyName.Equals("log", StringComparison.OrdinalIgnoreCase)
                || propertyName.Equals("logs", StringComparison.OrdinalIgnoreCase)
                || propertyName.Equals("line", StringComparison.OrdinalIgnoreCase)
                || propertyName.Equals("lines", StringComparison.OrdinalIgnoreCase)
                || propertyName.Equals("text", StringComparison.OrdinalIgnoreCase)
                || propertyName.Equals("content", StringComparison.OrdinalIgnoreCase)
                || propertyName.Equals("debugLog", StringComparison.OrdinalIgnoreCase)
                || propertyName.Equals("debugLogs", StringComparison.OrdinalIgnoreCase);
        }
    }
}
