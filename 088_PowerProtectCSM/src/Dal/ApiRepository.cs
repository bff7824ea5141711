/*
 * Wraps a REST API behind a shared HttpClient. It gets an OAuth client-credentials bearer token,
 * builds GET requests with query strings and item-range headers, pages through list endpoints, and
 * retries failed calls up to five times. The public getters turn optional time filters into
 * epoch-millisecond query values and pass their work through ExecuteCapturedMethod, so results can
 * be played back or recorded under a tag. Policies, plans and cloud accounts are also held in
 * IMemoryCache for 15 minutes. Every GET first calls EnsureHttpAuthorization, so token state and
 * the client's default headers are shared by all calls on an instance.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Microsoft.Extensions.Caching.Memory;
using Newtonsoft.Json;
using PowerProtectCSM.Common;
using PowerProtectCSM.Dto;
using PowerProtectCSM.IoC.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace PowerProtectCSM.Dal
{
    public class ApiRepository : IApiRepository
    {
        /// <summary>
        /// Supplies ClientId and ClientSecret for the token request and PageSize for every
        /// paginated call.
        /// </summary>
        private readonly ApiRepositoryOptions _options;
        /// <summary>
        /// Last token response. It is null until GetTokenAsync succeeds, and IsAuthorized reads it
        /// together with _lastTokenUpdate.
        /// </summary>
        private AuthTokenResponse _accessToken;
        /// <summary>
        /// UTC time at which _accessToken was stored; adding the token's ExpiresIn seconds gives
        /// its expiry.
        /// </summary>
        private DateTime _lastTokenUpdate;

        /// <summary>
        /// Requests use relative paths such as "csm/v1/jobs", so they resolve against this client's
        /// BaseAddress. Its DefaultRequestHeaders are rewritten before each GET, so every call on
        /// this instance sees the same header set.
        /// </summary>
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Holds entries under the keys "POLICIES", "PROTECTION_PLANS" and "CLOUD_ACCOUNTS".
        /// </summary>
        private readonly IMemoryCache _cache;

        /// <summary>
        /// ServicePointManager members are static, so both assignments below reach beyond this
        /// instance; the callback is appended with +=, one more handler per construction.
        /// </summary>
        public ApiRepository(HttpClient httpClient, IMemoryCache cache, ApiRepositoryOptions options)
        {
            _httpClient = httpClient;
            _cache = cache;
            _options = options;


            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;


            //;Explicit override of ServerCertificateValidationCallback method to accept only certificates that pass standard validation.
            ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

        }
        #region Private methods 
        /// <summary>
        /// Handles bodies that are JSON strings wrapping JSON: a body starting with a quote is
        /// first decoded to a plain string, and that string is then parsed as T. For example,
        /// "\"[1,2]\"" becomes [1,2] and then a list. A body that starts with whitespace before the
        /// quote is not unwrapped.
        /// </summary>
        private T ParseJson<T>(string json) where T : class, new()
        {
            string resultParsed = json;

            // Check if JSON has string serialized as object
            if (resultParsed.StartsWith("\""))
            {
                resultParsed = JsonConvert.DeserializeObject<string>(resultParsed);
            }

            return JsonConvert.DeserializeObject<T>(resultParsed);
        }

        /// <summary>
        /// Returns milliseconds since 1970-01-01 UTC, truncated toward zero, for example
        /// 1970-01-01T00:00:01.5Z gives 1500. ToUniversalTime treats Local and Unspecified kinds as
        /// local time before subtracting.
        /// </summary>
        private static long ConvertToEpochTime(DateTime dateTime)
        {
            DateTime epochStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return (long)((dateTime.ToUniversalTime() - epochStart).TotalMilliseconds);
        }
        private bool IsAuthorized
        {
            get
            {
                // The 3600-second fallback applies when no token response is held, in which case
                // the check fails anyway on the null test.
                var tokenTTL = _accessToken?.ExpiresIn ?? 3600;

                // A token is valid while the current time is before _lastTokenUpdate plus its
                // lifetime; with ExpiresIn 1800 and an update at 10:00:00 UTC, it stops being
                // valid at 10:30:00.
                return _accessToken != null && !string.IsNullOrWhiteSpace(_accessToken.AccessToken) && _lastTokenUpdate.AddSeconds(tokenTTL) > DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Any failure here, including the invalid-credentials exception from the token POST, is
        /// logged in full and replaced with a generic Exception, so callers see only the fixed
        /// message below.
        /// </summary>
        private async Task EnsureHttpAuthorization()
        {
            try
            {
                // A token is also fetched when the header is missing but the token is still valid.
                // In that case GetTokenAsync returns at once and the existing token is simply put
                // back into the header.
                if (!this.IsAuthorized || !_httpClient.DefaultRequestHeaders.Contains("Authorization"))
                {
                    await this.GetTokenAsync(CancellationToken.None);
                    // Setting the header on DefaultRequestHeaders makes every later request on
                    // this client carry the bearer token; ConfigureHttpRequestHeaders keeps it.
                    _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", _accessToken.AccessToken);
                }

            }
            catch (Exception ex)
            {
                const string customExceptionMessage = "PowerProtect CSM REST API Authorization failed. Check your Client Id and Secret properties.";
                Logger.LogError(ex.ToString());

                throw new Exception(customExceptionMessage);
            }
        }

        /// <summary>
        /// Returns true without a network call while the held token is valid. Otherwise it posts
        /// the client credentials and reports whether the new token passes IsAuthorized.
        /// </summary>
        public async Task<bool> GetTokenAsync(CancellationToken token)
        {
            if (this.IsAuthorized)
            {
                return true;
            }

            // Standard OAuth 2.0 client-credentials grant, sent as a form-urlencoded body by
            // GetTokenAsync_ExecutePost.
            var requestParams = new Dictionary<string, string>
            {
                { "grant_type", "client_credentials"},
                { "client_id", _options.ClientId},
                { "client_secret", _options.ClientSecret}
            };

            _accessToken = await GetTokenAsync_ExecutePost<AuthTokenResponse>("external/auth/oauth/v2/token", requestParams, token);
            // The timestamp is taken after the response arrives, so the lifetime is counted from
            // receipt and not from sending.
            _lastTokenUpdate = DateTime.UtcNow;

            return this.IsAuthorized;
        }
        /// <summary>
        /// Makes up to five attempts. A 504 waits 10 seconds before the next attempt. A 401 raises
        /// the invalid-credentials exception at once, because an exception thrown from a catch
        /// block is not caught by its sibling catch. Any other failure is logged and retried with
        /// no delay, and after the fifth failure a generic exception ends the loop.
        /// </summary>
        private async Task<T> GetTokenAsync_ExecutePost<T>(string methodUrl, Dictionary<string, string> requestParams, CancellationToken token) where T : class, new()
        {
            int retryCount = 0;
            do
            {

                try
                {
                    // Content and request message are built fresh on each attempt, because an
                    // HttpRequestMessage cannot be sent twice.
                    var postRequest = new FormUrlEncodedContent(requestParams);

                    using (var request = new HttpRequestMessage(HttpMethod.Post, methodUrl) { Content = postRequest })
                    {
                        Logger.LogInfo($"Executing API POST request with the URL: {_httpClient.BaseAddress}{methodUrl}.{Environment.NewLine}");

                        using (var response = await _httpClient.SendAsync(request, token))
                        {
                            if (response.IsSuccessStatusCode)
                            {
                                var result = await response.Content.ReadAsStringAsync();
                                var parsedResult = this.ParseJson<T>(result);
                                return parsedResult;
                            }
                            else
                            {
                                if (response.StatusCode == HttpStatusCode.GatewayTimeout)
                                {
                                    await this.HandleRetryAsync(methodUrl, retryCount);
                                }
                                else
                                {
                                    // The exception carries the numeric status code, which the
                                    // catch below checks for 401.
                                    throw await this.CreateExceptionFromResponse(response);
                                }

                            }
                        }
                    }


                }
                catch (PowerProtectCSMException csmEx)
                {
                    if (csmEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                    {
                        throw new Exception("The given client credentials were not valid.");
                    }

                    Logger.LogError($"Error while trying to execute a GET request for {methodUrl}. Retries: {retryCount}. Error: {csmEx.Message}");
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Error while trying to execute a GET request for {methodUrl}. Retries: {retryCount}. Error: {ex.Message}");
                }

                // Reached after a 504 delay or a caught non-401 error; a successful response has
                // already returned.
                retryCount++;

            } while (retryCount < 5);

            throw new Exception("Retry attempts to " + methodUrl + " ended");
        }
        #endregion

        #region Interface Methods

        /// <summary>
        /// Single unpaged GET; snapId is placed into the path as given, without encoding.
        /// </summary>
        public async Task<SnapshotDetailsResponse> GetSnapshotDetails(string snapId)
        {
            Logger.LogDomInfo("Getting Snapshot Details data...");

            return await ExecuteCapturedMethod(
                    mapperFunc: () => ExecuteGetRequestAsync<SnapshotDetailsResponse>($"csm/v1/snapshots/{snapId}", null, null, CancellationToken.None),
                    tag: "SnapshotDetailsTag", captureName: "CompletedJobsCapture"
                    );

        }

        /// <summary>
        /// cloud_account_id is always part of the query, and the two time bounds are added only
        /// when they have values.
        /// </summary>
        public async Task<List<SnapshotsResponse>> GetSnapshots(string cloudAccountId, DateTime? createdTimeFrom, DateTime? createdTimeTo)
        {
            Logger.LogDomInfo("Getting Jobs data...");

            var queryParams = new Dictionary<string, string>
            {
                ["cloud_account_id"] = cloudAccountId,
            };

            if (createdTimeFrom.HasValue)
            {
                // For example, 2024-01-01T00:00:00Z becomes "1704067200000".
                queryParams["created_time_from"] = ConvertToEpochTime(createdTimeFrom.Value).ToString();
            }
            if (createdTimeTo.HasValue)
            {
                queryParams["created_time_to"] = ConvertToEpochTime(createdTimeTo.Value).ToString();
            }

            return await ExecuteCapturedMethod(
                    mapperFunc: () => ExecutePaginatedGetRequestAsync<SnapshotsResponse>("csm/v1/snapshots", queryParams, CancellationToken.None),
                    tag: "SnapshotsTag", captureName: "CompletedJobsCapture"
                    );

        }

        /// <summary>
        /// The dictionary starts empty; with both bounds null, ConstructRequestUri returns the bare
        /// path with no "?".
        /// </summary>
        public async Task<List<RestoresResponse>> GetRestores(DateTime? createdTimeFrom, DateTime? createdTimeTo)
        {
            Logger.LogDomInfo("Getting Jobs data...");

            var queryParams = new Dictionary<string, string>
            {
            };

            if (createdTimeFrom.HasValue)
            {
                queryParams["created_time_from"] = ConvertToEpochTime(createdTimeFrom.Value).ToString();
            }
            if (createdTimeTo.HasValue)
            {
                queryParams["created_time_to"] = ConvertToEpochTime(createdTimeTo.Value).ToString();
            }

            return await ExecuteCapturedMethod(
                    mapperFunc: () => ExecutePaginatedGetRequestAsync<RestoresResponse>("csm/v1/restores", queryParams, CancellationToken.None),
                    tag: "RestoresTag", captureName: "CompletedJobsCapture"
                    );

        }

        /// <summary>
        /// The cache sits inside the capture wrapper. During playback the cache and API are not
        /// touched; when capturing, the recorded value may come from the cache.
        /// </summary>
        public async Task<List<PoliciesResponse>> GetPolicies(string captureName = "CompletedJobsCapture")
        {
            Logger.LogDomInfo("Getting Policies data...");

            return await ExecuteCapturedMethod(
                    mapperFunc: async () => await this.GetPolicies_FromCache(),
                    tag: "PoliciesTag", captureName
                    );
        }

        /// <summary>
        /// The factory runs only on a cache miss. The entry expires 15 minutes after it is created,
        /// whatever its use, and High priority makes it among the last evicted under memory
        /// compaction.
        /// </summary>
        private async Task<List<PoliciesResponse>> GetPolicies_FromCache()
        {
            return await _cache.GetOrCreateAsync("POLICIES", async entry =>
            {
                entry.SetPriority(CacheItemPriority.High);
                entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(15);

                return await this.ExecutePaginatedGetRequestAsync<PoliciesResponse>("csm/v2/policies", null, CancellationToken.None);
            });
        }

        /// <summary>
        /// Child jobs come back as one response object whose Details.ChildJobs list is merged
        /// across pages, not as a list of responses.
        /// </summary>
        public async Task<ChildJobsResponse> GetChildJobs(string jobId)
        {
            Logger.LogDomInfo("Getting Child Jobs data...");

            return await ExecuteCapturedMethod(
                    mapperFunc: () => ExecutePaginatedGetRequestAsync_ChildJobs<ChildJobsResponse>($"csm/v1/jobs/{jobId}/child_jobs", null, CancellationToken.None),
                    tag: "ChildJobsTag", captureName: "CompletedJobsCapture"
                    );
        }

        public async Task<List<JobsResponse>> GetJobs(DateTime? updatedTimeFrom, DateTime? updatedTimeTo)
        {
            Logger.LogDomInfo("Getting Jobs data...");

            // include=details is always sent; the updated-time bounds are optional.
            var queryParams = new Dictionary<string, string>
            {
                ["include"] = "details"
            };

            if (updatedTimeFrom.HasValue)
            {
                queryParams["updated_time_from"] = ConvertToEpochTime(updatedTimeFrom.Value).ToString();
            }
            if (updatedTimeTo.HasValue)
            {
                queryParams["updated_time_to"] = ConvertToEpochTime(updatedTimeTo.Value).ToString();
            }

            return await ExecuteCapturedMethod(
                    mapperFunc: () => ExecutePaginatedGetRequestAsync<JobsResponse>("csm/v1/jobs", queryParams, CancellationToken.None),
                    tag: "JobsTag", captureName: "CompletedJobsCapture"
                    );
        }

        public async Task<List<EventsResponse>> GetEvents(DateTime? occurredTimeFrom, DateTime? occurredTimeTo)
        {
            Logger.LogDomInfo("Getting Events data...");

            // The order value is URL-encoded when the URI is built, so it is sent as
            // "occurred_time+desc".
            var queryParams = new Dictionary<string, string>
            {
                ["include"] = "details",
                ["order_by"] = "occurred_time desc"
            };

            if (occurredTimeFrom.HasValue)
            {
                queryParams["occurred_time_from"] = ConvertToEpochTime(occurredTimeFrom.Value).ToString();
            }
            if (occurredTimeTo.HasValue)
            {
                queryParams["occurred_time_to"] = ConvertToEpochTime(occurredTimeTo.Value).ToString();
            }

            return await ExecuteCapturedMethod(
                    mapperFunc: () => ExecutePaginatedGetRequestAsync<EventsResponse>("csm/v1/events", queryParams, CancellationToken.None),
                    tag: "EventsTag", captureName: "CompletedJobsCapture"
                    );
        }

        /// <summary>
        /// planId goes into the v2 path without encoding; both start-time bounds are optional.
        /// </summary>
        public async Task<List<ProtectionPlanRunsResponse>> GetProtectionPlanRuns(string planId, DateTime? startTimeFrom, DateTime? startTimeTo)
        {
            Logger.LogDomInfo("Getting Protection Plan Runs data...");

            var queryParams = new Dictionary<string, string>
            {
            };

            if (startTimeFrom.HasValue)
            {
                queryParams["start_time_from"] = ConvertToEpochTime(startTimeFrom.Value).ToString();
            }
            if (startTimeTo.HasValue)
            {
                queryParams["start_time_to"] = ConvertToEpochTime(startTimeTo.Value).ToString();
            }

            return await ExecuteCapturedMethod(
                    mapperFunc: () => ExecutePaginatedGetRequestAsync<ProtectionPlanRunsResponse>($"csm/v2/plans/{planId}/runs", queryParams, CancellationToken.None),
                    tag: "ProtectionPlanRunsTag", captureName: "CompletedJobsCapture"
                    );
        }

        public async Task<List<ProtectionPlansResponse>> GetProtectionPlans(string captureName = "CompletedJobsCapture")
        {
            Logger.LogDomInfo("Getting Protection Plans data...");

            return await ExecuteCapturedMethod(
                    mapperFunc: async () => await this.GetProtectionPlans_FromCache(),
                    tag: "ProtectionPlansTag", captureName
                    );
        }

        private async Task<List<ProtectionPlansResponse>> GetProtectionPlans_FromCache()
        {
            return await _cache.GetOrCreateAsync("PROTECTION_PLANS", async entry =>
            {
                entry.SetPriority(CacheItemPriority.High);
                entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(15);

                return await this.ExecutePaginatedGetRequestAsync<ProtectionPlansResponse>("csm/v2/plans", null, CancellationToken.None);
            });

        }

        /// <summary>
        /// With testConnection set, the capture wrapper is bypassed, so the result comes from the
        /// cache or a live call and never from played-back data.
        /// </summary>
        public async Task<List<CloudAccountResponse>> GetCloudAccounts(bool testConnection = false, string captureName = "CompletedJobsCapture")
        {
            Logger.LogDomInfo("Getting Cloud Accounts data...");

            if (testConnection)
            {
                return await this.GetCloudAccounts_FromCache();
            }
            else
            {
                return await ExecuteCapturedMethod(
                    mapperFunc: async () => await this.GetCloudAccounts_FromCache(),
                    tag: "CloudAccountsTag", captureName
                    );
            }
        }

        private async Task<List<CloudAccountResponse>> GetCloudAccounts_FromCache()
        {
            return await _cache.GetOrCreateAsync("CLOUD_ACCOUNTS", async entry =>
            {
                entry.SetPriority(CacheItemPriority.High);
                entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(15);

                // Cloud accounts are fetched with one unpaged GET, deserialized straight into a
                // list.
                return await this.ExecuteGetRequestAsync<List<CloudAccountResponse>>("csm/v1/cloud_accounts", null, null, CancellationToken.None);
            });
        }

        #endregion

        #region Common API Methods
        /// <summary>
        /// Requests pages with an inclusive item range. With PageSize 100, page 0 sends
        /// "items=0-99" and page 1 sends "items=100-199". Paging stops at the first page shorter
        /// than PageSize, so a total that is an exact multiple of PageSize costs one more request
        /// that returns fewer items, possibly none.
        /// </summary>
        public async Task<List<T>> ExecutePaginatedGetRequestAsync<T>(string methodUrl, Dictionary<string, string> requestParams, CancellationToken token) where T : class, new()
        {
            var fullResults = new List<T>();
            int pageNumber = 0;
            bool moreDataAvailable = true;

            try
            {
                while (moreDataAvailable)
                {
                    int startIndex = pageNumber * _options.PageSize;
                    int endIndex = startIndex + _options.PageSize - 1;

                    var customHeaders = new Dictionary<string, string>
                    {
                        { "range", $"items={startIndex}-{endIndex}" }
                    };

                    Logger.LogInfo($"Paginating Request - Page: { pageNumber + 1 } - PageSize: { _options.PageSize }");

                    var currentPageResults = await ExecuteGetRequestAsync<List<T>>(methodUrl, requestParams, customHeaders, token);


                    fullResults.AddRange(currentPageResults);


                    if (currentPageResults.Count < _options.PageSize)
                    {
                        moreDataAvailable = false;
                    }
                    else
                    {
                        pageNumber++;
                    }
                }
            }
            catch (PowerProtectCSMException csmEx)
            {
                // A 400 or 500 after at least one item has been collected returns the items
                // gathered so far. ExecuteGetRequestAsync rethrows those two codes without
                // retrying, which is what lets them reach this point. Exhausted retries raise a
                // plain Exception, which is not caught here.
                if ((csmEx.StatusCode == 500 || csmEx.StatusCode == 400) && fullResults.Count > 0)
                {
                    // Return partial results if at least one success
                }
                else
                {
                    throw;
                }

            }

            return fullResults;
        }


        /// <summary>
        /// The first page's response object becomes the result, and each later page's ChildJobs are
        /// appended to its list. If the first page has no Details or ChildJobs, its count reads as
        /// zero, so the loop stops before any merge is needed.
        /// </summary>
        public async Task<ChildJobsResponse> ExecutePaginatedGetRequestAsync_ChildJobs<T>(string methodUrl, Dictionary<string, string> requestParams, CancellationToken token) where T : class, new()
        {
            ChildJobsResponse completeResult = null;
            int pageNumber = 0;
            bool moreDataAvailable = true;

            try
            {
                while (moreDataAvailable)
                {
                    int startIndex = pageNumber * _options.PageSize;
                    int endIndex = startIndex + _options.PageSize - 1;

                    var customHeaders = new Dictionary<string, string>
                {
                    { "range", $"items={startIndex}-{endIndex}" }
                };

                    Logger.LogInfo($"Paginating Request - Page: { pageNumber + 1 } - PageSize: { _options.PageSize }");

                    var currentPageResult = await ExecuteGetRequestAsync<ChildJobsResponse>(methodUrl, requestParams, customHeaders, token);

                    if (completeResult == null)
                    {
                        completeResult = currentPageResult;
                    }
                    else if (completeResult.Details?.ChildJobs != null)
                    {
                        if (currentPageResult.Details?.ChildJobs != null)
                            completeResult.Details.ChildJobs.AddRange(currentPageResult.Details.ChildJobs);
                    }

                    // Check if more data is available
                    if ((currentPageResult.Details?.ChildJobs?.Count ?? 0) < _options.PageSize)
                    {
                        moreDataAvailable = false;
                    }
                    else
                    {
                        pageNumber++;
                    }
                }
            }
            catch (PowerProtectCSMException csmEx)
            {
                // Partial results are returned only when the merged child-job list holds at least
                // one entry; otherwise the error propagates.
                if ((csmEx.StatusCode == 500 || csmEx.StatusCode == 400) && completeResult?.Details?.ChildJobs?.Count > 0)
                {
                    // Return partial results if at least one success
                }
                else
                {
                    throw;
                }
            }

            return completeResult;
        }

        /// <summary>
        /// Makes up to five attempts. A 400 or 500 is rethrown at once so the pagers can decide
        /// about partial results. A 504 waits 10 seconds. Other status codes, network errors and
        /// authorization failures are logged and retried immediately, and after five failures a
        /// generic exception is thrown.
        /// </summary>
        public async Task<T> ExecuteGetRequestAsync<T>(string methodUrl, Dictionary<string, string> requestParams, Dictionary<string, string> customHeaders, CancellationToken token) where T : class, new()
        {
            int retryCount = 0;
            Logger.LogInfo($"Executing API GET request with the URL: {_httpClient.BaseAddress}{methodUrl}.{Environment.NewLine}");

            do
            {
                try
                {
                    // Runs inside the try, so a failed token fetch uses up one of the five
                    // attempts.
                    await this.EnsureHttpAuthorization();

                    string requestUri = this.ConstructRequestUri(methodUrl, requestParams);

                    // Headers are reset on every attempt, so a range header left from an earlier
                    // call is replaced and not added a second time.
                    this.ConfigureHttpRequestHeaders(customHeaders);

                    using (var response = await _httpClient.GetAsync(requestUri))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            return await this.ProcessSuccessfulResponse<T>(response);
                        }
                        else
                        {
                            if (response.StatusCode == HttpStatusCode.GatewayTimeout)
                            {
                                await this.HandleRetryAsync(requestUri, retryCount);
                            }
                            else
                            {
                                throw await this.CreateExceptionFromResponse(response);
                            }

                        }
                    }

                }
                catch (PowerProtectCSMException csmEx)
                {
                    if (csmEx.StatusCode == 500 || csmEx.StatusCode == 400)
                    {
                        throw;
                    }

                    Logger.LogError($"Error while trying to execute a GET request for {methodUrl}. Retries: {retryCount}. Error: {csmEx.Message}");
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Error while trying to execute a GET request for {methodUrl}. Retries: {retryCount}. Error: {ex.Message}");
                }

                retryCount++;

            } while (retryCount < 5);

            throw new Exception("Retry attempts to " + methodUrl + " ended");
        }

        /// <summary>
        /// Values are URL-encoded and keys are not, joined with "&amp;" in dictionary order. For
        /// example, {"include":"details","order_by":"occurred_time desc"} on "csm/v1/events" gives
        /// "csm/v1/events?include=details&amp;order_by=occurred_time+desc".
        /// </summary>
        private string ConstructRequestUri(string baseUrl, Dictionary<string, string> queryParams)
        {
            if (queryParams == null || !queryParams.Any())
            {
                return baseUrl;
            }

            string encodedParams = queryParams.Select(p => p.Key + "=" + HttpUtility.UrlEncode(p.Value)).Aggregate((current, next) => current + "&" + next);
            return baseUrl + "?" + encodedParams;
        }

        /// <summary>
        /// Rebuilds the client's default headers so they keep only Accept, cache-control and
        /// Authorization, then adds the per-request headers. Without this, range headers from
        /// earlier pages would pile up on the shared client.
        /// </summary>
        private void ConfigureHttpRequestHeaders(Dictionary<string, string> customHeaders)
        {
            // Define the set of allowed header keys
            var allowedHeaders = new HashSet<string> { "Accept", "cache-control", "Authorization" };

            // Filter out unwanted headers
            var headersToKeep = _httpClient.DefaultRequestHeaders.Where(h => allowedHeaders.Contains(h.Key)).ToList();

            // Clear and readd allowed headers
            _httpClient.DefaultRequestHeaders.Clear();
            foreach (var header in headersToKeep)
            {
                // Each header's full value list is put back unchanged, without format validation.
                _httpClient.DefaultRequestHeaders.TryAddWithoutValidation(header.Key, header.Value);
            }

            if (customHeaders != null)
            {
                foreach (var header in customHeaders)
                {
                    _httpClient.DefaultRequestHeaders.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
        }

        /// <summary>
        /// The body is read as text and then unwrapped and parsed by ParseJson, so double-encoded
        /// JSON works here as well.
        /// </summary>
        private async Task<T> ProcessSuccessfulResponse<T>(HttpResponseMessage response) where T : class, new()
        {
            string result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            var parsedResult = this.ParseJson<T>(result);

            return parsedResult;
        }

        /// <summary>
        /// The wait is a fixed 10 seconds whatever the attempt; retryCount is used only in the log,
        /// shown one-based.
        /// </summary>
        private async Task HandleRetryAsync(string requestUri, int retryCount)
        {
            const int retrySeconds = 10;
            Logger.LogInfo($"{DateTime.UtcNow:o}: Delay for {retrySeconds}, and retry count [{retryCount + 1}] for {requestUri}");
            await Task.Delay(TimeSpan.FromSeconds(retrySeconds));
        }

        /// <summary>
        /// Reads the body and copies the response headers into the exception alongside the numeric
        /// status code, which the retry and paging catch blocks check.
        /// </summary>
        private async Task<Exception> CreateExceptionFromResponse(HttpResponseMessage response)
        {
            string responseBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);
            return new PowerProtectCSMException("The HTTP status code of the response was not expected (" + (int)response.StatusCode + ").", (int)response.StatusCode, responseBody, headers, null);
        }

        /// <summary>
        /// If the named capture is playing back this tag, its data is deserialized and returned and
        /// mapperFunc never runs. Otherwise the live result is produced and, when capturing is on
        /// for the tag, serialized with DataContract serialization and written before it is
        /// returned.
        /// </summary>
        private async Task<T> ExecuteCapturedMethod<T>(Func<Task<T>> mapperFunc, string tag, string captureName)
        {
            CaptureUtil capture = CaptureUtil.Get(captureName);

            if (capture.PlayingBack(tag))
            {
                return capture.DataContractDeserializeObject<T>(capture.ReadPlayback(tag));
            }

            var returnValue = await mapperFunc();

            if (capture.Capturing(tag))
            {
                capture.WriteCapture(tag, capture.DataContractSerializeObject(returnValue));
            }

            return returnValue;
        }
        #endregion


    }
}
