using DataDomain.Common;
using PowerProtectDM.Api.Dto;
using PowerProtectDM.Api.Model;
using PowerProtectDM.Api.ResponseModels;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace PowerProtectDM.Api
{
    /// <summary>
    /// Main Api Client used to execute all API calls
    /// </summary>
    internal class PowerProtectDMApiClient
    {
        private readonly RequestManager _reqManager;
        /// <summary>
        /// Random is not thread-safe, so every parallel caller takes a lock on this shared instance
        /// before drawing a jitter value.
        /// </summary>
        private static readonly Random _jitterRandom = new Random();

        // url api endpoints and other constant variables
        public class Const
        {
            public const string quote = "\"";
            public const string StorageSystemsUrl = "v2/storage-systems";
            public const string JobActivitiesUrl = "v2/activities";
            public const string AssetsUrl = "v2/assets";
            public const string ProtectionPoliciesUrl = "v2/protection-policies";
            public const string ProtectionPoliciesUrlV3 = "v3/protection-policies";
            public const string QueryStateBegin = "BEGIN";
            public const string QueryStateEND = "END";

            /// <summary>
            /// Upper bound, exclusive, of the random pause taken before each parallel request.
            /// </summary>
            public const int MaxJitterDelayMs = 2000; // Max delay in milliseconds
        }

        private readonly int _numberOfParallelRequests;
        /// <summary>
        /// Overwritten by the constructor value; the initializer only applies before assignment.
        /// </summary>
        private readonly long _pageSize = 10;
        private readonly string _dateTimeApiFormat = "yyyy-MM-ddTHH:mm:ssZ";

        /// <summary>
        /// Constructor to initialize the PowerProtectDMApiClient with a client pool, credentials and request settings.
        /// </summary>
        /// <param name="httpClientPool">Pool of HTTP clients used for the requests.</param>
        /// <param name="userName">The username for authentication.</param>
        /// <param name="password">The password for authentication.</param>
        /// <param name="pageSize">Defines the maximum number of records to be returned per request.</param>
        /// <param name="dateTimeApiFormat">Puts the dates in the format required by the api</param>
        /// <param name="retryTimeoutSeconds">Seconds to wait between retries.</param>
        /// <param name="maxRetries">Maximum number of retries.</param>
        /// <param name="numberOfParallelRequests">Maximum number of requests run in parallel.</param>
        public PowerProtectDMApiClient(HttpClientPool httpClientPool,
            string userName,
            string password,
            long pageSize,
            string dateTimeApiFormat,
            int retryTimeoutSeconds,
            int maxRetries,
            int numberOfParallelRequests
            )
        {
            _reqManager = new RequestManager(httpClientPool, userName, password, retryTimeoutSeconds, maxRetries);
            _pageSize = pageSize;
            // A null format falls back to UTC ISO form, for example 2024-01-05T08:00:00Z.
            _dateTimeApiFormat = dateTimeApiFormat ?? "yyyy-MM-ddTHH:mm:ssZ";
            _numberOfParallelRequests = numberOfParallelRequests;
        }

        /// <summary>
        /// This function returns all the storage systems using the pagination parameters from providerdef.ini
        /// </summary>
        /// <returns>List of StorageSystemsDto</returns>
        public List<StorageSystemsDto> GetStorageSystemsList()
        {
            // Start with the first page.
            long currentPage = 1;
            var totalStorageSystemDtoList = new List<StorageSystemsDto>();

            // Serialize the response body
            StorageSystemsRsp response;
            // Page 1 is always requested, so an empty result still costs one call; the loop ends
            // once the page counter passes TotalPages.
            do
            {
                // Set the page number and page size as request parameters.
                var reqParams = new Dictionary<string, string>
                {
                    { nameof(StorageSystemsRqst.page), currentPage.ToString() },
                    { nameof(StorageSystemsRqst.pageSize), _pageSize.ToString() }
                };
                // Execute the request.
                response = _reqManager.ExecuteGetRequest<StorageSystemsRsp>(Const.StorageSystemsUrl, reqParams);
            
                // Adds all the storage systems from the page.
                totalStorageSystemDtoList.AddRange(response.Content);

                // Increment the page number for the next request.
                currentPage++;
            } while (currentPage <= response.Page.TotalPages); // Repeat until all pages are processed.
            return totalStorageSystemDtoList;
        }

        /// <summary>
        /// Gets all paginated scheduler activities
        /// This function returns all scheduler activities using the pagination parameters from providerdef.ini
        /// </summary>
        /// <returns>list of jobs activities</returns>
        private List<JobActivityDto> GetJobActivitiesListByQueryState(string filter)
        {
            var result = new List<JobActivityDto>();
            // Cursor paging: the server returns the next queryState with each page, and the loop
            // continues until END.
            string queryState = Const.QueryStateBegin;
            do
            {
                // Set page number and page size as request parameters
                var reqParams = new Dictionary<string, string>
                {
                    { nameof(JobActivitiesRqst.pageSize), _pageSize.ToString() },
                    { nameof(JobActivitiesRqst.filter), filter },
                    { nameof(JobActivitiesRqst.queryState), queryState }
                };
                
               
               var response = _reqManager.ExecuteGetRequest<JobActivitiesRsp>(Const.JobActivitiesUrl, reqParams);

                if (response?.Content != null)
                    result.AddRange(response.Content); // Add job activities to the result list.
                // A missing response or page info is treated as END so the loop cannot spin
                // forever.
                queryState = response?.Page?.QueryState ?? Const.QueryStateEND; 
            } while (queryState != Const.QueryStateEND); // Repeat until the queryState indicates the end.
            return result;
        }

        /// <summary>
        /// Gets all paginated scheduler activities
        /// This function returns all scheduler activities using the pagination parameters from providerdef.ini
        /// </summary>
        /// <returns>list of jobs activities</returns>
        private ConcurrentBag<JobActivityDto> GetJobActivitiesListByPage(string filter, int totalPages, ConcurrentBag<JobActivityDto> result)
        {
            // Page 1 is already in the bag, so only pages 2 through totalPages are fetched;
            // totalPages of 0 or 1 gives an empty range.
            var pages = Enumerable.Range(2, Math.Max(0, totalPages - 1)).ToList(); // Start at page 2
            var options = new ParallelOptions
            {
                MaxDegreeOfParallelism = _numberOfParallelRequests,
                CancellationToken = CancellationToken.None
            };

            // Page order is lost because pages finish in any order and go into a ConcurrentBag.
            Parallel.ForEach(pages, options, page =>
            {
                // Set page number and page size as request parameters
                try
                {
                    int jitter;
                    lock (_jitterRandom)
                    {
                        jitter = _jitterRandom.Next(0, Const.MaxJitterDelayMs);
                    }

                    // The random pause spreads out parallel requests so they don't all start at
                    // once; it blocks a worker thread.
                    Thread.Sleep(jitter);
                    var reqParams = new Dictionary<string, string>
                    {
                        { nameof(JobActivitiesRqst.page), page.ToString() },
                        { nameof(JobActivitiesRqst.pageSize), _pageSize.ToString() },
                        { nameof(JobActivitiesRqst.filter), filter }
                    };

                    var response = _reqManager.ExecuteGetRequest<JobActivitiesRsp>(Const.JobActivitiesUrl, reqParams);
                    foreach(var jobsActivity in response.Content)
                        result.Add(jobsActivity); // Add job activities to the result list.
                }
                catch (Exception ex)
                {
                    Logger.LogError($"ExecuteGetRequest at {Const.JobActivitiesUrl} for page {page} and filter {filter} failed with {ex.Message}\n{ex.StackTrace}\n{ex.Source}.");
                    // Rethrown so Parallel.ForEach surfaces it in an AggregateException and the
                    // partial result is not returned.
                    throw;
                }
            });

            return result;
        }

        /// <summary>
        /// Gets all paginated scheduler activities
        /// This function returns all scheduler activities using the pagination parameters from providerdef.ini
        /// </summary>
        /// <returns>list of jobs activities</returns>
        public List<JobActivityDto> GetJobActivitiesList(DateTime startDateUtc, DateTime endDateUtc, bool hasLookBack)
        {          
            var filterTime = $"createTime ge \"{startDateUtc.ToString(_dateTimeApiFormat)}\"" +
                $" and createTime lt \"{endDateUtc.ToString(_dateTimeApiFormat)}\"";
            var filterCategory = "state eq \"COMPLETED\"";
            // Activities in these categories are excluded from every request; the filter text is
            // sent to the server as is.
            string filterSupportedCategory = " not category in (\"CONSOLE\", \"CLOUD_TIER\", \"CONFIG\", \"DELETE\", \"DISCOVER\",";
            filterSupportedCategory += "\"MANAGE\", \"NOTIFY\", \"SYSTEM\", \"VALIDATE\")";
            string filter = $"{filterTime} and {filterCategory} and {filterSupportedCategory}";
            
            // Without look-back, only JOB activities and JOB_GROUP activities that have no
            // children are kept.
            if (!hasLookBack) {
                var filterJobActivity = " classType eq \"JOB\" ";
                var filterJobGroupActivity1 = " classType eq \"JOB_GROUP\" ";
                var filterJobGroupActivity2 = " hasChildren eq \"false\" ";
                filter = filter + $" and ({filterJobActivity} or ( {filterJobGroupActivity1} and {filterJobGroupActivity2}))";
            }

            var result = new ConcurrentBag<JobActivityDto>();
            var reqParams = new Dictionary<string, string>
            {
                { nameof(JobActivitiesRqst.page), "1" },
                { nameof(JobActivitiesRqst.pageSize), _pageSize.ToString() },
                { nameof(JobActivitiesRqst.filter), filter }
            };

            // This first page serves two purposes: it gives the total page count and supplies the
            // page-1 rows when page paging is used.
            var response = _reqManager.ExecuteGetRequest<JobActivitiesRsp>(Const.JobActivitiesUrl, reqParams);
            var totalPages = response.Page.TotalPages;

            // _pageSize * totalPages >= 10000 then use queryState
            // otherwise use pagination
            if (_pageSize * totalPages < 10000)
            {
                foreach (var jobActivity in response.Content) {
                    result.Add(jobActivity);
                }
                result = GetJobActivitiesListByPage(filter, totalPages, result);
                return result.ToList();
            }
            else
            {
                return GetJobActivitiesListByQueryState(filter);
            }
            
        }


        public List<JobActivityDto> GetParentJobActivitiesList(List<string> parentIds, int parentActivityChunkSize)
        {
            var parentIdsList = new List<String>();
            // Ids are grouped into comma-separated quoted lists; for example, 5 ids with a chunk
            // size of 2 make three filters of 2, 2 and 1 ids. A chunk size of zero or less never
            // advances this loop.
            for(int i = 0; i < parentIds.Count; i+= parentActivityChunkSize)
            {
                var parentIdPage = parentIds.Skip(i).Take(parentActivityChunkSize);
                parentIdsList.Add(string.Join(",", parentIdPage.Select(parentId => Const.quote + parentId + Const.quote)));
            }

            var result = new ConcurrentBag<JobActivityDto>();

            var options = new ParallelOptions
            {
                MaxDegreeOfParallelism = _numberOfParallelRequests,
                CancellationToken = CancellationToken.None
            };

            Parallel.ForEach(parentIdsList, options, parentIdFilter =>
            {
                // Set page number and page size as request parameters
                try
                {
                    int jitter;
                    lock (_jitterRandom)
                    {
                        jitter = _jitterRandom.Next(0, Const.MaxJitterDelayMs); // up to 2000ms
                    }

                    Thread.Sleep(jitter);
                    string filter = $"id in ({parentIdFilter})";
                    var reqParams = new Dictionary<string, string>
                    {
                        { nameof(JobActivitiesRqst.page), "1" },
                        { nameof(JobActivitiesRqst.pageSize), parentActivityChunkSize.ToString() },
                        { nameof(JobActivitiesRqst.filter), filter }
                    };
                    var response = _reqManager.ExecuteGetRequest<JobActivitiesRsp>(Const.JobActivitiesUrl, reqParams);
                    foreach(var jobsActivity in response.Content)
                        result.Add(jobsActivity); // Add job activities to the result list.
                }
                catch (Exception ex)
                {
                    Logger.LogError($"ExecuteGetRequest at {Const.JobActivitiesUrl} " +
                        $"for parentId {parentIdFilter} failed " +
                        $"with {ex.Message}\n{ex.StackTrace}\n{ex.Source}.");
                    throw;
                }
            });

            
            // An empty parentIds list returns an empty list without making any request.
            return result.ToList();
        }

        /// <summary>
        /// Gets all paginated backed assets
        /// This function returns all backup assets using the pagination parameters from providerdef.ini
        /// </summary>
        /// <returns>AssetDto list of assets</returns>
        public List<AssetDto> GetAssetsList()
        {
            var result = new List<AssetDto>();
            AssetsRsp response = null;
            var queryState = Const.QueryStateBegin;
            // Set page size and query state as request parameters
            var reqParams = new Dictionary<string, string>
            {
                { nameof(AssetsRqst.pageSize), _pageSize.ToString() },
                { nameof(AssetsRqst.queryState), queryState }
            };
            // Loop through all the pages of assets 
            do
            {
                response = _reqManager.ExecuteGetRequest<AssetsRsp>(Const.AssetsUrl, reqParams); // Execute API get

                result.AddRange(response.Content); // Add assets to the result list.
                queryState = response.Page.QueryState;
                // After the first call, only the cursor is sent; the page size is not repeated on
                // later requests.
                reqParams = new Dictionary<string, string>
                {
                    { nameof(AssetsRqst.queryState), queryState }
                };
            } while (queryState != Const.QueryStateEND); // Repeat until all pages are processed.
            return result;
        }

        /// <summary>
        /// Gets all paginated protection policies
        /// This function returns all protection policies using the pagination parameters: page, pageSize as default
        /// </summary>
        /// <returns>list of protection policies</returns>
        public List<ProtectionPolicyDto> GetProtectionPoliciesList()
        {
            var result = new List<ProtectionPolicyDto>();
            // Start with the first page.
            long currentPage = 1;
            ProtectionPolicyRsp response = null;
            do
            {
                // Set page number as request parameter
                var reqParams = new Dictionary<string, string>
                {
                    {nameof(ProtectionPolicyRqst.page), currentPage.ToString()}, 
                    {nameof(ProtectionPolicyRqst.pageSize), _pageSize.ToString()}
                };

                // Each page may come from V3 or fall back to V2 independently.
                response = GetProtectionPoliciesList(reqParams);
                // Adds all the protection policies from the page.
                result.AddRange(response.Content);
                currentPage++;
            } while (currentPage <= response.Page.TotalPages); // Repeat until all pages are processed.
            return result;
        }

        /// <summary>
        /// Gets paginated protection policies.
        /// This function returns a page of protection policies from API V3, falling back to V2 when V3 is not found
        /// </summary>
        /// <returns>List of protections policies</returns>
        private ProtectionPolicyRsp GetProtectionPoliciesList(Dictionary<string, string> reqParams)
        {
            ProtectionPolicyRsp response = null;
            try
            {
                response = _reqManager.ExecuteGetRequest<ProtectionPolicyRsp>(Const.ProtectionPoliciesUrlV3, reqParams);
            }
            catch (PowerProtectDMException<ProtectionPolicyRsp> ex)
            {
                // Only a 404 from V3 triggers the V2 fallback; every other failure propagates
                // unchanged.
                if (ex.StatusCode == HttpStatusCode.NotFound.GetHashCode())
                    response = _reqManager.ExecuteGetRequest<ProtectionPolicyRsp>(Const.ProtectionPoliciesUrl, reqParams);
                else
                    throw;
            }
            return response;
        }
    }
}
