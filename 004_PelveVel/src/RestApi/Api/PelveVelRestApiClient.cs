/*
 * Wraps a request manager to query a backup console's REST API and turns its responses into lists
 * of jobs, plans, storage policies, storage pools, media agents and clients. Endpoint paths are
 * built on ConsoleApiURL, which prefixes the credential's API version, and some paths carry a {0}
 * placeholder that is later filled with string.Format. Job lists come through
 * ExecutePagedPostRequest, which repeats a POST with a growing offset until the reported total is
 * reached. CollectJobDetails and GetPlans then enrich each item concurrently, with the number of
 * items in flight capped by a SemaphoreSlim sized by GetMaxOfParallelCollections. Most per-item
 * failures are logged and skipped, so one bad item does not abort a whole collection.
 */
using Selrifen.ManagedAPI;
using PelveVel.RestApi.Api.Dto;
using PelveVel.RestApi.Api.Models;
using PelveVel.RestApi.Api.ResponseModels;
using PelveVel.RestApi.Common;
using PelveVel.RestApi.Mappers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PelveVel.RestApi.Api
{
    /// <summary>
    /// All requests share the single request manager built in the constructor, so the concurrent
    /// calls from CollectJobDetails and GetPlans all go through it.
    /// </summary>
    public class PelveVelRestApiClient
    {
        /// <summary>
        /// Holds the credential whose Version, PageSizeLimit, LookupSeconds and collection flags
        /// steer the URLs and request bodies built below.
        /// </summary>
        readonly PelveVelRequestManager _requestManager;
        /// <summary>
        /// Copied from the credential at construction but settable afterwards; a value of 0 is read
        /// as 1 by GetMaxOfParallelCollections.
        /// </summary>
        public ushort MaximumNumberOfParallelCollections { get; set; }
        /// <summary>
        /// Console API URL
        /// </summary>
        public string ConsoleApiURL()
        {
            // The enum value's name becomes the first path segment, so a Version of webconsole
            // gives "/webconsole/api"; every other URL method builds on this result.
            return $"/{_requestManager.ApiCredential.Version}/api";
        }
        /// <summary>
        /// Backup Jobs URL
        /// </summary>
        public string BackupJobURL()
        {
            // With Version webconsole this yields "/webconsole/api/Jobs", the endpoint
            // GetBackupJobs pages through with POST requests.
            return $"{ConsoleApiURL()}/Jobs";
        }
        /// <summary>
        /// Backup Job Detail URL
        /// </summary>
        public string BackupJobDetailUrl()
        {
            return $"{ConsoleApiURL()}/JobDetails";
        }
        /// <summary>
        /// Backup Job Events URL
        /// </summary>
        public string BackupJobEventsUrl()
        {
            return $"{ConsoleApiURL()}/Events";
        }
        /// <summary>
        /// Storage Policy URL
        /// </summary>
        public string StoragePolicyURL()
        {
            return $"{ConsoleApiURL()}/V2/StoragePolicy";
        }
        /// <summary>
        /// Storage Policy Detail URL
        /// </summary>
        public string StoragePolicyDetailURL()
        {
            // Only the ConsoleApiURL part is interpolated; the appended literal keeps {0} as a
            // placeholder that GetStoragePolicies fills with a policy ID through string.Format.
            return $"{ConsoleApiURL()}/V2/StoragePolicy" + "/{0}?propertyLevel=10";
        }
        /// <summary>
        /// Plan URL
        /// </summary>
        public string PlanURL()
        {
            return $"{ConsoleApiURL()}/V2/Plan";
        }
        /// <summary>
        /// Plan Summary URL
        /// </summary>
        public string PlanSummaryURL()
        {
            // The {0} is filled with a plan ID by GetPlanSummary.
            return $"{ConsoleApiURL()}/v4/plan" + "/summary/{0}";
        }
        /// <summary>
        /// Clients for backup destination URL
        /// </summary>
        public string ClientsForBackupDestinationURL()
        {
            // The {0} is filled with a backup destination ID by GetClientsPerBackupDestination.
            return $"{ConsoleApiURL()}" + "/v4/plan/backupdestination/{0}/clients";
        }
        /// <summary>
        /// Storage Pool URL
        /// </summary>
        public string StoragePoolURL()
        {
            return $"{ConsoleApiURL()}/StoragePool";
        }
        /// <summary>
        /// Storage Pool Detail URL
        /// </summary>
        public string StoragePoolDetailURL()
        {
            return $"{ConsoleApiURL()}" + "/StoragePool/{0}";
        }
        /// <summary>
        /// Library URL
        /// </summary>
        public string LibraryURL()
        {
            return $"{ConsoleApiURL()}/Library";
        }
        /// <summary>
        /// Media Agents related by Library URL
        /// </summary>
        public string MediaAgentForLibraryURL()
        {
            // The {0} becomes the library ID in the query string and is filled by GetMediaAgents.
            return $"{ConsoleApiURL()}" + "/MediaAgentForLibrary/?LibraryId={0}";
        }
        /// <summary>
        /// Job Retention URL
        /// </summary>
        public string JobRetentionURL()
        {
            // Filled with a job ID in GetJobDetails, but only when job policies are collected.
            return $"{ConsoleApiURL()}" + "/Job/{0}/AdvancedDetails?infoType=1";
        }
        /// <summary>
        /// Client URL
        /// </summary>
        public string ClientsURL()
        {
            return $"{ConsoleApiURL()}/client";
        }
        /// <summary>
        /// SubClients URL
        /// </summary>
        public string SubClientsURL()
        {
            // Inside an interpolated string the doubled braces produce a literal {0}, so the
            // result still works as a string.Format template for a client ID.
            return $"{ConsoleApiURL()}/subclient?clientId={{0}}";
        }
        /// <summary>
        /// SubClient By Id URL
        /// </summary>
        public string SubClientByIdURL()
        {
            // The doubled braces again leave a literal {0} placeholder, here for a subclient ID.
            return $"{ConsoleApiURL()}/subclient/{{0}}";
        }
        /// <summary>
        /// Pelvevel server version
        /// </summary>
        /// <returns></returns>
        public string ServerVersionURL()
        {
            // The dataset path is a fixed constant; GetServerVersion sends a GET to it.
            return $"{ConsoleApiURL()}/cr/reportsplusengine/datasets/a0f077a5-2dfe-4010-a957-57a24cae89a8/data";
        }

        public PelveVelRestApiClient(PelveVelRestApiCredential apiCredential)
        {
            // Builds the one request manager used by every call, and takes the parallel limit from
            // the same credential.
            _requestManager = new PelveVelRequestManager(apiCredential);
            MaximumNumberOfParallelCollections = apiCredential.MaximumNumberOfParallelCollections;
        }

        /// <summary>
        /// Gets the maximum number of tasks that can be executed in parallel.
        /// If configuration is missing or not correct, it will return the default value (1)
        /// </summary>
        /// <returns></returns>
        private int GetMaxOfParallelCollections()
        {
            // Example: a configured 4 gives 4 and an unset 0 gives 1, so the semaphores built from
            // this value always admit at least one task.
            return MaximumNumberOfParallelCollections == 0 ? 1 : MaximumNumberOfParallelCollections;
        }

        /// <summary>
        /// Get Items List From Model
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
            // listPropertyName must name a public property of T. The value is returned only when
            // it is exactly a List<U>; otherwise the as cast yields null, which
            // ExecutePagedPostRequest skips.
            var propInfo = model.GetType().GetProperty(listPropertyName);

            return propInfo.GetValue(model) as List<U>;
        }


        /// <summary>
        /// Authenticate
        /// </summary>
        /// <returns></returns>
        public async Task<bool> Authenticate()
        {
            // Delegates to the request manager and returns its boolean result.
            return await _requestManager.Authenticate();
        }


        /// <summary>
        /// Get Backup Jobs
        /// </summary>
        /// <returns></returns>
        public async Task<List<PelveVelJobDto>> GetBackupJobs(JobRequestParams jobRequestParams)
        {
            // This pagingConfig is passed to ExecutePagedPostRequest inside requestParams. That
            // method finds it under the same key and advances its offset in place, so the sort
            // order stays the same on every page.
            var pagingConfig = new Dictionary<string, object>
            {
                { "limit", _requestManager.ApiCredential.PageSizeLimit },
                { "offset", 0 },
                { "sortDirection", 1 },
                { "sortField", "jobStartTime"}
            };

            // Seconds from StartTime to now, plus one. Example: a StartTime one hour ago gives
            // 3601; with LookupSeconds set to 7200 the check below raises it to 7200, so the
            // window is never shorter than the configured lookup.
            long completedJobLookupTime = (long)(DateTime.Now - jobRequestParams.StartTime).TotalSeconds + 1;

            if (_requestManager.ApiCredential.LookupSeconds > completedJobLookupTime)
            {
                completedJobLookupTime = _requestManager.ApiCredential.LookupSeconds;
            }

            var requestParams = new Dictionary<string, object>
            {
                {"pagingConfig", pagingConfig }
            };

            // Any other Type value sends only the paging config, with no category or job filter.
            switch (jobRequestParams.Type)
            {
                case BackupUpdateType.BackupLog:


                    // Finished jobs use category 2 and an end-time range in epoch seconds from
                    // StartTime to EndTime, with aged jobs included.
                    requestParams.Add("category", 2);

                    var endTimeRange = new Dictionary<string, object>()
                    {
                        { "fromTime", SelrifenUtils.DateTimeToEpochTimeSeconds(jobRequestParams.StartTime) },
                        { "toTime", SelrifenUtils.DateTimeToEpochTimeSeconds(jobRequestParams.EndTime) }
                    };

                    var jobFilter = new Dictionary<string, object>()
                    {
                        { "endTimeRange", endTimeRange },
                        { "showAgedJobs", true },
                    };

                    // completedJobLookupTime is sent only for the webconsole API version; other
                    // versions get just the time range.
                    if (_requestManager.ApiCredential.Version == ApiVersion.webconsole)
                    {
                        jobFilter.Add("completedJobLookupTime", completedJobLookupTime);
                    }
                    

                    requestParams.Add("jobFilter", jobFilter);
                    break;
                case BackupUpdateType.InProgressJobs:
                    // In-progress jobs use category 1 and a status filter instead of a time range,
                    // so StartTime and EndTime are not sent.
                    requestParams.Add("category", 1);
                    requestParams.Add("jobFilter", new Dictionary<string, object>
                    {
                        {"statusList", new string[] {"Running", "Waiting", "Queued" } }
                    });
                    break;
            }



            // "Jobs" is the property that is read by reflection from each BackupJobRsp page and
            // appended to the result.
            return await ExecutePagedPostRequest<BackupJobRsp, PelveVelJobDto>(url: BackupJobURL(), requestParams: requestParams, listPropertyName: "Jobs");

        }

        /// <summary>
        /// Collect the job details for each job
        /// </summary>
        /// <param name="pelveVelJobs"></param>
        /// <returns></returns>
        public async Task<List<PelveVelJobDto>> CollectJobDetails(List<PelveVelJobDto> pelveVelJobs)
        {
            int maxParallelCollections = GetMaxOfParallelCollections();

            // The semaphore caps how many GetJobDetails calls run at once. With a limit of 2 and
            // 10 jobs, at most two are in flight while the rest wait for a slot.
            var semaphore = new SemaphoreSlim(maxParallelCollections);

            await Task.WhenAll(pelveVelJobs.Select(async pelveVelJob =>
            {
                // The slot taken here is returned in finally whether GetJobDetails succeeds or
                // throws, so a failure never keeps a slot.
                semaphore.Wait();
                try
                {
                    await GetJobDetails(pelveVelJob);
                }
                catch (Exception ex)
                {
                    // The failure is logged and the job stays in the result with whatever fields
                    // were set before the exception.
                    Logger.LogDomWarn($"GetBackupJobs: Failed to get JobDetails for the job ID: {pelveVelJob.JobSummary.JobId}");
                    Logger.LogWarn($"GetBackupJobs: Failed to get JobDetails for the job ID: {pelveVelJob.JobSummary.JobId}", ex);
                }
                finally
                {
                    semaphore.Release();
                }
            }));

            // The same list instance is returned; its items were filled in place by GetJobDetails.
            return pelveVelJobs;
        }


        /// <summary>
        /// Get Job Details
        /// </summary>
        /// <param name="pelveVelJob"></param>
        /// <returns></returns>
        private async Task GetJobDetails(PelveVelJobDto pelveVelJob)
        {
            // Jobs without a summary or an ID are left unchanged, since every request below needs
            // the ID.
            if (pelveVelJob.JobSummary?.JobId == null)
            {
                return;
            }

            #region GetBackupJobDetails
            // Each of the three regions has its own try/catch, so a failed detail request still
            // lets retention and events be collected.
            try
            {
                var requestParams = new Dictionary<string, object>
                {
                    { "jobId",  pelveVelJob.JobSummary.JobId.Value }
                };

                var backupJobDetailRsp = await _requestManager.ExecutePostRequest<BackupJobDetailRsp>(url: BackupJobDetailUrl(), requestParams: requestParams);
                // A null response or a missing Job leaves JobDetail null instead of throwing.
                pelveVelJob.JobDetail = backupJobDetailRsp?.Job?.JobDetail;
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"GetJobDetails: Failed to get BackupJobDetail for the job ID: {pelveVelJob.JobSummary.JobId}");
                Logger.LogError($"Error to get BackupJobDetail Job ID: {pelveVelJob.JobSummary.JobId}", ex);
            }
            #endregion

            #region Collect Job Retentions
            try
            {
                // When policies are not collected, the request is skipped and JobRetention takes
                // whatever value a newly constructed BackupJobRetentionRsp holds.
                var jobRetentionRsp = new BackupJobRetentionRsp();
                if (_requestManager.ApiCredential.CollectJobPolicies == YesNoSelection.Yes)
                {
                    jobRetentionRsp = await _requestManager.ExecuteGetRequest<BackupJobRetentionRsp>(url: string.Format(JobRetentionURL(), pelveVelJob.JobSummary.JobId));
                }
                pelveVelJob.JobRetention = jobRetentionRsp?.JobRetention;
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"GetJobDetails: Failed to get Job Retention for the job ID: {pelveVelJob.JobSummary.JobId}");
                Logger.LogError($"GetJobDetails: Error to get Job Retention for the job ID: {pelveVelJob.JobSummary.JobId}", ex);
            }
            #endregion

            #region Collect Job Events
            try
            {
                if (_requestManager.ApiCredential.CollectJobEvents == YesNoSelection.Yes)
                {
                    // These values go out as query parameters of a GET, so they are strings; only
                    // major and critical events are requested.
                    var requestParamsEvents = new Dictionary<string, string>
                    {
                        { "jobId",  pelveVelJob.JobSummary.JobId.ToString() },
                        { "showInfo", "false" },
                        { "showMinor", "false" },
                        { "showMajor", "true" },
                        { "showCritical", "true" }
                    };

                    var jobEventsRsp = await _requestManager.ExecuteGetRequest<BackupJobEventsRsp>(url: BackupJobEventsUrl(), requestParams: requestParamsEvents);

                    if (jobEventsRsp != null)
                    {
                        // JobEvents is assigned only when the result is non-empty, so a null or
                        // empty result keeps the job's existing value.
                        if (jobEventsRsp?.JobEvents != null && jobEventsRsp.JobEvents.Count() > 0)
                            pelveVelJob.JobEvents = jobEventsRsp?.JobEvents;
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"GetJobDetails: Failed for the job with ID: {pelveVelJob.JobSummary.JobId}");
                Logger.LogWarn($"GetJobDetails: Failed for the job with ID: {pelveVelJob.JobSummary.JobId}", ex);
            }
            #endregion
        }


        /// <summary>
        /// Get Server Version
        /// </summary>
        /// <returns></returns>
        public async Task<ServerVersionRsp> GetServerVersion()
        {
            return await _requestManager.ExecuteGetRequest<ServerVersionRsp>(url: ServerVersionURL());
        }

        /// <summary>
        /// GetClients
        /// </summary>
        /// <returns></returns>
        public async Task<List<ClientDto>> GetClients()
        {
            var response = await _requestManager.ExecuteGetRequest<ClientsRsp>(url: ClientsURL());
            // A null response yields an empty list, so callers never receive null.
            return response?.Clients ?? new List<ClientDto>();
        }

        /// <summary>
        /// Get Plans
        /// </summary>
        /// <returns></returns>
        public async Task<List<PlanDto>> GetPlans()
        {
            // Initialize a semaphore to control parallel execution
            var semaphore = new SemaphoreSlim(GetMaxOfParallelCollections());

            // Make the initial GET request to retrieve plans
            var planRsp = await _requestManager.ExecuteGetRequest<PlanRsp>(PlanURL());
            // Check if plans were retrieved successfully
            if (planRsp == null || planRsp?.Plans == null)
            {
                // If the list request returns null or has no Plans, an empty list is returned
                // before any per-plan work starts.
                return new List<PlanDto>();
            }

            // Execute tasks in parallel for each plan
            await Task.WhenAll(planRsp.Plans.Select(async plan =>
            {
                // Wait for a slot in the semaphore
                semaphore.Wait();
                // A plan with no Plan or PlanId throws inside this try. The exception is logged
                // below, and the plan is still returned, but its Clients are not updated.
                try
                {
                    #region Plan Summary
                    // Get the Plan Summary
                    var planSummary = await GetPlanSummary(plan.Plan.PlanId.Value);

                    // GetPlanSummary never returns null, so only ServerPlanRsp and its members
                    // need the null-conditional checks that follow.
                    var planSummaryServerPlanRsp = planSummary.ServerPlanRsp;
                    // Update the plan with server plan information
                    if (planSummaryServerPlanRsp?.BackupDestinationsRsp?.Any() == true)
                    {
                        // Clients is reset once before the loop, so after the loop it holds the
                        // clients of every destination that has an ID, each once.
                        plan.Clients = new List<ClientNameRsp>();
                        // Within one plan, destinations are processed one after another, while
                        // different plans run concurrently under the semaphore.
                        foreach (var backupDestination in planSummary.ServerPlanRsp.BackupDestinationsRsp)
                        {
                            // Collect the clients for each Plan & Backup Destination
                            if (backupDestination?.PlanBackupDestination?.Id is not null)
                            {
                                var planClientsPerBackupDestination = await GetClientsPerBackupDestination(backupDestination.PlanBackupDestination.Id);

                                if (planClientsPerBackupDestination != null && planClientsPerBackupDestination.Any())
                                {
                                    // Clients whose Name already appears from an earlier
                                    // destination are skipped. Example: destination A gives [x, y]
                                    // and B gives [y, z], so the list ends as [x, y, z].
                                    plan.Clients.AddRange(planClientsPerBackupDestination.Where(c => !plan.Clients.Exists(x => x.Name == c.Name)).ToList());
                                }
                            }
                        }
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    // The plan is still returned after this warning, with whatever Clients it had
                    // at the point of failure.
                    Logger.LogDomWarn($"GetPlans: Failed to get PlanSummary for plan ID: {plan.Plan?.PlanId}");
                    Logger.LogWarn($"GetPlans: Failed to get PlanSummary for plan ID: {plan.Plan?.PlanId}", ex);
                }
                finally
                {
                    // Release the semaphore slot
                    semaphore.Release();

                }
            }));

            // Return the list of plans
            return planRsp.Plans;
        }



        /// <summary>
        /// Get Plan Summary
        /// </summary>
        /// <param name="planId"></param>
        /// <returns></returns>
        private async Task<PlanSummaryRsp> GetPlanSummary(long planId)
        {
            // A null response becomes an empty PlanSummaryRsp, so GetPlans can read the summary
            // without checking it for null.
            return await _requestManager.ExecuteGetRequest<PlanSummaryRsp>(url: string.Format(PlanSummaryURL(), planId)) ?? new PlanSummaryRsp();
        }

        /// <summary>
        /// Get Clients Backup Destinations
        /// </summary>
        /// <param name="backupDestinationId"></param>
        /// <returns></returns>
        private async Task<List<ClientNameRsp>> GetClientsPerBackupDestination(long backupDestinationId)
        {
            // The response from this endpoint is deserialized into a PlanDto, and only its Clients
            // list is used; a null response gives an empty list.
            var planClients = await _requestManager.ExecuteGetRequest<PlanDto>(url: string.Format(ClientsForBackupDestinationURL(), backupDestinationId.ToString()));
            return planClients?.Clients ?? new List<ClientNameRsp>();
        }

        /// <summary>
        /// Get Storage Policies
        /// </summary>
        /// <returns></returns>
        public async Task<List<StoragePolicyDto>> GetStoragePolicies()
        {
            // Unlike GetPlans, policies are fetched one at a time here, with no semaphore.
            var storagePolicies = new List<StoragePolicyDto>();

            var storagePolicyRsp = await _requestManager.ExecuteGetRequest<StoragePolicyRsp>(StoragePolicyURL());

            // A null response, a null list and an empty list all return the empty result.
            if (storagePolicyRsp == null || storagePolicyRsp?.Policies == null || (!storagePolicyRsp?.Policies.Any() ?? true))
            {
                return storagePolicies;
            }

            foreach (var policy in storagePolicyRsp?.Policies)
            {
                // Collect extra info for each policy using the V2 API
                try
                {
                    // Each policy's detail comes from the V2 endpoint with propertyLevel=10 and is
                    // deserialized into the same StoragePolicyRsp type as the list.
                    var storagePolicy = await _requestManager.ExecuteGetRequest<StoragePolicyRsp>(url: string.Format(StoragePolicyDetailURL(), policy.StoragePolicy.StoragePolicyId.ToString()));
                    if (storagePolicy != null && storagePolicy?.Policies != null && storagePolicy.Policies.Any())
                    {
                        // Only the first policy of each detail response is kept. A policy whose
                        // detail request fails or comes back empty is left out, so the result can
                        // be shorter than the list.
                        storagePolicies.Add((storagePolicy.Policies).FirstOrDefault());
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogDomWarn($"GetStoragePolicies: Failed for the Policy with ID: {policy.StoragePolicy.StoragePolicyId}");
                    Logger.LogWarn($"GetStoragePolicies: Failed for the Policy with ID: {policy.StoragePolicy.StoragePolicyId}", ex);
                }

            }
            return storagePolicies;
        }


        /// <summary>
        /// Retrieves a list of storage pools.
        /// </summary>
        /// <returns></returns>
        public async Task<List<StoragePoolDto>> GetStoragePools()
        {
            // Request the storage pools
            var storagePoolRsp = await _requestManager.ExecuteGetRequest<StoragePoolRsp>(StoragePoolURL());
            // The pool objects from the list response are returned themselves and enriched in
            // place; a null response yields an empty list.
            var storagePools = storagePoolRsp?.StoragePools ?? new List<StoragePoolDto>();

            // Iterate through each storage pool for further details
            foreach (var storagePool in storagePools)
            {
                // Check if the storage pool has a valid associated ID
                long? restoragePoolId = storagePool?.storagePoolEntity?.StoragePoolId is not null ? storagePool?.storagePoolEntity?.StoragePoolId : 0;

                // Collect additional information if the storage pool has an associated ID
                if (restoragePoolId != 0)
                {
                    // Pools without an ID were mapped to 0 above and are returned without details.
                    // A null detail response stores an empty StoragePoolDetailsDto, while an
                    // exception leaves StoragePoolDetails as it was.
                    try
                    {
                        // Request additional details for the specific storage pool
                        var storagePoolDetailsRsp = await _requestManager.ExecuteGetRequest<StoragePoolDetailsRsp>(url: string.Format(StoragePoolDetailURL(), restoragePoolId.ToString()));
                        storagePool.StoragePoolDetails = storagePoolDetailsRsp?.StoragePoolDetails ?? new StoragePoolDetailsDto();
                    }
                    catch (Exception ex)
                    {
                        Logger.LogDomError($"GetStoragePoolDetails: Failed for the Pool with ID: {restoragePoolId}. Check logs for details.");
                        Logger.LogError($"GetStoragePoolDetails: Failed for the Pool with ID: {restoragePoolId}", ex);
                    }
                }
            }

            return storagePools;
        }




        /// <summary>
        /// Get Media Agents
        /// </summary>
        /// <returns></returns>
        public async Task<List<MediaAgentDto>> GetMediaAgents()
        {
            // Step 1: Get all libraries
            // Step 2: Trigger  MediaAgentURL  request passing library.Id as the request parameter
            var libraryRsp = await _requestManager.ExecuteGetRequest<LibraryRsp>(url: LibraryURL());
            // Collects the deduplicated media agents across every library.
            var mediaAgents = new List<MediaAgentDto>();
            // A null library response yields an empty library list, so no media agents are
            // requested.
            var mediaAgentsPerLib = libraryRsp?.Libraries ?? new List<LibraryDto>();

            foreach (var library in mediaAgentsPerLib)
            {
                // Starts as an empty response, so a failed request below still leaves a non-null
                // object whose MediaAgents list is checked before use.
                MediaAgentRsp mediaAgentRsp = new();

                // The library ID fills the LibraryId query value of MediaAgentForLibraryURL.
                string endPoint = string.Format(MediaAgentForLibraryURL(), library.EntityInfo.Id);

                try
                {
                    mediaAgentRsp = await _requestManager.ExecuteGetRequest<MediaAgentRsp>(url: endPoint);
                }
                catch (Exception ex)
                {

                    // The failure is logged and the loop continues with the next library instead
                    // of aborting the whole collection.
                    Logger.LogDomError($"Request {endPoint} Failed. {ex?.Message}");
                    Logger.LogError($"Request {endPoint} Failed. {ex?.Message}", ex);
                }

                if (mediaAgentRsp?.MediaAgents != null && mediaAgentRsp.MediaAgents.Any())
                {
                    // Enrich the MA info with Library information
                    foreach (var mediaAgent in mediaAgentRsp.MediaAgents)
                    {
                        
                        // Each media agent is tagged with its library's name before the duplicate
                        // check, which depends on that name.
                        mediaAgent.LibraryName = library.EntityInfo?.Name;

                        // Determine if the MA already exists
                        if (!mediaAgents.Exists(x => x.LibraryName == mediaAgent.LibraryName && x.MediaAgentName == mediaAgent.MediaAgentName))
                        {
                            // Each pair of library name and media agent name is added once, so an
                            // agent listed for two libraries appears twice, once per library.
                            mediaAgents.Add(mediaAgent);
                        }
                    }
                }
            }
            return mediaAgents;
        }

        /// <summary>
        /// Get BackupPlans
        /// </summary>
        /// <returns></returns>
        public async Task<List<BackupPlanDto>> GetBackupPolicies()
        {
            // Uses the same plan endpoint as GetPlans but reads the response as BackupPlanRsp,
            // without the per-plan summary and client requests.
            var response = await _requestManager.ExecuteGetRequest<BackupPlanRsp>(PlanURL());
            return response?.Plans ?? new List<BackupPlanDto>();
        }


        /// <summary>
        /// Execute Paged Post Request
        /// </summary>
        /// <typeparam name="T">Response Type</typeparam>
        /// <typeparam name="U">List </typeparam>
        /// <param name="url"></param>
        /// <param name="requestParams"></param>
        /// <param name="listPropertyName"></param>
        /// <returns></returns>
        public async Task<List<U>> ExecutePagedPostRequest<T, U>(string url, Dictionary<string, object> requestParams = null, string listPropertyName = null)
            where T : class, new()
            where U : class, new()
        {
            var itemsList = new List<U>();
            // A missing request body or paging config is created here, so callers may pass null or
            // omit paging.
            if (requestParams == null)
            {
                requestParams = new Dictionary<string, object>();
            }

            Dictionary<string, object> pagingConfig;

            if (!requestParams.ContainsKey("pagingConfig"))
            {
                pagingConfig = new Dictionary<string, object>
                {
                     { "limit", _requestManager.ApiCredential.PageSizeLimit },
                     { "offset", 0 }
                };
                requestParams["pagingConfig"] = pagingConfig;
            }
            else
            {

                // An existing pagingConfig must be a Dictionary<string, object> that holds a boxed
                // int offset, because the casts below rely on that.
                pagingConfig = (Dictionary<string, object>)requestParams["pagingConfig"];
            }

            int totalRecordsWithoutPaging;
            do
            {
                // Every page posts the same requestParams; only the offset inside pagingConfig
                // changes between iterations.
                T response = await _requestManager.ExecutePostRequest<T>(url: url, requestParams: requestParams);


                if (response != null)
                {
                    var responsItemsList = GetItemsListFromModel<T, U>(response, listPropertyName);
                    if (responsItemsList != null)
                    {
                        itemsList.AddRange(responsItemsList);
                    }
                }

                // TotalRecordsWithoutPaging is read by reflection. If the response is null, lacks
                // that property, or the property is not an int, the total is 0 and the loop ends
                // after this page.
                totalRecordsWithoutPaging = response?.GetType().GetProperty("TotalRecordsWithoutPaging")?.GetValue(response) as int? ?? 0;
                // Example: a PageSizeLimit of 100 and a total of 250 give offsets 0, 100 and 200,
                // which is three requests; after the third the offset is 300 and the loop stops.
                pagingConfig["offset"] = (int)pagingConfig["offset"] + _requestManager.ApiCredential.PageSizeLimit;

            } while ((int)pagingConfig["offset"] < totalRecordsWithoutPaging);
            return itemsList;
        }
    }
}
