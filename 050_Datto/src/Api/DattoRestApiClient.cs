/*
 * Fetches Datto device agents and SaaS backup history through DattoRequestManager and combines
 * them into a DattoJobsDto. ExecutePagedGetRequest walks pages in order with _page/_perPage. It
 * takes items either from a named property via reflection or from the response itself as a list,
 * and stops at the TotalPages reported by GeneralRsp pagination. GetClients and GetApplications
 * append to caller-owned lists and log failures instead of throwing, so a failing device or tenant
 * just adds nothing. GetBackupJobs chains them: it fetches devices, then agents per device, then
 * domains, then applications per tenant. It then flattens agent backups and keeps the SaaS history
 * inside a 24-hour window.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Datto.Api
{
    using Datto.Api.Dto;
    using Datto.Api.ResponseModels;
    using Datto.Api.Response;
    using Datto.Api.Models;
    using Selrifen.ManagedAPI;

    public class DattoRestApiClient
    {
        /// <summary>
        /// Query keys sent on every page request.
        /// </summary>
        private const string PageSizeKey = "_perPage";
        private const string PageNumKey = "_page";

        private const string BackupTasksApi = @"/api/task_manager/v2/activities";
        private const string ReplicationPlanApi = "/api/policy_manager/v1/replicate/plans";
        private const string ReplicationJobsApi = "/api/task_manager/v2/tasks";

        private readonly DattoRequestManager _requestManager;

        /// <summary>
        /// Page size used by every paged call. A value of 0 or below means 100 items per page.
        /// </summary>
        private readonly int _pageSizeLimit;

        /// <summary>
        /// It will create client for Datto Api.
        /// </summary>
        /// <param name="apiCredential">DattoRestApiCredential object.</param>
        public DattoRestApiClient(DattoRestApiCredential apiCredential)
        {
            // The credential object is shared with the manager, so Token and
            // AuthenticationLocation updates made there are visible through it.
            _requestManager = new DattoRequestManager(apiCredential);
            _pageSizeLimit = apiCredential.PageSizeLimit;
        }

        /// <summary>
        /// It will test connection the datto server 
        /// </summary>
        /// <returns>a bool indiciating if the connection was successful.</returns>
        public bool TestConnection(out string exceptionMessage)
        {
            return _requestManager.TestConnection(out exceptionMessage);
        }

        /// <summary>
        /// Each agent receives a new DattoDevice built from the passed values, not the caller's
        /// device object. All pages are collected before AddRange, so a failure on any page adds
        /// nothing to the list.
        /// </summary>
        public void GetClients(string serialNumber, string deviceName, string clientCompanyName, ref List<DattoClient> clients)
        {
            try
            {
                List<DattoClient> response = ExecutePagedGetRequest<DattoClientRsp, DattoClient>(
                    $@"/v1/bcdr/device/{serialNumber}/asset/agent", listPropertyName: "Clients") ?? new List<DattoClient>();

                response.ForEach(x =>
                {
                    x.Device = new DattoDevice
                    {
                        Name = deviceName,
                        SerialNumber = serialNumber,
                        ClientCompanyName = clientCompanyName
                    };
                });

                clients.AddRange(response);
            }
            catch (Exception exception)
            {
                Logger.LogError(exception.ToString());
            }
        }

        /// <summary>
        /// Tags each application with its tenant id before appending. Like GetClients, any failure
        /// is logged and leaves the list unchanged.
        /// </summary>
        public void GetApplications(string saasCustomerId, ref List<DattoApplication> applications)
        {
            var sw = Stopwatch.StartNew();

            try
            { 
                Logger.LogInfo($"[Datto] GetApplications start. saasCustomerId={saasCustomerId}");

                List<DattoApplication> response = ExecutePagedGetRequest<DattoApplicationRsp, DattoApplication>(
                    $@"/v1/saas/{saasCustomerId}/applications", listPropertyName: "Applications") ?? new List<DattoApplication>();

                response.ForEach(x => { x.SaasCustomerId = saasCustomerId; });

                applications.AddRange(response);

                Logger.LogInfo($"[Datto] GetApplications success. saasCustomerId={saasCustomerId} count={response.Count} elapsedMs={sw.ElapsedMilliseconds}");
            }
            catch (Exception ex)
            {
                Logger.LogError($"[Datto] GetApplications FAILED. saasCustomerId={saasCustomerId} exceptionType={ex.GetType().Name} message={ex.Message} elapsedMs={sw.ElapsedMilliseconds}");
                Logger.LogError(ex.ToString());
            }
        }

        /// <summary>
        /// A failure fetching the domain list propagates. Per-domain failures are swallowed inside
        /// GetApplications and show up as a delta of 0.
        /// </summary>
        public List<DattoApplication> GetSaasTenants()
        {
            var sw = Stopwatch.StartNew();

            Logger.LogInfo("[Datto] GetSaasTenants start - fetching SaaS domains...");

            // With no property name, the response itself is the list. A List is not a GeneralRsp,
            // so totalPages stays 1 and only the first page of domains is requested.
            var domains = ExecutePagedGetRequest<List<DattoDomain>, DattoDomain>("/v1/saas/domains") ?? new List<DattoDomain>();

            Logger.LogInfo($"[Datto] GetSaasTenants - received {domains.Count} domain(s) from Datto API in {sw.ElapsedMilliseconds}ms");

            var response = new List<DattoApplication>();

            for (var i = 0; i < domains.Count; i++)
            {
                var domain = domains[i];
                Logger.LogInfo($"[Datto] GetSaasTenants - processing domain {i + 1}/{domains.Count}: saasCustomerId={domain.SaasCustomerId}");

                var before = response.Count;
                GetApplications(domain.SaasCustomerId, ref response);
                var delta = response.Count - before;

                Logger.LogInfo($"[Datto] GetSaasTenants - domain saasCustomerId={domain.SaasCustomerId} contributed {delta} application(s). running total: {response.Count}");
            }

            Logger.LogInfo($"[Datto] GetSaasTenants complete - total applications collected: {response.Count} from {domains.Count} domain(s) in {sw.ElapsedMilliseconds}ms");

            return response;
        }

        /// <summary>
        /// It will add backup jobs.
        /// </summary>
        public DattoJobsDto GetBackupJobs(JobRequestParams jobRequestParams)
        {
            // A failure loading devices is not caught here and aborts the whole call.
            var devices = ExecutePagedGetRequest<DattoDeviceRsp, DattoDevice>("/v1/bcdr/device", listPropertyName: "Devices") ?? new List<DattoDevice>();

            var clients = new List<DattoClient>();

            foreach (var device in devices)
            {
                GetClients(device.SerialNumber, device.Name, device.ClientCompanyName, ref clients);
            }

            // Fetched again independently of GetSaasTenants, with the same single-page behaviour
            // described there.
            var domains = ExecutePagedGetRequest<List<DattoDomain>, DattoDomain>("/v1/saas/domains") ?? new List<DattoDomain>();
            var applications = new List<DattoApplication>();
            foreach (var domain in domains)
            {
                GetApplications(domain.SaasCustomerId, ref applications);
            }

            var jobs = new List<DattobBackupJob>();
            var saasBackupHistories = new List<DattoSaasBackupHistory>();

            // Every agent backup is kept regardless of time. Each one gets a back-reference to its
            // client.
            foreach (var client in clients)
            {
                foreach (var job in client.Backups)
                {
                    job.Client = client;
                    jobs.Add(job);
                }
            }

            // The window is StartTime ±12 hours, converted to UTC. A DateTime of unspecified kind
            // is treated as local. For example, 10:00 at UTC+2 gives 20:00 UTC the previous day
            // through 20:00 UTC.
            var startDate = jobRequestParams.StartTime.AddHours(-12).ToUniversalTime();
            var endDate = jobRequestParams.StartTime.AddHours(12).ToUniversalTime();

            foreach (var application in applications)
            {
                foreach (var suite in application.Suites)
                {
                    // Back-references are set on every suite, app type and history, including
                    // histories later excluded by the window.
                    suite.Application = application;

                    foreach (var appType in suite.AppTypes)
                    {
                        appType.Suite = suite;

                        foreach (var backupHistory in appType.backupHistories)
                        {
                            backupHistory.AppType = appType;

                            var backupHistoryStartTime = backupHistory.StartTimeToUtcDateTime();
                            // Both ends are inclusive, so a history starting exactly at the
                            // boundary is kept.
                            if (backupHistoryStartTime >= startDate && backupHistoryStartTime <= endDate)
                            {
                                saasBackupHistories.Add(backupHistory);
                            }
                        }
                    }
                }
            }

            return new DattoJobsDto(jobs, saasBackupHistories);
        }

        /// <summary>
        /// It will execute get request and will get all pages result.
        /// </summary>
        /// <typeparam name="T">Response type.</typeparam>
        /// <typeparam name="U">Type of the list member.</typeparam>
        /// <param name="url">An API url.</param>
        /// <param name="requestParams">Request params.</param>
        /// <param name="listPropertyName">List Property Name.</param>
        /// <returns>List of the object.</returns>
        public List<U> ExecutePagedGetRequest<T, U>(string url, List<KeyValuePair<string, string>> requestParams = null, string listPropertyName = null)
            where T : class, new() where U : class, new()
        {
            var result = new List<U>();
            int requestIndex = 1;

            int totalPages = 1;
            // The bound is re-read each pass, so raising totalPages after page 1 extends the loop.
            for (; requestIndex <= totalPages; requestIndex++)
            {
                requestParams = new List<KeyValuePair<string, string>>
                {
                    { new KeyValuePair<string, string>(PageSizeKey, (_pageSizeLimit > 0 ? _pageSizeLimit : 100).ToString()) },
                    { new KeyValuePair<string, string>(PageNumKey, requestIndex.ToString()) }
                };
                T model = _requestManager.ExecuteGetRequest<T>(url, requestParams);
                if (model != null)
                {
                    var list = GetItemsListFromModel<T, U>(model, listPropertyName);
                    if (list != null)
                    {
                        result.AddRange(list);
                    }
                }

                // For example, if page 1 reports TotalPages 3, pages 2 and 3 follow. A reply
                // without pagination keeps the previous count, which ends the loop once that count
                // is reached.
                totalPages = (model as GeneralRsp)?.Pagination?.TotalPages ?? totalPages;
            }
            return result;
        }

        /// <summary>
        /// It will runs reflection and will return a list from object.
        /// </summary>
        /// <typeparam name="T">Type of the model.</typeparam>
        /// <typeparam name="U">Type of the list member.</typeparam>
        /// <param name="model">List owner.</param>
        /// <param name="listPropertyName">Property name where lies the list.</param>
        /// <returns>A list if listPropertyName is passed. Othervise null.</returns>
        private List<U> GetItemsListFromModel<T, U>(T model, string listPropertyName) where T : class, new() where U : class, new()
        {
            if (!string.IsNullOrEmpty(listPropertyName))
            {
                return model.GetType().GetProperty(listPropertyName).GetValue(model) as List<U>;
            }

            return model as List<U>;
        }

        /// <summary>
        /// Returns the Paging.Cursor.After value when the model is an ActivityRsp with a cursor,
        /// and null otherwise.
        /// </summary>
        private string GetPageTokenFromModel<T>(T model) where T : class, new()
        {
            string pageToken = null;
            var model_ = model as ActivityRsp;
            if (model_?.Paging?.Cursor != null)
            {
                pageToken = model_.Paging.Cursor.After;
            }
            return pageToken;
        }
    }
}
