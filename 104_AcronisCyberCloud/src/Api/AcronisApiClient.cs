using AcronisCyberCloud.Api.Dto;
using AcronisCyberCloud.Api.Model;
using AcronisCyberCloud.Api.Response;
using AcronisCyberCloud.Mappers.Dto;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AcronisCyberCloud.Api
{
    /// <summary>
    ///     Utility class to access Acronis API
    /// </summary>
    internal class AcronisApiClient
    {
        private readonly RequestManager requestManager;

        public AcronisApiClient(string dataCenterUrl, string clientId, string secretKey, int requestTimeoutSeconds)
        {
            requestManager = new RequestManager(dataCenterUrl, clientId, secretKey, requestTimeoutSeconds);
        }

        /// <summary>
        /// Checks that the tenant is reachable by uuid and that the activities endpoint answers. An
        /// empty tenant list throws TestConnectionException, while an empty activity list is still
        /// returned as success.
        /// </summary>
        public List<ActivityDto> GetDataForTestConnection(string uuid)
        {
            Logger.LogInfo("api GetDataForTestConnection");
            List<TenantDto> tenants = new List<TenantDto>();

            // Verifica si el tenant existe
            tenants.AddRange(ExecutePagedGetRequest<TenantRsp, TenantDto>(Const.ApiUri + Const.UriFor2 + Const.Tenants + "/?uuids=" + uuid, "Tenants", null, true));

            if (tenants.Count == 0)
            {
                throw new TestConnectionException("Tenant detail not available or not accessible.");
            }

            //Verifica si existen actividades para el tenant
            List<KeyValuePair<string, string>> requestParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>(Const.PageSizeKey, "5"),
                new KeyValuePair<string, string>(Const.CompletedAtKey, $"ge({DateTime.UtcNow.ToString(Const.DateTimeApiFormat)})"),
                new KeyValuePair<string, string>(Const.CompletedAtKey, $"le({DateTime.UtcNow.ToString(Const.DateTimeApiFormat)})"),
            };
            return ExecutePagedGetRequest<ActivityRsp, ActivityDto>(Const.ApiUri + Const.TaskManagerUri + Const.Version2Uri + Const.Activities, "Activities", requestParams, true);
        }

        /// <summary>
        /// Get the Activities (Jobs and SubJobs) as DTOs from the API for a given tenant.
        /// </summary>
        /// <param name="jobRequestParams"></param>
        /// <returns></returns>
        public List<ActivityDto> GetActivities(JobRequestParams jobRequestParams)
        {
            // completedAt appears twice, once for the lower bound and once for the upper, so the
            // parameters must be a list of pairs. StartTime and EndTime are inserted as given and
            // must already be in the API's date format.
            List<KeyValuePair<string, string>> requestParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>(Const.PageSizeKey, jobRequestParams.PageSize.ToString()),
                new KeyValuePair<string, string>(Const.CompletedAtKey, $"ge({jobRequestParams.StartTime})"),
                new KeyValuePair<string, string>(Const.CompletedAtKey, $"le({jobRequestParams.EndTime})"),
            };

            Logger.LogInfo($"api GetActivities");
            return ExecutePagedGetRequest<ActivityRsp, ActivityDto>(Const.ApiUri + Const.TaskManagerUri + Const.Version2Uri + Const.Activities, "Activities", requestParams);
        }

        public PolicyDto GetPolicy(string policyId)
        {
            Dictionary<string, string> requestParams = new Dictionary<string, string>
            {
                { Const.IncludeSettingsKey, "true" }
            };
            Logger.LogInfo("api GetPolicy");
            var policyRsps = ExecuteGetRequest<PolicyRsp, PolicyDto>(
                Const.ApiUri + Const.PolicyManagementUri + Const.Version4Uri + Const.Policies + "/" + policyId,
                "Policy",
                requestParams);

            // The policy endpoint returns a list. Only the first entry is used, and the result is
            // null when the list is empty.
            return policyRsps?.FirstOrDefault();
        }

        /// <summary>
        /// The user's group is tried first; if that yields nothing, the tenant looked up by
        /// userUUID is used instead. Failures in either step are logged and not thrown. The result
        /// is null when both fail.
        /// </summary>
        public UserGroupTenant GetGroupTenant(string userId, string userUUID)
        {
            Logger.LogInfo($"api GetGroupTenant");
            UserGroupTenant userData = null;

            try
            {
                UserDto user = GetUser(userId);
                // A user without a group, or a group without a tenant uuid, falls through to the
                // tenant lookup below instead of returning.
                if (user != null && !string.IsNullOrWhiteSpace(user.GroupId))
                {
                    GroupDto group = GetGroup(user.GroupId);
                    if (group != null && !string.IsNullOrWhiteSpace(group.TenantUuid))
                    {
                        userData = new UserGroupTenant
                        {
                            UserId = userId,
                            GroupId = user.GroupId,
                            GroupName = group.Name,
                            TenantId = group.TenantUuid,
                            TenantName = group.Name
                        };

                        return userData;
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.LogError($"Failed to get user or group for user {userId}: {ex.Message}");
            }

            GroupDto tenant = null;
            try
            {
                tenant = GetTenant(userUUID);
                if (tenant != null)
                {
                    // In this fallback the tenant Id fills both the group and the tenant fields.
                    userData = new UserGroupTenant 
                    {
                        UserId = userId,
                        GroupId = tenant.Id,
                        GroupName = tenant.Name,
                        TenantId = tenant.Id,
                        TenantName = tenant.Name
                    };
                    return userData;
                }

            }
            catch (Exception ex)
            {
                Logger.LogError($"Failed to get tenant for user {userId} with UUID {userUUID}: {ex.Message}");
            }

            return userData;
        }

        private UserDto GetUser(string userId)
        {
            Logger.LogInfo($"api GetUser");
            return ExecuteGetRequest<UserDto>(Const.ApiUri + Const.UriFor1 + Const.Users + "/" + userId);
        }

        private GroupDto GetTenant(string tentantUuid)
        {
            Logger.LogInfo($"api GetTenant");
            return ExecuteGetRequest<GroupDto>(Const.ApiUri + Const.UriFor2 + Const.Tenants + "/" + tentantUuid);
        }

        private GroupDto GetGroup(string groupId)
        {
            Logger.LogInfo($"api GetGroup");
            return ExecuteGetRequest<GroupDto>(Const.ApiUri + Const.UriFor1 + Const.Groups + "/" + groupId);
        }

        #region Private methods

        /// <summary>
        /// If new lookup data is added, we need to add it to the current parameters,
        /// carrying over previous parameters is important for paging.
        /// </summary>
        /// <param name="currentParameters"></param>
        /// <param name="prevParameters"></param>
        private void CombineParameters(IDictionary<string, string> currentParameters, IDictionary<string, string> prevParameters)
        {
            // Entries already in currentParameters win. Previous values are only copied for keys
            // that are missing, and nothing happens if either dictionary is null.
            if (currentParameters != null && prevParameters != null)
            {
                foreach (string key in prevParameters.Keys)
                {
                    if (!currentParameters.ContainsKey(key))
                    {
                        currentParameters.Add(key, prevParameters[key]);
                    }
                }
            }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Thin pass-through: the single DTO is returned exactly as the request manager produces
        /// it, with no list extraction and no empty-list substitution.
        /// </summary>
        public T ExecuteGetRequest<T>(
            string url,
            Dictionary<string, string> requestParams = null) where T : class, new()
        {
            return requestManager.ExecuteGetRequest<T>(url, requestParams);
        }

        /// <summary>
        /// Get the Non-Paged Responses.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="U"></typeparam>
        /// <param name="url"></param>
        /// <param name="listPropertyName"></param>
        /// <param name="requestParams"></param>
        /// <returns></returns>
        public List<U> ExecuteGetRequest<T, U>(string url, string listPropertyName, ICollection<KeyValuePair<string, string>> requestParams = null)
            where T : class, new()
            where U : class, new()
        {
            // A response type without the named list property throws during reflection. A null
            // list becomes an empty one.
            T result = requestManager.ExecuteGetRequest<T>(url, requestParams);

            List<U> resultList = GetItemsListFromModel<T, U>(result, listPropertyName);
            
            if (resultList == null)
            {
                resultList = new List<U>();
            }

            return resultList;
        }

        /// <summary>
        /// ExecuteGetRequestWithNoDefaultNew is just as ExecuteGetRequest method except the item type
        /// does not need a parameterless constructor.
        ///
        /// Used to get children tenents
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="U"></typeparam>
        /// <param name="url"></param>
        /// <param name="listPropertyName"></param>
        /// <param name="requestParams"></param>
        /// <returns></returns>
        public List<U> ExecuteGetRequestWithNoDefaultNew<T, U>(
            string url,
            string listPropertyName,
            Dictionary<string, string> requestParams = null)
            where T : class, new()
            where U : class
        {
            // Same as ExecuteGetRequest<T, U>, but the item type needs no parameterless
            // constructor, which lets child tenant uuids come back as plain strings.
            T result = requestManager.ExecuteGetRequest<T>(url, requestParams);

            List<U> resultList = GetItemsListFromModelWithNoDefaultNew<T, U>(result, listPropertyName);

            if (resultList == null)
            {
                resultList = new List<U>();
            }

            return resultList;
        }
                /// <summary>
        /// Get the Paged Responses.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="U"></typeparam>
        /// <param name="url"></param>
        /// <param name="listPropertyName"></param>
        /// <param name="requestParams"></param>
        /// <returns></returns>
        public List<U> ExecutePagedGetRequest<T, U>(string url, string listPropertyName, ICollection<KeyValuePair<string, string>> requestParams = null, bool testConnection = false)
            where T : class, new()
            where U : class, new()
        {
            int numberOfPages = 1;

            // The first request carries every caller parameter, including repeated completedAt
            // keys. That is why the parameter type is a collection of pairs and not a dictionary.
            T result = requestManager.ExecuteGetRequest<T>(url, requestParams);

            if (result == null)
            {
                return new List<U>();
            }


            // Get the pagesize to be used for subsequent calls when there are more pages to get back,
            // if one is set in the request.
            // Otherwise default it to something large.
            string pageSize = Const.DefaultPageSize.ToString();
            if (requestParams != null)
            {
                if (requestParams.Any(x => x.Key == Const.PageSizeKey))
                {
                    pageSize = requestParams.First(x => x.Key == Const.PageSizeKey).Value;
                }
            }

            List<U> resultList = GetItemsListFromModel<T, U>(result, listPropertyName);

            string pageToken = GetPageTokenFromModel(result);

            // If the response contains a page token, we need to keep calling to get the rest of data until we get all the 
            // pages of data
            while (!string.IsNullOrEmpty(pageToken) && !testConnection)
            {
                numberOfPages++;
                // Create request parameters for the next page of data
                var nextPageReqParams = new Dictionary<string, string>
                {
                    {Const.PageSizeKey, pageSize },
                    { Const.PageTokenKey, pageToken}
                };

                // Execute the API call to get the next page of data.
                // Note the same url is used for each call,
                // but the request parameters are changed (using next
                // page token and the same page size)
                T nextPageResult = requestManager.ExecuteGetRequest<T>(url, nextPageReqParams);

                // null out the paging token just in case it fails to get a new one to avoid infinite loops
                pageToken = null;
                if (nextPageResult != null)
                {
                    pageToken = GetPageTokenFromModel(nextPageResult);
                    resultList.AddRange(GetItemsListFromModel<T, U>(nextPageResult, listPropertyName));
                }
            }

            if (resultList == null)
            {
                resultList = new List<U>();
            }

            Logger.LogInfo(string.Format("Number of pages requested:{0}",
                                         numberOfPages.ToString()));

            return resultList;
        }

        /// <summary>
        /// Get all tenats from root Uuid
        /// </summary>
        /// <param name="tenantRequestParams"></param>
        /// <returns></returns>
        public IDictionary<string, AcronisTenantDto> GetTenants(TenantRequestParams tenantRequestParams)
        {
            Logger.LogInfo($"api GetTenants");
            return GetTenants(tenantRequestParams.UUID);
        }

        #endregion

        #region Private Methods
        private List<U> GetItemsListFromModelWithNoDefaultNew<T, U>(T model, string listPropertyName)
            where T : class, new()
            where U : class
        {
            // GetProperty returns null when the named property does not exist, so a wrong name
            // throws here. A property that is not a List<U> gives null, which the callers turn
            // into an empty list.
            var items = model.GetType().GetProperty(listPropertyName).GetValue(model);
            return items as List<U>;
        }

        /// <summary>
        /// A function that gets a List by name from a given object using reflection
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="U"></typeparam>
        /// <param name="model"></param>
        /// <param name="listPropertyName"></param>
        /// <returns></returns>
        private List<U> GetItemsListFromModel<T, U>(T model, string listPropertyName)
            where T : class, new()
            where U : class, new()
        {
            // Same reflection rule as above: the name must match a property on T exactly, and the
            // value must be a List<U> or the result is null.
            var items = model.GetType().GetProperty(listPropertyName).GetValue(model);
            return items as List<U>;
        }

        /// <summary>
        /// Gets the string value of the Paging.Cursor.After property from a given object if it is above the current level.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <returns></returns>
        private string GetPageTokenFromModel<T>(T model) where T : class, new()
        {
            // Only activity responses carry a cursor. Every other response type returns null here,
            // which means it is treated as a single page.
            string pageToken = null;
            if (model is ActivityRsp result)
            {
                // checks if the Paging.Cursor.After is above the current level
                if (result.Paging != null && result.Paging.Cursor != null)
                {
                    pageToken = result.Paging.Cursor.After;
                }
            }

            return pageToken;
        }

        /// <summary>
        /// Gets a dictionary that contains the tenant uuid as the key and 
        ///     the Acronis child tenants and tenant detail of that tenant as the value
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        private IDictionary<string, AcronisTenantDto> GetTenants(string uuid)
        {
            // The root uuid is always a key in the returned map, even when it has no children or
            // none are visible.
            IDictionary<string, AcronisTenantDto> tenantMap = new Dictionary<string, AcronisTenantDto>();

            //Get all the sub tenats recursively
            GetSubTenants(uuid, tenantMap);

            //Get tenant details for tenants
            GetTenantDetail(tenantMap);

            return tenantMap;
        }

        /// <summary>
        /// Gets the child tenants recursively for a given tenant uuid 
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tenantMap"></param>
        private void GetSubTenants(string uuid, IDictionary<string, AcronisTenantDto> tenantMap)
        {
            Logger.LogInfo($"api GetSubTenants with '{uuid}'");
            if (tenantMap == null)
            {
                Logger.LogError($"tenantMap argument is null");
                throw new ArgumentNullException("tenantMap argument is null");
            }

            // A uuid is recorded before its children are visited, so a tenant seen twice, or a
            // cycle in the tree, is walked only once.
            if (tenantMap.ContainsKey(uuid))
            {
                return;
            }

            AcronisTenantDto tenant = new AcronisTenantDto();
            tenantMap.Add(uuid, tenant);

            List<string> childrenTenantUuid = null;
            try
            {
                childrenTenantUuid = GetChildTenants(uuid);
            }
            catch (AcronisForbiddenException<string> ex)
            {
                Logger.LogInfo("Access is denied to children tenants for tenant:" + uuid);
                Logger.LogInfo("Message:" + ex.Result);
            }

            if (childrenTenantUuid != null && childrenTenantUuid.Count > 0)
            {
                tenant.ChildrenId = childrenTenantUuid;
                foreach (string childUuid in childrenTenantUuid)
                {
                    // The recursion depth equals the depth of the tenant tree.
                    GetSubTenants(childUuid, tenantMap);
                }
            }
        }

        /// <summary>
        /// Gets tenant details for the subtenants
        /// </summary>
        /// <param name="tenantMap"></param>
        /// <returns></returns>
        private void GetTenantDetail(IDictionary<string, AcronisTenantDto> tenantMap)
        {
            if (tenantMap == null)
            {
                return;
            }

            //Get 5 TenantDetails per page 
            StringBuilder subTenantUuids = new StringBuilder();
            List<TenantDto> tenantDetail = new List<TenantDto>();

            List<string> uuids = new List<string>(tenantMap.Keys);
            // This is ceiling division, so a partial last batch still gets a request. For example,
            // 12 tenants at 5 per page gives 2 + 1 = 3 calls, of 5, 5 and 2 uuids.
            int loop = (tenantMap.Keys.Count / Const.NumberOfTenantDetailPerPage)
                        + ((tenantMap.Keys.Count % Const.NumberOfTenantDetailPerPage) > 0 ? 1 : 0);
            for (int i = 0; i < loop; i++)
            {
                subTenantUuids.Clear();
                for (int j = 1; j <= Const.NumberOfTenantDetailPerPage; ++j)
                {
                    // j starts at 1, so index is 1-based and the list is read at index - 1. Batch
                    // i = 2 covers positions 11 to 15, and only 11 and 12 exist when there are 12
                    // tenants.
                    int index = (i * Const.NumberOfTenantDetailPerPage) + j;
                    if (index <= tenantMap.Keys.Count)
                    {
                        string uuid = uuids[index - 1];
                        if (!string.IsNullOrWhiteSpace(uuid))
                        {
                            if (subTenantUuids.Length > 0)
                            {
                                subTenantUuids.Append(",");
                            }
                            subTenantUuids.Append(uuid);
                        }
                    }
                }

                // Each batch is one comma-separated uuids query limited to the first page. Details
                // for uuids the service does not return simply stay unset in the map.
                tenantDetail.AddRange(ExecutePagedGetRequest<TenantRsp, TenantDto>(
                                            Const.ApiUri + Const.UriFor2 + Const.Tenants + "/?uuids=" + subTenantUuids.ToString(),
                                            "Tenants",
                                            null,
                                            true));
            }

            // Details are matched back by Id. A returned tenant whose Id is not a key in the map
            // is ignored.
            foreach (var tenant in tenantDetail)
            {
                if (tenant != null && tenantMap.ContainsKey(tenant.Id))
                {
                    tenantMap[tenant.Id].TenantDetail = tenant;
                }
            }
        }

        /// <summary>
        /// Gets the child tenants directly one level beneath the uuid
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        private List<string> GetChildTenants(string uuid)
        {
            // Returns only the direct children; GetSubTenants does the recursion.
            return ExecuteGetRequestWithNoDefaultNew<ChildTenantsRsp, string>(
                Const.ApiUri + Const.UriFor2 + Const.Tenants + "/" + uuid + Const.Children,
                "ChildrenId");
        }

        #endregion
    }
}
