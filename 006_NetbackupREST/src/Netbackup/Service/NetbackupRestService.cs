using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.Script.Serialization;
using Selrifen.ManagedAPI;
using Netbackup.Model;
using Netbackup.Rule;
using NetbackupREST;
using CollectionType = NetbackupREST.CollectionType;

namespace Netbackup.Service
{
    /// <summary>
    /// The NetBackup REST calls the collections make, on top of the request manager: each method
    /// asks one resource under https://{server}:{port}/netbackup/, follows the pages where the reply
    /// has them, and hands back the data part of the reply.
    /// </summary>
    internal class NetbackupRestService
    {
        /// <summary>
        /// Page size of the lists other than jobs; jobs take the plugin's page size.
        /// </summary>
        private const long PageSize = 100;

        /// <summary>
        /// The time format the job and image filters are validated against: 2019-03-16T02:01:00.000Z
        /// </summary>
        private const string FilterTimeFormat = "yyyy-MM-dd'T'HH:mm:ss.fff'Z'";

        /// <summary>
        /// The lowest server release each API version came with; the newest the server supports is
        /// taken over the plugin's setting.
        /// </summary>
        private static readonly List<KeyValuePair<Version, string>> ApiVersionsByRelease = new List<KeyValuePair<Version, string>>
        {
            new KeyValuePair<Version, string>(new Version(8, 1, 1), "1.0"),
            new KeyValuePair<Version, string>(new Version(8, 1, 2), "2.0"),
            new KeyValuePair<Version, string>(new Version(8, 2), "3.0"),
            new KeyValuePair<Version, string>(new Version(8, 3), "4.0"),
            new KeyValuePair<Version, string>(new Version(9, 0), "5.0"),
            new KeyValuePair<Version, string>(new Version(9, 1), "6.0"),
            new KeyValuePair<Version, string>(new Version(10, 0), "7.0"),
            new KeyValuePair<Version, string>(new Version(10, 1), "8.0"),
            new KeyValuePair<Version, string>(new Version(10, 2), "9.0"),
        };

        private static readonly JavaScriptSerializer _serializer = new JavaScriptSerializer { MaxJsonLength = Int32.MaxValue };

        private readonly RequestManager _requestManager;
        private readonly CollectionType _collectionType;
        private readonly long _jobsPageSize;
        private string _apiVersion;

        /// <summary>
        /// The request manager is null in playback, where no call is made.
        /// </summary>
        public NetbackupRestService(RequestManager requestManager, CollectionType collectionType, long jobsPageSize)
        {
            _requestManager = requestManager;
            _collectionType = collectionType;
            _jobsPageSize = jobsPageSize > 0 ? jobsPageSize : PageSize;
            SetApiVersion(requestManager?.RestAPIVersion());
        }

        /// <summary>
        /// Serves the API version of the server's release ("10.2", "9.1.0.1"...) from now on; an
        /// unknown or empty version keeps the one in use.
        /// </summary>
        public void SetApiVersionBasedOnServerVersion(string serverVersion)
        {
            string digits = new string((serverVersion ?? string.Empty).TakeWhile(c => char.IsDigit(c) || c == '.').ToArray()).Trim('.');
            Version release;
            if (!Version.TryParse(digits.Contains('.') ? digits : digits + ".0", out release))
            {
                Logger.LogWarn($"Server version '{serverVersion}' not recognized, API version {_apiVersion} kept");
                return;
            }

            var supported = ApiVersionsByRelease.LastOrDefault(v => release >= v.Key);
            if (supported.Value != null)
            {
                SetApiVersion(supported.Value);
            }
        }

        private void SetApiVersion(string apiVersion)
        {
            _apiVersion = string.IsNullOrEmpty(apiVersion) ? "3.0" : apiVersion;
            Logger.LogInfo($"NetBackup API version {_apiVersion}");
            _requestManager?.SetCommonHeaders(new Dictionary<string, string>
            {
                { "Accept", "application/vnd.netbackup+json;version=" + _apiVersion }
            });
        }

        public List<HostData> GetHosts()
        {
            return Get<GetHostsResponse>("config/hosts", null)?.Hosts ?? new List<HostData>();
        }

        /// <summary>
        /// Finished jobs whose end time falls in the window, or the jobs not done yet for an
        /// in-progress collection.
        /// </summary>
        public List<BackupData> GetJobs(DateTime startDateUtc, DateTime endDateUtc)
        {
            var requestParams = new JobRequestParams { StartTimeUtc = startDateUtc, EndTimeUtc = endDateUtc };
            string filter = _collectionType == CollectionType.InProgressJobs
                ? "state ne 'DONE'"
                : $"endTime ge {FormatTime(requestParams.StartTimeUtc)} and endTime le {FormatTime(requestParams.EndTimeUtc)} and state eq 'DONE'";

            return GetAllPages<GetJobsResponse, BackupData>("admin/jobs",
                new Dictionary<string, object> { { "filter", filter } }, _jobsPageSize, r => r.Data, r => r.Meta);
        }

        public FileListData GetFileListDataWithCapture(long jobId)
        {
            return GetEntity<GetFileListsResponse>($"admin/jobs/{jobId}/file-lists")?.Data ?? FileListData.Empty();
        }

        /// <summary>
        /// Try logs in the shape servers before API 9.0 give: one object holding the lines.
        /// </summary>
        public JobTryLogsDataV8 GetJobTryLogsResponseV8(long jobId)
        {
            return GetEntity<GetJobTryLogsResponseV8>($"admin/jobs/{jobId}/try-logs")?.Data ?? JobTryLogsDataV8.Empty();
        }

        /// <summary>
        /// Try logs in the shape of API 9.0 on: one object a try, its lines as entries. Null when
        /// the job has none, or the API version in use is older (the caller then asks for V8).
        /// </summary>
        public List<JobTryLogsDataV9> GetJobTryLogsResponseV9(long jobId)
        {
            if (new Version(_apiVersion) < new Version(9, 0))
            {
                return null;
            }

            return GetEntity<GetJobTryLogsResponseV9>($"admin/jobs/{jobId}/try-logs")?.Data;
        }

        /// <summary>
        /// The catalog image of a backup id; an empty image when the job has no backup id or the
        /// image is gone from the catalog.
        /// </summary>
        public ImageData GetImageData(string backupId)
        {
            if (string.IsNullOrEmpty(backupId))
            {
                return ImageData.Empty();
            }

            return GetEntity<GetImageDetailResponse>("catalog/images/" + Uri.EscapeDataString(backupId))?.Data ?? ImageData.Empty();
        }

        public VMImageData GetWMwareImageData(string backupId)
        {
            if (string.IsNullOrEmpty(backupId))
            {
                return VMImageData.Empty();
            }

            return GetEntity<GetVMwareImageDetailResponse>("catalog/vmware-images/" + Uri.EscapeDataString(backupId))?.Data ?? VMImageData.Empty();
        }

        public List<ImageData> GetListImageData()
        {
            return GetAllPages<GetListImagesResponse, ImageData>("catalog/images", null, PageSize, r => r.Data, r => r.Meta);
        }

        public List<RetentionLevelData> GetRetentionLevels()
        {
            return Get<GetRetentionLevelsResponse>("config/retention-levels", null)?.Data ?? new List<RetentionLevelData>();
        }

        public List<StorageUnitDefinition> GetStorageUnits()
        {
            return GetAllPages<GetStorageUnitsResponse, StorageUnitDefinition>("storage/storage-units", null, PageSize, r => r.Data, r => r.Meta);
        }

        public List<NetbackupDiskPoolDefinition> GetMediaDiskPools()
        {
            return GetAllPages<GetNetbackupDiskPoolResponse, NetbackupDiskPoolDefinition>("storage/disk-pools", null, PageSize, r => r.Data, r => r.Meta);
        }

        public List<SlpData> GetSlps()
        {
            return GetAllPages<GetStorageLifecyclePoliciesResponse, SlpData>("config/slps", null, PageSize, r => r.Data, r => r.Meta);
        }

        public List<PolicyData> GetPolicies()
        {
            return GetAllPages<GetPoliciesResponse, PolicyData>("config/policies", null, PageSize, r => r.Data, r => r.Meta);
        }

        /// <summary>
        /// The clients of all policies, once each: the id is the client name, the attributes give
        /// its OS.
        /// </summary>
        public List<PolicyData> GetUniquePolicyClients()
        {
            return GetAllPages<GetPoliciesResponse, PolicyData>("config/unique-policy-clients", null, PageSize, r => r.Data, r => r.Meta);
        }

        public SinglePolicyData GetSinglePolicy(string policyName)
        {
            return GetEntity<GetSinglePolicyResponse>("config/policies/" + Uri.EscapeDataString(policyName))?.Data;
        }

        /// <summary>
        /// The audit records of the window; the server takes its bounds as epoch milliseconds.
        /// </summary>
        public List<AuditRecord> GetAuditRecords(DateTime startDateUtc, DateTime endDateUtc)
        {
            var requestParams = new Dictionary<string, object>
            {
                { "startTime", SelrifenUtils.ToSelrifenDate(startDateUtc) },
                { "endTime", SelrifenUtils.ToSelrifenDate(endDateUtc) }
            };

            return Get<AuditRecordListResponse>("security/auditlogs", requestParams)?.AuditRecordList ?? new List<AuditRecord>();
        }

        private static string FormatTime(DateTime utc)
        {
            return DateTime.SpecifyKind(utc, DateTimeKind.Utc).ToString(FilterTimeFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Every page of a list: page[limit]/page[offset] go with the request until the reply's
        /// pagination names no next page.
        /// </summary>
        private List<TItem> GetAllPages<TResponse, TItem>(string methodUrl, Dictionary<string, object> requestParams, long pageSize,
            Func<TResponse, List<TItem>> data, Func<TResponse, Meta> meta) where TResponse : class
        {
            var items = new List<TItem>();
            long offset = 0;
            while (true)
            {
                var pageParams = new Dictionary<string, object> { { "page[limit]", pageSize }, { "page[offset]", offset } };
                if (requestParams != null)
                {
                    foreach (var param in requestParams)
                    {
                        pageParams[param.Key] = param.Value;
                    }
                }

                var response = Get<TResponse>(methodUrl, pageParams);
                var page = response == null ? null : data(response);
                if (page != null)
                {
                    items.AddRange(page);
                }

                var pagination = response == null ? null : meta(response)?.Pagination;
                if (pagination == null || pagination.Next == 0 || page == null || page.Count == 0)
                {
                    return items;
                }

                offset += pageSize;
            }
        }

        /// <summary>
        /// One resource; null when the server answers that no such entity exists (error 227).
        /// </summary>
        private T GetEntity<T>(string methodUrl) where T : class
        {
            return Get<T>(methodUrl, null, new NoEntityFoundRule());
        }

        /// <summary>
        /// A GET with retries; a reply the stop rule accepts gives null, any other failure throws
        /// with the server's text.
        /// </summary>
        private T Get<T>(string methodUrl, Dictionary<string, object> requestParams, IRule stopRule = null) where T : class
        {
            TokenResponse response = _requestManager.ExecuteGetRequestTokenByForce(methodUrl, requestParams, null, true, stopRule);
            if (response == null)
            {
                throw new ApplicationException($"NetBackup request {methodUrl} got no response");
            }

            if (!response.success)
            {
                if (stopRule != null && stopRule.check(response))
                {
                    return null;
                }

                throw new ApplicationException($"NetBackup request {response.requestUri} failed: {response.token}");
            }

            return response.hasData() ? _serializer.Deserialize<T>(response.token) : null;
        }
    }
}
