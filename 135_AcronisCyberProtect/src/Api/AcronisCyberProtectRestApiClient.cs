/*
 * Queries the REST API for backup activities, replication tasks, resources and policies, taking
 * care of the session cookie and cursor paging. The public queries build lists of query
 * parameters, in which repeated keys stay as separate entries, and pass them to
 * ExecutePagedGetRequest. That method authenticates through the request manager when no token is
 * set, or when the manager reports an authentication location. It then keeps issuing GETs while
 * each response carries an after cursor. _defaultHeaders holds Host and the session Cookie and is
 * rewritten after each re-authentication, so later calls send the new token. Policies read by id
 * are cached for the life of the instance.
 */
using AcronisCyberProtect.Api.Dto;
using AcronisCyberProtect.Api.Models;
using AcronisCyberProtect.Api.ResponseModels;
using AcronisCyberProtect.Api.Response;
using AcronisCyberProtect.Common;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using Activity = AcronisCyberProtect.Api.Dto.ActivityDto;
using ReplicationPlan = AcronisCyberProtect.Api.Dto.ReplicationPlanDto;
using ReplicationSource = AcronisCyberProtect.Api.Dto.ReplicationSourceDto;

namespace AcronisCyberProtect.Api
{
    public class AcronisCyberProtectRestApiClient
    {
        /// <summary>
        /// Query key for the page size; pages after the first always ask for 200.
        /// </summary>
        private const string PageSizeKey = "limit";
        /// <summary>
        /// Query key carrying the cursor taken from the previous page.
        /// </summary>
        private const string PageTokenKey = "after";
        private const string BackupTasksApi = "/api/task_manager/v2/activities";
        private const string PolicyApi = "/api/ams/backup/plans";
        private const string ReplicationPlanApi = "/api/policy_manager/v1/replicate/plans";
        private const string ReplicationJobsApi = "/api/task_manager/v2/tasks";
        private const string ResourcesListUrl = "api/resource_management/v2/resources";
        readonly AcronisCyberProtectRequestManager _requestManager;
        /// <summary>
        /// Built once in the constructor. Reading Host may do a DNS lookup. If no token exists yet,
        /// the cookie carries an empty session value until an authentication in this class rewrites
        /// it.
        /// </summary>
        readonly Dictionary<string, string> _defaultHeaders;
        /// <summary>
        /// Keyed by policy id, with no expiry; entries stay until the instance is dropped.
        /// </summary>
        private Dictionary<string, PolicyDto> _policiesCache = new Dictionary<string, PolicyDto>();
        private const string authErrorMessage = "It was not possible to authenticate";

        public AcronisCyberProtectRestApiClient(AcronisCyberProtectRestApiCredential apiCredential)
        {
            _requestManager = new AcronisCyberProtectRequestManager(apiCredential);
            _defaultHeaders = new Dictionary<string, string>
            {
                { "Host",_requestManager.ApiCredential.Host},
                { "Cookie", $"X-Apigw-Session={_requestManager.ApiCredential.Token}" }
            };
        }

        /// <summary>
        /// Only delegates to the request manager. Calling this alone does not update the Cookie in
        /// _defaultHeaders; the request methods below do that themselves after authenticating.
        /// </summary>
        public bool Authenticate()
        {
            return _requestManager.Authenticate();
        }

        /// <summary>
        /// With useCache, a cached policy is returned without a request, and a non-null result is
        /// stored. A null result is not cached, so the next call tries again. With useCache false,
        /// the cache is neither read nor written.
        /// </summary>
        public PolicyDto GetPolicyInformation(string policyId, bool useCache = true)
        {
            PolicyDto response;

            if (useCache && _policiesCache.TryGetValue(policyId, out response))
            {
                return response;
            }

            response = ExecuteGetRequest<PolicyDto>($"{PolicyApi}/{policyId}", new List<KeyValuePair<string, string>>());

            if (useCache && response != null)
            {
                _policiesCache[policyId] = response;
            }

            return response;
        }
        public List<Activity> GetActivities(JobRequestParams jobRequestParams)
        {
            List<KeyValuePair<string, string>> requestParams = new List<KeyValuePair<string, string>> { };
            // The window is sent as epoch seconds inside ge(...) and le(...) filter values.
            long startTimeSeconds = SelrifenUtils.DateTimeToEpochTimeSeconds(jobRequestParams.StartTime);
            long endTimeSeconds = SelrifenUtils.DateTimeToEpochTimeSeconds(jobRequestParams.EndTime);

            // A fixed set of ten type filters: three given as GUID strings and seven by name.
            requestParams.AddRange(new List<KeyValuePair<string, string>>
                                    {
                                        new KeyValuePair<string, string>(PageSizeKey, jobRequestParams.PageSize.ToString()),
                                        new KeyValuePair<string, string>("type", "D332948D-A7A9-4E07-B76C-253DCF6E17FB"),
                                        new KeyValuePair<string, string>("type", "0016750A-EE56-49E6-BF59-7C768C9869AC"),
                                        new KeyValuePair<string, string>("type", "8F01AC13-F59E-4851-9204-DE1FD77E36B4"),
                                        new KeyValuePair<string, string>("type", "GSBackupGDrive"),
                                        new KeyValuePair<string, string>("type", "GSBackupGMail"),
                                        new KeyValuePair<string, string>("type", "ODBackup"),
                                        new KeyValuePair<string, string>("type", "SPBackup"),
                                        new KeyValuePair<string, string>("type", "UserMailboxBackup"),
                                        new KeyValuePair<string, string>("type", "WebsiteBackup")
                                    });

            // InProgressJobs adds the started and paused state filters. The enum's zero value adds
            // the completion window and seven result codes. Any other value adds neither, leaving
            // only limit and type.
            switch (jobRequestParams.Type)
            {
                case BackupUpdateType.InProgressJobs:
                    requestParams.AddRange(new List<KeyValuePair<string, string>>
                                        {
                                            new KeyValuePair<string, string>("state", "started"),
                                            new KeyValuePair<string, string>("state", "paused"),
                                        });

                    break;
                case default(BackupUpdateType):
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
                                            new KeyValuePair<string, string>("resultCode", "warning"),
                                        });
                    break;
            }
            var jobs = new List<Activity>();
            //Activity Logs
            jobs.AddRange(ExecutePagedGetRequest<ActivityRsp, Activity>(url: BackupTasksApi, requestParams: requestParams, listPropertyName: "Activities") ?? new List<Activity>());

            //Replication Plans
            List<ReplicationPlan> replicationPlans = ExecutePagedGetRequest<ReplicationPlanRsp, ReplicationPlan>(url: ReplicationPlanApi, listPropertyName: "ReplicationPlans") ?? new List<ReplicationPlan>();

            foreach (var replicationPlan in replicationPlans)
            {
                // Rebuilt for each plan with no limit or type, filtered by policyId set to the
                // plan id. The default case windows on enqueuedAt rather than completedAt.
                requestParams = new List<KeyValuePair<string, string>> { };

                switch (jobRequestParams.Type)
                {
                    case BackupUpdateType.InProgressJobs:
                        requestParams.AddRange(new List<KeyValuePair<string, string>>
                                        {
                                            new KeyValuePair<string, string>("state", "started"),
                                            new KeyValuePair<string, string>("state", "paused"),
                                            new KeyValuePair<string, string>("policyId", replicationPlan.Id)
                                        });

                        break;
                    case default(BackupUpdateType):
                        requestParams.AddRange(new List<KeyValuePair<string, string>>
                                        {
                                            new KeyValuePair<string, string>("enqueuedAt", $"ge({startTimeSeconds})"),
                                            new KeyValuePair<string, string>("enqueuedAt", $"le({endTimeSeconds})"),
                                            new KeyValuePair<string, string>("policyId", replicationPlan.Id)
                                        });
                        break;
                }

                var replicationJobs = ExecutePagedGetRequest<ActivityRsp, Activity>(url: ReplicationJobsApi, requestParams: requestParams, listPropertyName: "Activities") ?? new List<Activity>();

                // Plans with no matching tasks add nothing.
                if ((replicationJobs?.Any()).GetValueOrDefault())
                {
                    foreach (ReplicationSource source in replicationPlan.Sources)
                    {
                        // The source display name must split on " - " into exactly two parts. For
                        // example, "Server1 - Nightly" gives machine "Server1" and plan "Nightly",
                        // while "A - B - C" has three parts and that source is skipped.
                        string[] fromto = source?.DisplayName?.Split(new string[] { " - " }, StringSplitOptions.RemoveEmptyEntries);

                        if (fromto is null || fromto.Length != 2)
                        {
                            continue;
                        }

                        // Every task of this plan gets the same machine and plan names, with the
                        // plan's schedule type written into Comments.
                        replicationJobs.ForEach(job =>
                        {
                            job.Context.MachineName = fromto[0];
                            job.Context.BackupPlanName = fromto[1];
                            job.Context.Comments = replicationPlan.Scheme.Schedule.Type;
                        });

                        jobs.AddRange(replicationJobs);
                        // Only the first source with a two-part name is used, so each plan's tasks
                        // are added once.
                        break;
                    }
                }
            }

            return jobs;
        }

        /// <summary>
        /// Uses the same type, state, window and result-code filters as GetActivities, but against
        /// the resource list, reading items from the Items property.
        /// </summary>
        public List<ResourceDto> GetResources(JobRequestParams jobRequestParams)
        {
            List<KeyValuePair<string, string>> requestParams = new List<KeyValuePair<string, string>> { };

            long startTimeSeconds = SelrifenUtils.DateTimeToEpochTimeSeconds(jobRequestParams.StartTime);
            long endTimeSeconds = SelrifenUtils.DateTimeToEpochTimeSeconds(jobRequestParams.EndTime);

            requestParams.AddRange(new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>(PageSizeKey, jobRequestParams.PageSize.ToString()),
                new KeyValuePair<string, string>("type", "D332948D-A7A9-4E07-B76C-253DCF6E17FB"),
                new KeyValuePair<string, string>("type", "0016750A-EE56-49E6-BF59-7C768C9869AC"),
                new KeyValuePair<string, string>("type", "8F01AC13-F59E-4851-9204-DE1FD77E36B4"),
                new KeyValuePair<string, string>("type", "GSBackupGDrive"),
                new KeyValuePair<string, string>("type", "GSBackupGMail"),
                new KeyValuePair<string, string>("type", "ODBackup"),
                new KeyValuePair<string, string>("type", "SPBackup"),
                new KeyValuePair<string, string>("type", "UserMailboxBackup"),
                new KeyValuePair<string, string>("type", "WebsiteBackup")
            });

            switch (jobRequestParams.Type)
            {
                case BackupUpdateType.InProgressJobs:
                    requestParams.AddRange(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("state", "started"),
                        new KeyValuePair<string, string>("state", "paused")
                    });

                    break;
                case default(BackupUpdateType):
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
            }

            return ExecutePagedGetRequest<ResourceRsp, ResourceDto>(url: ResourcesListUrl, requestParams: requestParams, listPropertyName: "Items");
        }

        /// <summary>
        /// T is the page response model and U the item type; listPropertyName names the property of
        /// T that holds a List&lt;U&gt;. The result is never null, and is empty when no page yields
        /// items.
        /// </summary>
        public List<U> ExecutePagedGetRequest<T, U>(string url, List<KeyValuePair<string, string>> requestParams = null, string listPropertyName = null)
            where T : class, new()
            where U : class, new()
        {
            var retunList = new List<U>();
            string nextToken;
            do
            {
                //Check to make sure cookie or Token is Not empty
                if (string.IsNullOrEmpty(_requestManager.ApiCredential.Token))
                {
                    if (!Authenticate())
                    {
                        Logger.LogError(authErrorMessage);
                        throw new Exception(authErrorMessage);
                    }

                    _defaultHeaders["Cookie"] = $"X-Apigw-Session={_requestManager.ApiCredential.Token}";
                }
                var response = _requestManager.ExecuteGetRequest<T>(url, requestParams, _defaultHeaders);
                // A non-empty AuthenticationLocation after the request is treated as a sign that
                // the session must be renewed. The class re-authenticates, refreshes the cookie
                // header and repeats the same page request once.
                if (!string.IsNullOrEmpty(_requestManager.ApiCredential.AuthenticationLocation))
                {
                    if (!Authenticate())
                    {
                        Logger.LogError(authErrorMessage);
                        throw new Exception(authErrorMessage);
                    }

                    _defaultHeaders["Cookie"] = $"X-Apigw-Session={_requestManager.ApiCredential.Token}";
                    response = _requestManager.ExecuteGetRequest<T>(url, requestParams, _defaultHeaders);
                }
                // Reset so that a null response ends the loop after this page.
                nextToken = null;

                if (response != null)
                {
                    nextToken = GetPageTokenFromModel(response);
                    var items = GetItemsListFromModel<T, U>(response, listPropertyName);
                    if (items != null)
                        retunList.AddRange(items);
                }

                // Pages after the first send only limit=200 and the cursor, so the caller's
                // filters travel with the first request alone.
                requestParams = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>(PageSizeKey, 200.ToString()),
                    new KeyValuePair<string, string>(PageTokenKey, nextToken)
                };
            } while (!string.IsNullOrEmpty(nextToken));

            return retunList;
        }
        /// <summary>
        /// A single GET that authenticates only when the token is empty. Unlike the paged method,
        /// it does not re-check AuthenticationLocation or retry.
        /// </summary>
        public T ExecuteGetRequest<T>(string url, List<KeyValuePair<string, string>> requestParams = null)
            where T : class, new()
        {
            //Check to make sure cookie or Token is Not empty
            if (string.IsNullOrEmpty(_requestManager.ApiCredential.Token))
            {
                if (!Authenticate())
                {
                    Logger.LogError(authErrorMessage);
                    throw new System.Exception(authErrorMessage);
                }

                _defaultHeaders["Cookie"] = $"X-Apigw-Session={_requestManager.ApiCredential.Token}";
            }

          return   _requestManager.ExecuteGetRequest<T>(url, requestParams, _defaultHeaders);
        }

        private List<U> GetItemsListFromModel<T, U>(T model, string listPropertyName)
            where T : class, new()
            where U : class, new()
        {
            // If no public property has this name, GetProperty returns null and GetValue throws
            // NullReferenceException; a null name makes GetProperty throw ArgumentNullException.
            var result = model.GetType().GetProperty(listPropertyName).GetValue(model, null);

            // Yields null when the property is not a List<U>; the paged caller then adds nothing
            // for that page.
            return result as List<U>;
        }
        /// <summary>
        /// Only ActivityRsp (Paging.Cursor) and ResourceRsp (Paging.Cursors) give a cursor. Any
        /// other model returns null, which limits paging to one page.
        /// </summary>
        private string GetPageTokenFromModel<T>(T model)
         where T : class, new()
        {
            string nextToken = null;
            switch (model)
            {
                case ActivityRsp rsp:
                    if (rsp?.Paging?.Cursor != null)
                    {
                        nextToken = rsp.Paging.Cursor.After;
                    }
                    break;
                case ResourceRsp rsp:
                    if (rsp?.Paging?.Cursors != null)
                    {
                        nextToken = rsp.Paging.Cursors.After;
                    }
                    break;
            }

            return nextToken;
        }
    }
}
