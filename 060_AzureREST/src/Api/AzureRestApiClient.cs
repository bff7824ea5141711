/*
 * Wraps Azure REST calls (resource management, Log Analytics queries, Resource Graph and Cost
 * Management) behind one client. Each public method builds a resource path and a parameter
 * dictionary, usually just an api-version, and hands them to the injected request manager, which
 * performs the HTTP call and deserializes the response into the requested type. Paged list
 * endpoints go through ExecuteAzureNextLinkPagedGetRequest, which uses reflection to read the item
 * list and the nextLink property from each response and keeps requesting until no link is
 * returned. Other list calls read only the first response. The web app methods chain together:
 * GetWebAppsList filters the sites and enriches them through GetWebAppsConfig, and those DTOs then
 * feed GetWebAppsBackupJobsList.
 */
using AzureREST.Api.Dto;
using AzureREST.Api.ResponseModels;
using AzureREST.Factories;
using AzureREST.Helper;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace AzureREST.Api
{
    public partial class AzureRestApiClient
    {
        /// <summary>
        /// The only dependency and the only state. Authentication, the default and Log Analytics
        /// base addresses, the portal URL and every HTTP call all go through it.
        /// </summary>
        private readonly IAzureRequestManager _requestManager;

        public AzureRestApiClient(IAzureRequestManager requestManager)
        {
            _requestManager = requestManager;
        }

        /// <summary>
        /// Returns whatever success flag the request manager reports for the given resource name.
        /// </summary>
        public async Task<bool> Authenticate(string apiResourceName)
        {
            return await _requestManager.Authenticate(apiResourceName);
        }

        public string GetAzurePortalUrl()
        {
            return _requestManager.AzurePortalUrl;
        }

        #region Backup Jobs
        /// <summary>
        /// Lists Recovery Services vault backup jobs in a time window, following all pages. In
        /// in-progress mode the server filter asks for InProgress jobs started at or after
        /// startTime, and endTime is ignored. Otherwise it asks for jobs whose end falls in
        /// [startTime, endTime]. Times are written in en-US 12-hour form with AM/PM, so 14:05:09
        /// becomes 02:05:09 PM after the yyyy-MM-dd part.
        /// </summary>
        public async Task<List<AzureBackupJobDto>> GetRsvBackupJobsList(string subscriptionId, string resourceGroupName, string vaultName, DateTime startTime, DateTime endTime, bool isInProgressCollection)
        {
            string baseUrl =
                "subscriptions/" + subscriptionId
                + "/resourceGroups/" + resourceGroupName
                + "/providers/Microsoft.RecoveryServices"
                + "/vaults/" + vaultName
                + "/backupJobs";

            StringBuilder sb = new StringBuilder("");

            if (isInProgressCollection)
            {
                sb.Append("status eq 'InProgress'");
                sb.Append(" and startTime ge '" + startTime.ToString("yyyy-MM-dd hh:mm:ss tt", new CultureInfo("en-US")) + "'");
            }
            else
            {
                sb.Append("endTime ge '" + startTime.ToString("yyyy-MM-dd hh:mm:ss tt", new CultureInfo("en-US")) + "'");
                sb.Append(" and endTime le '" + endTime.ToString("yyyy-MM-dd hh:mm:ss tt", new CultureInfo("en-US")) + "'");
            }

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2019-05-13" },
                { "$filter", sb.ToString() }
            };

            // Every page is collected first, so the client-side filters below run over the whole
            // result set rather than per page.
            List<AzureBackupJobDto> jobList = await ExecuteAzureNextLinkPagedGetRequest<BaseResponseModel<AzureBackupJobDto>, AzureBackupJobDto>(
                baseUrl, "value", requestParams);

            // Outside in-progress mode, any job the service still returns with status InProgress
            // is removed, so only finished jobs remain.
            if (!isInProgressCollection)
            {
                jobList = jobList.Where(x => x.properties.status != "InProgress").ToList();
            }

            // Keeps jobs whose lower-cased operation starts with backup, restore or rehydrate
            // restore, and drops those with no properties or operation. For example,
            // 'BackupDataMove' is kept because of its prefix, while 'ConfigureBackup' is dropped.
            jobList = jobList.Where(x => x.properties?.operation != null && (x.properties.operation.ToLower().StartsWith("backup") || x.properties.operation.ToLower().StartsWith("restore") || x.properties.operation.ToLower().StartsWith("rehydrate restore"))).ToList();
            return jobList;
        }

        /// <summary>
        /// Fetches one job by name under the vault's backupJobs path in a single request. The
        /// deserialized object is returned unchanged.
        /// </summary>
        public async Task<AzureBackupJobDto> GetJobDetails(string subscriptionId, string resourceGroupName, string vaultName, string jobName)
        {

            string baseUrl =
                    "subscriptions/" + subscriptionId
                    + "/resourceGroups/" + resourceGroupName
                    + "/providers/Microsoft.RecoveryServices"
                    + "/vaults/" + vaultName
                    + "/backupJobs/" + jobName;


            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2019-05-13" }
            };

            return await _requestManager.ExecuteGetRequest<AzureBackupJobDto>(baseUrl, requestParams);
        }
        #endregion Backup Jobs

        #region RSV 
        /// <summary>
        /// Lists every protected item in the vault, following nextLink pages through the generic
        /// pager.
        /// </summary>
        public async Task<List<AzureBackupProtectedItemDto>> GetBackupProtectedItemsList(string subscriptionId, string resourceGroupName, string vaultName)
        {
            string baseUrl =
               "subscriptions/" + subscriptionId
               + "/resourceGroups/" + resourceGroupName
               + "/providers/Microsoft.RecoveryServices"
               + "/vaults/" + vaultName
               + "/backupProtectedItems";

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2019-05-13" }
            };

            var backupProtectedItemsDtos = await ExecuteAzureNextLinkPagedGetRequest<BaseResponseModel<AzureBackupProtectedItemDto>, AzureBackupProtectedItemDto>(
                baseUrl, "value", requestParams);

            return backupProtectedItemsDtos;
        }

        /// <summary>
        /// Returns only the value list of the first response. A nextLink in that response is not
        /// followed, unlike the paged helpers.
        /// </summary>
        public async Task<List<RsvBackupPolicyDto>> GetRsvBackupPoliciesList(string subscriptionId,string resourceGroupName, string vaultName)
        {
            string baseUrl =
                "subscriptions/" + subscriptionId
                + "/resourceGroups/" + resourceGroupName
                + "/providers/Microsoft.RecoveryServices"
                + "/vaults/" + vaultName
                + "/backupPolicies";

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2024-10-01" }
            };

            var backupPoliciesDtos = (await _requestManager.ExecuteGetRequest<BaseResponseModel<RsvBackupPolicyDto>>(baseUrl, requestParams)).value;

            return backupPoliciesDtos;
        }

        /// <summary>
        /// protectedItemId is used directly as the request path, so it must be a resource id the
        /// request manager can resolve. The filter asks the service to expand the item with its
        /// extended info.
        /// </summary>
        public async Task<AzureBackupProtectedItemDto> GetRsvBackupProtectedItemDetails(string protectedItemId)
        {
            string baseUrl = protectedItemId;

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2019-05-13" },
                { "$filter", "expand eq 'ExtendedInfo'"}
            };

            return await _requestManager.ExecuteGetRequest<AzureBackupProtectedItemDto>(
                    baseUrl, requestParams);
        }
        #endregion RSV

        #region Azure Disks
        /// <summary>
        /// Lists managed disks across the whole subscription, all pages included.
        /// </summary>
        public async Task<List<AzureDiskDto>> GetAzureDisks(string subscriptionId)
        {
            string baseUrl =
                "subscriptions/" + subscriptionId
                + "/providers/Microsoft.Compute"
                + "/disks";

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2020-06-30" }
            };

            var diskDtos = await ExecuteAzureNextLinkPagedGetRequest<BaseResponseModel<AzureDiskDto>, AzureDiskDto>(
                baseUrl, "value", requestParams);

            return diskDtos;
        }
        #endregion Azure Disks

        #region Log Analytics Workspaces
        /// <summary>
        /// Single request with no paging. The null-conditional gives null when the response itself
        /// is null, and the Workspaces list otherwise.
        /// </summary>
        public async Task<List<LogAnalyticsWorkspaceDto>> GetLogAnalyticsWorkspacesList(string subscriptionId)
        {
            string baseUrl =
                "subscriptions/" + subscriptionId
                + "/providers/Microsoft.OperationalInsights"
                + "/workspaces";

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2020-08-01" }
            };

            var workspaceDtos = (await _requestManager.ExecuteGetRequest<GetLogAnalyticsWorkspacesListRsp>(baseUrl, requestParams))?.Workspaces;

            return workspaceDtos;
        }

        /// <summary>
        /// Runs a query against one workspace on the Log Analytics endpoint instead of the default
        /// base address, because customBaseAddress swaps the host. The query text travels as a JSON
        /// body with a single query property.
        /// </summary>
        public async Task<GetLogAnalyticsDataByQueryRsp> GetLogAnalyticsDataByQuery(string workspaceId, string customquery)
        {
            string baseUrl = "v1/workspaces/" + workspaceId + "/query";

            dynamic queryBody = new
            {
                query = customquery,
            };
            
            return await _requestManager.ExecutePostRequest<GetLogAnalyticsDataByQueryRsp>(baseUrl, queryBody,
                customBaseAddress: _requestManager.LogAnalyticsUri, postContentType: PostContentType.ApplicationJson);

        }
        #endregion Log Analytics Workspaces 

        #region AzureWebApps
        /// <summary>
        /// Drops sites whose kind equals functionapp exactly (ordinal, case-sensitive) and keeps
        /// those with no kind; for example, 'functionapp,linux' is kept. The survivors are then
        /// enriched with their backup configuration. A null paged result becomes an empty list
        /// before filtering.
        /// </summary>
        public async Task<List<AzureWebAppsDto>> GetWebAppsList(string subscriptionId)
        {
            string baseUrl =
                "subscriptions/" + subscriptionId
                + "/providers/Microsoft.Web"
                + "/sites";

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2021-02-01" }
            };

            var webAppsDtos = await ExecuteAzureNextLinkPagedGetRequest<BaseResponseModel<AzureWebAppsDto>, AzureWebAppsDto>(
                baseUrl, "value", requestParams) ?? new List<AzureWebAppsDto>();
            webAppsDtos = webAppsDtos.Where(x => string.IsNullOrEmpty(x.kind) || !x.kind.Equals("functionapp")).ToList();

            return await GetWebAppsConfig(webAppsDtos) ?? new List<AzureWebAppsDto>();
        }

        /// <summary>
        /// For each site, POSTs to its config/backup/list path with the api-version sent as
        /// URI-form content. It then writes the results onto the same DTO objects, so the list
        /// passed in is mutated and returned. An exception for one site is logged and the loop
        /// continues, so the remaining sites are still processed.
        /// </summary>
        public async Task<List<AzureWebAppsDto>> GetWebAppsConfig(List<AzureWebAppsDto> webAppsDtos)
        {
            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2021-02-01" }
            };

            string urlPattern = "{0}/config/backup/list";
            foreach (var webAppsDto in webAppsDtos)
            {
                // Resource ids start with a slash, and trimming it makes the path relative. For
                // example, '/subscriptions/s/…/sites/a' becomes
                // 'subscriptions/s/…/sites/a/config/backup/list'.
                string urlToTrim = string.Format(urlPattern, webAppsDto.id.TrimStart('/'));

                try
                {
                    var result = await _requestManager.ExecutePostRequest<AzureWebAppsDto>(new string(urlToTrim.ToArray()), requestParams: requestParams, postContentType: PostContentType.Uri);
                    // Creates properties when they are absent, so the assignments below always
                    // have a target.
                    if (webAppsDto?.properties == null)
                        webAppsDto.properties = new AzureWebAppProperties();

                    // The schedule is copied only when the response has one, so an existing
                    // schedule survives an empty reply. The storage URL below is always
                    // overwritten, possibly with null.
                    if (result?.properties?.backupSchedule != null)
                    {
                        webAppsDto.properties.backupSchedule = result.properties.backupSchedule;
                    }

                    webAppsDto.properties.storageAccountUrl = result?.properties?.storageAccountUrl;
                }
                catch
                {
                    Logger.LogDomInfo("A Custom backup policy has not been configured for the WebApp " + webAppsDto?.name + ".");
                }
            }
            return webAppsDtos;
        }

        /// <summary>
        /// Collects backup history for each web app, or snapshot history when getSnapshots is set,
        /// following nextLink pages. It then reshapes the items to look like vault jobs, attaches
        /// site data and removes duplicate ids.
        /// </summary>
        public async Task<List<AzureBackupJobDto>> GetWebAppsBackupJobsList(string subscriptionId, DateTime startTime, DateTime endTime, IList<AzureWebAppsDto> webAppsDtos, bool getSnapshots, bool isInProgressCollection)
        {
            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2021-02-01" }
            };

            List<AzureBackupJobDto> jobsList = new List<AzureBackupJobDto>();
            // Backups and snapshots share the same response shape. Only this path suffix and the
            // timestamp property read later differ.
            string urlPattern = "{0}" + (getSnapshots ? "/snapshots" : "/backups");

            foreach (var webAppsDto in webAppsDtos)
            {
                string baseUrl = string.Format(urlPattern, webAppsDto.id.TrimStart('/'));
                List<AzureBackupJobDto> jobs = new List<AzureBackupJobDto>();
                // Parameters are sent only with the first request for each site. Every later page
                // uses the nextLink URL with an empty parameter set, assigned at the end of the
                // loop body.
                var tempParams = requestParams;

                do
                {
                    // nextLink values are absolute, and stripping the default base address turns
                    // them back into relative paths. On the first pass the path is already
                    // relative, so nothing changes.
                    baseUrl = baseUrl.Replace(_requestManager.DefaultBaseAddress.ToString(), "");
                    var model = await _requestManager.ExecuteGetRequest<BaseResponseModel<AzureBackupJobDto>>(baseUrl, tempParams);

                    var dtos = new List<AzureBackupJobDto>();
                    if (model != null)
                    {
                        // Keeps items whose finish time (finishedTimeStamp for backups, time for
                        // snapshots) parses and is at or after startTime. The endTime bound
                        // applies only outside in-progress mode, and missing or unparseable
                        // timestamps exclude the item. For example, with a 10:00–12:00 window, an
                        // item finished at 13:00 is dropped normally but kept in in-progress mode.
                        dtos = GetItemsListFromModel<BaseResponseModel<AzureBackupJobDto>, AzureBackupJobDto>(model, "value").Where(x =>
                        {
                            var finishedTimeString = !getSnapshots ? x?.properties?.finishedTimeStamp : x?.properties?.time;
                            if (string.IsNullOrWhiteSpace(finishedTimeString))
                                return false;

                            if (!DateTime.TryParse(finishedTimeString, out DateTime finishedTime))
                                return false;

                            return finishedTime >= startTime && ((!isInProgressCollection && finishedTime <= endTime) || isInProgressCollection);
                        }).ToList();

                        // When a page has nothing inside the window, paging for this site stops
                        // even if the page carried a nextLink, so later pages are not read.
                        if (dtos.Count > 0)
                        {
                            // First removes the statuses listed in Const.FitleredOutJobStatus.
                            // Then the mode decides whether only InProgress jobs remain or all
                            // InProgress jobs are removed.
                            dtos = dtos.Where(x => !Const.FitleredOutJobStatus.Contains(x.properties.status)).ToList();
                            dtos = isInProgressCollection ? dtos.Where(x => x.properties.status == "InProgress").ToList() : dtos.Where(x => x.properties.status != "InProgress").ToList();

                            jobs.AddRange(dtos);
                            // Reads the next page's link. Null or empty ends the do-while for this
                            // site.
                            baseUrl = GetNextLinkFromModel(model);
                        }
                        else
                            baseUrl = null;
                    }

                    else
                        baseUrl = null;

                    tempParams = new Dictionary<string, string>();
                }
                while (!string.IsNullOrEmpty(baseUrl));

                // Builds one portal link per site and attaches it to every job from that site.
                string remediateUrl = new LinkFactory(_requestManager.AzurePortalUrl).Factory(webAppsDto);

                // Maps web app fields onto the common job shape. The operation comes from the job
                // type. A snapshot has a single time that serves as both start and end, while a
                // backup uses created and finishedTimeStamp.
                jobs.ForEach((x) => 
                {
                    x.properties.webAppsName = webAppsDto.name;
                    x.properties.operation = x.type;
                    x.properties.startTime = getSnapshots ? x.properties.time : x.properties.created;
                    x.properties.endTime = getSnapshots ? x.properties.time : x.properties.finishedTimeStamp;
                    x.RemediateUrl = remediateUrl;
                    x.AzureWebApp = webAppsDto;
                });

                jobsList.AddRange(jobs);
            }

            // Removes duplicate ids, keeping the first occurrence in input order, since the same
            // job can appear under more than one site or page.
            var result = new List<AzureBackupJobDto>();
            foreach (var job in jobsList)
            {
                if (!result.Any(x => x.id == job.id))
                    result.Add(job);
            }

            return result;
        }
        #endregion AzureWebApps

        #region CosmosDB

        /// <summary>
        /// Lists Cosmos DB accounts for the subscription across all pages.
        /// </summary>
        public async Task<List<AzureCosmosDBDto>> GetCosmosDBsList(string subscriptionId)
        {
            string baseUrl =
                "subscriptions/" + subscriptionId
                + "/providers/Microsoft.DocumentDB"
                + "/databaseAccounts";

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2021-10-15" }
            };

            var dbDtos = await ExecuteAzureNextLinkPagedGetRequest<BaseResponseModel<AzureCosmosDBDto>, AzureCosmosDBDto>(
                baseUrl, "value", requestParams);

            return dbDtos;
        }

        #endregion CosmosDB

        #region Generic Methods

        /// <summary>
        /// Generic pager: T is the response type, U the item type, and listPropertyName a property
        /// path on T, where dots walk nested properties. The first request uses every caller
        /// argument. After that, JSON APIs follow nextLink as a relative path with no parameters,
        /// while other formats re-request the original url with the link sent as a marker
        /// parameter. Paging ends when the link is empty or a page deserializes to null.
        /// </summary>
        public async Task<List<U>> ExecuteAzureNextLinkPagedGetRequest<T, U>(string url, string listPropertyName,
            Dictionary<string, string> requestParams = null, Dictionary<string, string> defaultHeaders = null,
            Uri customBaseAddress = null, ApiFormat apiFormat = ApiFormat.Json,
            bool isAuthRequired = true, bool encodeParams = true) where T : class, new() where U : class, new()
        {
            T model = await _requestManager.ExecuteGetRequest<T>(url, requestParams, isAuthRequired,
                defaultHeaders, customBaseAddress, apiFormat, encodeParams);

            // The result is null when the property is missing or is not exactly a List<U>, because
            // the lookup casts with as.
            var itemsList = GetItemsListFromModel<T, U>(model, listPropertyName);

            string nextLink = GetNextLinkFromModel(model);

            while (!string.IsNullOrEmpty(nextLink))
            {
                if (apiFormat == ApiFormat.Json)
                {
                    // Converts the absolute link to a relative path and clears the parameters for
                    // this and all later pages.
                    nextLink = nextLink.Replace(_requestManager.DefaultBaseAddress.ToString(), "");
                    requestParams = new Dictionary<string, string>();
                }
                else
                {
                    // Marker paging: the link value rides on the same url as 'marker'. For
                    // example, url 'x' plus marker 'm2' fetches the second page. When
                    // requestParams is null, no marker is sent.
                    if (requestParams != null)
                        requestParams["marker"] = nextLink;
                    nextLink = url;
                }

                // Later pages always pass encodeParams as true, whatever the caller gave for the
                // first request.
                var tempModel = await _requestManager.ExecuteGetRequest<T>(nextLink, requestParams, isAuthRequired,
                    defaultHeaders, customBaseAddress, apiFormat, true);

                if (tempModel != null)
                {
                    nextLink = GetNextLinkFromModel(tempModel);
                    itemsList.AddRange(GetItemsListFromModel<T, U>(tempModel, listPropertyName));
                }
                else
                    nextLink = null;
            }

            // Returns an empty list instead of null when the first response produced no list.
            return itemsList ?? new List<U>();
        }
        
        /// <summary>
        /// Lists generic resources in the subscription across all pages. additionalParams are
        /// merged through AddRangeOverride, which lets callers add query parameters beside the
        /// api-version.
        /// </summary>
        public async Task<List<AzureResourceDto>> GetAllResources(string subscriptionId, IDictionary<string, string> additionalParams = null)
        {
            string url = "subscriptions/" + subscriptionId
                + "/resources" + "/";

            var requestParams = new Dictionary<string, string>
            {
                { "api-version", "2020-07-01" }
            };
            if (additionalParams != null)
                requestParams.AddRangeOverride(additionalParams);

            return await ExecuteAzureNextLinkPagedGetRequest<BaseResponseModel<AzureResourceDto>, AzureResourceDto>(
                url, "value", requestParams);
        }

        /// <summary>
        /// Sends a Resource Graph query scoped to the single given subscription. The api-version is
        /// already in the url, so no parameter dictionary is passed, and only the first response's
        /// data is returned.
        /// </summary>
        public async Task<List<GraphVirtualMachineDataDto>> GetGraphVmResources(string subscriptionId, string query)
        {

            var url = "/providers/Microsoft.ResourceGraph/resources?api-version=2021-03-01";

            dynamic requestBody = new
            {
                query = query,
                subscriptions = new List<string> { subscriptionId }
            };

            GetGraphVMResourcesRsp model = await _requestManager.ExecutePostRequest<GetGraphVMResourcesRsp>(url, requestBody, postContentType: PostContentType.ApplicationJson);
            return model.data;
        }

        /// <summary>
        /// Resolves the item list through GetNestedPropertyValue and casts it with as, so a
        /// property of another type gives null instead of throwing.
        /// </summary>
        private List<U> GetItemsListFromModel<T, U>(T model, string listPropertyName) where T : class, new() where U : class, new()
        {
            return GetNestedPropertyValue(model, listPropertyName) as List<U>;
        }

        /// <summary>
        /// Splits at the first dot and recurses. For example, 'properties.value' reads properties
        /// from src and then value from that object. At any single step, a property that does not
        /// exist yields null.
        /// </summary>
        private object GetNestedPropertyValue(object src, string listPropertyName)
        {
            if (listPropertyName.Contains("."))
            {
                string[] propertyNames = listPropertyName.Split(new[] { '.' }, 2);
                return GetNestedPropertyValue(GetNestedPropertyValue(src, propertyNames[0]), propertyNames[1]);
            }

            return src.GetType().GetProperty(listPropertyName)?.GetValue(src, null);
        }

        /// <summary>
        /// Reads a public property named exactly nextLink by reflection and returns its string
        /// form. It returns null when the type has no such property or its value is null, and
        /// callers treat null or empty as the last page.
        /// </summary>
        private string GetNextLinkFromModel<T>(T model) where T : class, new()
        {
            return model.GetType().GetProperty("nextLink")?.GetValue(model)?.ToString();
        }
        #endregion Generic methods

        #region Azure Recovery Service Vaults Region
        /// <summary>
        /// Lists Recovery Services vaults in the subscription across all pages.
        /// </summary>
        public async Task<List<AzureRecoveryServicesVaultDto>> GetRecoveryServicesVaults(string subscriptionId)
        {
            var baseUrl =
           "subscriptions/" + subscriptionId
            + "/providers/Microsoft.RecoveryServices"
            + "/vaults" + "/";

            var requestParams = new Dictionary<string, string>
            {
                   { "api-version", "2025-08-01" }
            };

            var dtos = await ExecuteAzureNextLinkPagedGetRequest<BaseResponseModel<AzureRecoveryServicesVaultDto>,
                AzureRecoveryServicesVaultDto>(baseUrl, "value", requestParams);

            return dtos;
        }

        /// <summary>
        /// Reads the vault's backup resource encryption configuration as a single object.
        /// </summary>
        public async Task<AzureRSVaultEncryptionConfigDto> GetRsvVaultEncryptionConfig(string subscriptionId, string resourceGroupName, string vaultName)
        {
            string baseUrl =
                  "subscriptions/" + subscriptionId
                  + "/resourceGroups/" + resourceGroupName
                  + "/providers/Microsoft.RecoveryServices"
                  + "/vaults/" + vaultName
                  + "/backupEncryptionConfigs/backupResourceEncryptionConfig";

            var requestParams = new Dictionary<string, string>
            {
                   { "api-version", "2025-01-01" }
            };

            var dto = await _requestManager.ExecuteGetRequest<AzureRSVaultEncryptionConfigDto>(baseUrl, requestParams);

            return dto;
        }

        /// <summary>
        /// Fetches one vault by subscription, resource group and name in a single request.
        /// </summary>
        public async Task<AzureRecoveryServicesVaultDto> GetVaultProperties(string subscriptionId, string resourceGroupName, string vaultName)
        {
            string baseUrl =
                  "subscriptions/" + subscriptionId
                  + "/resourceGroups/" + resourceGroupName
                  + "/providers/Microsoft.RecoveryServices"
                  + "/vaults/" + vaultName;

            var requestParams = new Dictionary<string, string>
            {
                   { "api-version", "2025-02-01" }
            };

            var dto = await _requestManager.ExecuteGetRequest<AzureRecoveryServicesVaultDto>(baseUrl, requestParams);

            return dto;
        }

        #endregion

        #region Sql Databases and Managed Instances
        /// <summary>
        /// Lists SQL servers from the first response only and returns its Servers list.
        /// </summary>
        public async Task<List<ServerDto>> GetSqlServers(string subscriptionId)
        {
            string baseUrl =
                "subscriptions/" + subscriptionId
                + "/providers/Microsoft.Sql"
                + "/servers" + "/";

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2020-11-01-preview" }
            };

            var sqlrsp = await _requestManager.ExecuteGetRequest<GetSQLserversRsp>(baseUrl, requestParams);
            return sqlrsp.Servers;
        }

        /// <summary>
        /// Lists PostgreSQL flexible servers from a single response.
        /// </summary>
        public async Task<List<PostgresServerDto>> GetPostgresServers(string subscriptionId)
        {
            string baseUrl =
                "subscriptions/" + subscriptionId
                + "/providers/Microsoft.DBforPostgreSQL"
                + "/flexibleServers" + "/";

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2025-08-01" }
            };

            var postgressrsp = await _requestManager.ExecuteGetRequest<GetPostgresServerRsp>(baseUrl, requestParams);
            return postgressrsp.Servers;
        }

        /// <summary>
        /// Lists MySQL flexible servers from a single response.
        /// </summary>
        public async Task<List<MySqlServerDto>> GetMySqlServers(string subscriptionId)
        {
            string baseUrl =
                "subscriptions/" + subscriptionId
                + "/providers/Microsoft.DBforMySQL"
                + "/flexibleServers" + "/";


            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2024-12-30" }
            };

            var mysqlrsp = await _requestManager.ExecuteGetRequest<GetMySqlServerRsp>(baseUrl, requestParams);
            return mysqlrsp.Servers;
        }

        /// <summary>
        /// Managed instances deserialize into the same response type as SQL servers, so both come
        /// back as ServerDto lists.
        /// </summary>
        public async Task<List<ServerDto>> GetSqlManagedInstances(string subscriptionId)
        {
            string baseUrl =
                "subscriptions/" + subscriptionId
                + "/providers/Microsoft.Sql"
                + "/managedInstances";

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2021-11-01" }
            };


            var sqlrsp = await _requestManager.ExecuteGetRequest<GetSQLserversRsp>(baseUrl, requestParams);
            return sqlrsp.Servers;
        }

        /// <summary>
        /// Trims the leading slash from instanceId to build a relative path. GetDatabases, by
        /// contrast, appends to the server id unchanged.
        /// </summary>
        public async Task<List<DatabaseDto>> GetSqlManagedDatabases(string instanceId)
        {
            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2021-11-01" }
            };
            string dblist = string.Format("{0}"
               + "/databases", instanceId.TrimStart('/'));
            var sqlrsp = await _requestManager.ExecuteGetRequest<GetSQLDatabasesRsp>(dblist, requestParams);
            return sqlrsp.Databases;
        }

        /// <summary>
        /// Builds the path from the server's full resource id plus /databases and reads a single
        /// response.
        /// </summary>
        public async Task<List<DatabaseDto>> GetDatabases(ServerDto sqlServer)
        {
            var sqlPath = sqlServer.id + "/databases";
            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2020-11-01-preview" }
            };

            var sqlrsp = await _requestManager.ExecuteGetRequest<GetSQLDatabasesRsp>(sqlPath, requestParams);
            return sqlrsp.Databases;
        }

        /// <summary>
        /// Lists restore points under the database's own resource id.
        /// </summary>
        public async Task<List<RestorePointDto>> GetSQLRestorePoints(DatabaseDto sqlDb)
        {
            var restorepath = sqlDb.id + "/restorePoints";
            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2020-11-01-preview" }
            };

            var sqlrsp = await _requestManager.ExecuteGetRequest<GetSQLRestorePointsRsp>(restorepath, requestParams);
            return sqlrsp.RestorePoints;
        }

        /// <summary>
        /// Long-term retention backups are addressed by location, server name and database name
        /// rather than by a resource id. This path starts with a slash.
        /// </summary>
        public async Task<List<SqlBackupDto>> GetLTRSqlBackups(string subscriptionId, string location, string sqlServer, string sqlDb)
        {
            string backuppath = $"/subscriptions/{subscriptionId}/providers/Microsoft.Sql/locations/{location}/longTermRetentionServers/{sqlServer}/longTermRetentionDatabases/{sqlDb}/longTermRetentionBackups";

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2020-11-01-preview" }
            };
            var sqlrsp = await _requestManager.ExecuteGetRequest<GetSQLBackupRsp>(backuppath, requestParams);
            return sqlrsp.SqlBackups;

        }

        /// <summary>
        /// Lists long-term retention backups of a managed instance, addressed by location and
        /// instance name.
        /// </summary>
        public async Task<List<SqlBackupDto>> GetLongTermRetentionManagedInstanceBackups(string subscriptionId, string location, string managedInstanceName)
        {
            string backuppath = $"/subscriptions/{subscriptionId}/providers/Microsoft.Sql/locations/{location}/longTermRetentionManagedInstances/{managedInstanceName}/longTermRetentionManagedInstanceBackups";
            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2021-11-01" }
            };
            var sqlrsp = await _requestManager.ExecuteGetRequest<GetSQLBackupRsp>(backuppath, requestParams);
            return sqlrsp.SqlBackups;
        }

        /// <summary>
        /// Takes the database name from a backup DTO's properties and combines it with the managed
        /// instance id to reach that database's long-term retention policies.
        /// </summary>
        public async Task<List<RetentionPolicyDto>> GetLongTermRetentionPolicieManagedInstance(ServerDto managedInstance, SqlBackupDto sqlDb)
        {
            var mipath = managedInstance.id + $"/databases/{sqlDb.properties.databaseName}/backupLongTermRetentionPolicies";

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2021-11-01" }
            };

            var sqlrsp = await _requestManager.ExecuteGetRequest<GetSQLRetentionPoliciesRsp>(mipath, requestParams);
            return sqlrsp.RetentionPolicies;
        }

        /// <summary>
        /// Reads the short-term retention policies under the database's resource id.
        /// </summary>
        public async Task<List<RetentionPolicyDto>> GetShortTermRetentionPolicies(DatabaseDto sqlDb)
        {
            var sqlPath = sqlDb.id + "/backupShortTermRetentionPolicies";

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2020-11-01-preview" }
            };
            var sqlrsp = await _requestManager.ExecuteGetRequest<GetSQLRetentionPoliciesRsp>(sqlPath, requestParams);
            return sqlrsp.RetentionPolicies;
        }

        /// <summary>
        /// Lists short-term backups under the PostgreSQL server id.
        /// </summary>
        public async Task<List<PostgresStrBackupDto>> GetStrPostgresBackups(string serverId)
        {
            var sqlPath = serverId + "/backups";

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2025-08-01" }
            };
            var postgresrsp = await _requestManager.ExecuteGetRequest<GetStrPostgresBackupRsp>(sqlPath, requestParams);
            return postgresrsp.PostgresBackups;
        }

        /// <summary>
        /// Reads long-term backup operations under the PostgreSQL server id.
        /// </summary>
        public async Task<List<PostgresLtrBackupDto>> GetLtrPostgresBackups(string serverId)
        {
            var sqlPath = serverId + "/ltrBackupOperations";

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2025-08-01" }
            };
            var postgresrsp = await _requestManager.ExecuteGetRequest<GetLtrPostgresBackupRsp>(sqlPath, requestParams);
            return postgresrsp.PostgresBackups;
        }

        /// <summary>
        /// Lists backups under the MySQL server id from a single response.
        /// </summary>
        public async Task<List<MySqlBackupDto>> GetMySqlBackups(string serverId)
        {
            var sqlPath = serverId + "/backups";

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2024-12-30" }
            };
            var mysqlrsp = await _requestManager.ExecuteGetRequest<GetMySqlBackupRsp>(sqlPath, requestParams);
            return mysqlrsp.MySqlBackups;
        }
        #endregion Sql Databases and Managed Instances

        #region AzureSubscriptionRegion

        /// <summary>
        /// Reads the subscriptions visible to the caller from one response, then keeps those whose
        /// tenantId equals the argument. The comparison is ordinal and case-sensitive.
        /// </summary>
        public async Task<List<AzureSubscriptionDto>> GetSubscriptionsList(string tenantId)
        {
            string baseUrl = "subscriptions";

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2020-01-01" },
            };

            var subscriptionList = await _requestManager.ExecuteGetRequest<GetSubscriptionsListRsp>(baseUrl, requestParams);

            var result = subscriptionList.AzureSubscriptions.Where(x => x.tenantId == tenantId).ToList();

            return result;
        }
        #endregion AzureSubscriptionRegion

        #region Storage Blobs

        /// <summary>
        /// Storage account ids start with a slash, and Skip(1) drops that first character to make
        /// the path relative. For example, '/subscriptions/s/…' becomes
        /// 'subscriptions/s/…/fileServices/default/shares'.
        /// </summary>
        public async Task<GetFileSharesRsp> GetFileShares(string storageAccountId)
        {
            var baseUrl = $"{storageAccountId}/fileServices/default/shares";
            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2021-04-01" }
            };

            return await _requestManager.ExecuteGetRequest<GetFileSharesRsp>(new string(baseUrl.Skip(1).ToArray()), requestParams: requestParams);
        }

        /// <summary>
        /// Lists storage accounts in the subscription across all pages.
        /// </summary>
        public async Task<List<StorageAccountDto>> GetStorageAccounts(string subscriptionId)
        {
            var baseUrl = "subscriptions/" + subscriptionId
                +  "/providers/Microsoft.Storage" + "/storageAccounts";

            var requestParams = new Dictionary<string, string>
            {
                { "api-version", "2021-04-01" }
            };

            return await ExecuteAzureNextLinkPagedGetRequest<BaseResponseModel<StorageAccountDto>,
                StorageAccountDto>(baseUrl, "value", requestParams);
        }
        #endregion

        #region Azure Monitor
        /// <summary>
        /// Requests one hour of totals for the resource's metric names, taken from
        /// Const.MetricNames. The window ends at the start of the current UTC hour and begins one
        /// hour earlier, so at 14:37 UTC it runs from 13:00 to 14:00. At hour 0 it starts at 23:00
        /// of the previous day. Both ends use the round-trip 'o' format, and the resource enum
        /// value appears by name in the path.
        /// </summary>
        public async Task<List<MetricsDto>> GetMetrics(MetricsResource resource, string storageAccountId)
        {
            var dateTime = DateTime.UtcNow;
            var minutes = dateTime.Hour;

            string baseUrl = $"{storageAccountId}/" +
                $"{resource}/default" + "/providers/microsoft.insights" + "/metrics";

            var responsePropertyValue = "value";
            var requestParams = new Dictionary<string, string>
            {
                { "api-version", "2019-07-01" },
                { "aggregation", "total" },
                { "metricnames", Const.MetricNames[resource]},
                { "timespan", $"{dateTime.Date.AddHours(minutes - 1):o}"
                    + "/" + $"{dateTime.Date.AddHours(minutes):o}" }
            };

            // encodeParams is false here, so the first request sends its parameters unencoded.
            return await ExecuteAzureNextLinkPagedGetRequest<BaseResponseModel<MetricsDto>,
                MetricsDto>(baseUrl, responsePropertyValue, requestParams, null, null, ApiFormat.Json, true, false);
        }

        #endregion Azure Monitor

        #region Tenach folder REST calls

        /// <summary>
        /// Lists every tenant visible to the caller across all pages. It returns the one whose
        /// TenantId matches exactly, or null when none does.
        /// </summary>
        public async Task<TenantDto> GetTenant(string tenantId)
        {
            string url = "/tenants";

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2020-01-01" }
            };
            var tenangList = await ExecuteAzureNextLinkPagedGetRequest<BaseResponseModel<TenantDto>, TenantDto>(
                url, "value", requestParams);

            var result = tenangList.Find(x => x.TenantId == tenantId);
            return result;
        }

        /// <summary>
        /// Reads the default tags resource attached to resourceId.
        /// </summary>
        public async Task<AzureTagsResourceDto> GetClientTagsList(string subscriptionId, string resourceId)
        {
            string baseUrl = resourceId + "/providers/Microsoft.Resources/tags/default";

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2021-04-01" }
            };       

           return await _requestManager.ExecuteGetRequest<AzureTagsResourceDto>(baseUrl, requestParams);
        }

        #endregion Tenach folder REST calls

        #region Azure Cost Storage Management
        /// <summary>
        /// Posts the cost query with the api-version embedded in the url. A ClientType header
        /// carrying the request manager's CostManagementClientType value is sent with the request.
        /// </summary>
        public async Task<AzureCostQueryResultDto> GetBackupStorageCost(string subscriptionId, DateTime startTime, DateTime endTime)
        {
            var query = $"subscriptions/{subscriptionId}/providers/Microsoft.CostManagement/query?api-version=2025-03-01";
            dynamic body = BuildBackupResourceQuery(startTime, endTime);

            Dictionary<string, string> differentiateContentOfPostRequest = new Dictionary<string, string>() { { "ClientType", _requestManager.CostManagementClientType } };
            dynamic response = await _requestManager.ExecutePostRequest<AzureCostQueryResultDto>(methodUrl: query, requestParams: body, isAuthRequired: true,
                defaultHeaders: differentiateContentOfPostRequest, customBaseAddress: null, postContentType: PostContentType.ApplicationJson);
            return response;
        }

        /// <summary>
        /// Builds the anonymous object serialized as the query body: actual pre-tax cost, summed
        /// daily and grouped by resource id, location and meter, limited to ServiceName Backup. The
        /// window starts four days before startdate, so a start on day 10 requests from day 6. In
        /// the custom format, T and Z are literal characters, so each time is written as given with
        /// a Z appended.
        /// </summary>
        public object BuildBackupResourceQuery(DateTime startdate, DateTime enddate)
        {
            return new
            {
                type = "ActualCost",
                timeframe = "Custom",
                timePeriod = new
                {
                    from = startdate.AddDays(-4).ToString("yyyy-MM-ddTHH:mm:ssZ"),
                    to = enddate.ToString("yyyy-MM-ddTHH:mm:ssZ")
                },
                dataset = new
                {
                    granularity = "Daily",
                    aggregation = new
                    {
                        totalCost = new { name = "PreTaxCost", function = "Sum" }
                    },
                    grouping = new[]
                    {
                        new { type = "Dimension", name = "ResourceId" },
                        new { type = "Dimension", name = "ResourceLocation" },
                        new { type = "Dimension", name = "Meter" }
                    },
                    filter = new
                    {
                        dimensions = new { name = "ServiceName", @operator = "In", values = new[] { "Backup" } }
                    }
                }
            };
        }

        #endregion Azure Cost Storage Management
    }
}
