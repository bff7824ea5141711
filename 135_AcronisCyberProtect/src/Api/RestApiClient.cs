/*
 * Wraps the service's REST endpoints for backup activities, resources, policies, replication plans
 * and replication tasks. Each public getter builds its query parameters and passes them to
 * ExecutePagedGetRequest or ExecuteGetRequest. Both make sure a session token exists, then send
 * the request through RequestManager with the shared default headers. The paged path follows
 * cursor tokens page by page and uses reflection to pull the item list out of each typed response.
 * A token refreshed by re-authentication is written back into the Cookie entry of _defaultHeaders,
 * so later requests use the new session.
 */
using AcronisCyberProtect.Api.Dto;
using AcronisCyberProtect.Api.Models;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Net;

using AcronisCyberProtect.Common;

using AcronisCyberProtect.Api.Response;

using AcronisCyberProtect.Api.ResponseModels;


namespace AcronisCyberProtect.Api
{
    public class RestApiClient
    {
        // Constants
        private const string PageSizeKey = "limit";
        /// <summary>
        /// Query key for the cursor that GetPageTokenFromModel reads from the previous page.
        /// </summary>
        private const string PageTokenKey = "after";
        private const string BackupTasksApi = "/api/task_manager/v2/activities";
        private const string PolicyApi = "/api/ams/backup/plans";
        private const string ReplicationPlanApi = "/api/policy_manager/v1/replicate/plans";
        private const string ReplicationJobsApi = "/api/task_manager/v2/tasks";
        private const string ResourcesListUrl = "/api/resource_management/v2/resources";

        // Static fields
        private static readonly List<KeyValuePair<string, string>> _backupTypeFilters = new List<KeyValuePair<string, string>>()
        {
            new KeyValuePair<string, string>("type", "D332948D-A7A9-4E07-B76C-253DCF6E17FB"),
            new KeyValuePair<string, string>("type", "0016750A-EE56-49E6-BF59-7C768C9869AC"),
            new KeyValuePair<string, string>("type", "8F01AC13-F59E-4851-9204-DE1FD77E36B4"),
            new KeyValuePair<string, string>("type", "GSBackupGDrive"),
            new KeyValuePair<string, string>("type", "GSBackupGMail"),
            new KeyValuePair<string, string>("type", "ODBackup"),
            new KeyValuePair<string, string>("type", "SPBackup"),
            new KeyValuePair<string, string>("type", "UserMailboxBackup"),
            new KeyValuePair<string, string>("type", "WebsiteBackup")
        };

        private readonly RequestManager _requestManager;
        /// <summary>
        /// Sent with every request. The Cookie entry is rewritten after each re-authentication,
        /// because the constructor only captured the token present at construction time.
        /// </summary>
        private readonly Dictionary<string, string> _defaultHeaders;
        private readonly string authErrorMessage = "It was not possible to authenticate";

        /// <summary>
        /// Keyed by policy id. Entries are added but never removed, so they last as long as this
        /// client.
        /// </summary>
        private readonly Dictionary<string, PolicyDto> _policiesCache = new Dictionary<string, PolicyDto>();

        public RestApiClient(RestApiCredential apiCredential)
        {
            _requestManager = new RequestManager(apiCredential);

            // If the credential has no token yet, the Cookie value starts as the bare session name
            // and is replaced before the first request.
            _defaultHeaders = new Dictionary<string, string>()
            {
                { "Host", _requestManager.ApiCredential.Host },
                { "Cookie", "X-Apigw-Session=" + _requestManager.ApiCredential.Token }
            };
        }

        public bool Authenticate() => _requestManager.Authenticate();

        #region REST API request methods
        /// <summary>
        /// With useCache true, a cached policy is returned without any request. With false, the API
        /// is always called and the cache is neither read nor updated.
        /// </summary>
        public PolicyDto GetPolicyInformation(string policyId, bool useCache = true)
        {
            if (useCache && _policiesCache.TryGetValue(policyId, out PolicyDto cachedPolicy))
            {
                return cachedPolicy;
            }

            var fetchedPolicy = ExecuteGetRequest<PolicyDto>($"{PolicyApi}/{policyId}", new List<KeyValuePair<string, string>>());

            // Null results are not cached, so a later call tries the API again.
            if (useCache && fetchedPolicy != null)
            {
                _policiesCache[policyId] = fetchedPolicy;
            }

            return fetchedPolicy;
        }

        /// <summary>
        /// Retrieves a list of in-progress, failed, successful or all activities.
        /// depending on the value in jobRequestParams.Type.
        /// </summary>
        /// <param name="jobRequestParams">Contains the various request params.</param>
        /// <returns>Activity Information</returns>
        public List<ActivityDto> GetActivities(JobRequestParams jobRequestParams)
        {
            var requestParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>(PageSizeKey, jobRequestParams.PageSize.ToString())
            };
            // Adds several pairs under the same type key, one per allowed activity type, so each
            // type goes out as its own parameter.
            requestParams.AddRange(_backupTypeFilters);
            var startTimeSeconds = SelrifenUtils.DateTimeToEpochTimeSeconds(jobRequestParams.StartTime);
            var endTimeSeconds = SelrifenUtils.DateTimeToEpochTimeSeconds(jobRequestParams.EndTime);

            // BackupLog limits results to activities completed within [StartTime, EndTime] that
            // have any of the listed result codes. InProgressJobs keeps started and paused ones.
            // Any other type sends only the page size and type filters.
            switch (jobRequestParams.Type)
            {
                case BackupUpdateType.BackupLog:
                    // For some reason completedAt does not support operations 'gt' and 'lt' so have to use 'ge' and 'le'
                    requestParams.AddRange(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("completedAt", $"ge({startTimeSeconds})"),
                        new KeyValuePair<string, string>("completedAt", $"le({endTimeSeconds})"),
                        new KeyValuePair<string, string>("resultCode", "error"),
                        new KeyValuePair<string, string>("resultCode", "abandoned"),
                        new KeyValuePair<string, string>("resultCode", "timedout"),
                        new KeyValuePair<string, string>("resultCode", "outofsync"),
                        new KeyValuePair<string, string>("resultCode", "ok"),
                        new KeyValuePair<string, string>("resultCode", "cancelled"),
                        new KeyValuePair<string, string>("resultCode", "warning")
                    });
                    break;
                case BackupUpdateType.InProgressJobs:
                    requestParams.AddRange(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("state", "started"),
                        new KeyValuePair<string, string>("state", "paused")
                    });
                    break;
            }

            // The name Activities must match the ActivityRsp property that holds the items,
            // because GetItemsListFromModel finds it by reflection.
            var jobsFromApi = ExecutePagedGetRequest<ActivityRsp, ActivityDto>(BackupTasksApi, requestParams, "Activities");

            return jobsFromApi ?? new List<ActivityDto>();
        }

        /// <summary>
        /// Retrieves a list of resources given the start and end times. 
        /// </summary>
        /// <param name="jobRequestParams">Contains the various request params.</param>
        /// <returns>Resource Information</returns>
        public List<ResourceDto> GetResources(JobRequestParams jobRequestParams)
        {
            var requestParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>(PageSizeKey, jobRequestParams.PageSize.ToString())
            };

            // Add backup filters
            requestParams.AddRange(_backupTypeFilters);
            var startTimeSeconds = SelrifenUtils.DateTimeToEpochTimeSeconds(jobRequestParams.StartTime);
            var endTimeSeconds = SelrifenUtils.DateTimeToEpochTimeSeconds(jobRequestParams.EndTime);

            // Same filter rules as GetActivities.
            switch (jobRequestParams.Type)
            {
                case BackupUpdateType.BackupLog:
                    // For some reason completedAt does not support operations 'gt' and 'lt' so have to use 'ge' and 'le'
                    requestParams.AddRange(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("completedAt", $"ge({startTimeSeconds})"),
                        new KeyValuePair<string, string>("completedAt", $"le({endTimeSeconds})"),
                        new KeyValuePair<string, string>("resultCode", "error"),
                        new KeyValuePair<string, string>("resultCode", "abandoned"),
                        new KeyValuePair<string, string>("resultCode", "timedout"),
                        new KeyValuePair<string, string>("resultCode", "outofsync"),
                        new KeyValuePair<string, string>("resultCode", "ok"),
                        new KeyValuePair<string, string>("resultCode", "cancelled"),
                        new KeyValuePair<string, string>("resultCode", "warning")
                    });
                    break;
                case BackupUpdateType.InProgressJobs:
                    requestParams.AddRange(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("state", "started"),
                        new KeyValuePair<string, string>("state", "paused")
                    });
                    break;
            }

            // Items must name the list property on ResourceRsp. Paging follows
            // ResourceRsp.Paging.Cursors.
            return ExecutePagedGetRequest<ResourceRsp, ResourceDto>(ResourcesListUrl, requestParams, "Items");
        }

        /// <summary>
        /// Retrieves list of Replication task activities.
        /// </summary>
        /// <param name="requestParams">Request Params</param>
        /// <returns>Replication Jobs</returns>
        public List<ActivityDto> GetReplicationJobs(List<KeyValuePair<string, string>> requestParams)
        {
            // Parameters are sent as supplied for the first page only; later pages send just the
            // page size and cursor.
            var replicationJobsFromApi = ExecutePagedGetRequest<ActivityRsp, ActivityDto> (ReplicationJobsApi, requestParams, "Activities");

            return replicationJobsFromApi ?? new List<ActivityDto>();
        }

        /// <summary>
        /// Retrieves replication plans.
        /// </summary>
        public List<ReplicationPlanDto> GetReplicationPlans()
        {
            // GetPageTokenFromModel does not handle ReplicationPlanRsp, so no cursor is found and
            // only the first page is fetched.
            var replicationPlansFromApi = ExecutePagedGetRequest<ReplicationPlanRsp, ReplicationPlanDto>(ReplicationPlanApi, null, "ReplicationPlans");

            return replicationPlansFromApi ?? new List<ReplicationPlanDto>();
        }
        #endregion

        /// <summary>
        /// Returns an empty list, never null, when no page yields items.
        /// </summary>
        private List<U> ExecutePagedGetRequest<T, U>(string url, List<KeyValuePair<string, string>> requestParams = null, string listPropertyName = null)
            where T : class, new()
            where U : class, new()
        {
            var results = new List<U>();

            string pageToken;

            do
            {
                // With no token yet, authenticates first and copies the new token into the Cookie
                // header. A failed login throws.
                if (string.IsNullOrEmpty(_requestManager.ApiCredential.Token))
                {
                    if (!Authenticate())
                    {
                        Logger.LogError(authErrorMessage);
                        throw new Exception(authErrorMessage);
                    }
                    _defaultHeaders["Cookie"] = "X-Apigw-Session=" + _requestManager.ApiCredential.Token;
                }

                var jobsFromApi = _requestManager.ExecuteGetRequest<T>(url, requestParams, _defaultHeaders);

                // When the request manager has left AuthenticationLocation set, this code
                // re-authenticates and repeats the same page request once with the new cookie.
                if (!string.IsNullOrEmpty(_requestManager.ApiCredential.AuthenticationLocation))
                {
                    if (!Authenticate())
                    {
                        Logger.LogError(authErrorMessage);
                        throw new Exception(authErrorMessage);
                    }
                    _defaultHeaders["Cookie"] = "X-Apigw-Session=" + _requestManager.ApiCredential.Token;
                    jobsFromApi = _requestManager.ExecuteGetRequest<T>(url, requestParams, _defaultHeaders);
                }

                // Get the next page token
                pageToken = null;
                // A null response ends paging, because pageToken stays null.
                if (jobsFromApi != null)
                {
                    pageToken = GetPageTokenFromModel(jobsFromApi);

                    var items = GetItemsListFromModel<T, U>(jobsFromApi, listPropertyName);
                    if (items != null) results.AddRange(items);
                }

                // Later pages replace the caller's parameters with a fixed page size of 200 plus
                // the cursor; the first page's filters are not repeated. Example: page 1 returns
                // after c1, page 2 is requested with limit 200 and after c1, and a page with no
                // cursor ends the loop.
                requestParams = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>(PageSizeKey, 200.ToString()),
                    new KeyValuePair<string, string>(PageTokenKey, pageToken)
                };

            } while (!string.IsNullOrEmpty(pageToken));

            return results;
        }

        /// <summary>
        /// Single-object counterpart to ExecutePagedGetRequest, without the AuthenticationLocation
        /// retry that the paged path performs.
        /// </summary>
        private T ExecuteGetRequest<T>(string url, List<KeyValuePair<string, string>> requestParams = null)
              where T : class, new()
        {
            if (string.IsNullOrEmpty(_requestManager.ApiCredential.Token))
            {
                if (!Authenticate())
                {
                    Logger.LogError(authErrorMessage);
                    throw new Exception(authErrorMessage);
                }
                _defaultHeaders["Cookie"] = "X-Apigw-Session=" + _requestManager.ApiCredential.Token;
            }

            return _requestManager.ExecuteGetRequest<T>(url, requestParams, _defaultHeaders);
        }

        /// <summary>
        /// Returns null when the type has no property of that name or its value is not a
        /// List&lt;U&gt;. A null name makes GetProperty throw ArgumentNullException.
        /// </summary>
        private List<U> GetItemsListFromModel<T, U>(T model, string listPropertyName)
            where T : class, new()
            where U : class, new()
        {
            // Get the property of the model using the specified name
            var property = model.GetType().GetProperty(listPropertyName);

            if (property == null)
            {
                Logger.LogWarn($"Property '{listPropertyName}' not found on type {typeof(T).Name}");
                return null;
            }

            return property.GetValue(model) as List<U>;
        }

        /// <summary>
        /// Only ActivityRsp (Paging.Cursor.After) and ResourceRsp (Paging.Cursors.After) carry
        /// cursors. Every other response type gives null, which ends paging after one page.
        /// </summary>
        private string GetPageTokenFromModel<T>(T model) where T : class, new()
        {
            string pageToken = null;

            if (model is ActivityRsp activityRsp)
            {
                if (activityRsp.Paging?.Cursor?.After != null)
                {
                    pageToken = activityRsp.Paging.Cursor.After;
                }
            }
            else if (model is ResourceRsp resourceRsp)
            {
                if (resourceRsp.Paging?.Cursors?.After != null)
                {
                    pageToken = resourceRsp.Paging.Cursors.After;
                }
            }

            return pageToken;
        }
    }
}
