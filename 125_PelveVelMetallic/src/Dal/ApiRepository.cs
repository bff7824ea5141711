/*
 * Fetches backup job data, the service version and company lists from a REST backup API over an
 * injected HttpClient, authenticating with a bearer token held in the options. Public methods go
 * through ExecuteCapturedMethod, which can replay recorded results or record live ones. Live calls
 * reach ExecuteRequest, which serializes parameters to JSON, retries failed calls, renews the
 * token on a 401 and deletes it on explicit token errors. Job listings are paged by offset and
 * limit, then each job's details and retention are fetched concurrently under a semaphore.
 * Optionally, jobs whose subclient application id matches one of three values are split into one
 * cloned job per included entity, with per-entity failures applied.
 */
using Selrifen.ManagedAPI;
using Selrifen.Capture;
using PelveVelMetallic.Common;
using PelveVelMetallic.Dto;
using PelveVelMetallic.Dto.Companies;
using PelveVelMetallic.Dto.Retention;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PelveVelMetallic.IoC.Repositories;
using Newtonsoft.Json;
using PelveVelMetallic.Dto.Endpoints;
using System.Linq;
using PelveVel.RestApi.Common;
using PelveVel.RestApi.Api.ResponseModels;

namespace PelveVelMetallic.Dal
{
    /// <summary>
    /// The HttpClient's default Authorization header is shared mutable state, replaced whenever the
    /// token is renewed, so every later request uses the newest token. Request URIs here are
    /// relative, so the injected client needs a base address.
    /// </summary>
    public class ApiRepository : IApiRepository
    {
        /// <summary>
        /// Supplies the token store, page size, parallelism and retry settings; the token object
        /// inside it is swapped in place by RenewAccessToken.
        /// </summary>
        private readonly ApiRepositoryOptions _options;
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Requires options.AuthToken.Token to be non-null, because its access token is read at
        /// once. Setting ServicePointManager.SecurityProtocol changes the TLS setting for the whole
        /// process, not only for this client.
        /// </summary>
        public ApiRepository(HttpClient httpClient, ApiRepositoryOptions options)
        {
            _httpClient = httpClient;
            _options = options;
            SetHttpClientAuthorizationHeader(_options.AuthToken.Token.AccessToken);
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Returns CsVersionInfo from the CommServ response; in playback mode the whole response
        /// comes from the capture instead of the API.
        /// </summary>
        public async Task<string> GetVersion()
        {
            var resp = await ExecuteCapturedMethod(() => ExecuteGetRequest<CommServDetailsResponse>("CommServ"), "JobsTag", "CompletedJobsCapture");
            return resp.CsVersionInfo;
        }

        /// <summary>
        /// Passes no dates, which works only because the in-progress branch of GetRequestParams
        /// never reads them.
        /// </summary>
        public async Task<List<Job>> GetInProgressJobs(bool collectEndpointData = false)
        {
            Logger.LogDomInfo($"Getting In Progress Jobs data...");
            return await ExecuteCapturedMethod(() => GetBackupJobs(inProgressJobs: true, collectEndpointData: collectEndpointData), "JobsTag", "InProgressJobsCapture");
        }
        /// <summary>
        /// Both dates filter on job end time and are sent to the API as epoch seconds.
        /// </summary>
        public async Task<List<Job>> GetJobs(DateTime startDate, DateTime endDate, bool collectEndpointData = false)
        {
            Logger.LogDomInfo($"Getting Jobs data...");
            return await ExecuteCapturedMethod(() => GetBackupJobs(startDate, endDate, collectEndpointData: collectEndpointData), "JobsTag", "CompletedJobsCapture");
        }

        /// <summary>
        /// The capture stores the whole wrapper response, and only its Companies list is returned
        /// to the caller.
        /// </summary>
        public async Task<List<ListCompanyResponse>> GetCompanies()
        {
            Logger.LogDomInfo("Getting Companies...");
            var result = await ExecuteCapturedMethod(() => ExecuteGetRequest<ListCompanyWrapperResponse>("/V4/Company"), "CompaniesTag", "CompaniesCapture");
            return result.Companies;
        }

        /// <summary>
        /// Clears any earlier Authorization entry before setting the Bearer value, so a renewed
        /// token replaces the old one instead of adding a second value.
        /// </summary>
        private void SetHttpClientAuthorizationHeader(string token)
        {
            if (_httpClient.DefaultRequestHeaders.Contains("Authorization"))
            {
                _httpClient.DefaultRequestHeaders.Remove("Authorization");
            }
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        }

        /// <summary>
        /// Builds the JSON body for the paged Jobs call: paging starts at offset 0 sorted on
        /// jobStartTime, and the job filter holds either three active statuses or an end-time
        /// range. When inProgressJobs is false both dates must be set, or .Value throws
        /// InvalidOperationException. The nested pagingConfig dictionary is later mutated in place
        /// by ExecutePagedPostRequest.
        /// </summary>
        private ReadOnlyDictionary<string, object> GetRequestParams(DateTime? startDate = null, DateTime? endDate = null, bool inProgressJobs = false)
        {
            var requestParams = new Dictionary<string, object>
            {
                ["category"] = inProgressJobs ? 1 : 2,
                ["pagingConfig"] = new Dictionary<string, object>
                {
                    ["offset"] = 0,
                    ["limit"] = _options.PageSize,
                    ["sortDirection"] = 1,
                    ["sortField"] = "jobStartTime"
                }
            };

            // The empty dictionary created here is replaced in both branches below.
            var jobFilter = new Dictionary<string, object>();
            if (inProgressJobs)
            {
                jobFilter = new Dictionary<string, object>
                {
                    ["statusList"] = new string[]{ "Running", "Waiting", "Queued" }
                };
            }
            else
            {
                jobFilter = new Dictionary<string, object>
                {
                    ["showAgedJobs"] = true,
                    ["endTimeRange"] = new Dictionary<string, object>
                    {
                        ["fromTime"] = SelrifenUtils.DateTimeToEpochTimeSeconds(startDate.Value),
                        ["toTime"] = SelrifenUtils.DateTimeToEpochTimeSeconds(endDate.Value)
                    }
                };
            }
            // Added after the branch so the same job type list applies to both in-progress and
            // completed queries.
            jobFilter.Add("jobTypeList", new int[] { 4, 5, 14 });
            requestParams["jobFilter"] = jobFilter;


            return new ReadOnlyDictionary<string, object>(requestParams);
        }
        private async Task<List<Job>> GetBackupJobs(DateTime? startDate = null, DateTime? endDate = null, bool inProgressJobs = false, bool collectEndpointData = false)
        {
            var requestParams = GetRequestParams(startDate, endDate, inProgressJobs);
            var jobs = await ExecutePagedPostRequest<JobsResponse, Job>("Jobs", requestParams, "Jobs");

            // A MaxParallelCollections of 0 falls back to one detail request at a time; a negative
            // value would make the SemaphoreSlim constructor throw.
            int maxParallel = _options.MaxParallelCollections != 0 ? _options.MaxParallelCollections : 1;
            var semaphore = new SemaphoreSlim(maxParallel);

            var tasks = new List<Task>();

            // One task per job is started at once, but the semaphore lets only maxParallel of them
            // call the API at the same time.
            foreach (var job in jobs)
            {
                tasks.Add(Task.Run(async () =>
                {
                    await semaphore.WaitAsync();
                    try
                    {
                        // A failure here is logged and swallowed, so the job stays in the list
                        // with whatever details were set before the error.
                        await GetJobDetails(job);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogDomWarn($"Failed to get details for the job with ID: {job.JobSummary?.JobId}");
                        Logger.LogWarn($"{ex.Message}, {ex.InnerException?.Message}");
                    }
                    finally
                    {
                        // Released in finally so a failing job never keeps its slot and stalls the
                        // remaining tasks.
                        semaphore.Release();
                    }
                }));
            }

            // All detail lookups must finish before endpoint splitting, because that step reads
            // JobDetails to classify each job.
            await Task.WhenAll(tasks);

            if (collectEndpointData)
            {
                jobs = await CollectEndpointData(jobs);
            }

            return jobs;
        }

        /// <summary>
        /// Runs two requests in order for the same JobId; if the details request throws, retention
        /// is never requested and the caller logs the error.
        /// </summary>
        private async Task GetJobDetails(Job job)
        {
            var requestParams = new ReadOnlyDictionary<string, object>(new Dictionary<string, object>{
                {"jobId", job.JobSummary.JobId}
            });
            job.JobDetails = await ExecutePostRequest<JobDetailsResponse>("JobDetails", requestParams);

            job.JobRetention = await ExecuteGetRequest<JobRetentionResponse>($"/Job/{job.JobSummary.JobId}/AdvancedDetails?infoType=1");
        }

        /// <summary>
        /// Some responses arrive as a JSON string literal wrapping JSON text, so a leading quote
        /// triggers one extra decode: a quoted string containing {"a":1} first becomes the text
        /// {"a":1}, which is then mapped to T.
        /// </summary>
        private static T ParseJson<T>(string json) where T : class, new()
        {
            string jsonContent = json;
            if (jsonContent.StartsWith("\""))
            {
                jsonContent = JsonConvert.DeserializeObject<string>(jsonContent);
            }

            return JsonConvert.DeserializeObject<T>(jsonContent);
        }

        /// <summary>
        /// Requests pages until the offset reaches the total reported by the server and
        /// concatenates each page's list property. Example: with PageSize 100 and 250 total
        /// records, offsets 0, 100 and 200 are requested; after the third page the offset is 300,
        /// the log shows 250 of 250 through Math.Min, and the loop ends.
        /// </summary>
        private async Task<List<U>> ExecutePagedPostRequest<T, U>(string methodUrl, ReadOnlyDictionary<string, object> requestParams = null, string listPropertyName = null) where T : class, new() where U : class, new()
        {
            // Copying the top-level dictionary allows reassigning its pagingConfig entry, but the
            // nested pagingConfig dictionary is the same object as in the caller's parameters.
            var requestParamsInternal = new Dictionary<string, object>(requestParams);
            var itemsList = new List<U>();
            int totalRecordsWithoutPaging;
            do
            {
                var response = await ExecutePostRequest<T>(methodUrl, new ReadOnlyDictionary<string, object>(requestParamsInternal));
                if (response != null)
                {
                    var itemsListFromModel = GetItemsListFromModel<T, U>(response, listPropertyName);
                    if (itemsListFromModel != null)
                    {
                        itemsList.AddRange(itemsListFromModel);
                    }
                }

                // The total is read by reflection from a TotalRecordsWithoutPaging property on the
                // response type, so T must expose one.
                totalRecordsWithoutPaging = int.Parse(response.GetType().GetProperty("TotalRecordsWithoutPaging")?.GetValue(response).ToString());
                var pagingConfig = (Dictionary<string, object>)requestParamsInternal["pagingConfig"];
                // Advancing by PageSize matches the limit sent in the request, so consecutive
                // pages neither overlap nor leave gaps.
                pagingConfig["offset"] = (int)pagingConfig["offset"] + _options.PageSize;
                requestParamsInternal["pagingConfig"] = pagingConfig;
                Logger.LogInfo($"{Math.Min((int)pagingConfig["offset"], totalRecordsWithoutPaging)} records of {totalRecordsWithoutPaging} mined");
            } while ((int)((Dictionary<string, object>)requestParamsInternal["pagingConfig"])["offset"] < totalRecordsWithoutPaging);

            return await Task.FromResult(itemsList);
        }
        /// <summary>
        /// Looks up listPropertyName on the runtime type; the value must be a List&lt;U&gt;,
        /// otherwise the as cast yields null and the caller adds nothing for that page.
        /// </summary>
        private static List<U> GetItemsListFromModel<T, U>(T model, string listPropertyName) where T : class, new() where U : class, new()
        {
            return model.GetType().GetProperty(listPropertyName).GetValue(model) as List<U>;
        }

        /// <summary>
        /// Sends one request per attempt, up to MaxRetries attempts, and returns the parsed body of
        /// the first success. Any non-success status becomes an exception that the generic catch
        /// turns into a delayed retry; only InvalidTokenException ends the loop early, after
        /// deleting the stored token.
        /// </summary>
        private async Task<T> ExecuteRequest<T>(HttpMethod httpMethod, string requestUri, ReadOnlyDictionary<string, object> requestParams = null) where T : class, new()
        {

            // With MaxRetries 3, attempts run with retryCount 0, 1 and 2, each failure followed by
            // a delay; a MaxRetries of 0 or 1 still allows one attempt because the check comes
            // after the body.
            var retryCount = 0;
            do
            {
                // Declared outside the try so finally can dispose each attempt's body; a new
                // StringContent is built on every attempt.
                HttpContent httpContent = null;
                try
                {
                    var requestParamsJson = string.Empty;
                    if (requestParams != null)
                    {
                        requestParamsJson = JsonConvert.SerializeObject(requestParams);
                        httpContent = new StringContent(requestParamsJson, Encoding.UTF8, "application/json");
                    }
                    // The renew call's parameters contain both tokens, so they are masked in the
                    // log.
                    Logger.LogInfo($"{DateTime.UtcNow:o}: Executing {httpMethod.Method} {requestUri} request through PelvevelMetallic API with the params: {(requestUri == "/V4/AccessToken/Renew" ? "[hidden]" : requestParamsJson ?? "null")}{Environment.NewLine}");
                    using (var request = new HttpRequestMessage(httpMethod, requestUri) { Content = httpContent })
                    using (var response = await _httpClient.SendAsync(request))
                    {
                        var responseResult = await response.Content.ReadAsStringAsync();
                        if (response.IsSuccessStatusCode)
                        {
                            var result = ParseJson<T>(responseResult);
                            return result;
                        }
                        else
                        {
                            // Handle 401 Unauthorized - try to renew token
                            if (response.StatusCode == HttpStatusCode.Unauthorized &&
                                requestUri != "/V4/AccessToken/Renew")
                            {
                                Logger.LogWarn("Received 401 Unauthorized response. Attempting to renew token.");
                                // The renewed token goes into the default header, but this status
                                // still falls through to the throw below, so the retry after the
                                // delay is what resends the request with the new token. The renew
                                // URI is excluded to prevent recursive renewals, and a failed
                                // renewal's InvalidTokenException jumps to the token-deleting
                                // catch.
                                await RenewAccessToken();
                            }

                            // Turns a 500 whose body names a token error into
                            // InvalidTokenException; any other failure status reaches the generic
                            // exception below.
                            await CheckInvalidTokenResponseAsync(response);
                            throw new CollectBackupException($"The HTTP status code of the response was not expected ({(int)response.StatusCode}). {responseResult}");
                        }
                    }
                }
                catch (InvalidTokenException ex)
                {
                    Logger.LogError($"Invalid token error while trying to execute {httpMethod.Method} {requestUri} request. Retries: {retryCount}. Error: {ex.Message}");

                    // Only delete token for explicit token-related errors
                    _options.AuthToken.DeleteToken();

                    Logger.LogDomError($"Token was deleted due to explicit token error. A new token needs to be created.");
                    // An exception thrown inside a catch block is not handled by this method's
                    // other catches, so no further retries follow.
                    throw new Exception("Token was deleted due to explicit token error. A new token needs to be created.");
                }
                catch (Exception ex)
                {
                    // Every other failure, including network errors, parse errors and unexpected
                    // status codes, is retried after the configured wait.
                    Logger.LogError($"Error while trying to execute {httpMethod.Method} {requestUri} request. Retries: {retryCount}. Error: {ex.Message}");
                    await RetryDelayAsync(requestUri, retryCount);
                }
                finally
                {
                    httpContent?.Dispose();
                }
            } while (++retryCount < _options.MaxRetries);

            // Reached only when every attempt ended in the generic catch.
            Logger.LogDomError("API request failed after retries. Token file preserved (no explicit token error detected).");
            throw new Exception("Retry attempts to " + httpMethod.Method + " " + requestUri + " ended.");
        }

        /// <summary>
        /// Serializes requestParams as the JSON body; a null dictionary sends the request without
        /// content.
        /// </summary>
        private Task<T> ExecutePostRequest<T>(string requestUri, ReadOnlyDictionary<string, object> requestParams) where T : class, new()
        {
            return ExecuteRequest<T>(HttpMethod.Post, requestUri, requestParams);
        }

        /// <summary>
        /// GET requests never carry a body, since no parameters are passed on.
        /// </summary>
        private Task<T> ExecuteGetRequest<T>(string requestUri) where T : class, new()
        {
            return ExecuteRequest<T>(HttpMethod.Get, requestUri);
        }


        /// <summary>
        /// Waits RetryWaitTime seconds; the logged count is one-based, so the first wait logs [1].
        /// </summary>
        private async Task RetryDelayAsync(string requestUri, int retryCount)
        {
            Logger.LogInfo($"{DateTime.UtcNow:o}: Delay for {_options.RetryWaitTime}, and retry count [{retryCount + 1}] for {requestUri}");
            await Task.Delay(TimeSpan.FromSeconds(_options.RetryWaitTime));
        }

        /// <summary>
        /// Trades the current access and refresh tokens for a new pair, saves it through SaveToken
        /// and installs it in the client header. The renew request goes through ExecuteRequest with
        /// its own retries, but a 401 on it never starts another renewal. Any failure, including
        /// exhausted retries, becomes InvalidTokenException, which makes the calling ExecuteRequest
        /// delete the stored token.
        /// </summary>
        private async Task<bool> RenewAccessToken()
        {
            var requestParams = new ReadOnlyDictionary<string, object>(new Dictionary<string, object>{
                {"accessToken", _options.AuthToken.Token.AccessToken},
                {"refreshToken", _options.AuthToken.Token.RefreshToken}
            });
            try
            {
                var authTokenResponse = await ExecutePostRequest<AuthTokenRsp>("/V4/AccessToken/Renew", requestParams);
                _options.AuthToken.Token = authTokenResponse;
                _options.AuthToken.SaveToken();
                SetHttpClientAuthorizationHeader(_options.AuthToken.Token.AccessToken);
                Logger.LogDomInfo("Pelvevel Metallic authorization token renewed successfully.");
                return true;
            }
            catch (Exception)
            {
                Logger.LogDomError("Failed to renew Pelvevel Metallic authorization token.");
                throw new InvalidTokenException("Failed to renew Pelvevel Metallic authorization token.");
            }
        }

        /// <summary>
        /// The three texts are matched by substring, and they count as a token error only together
        /// with status 500, so a 401 or 400 carrying the same text is treated as an ordinary
        /// failure.
        /// </summary>
        private static async Task CheckInvalidTokenResponseAsync(HttpResponseMessage response)
        {
            var responseBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            string[] errorMessages =
            {
                "Invalid access token or refresh token provided.",
                "Unexpected access token or refresh token provided.",
                "Renew request placed after the permissible time limit."
            };

            bool isInvalidTokenError = errorMessages.Any(error => responseBody.Contains(error));

            if (response.StatusCode == HttpStatusCode.InternalServerError && isInvalidTokenError)
            {
                throw new InvalidTokenException(responseBody);
            }
        }

        /// <summary>
        /// Playback takes priority: when the capture is playing back this tag the API is not called
        /// at all. Otherwise the live result is returned and, when capturing, also written under
        /// the tag with the data contract serializer.
        /// </summary>
        private async Task<T> ExecuteCapturedMethod<T>(Func<Task<T>> mapperFunc, string tag, string captureName)
        {
            var capture = CaptureUtil.Get(captureName);
            if (capture.PlayingBack(tag))
            {
                return capture.DataContractDeserializeObject<T>(capture.ReadPlayback(tag));
            }
            var result = await mapperFunc.Invoke();
            if (capture.Capturing(tag))
            {
                capture.WriteCapture(tag, capture.DataContractSerializeObject(result));
            }

            return result;
        }
        /// <summary>
        /// Any null in the details chain gives null, which never equals 134, so jobs whose details
        /// failed to load are never matched.
        /// </summary>
        private bool IsOneDriveJob(Job job)
        {
            return (job?.JobDetails?.Job?.JobDetail?.GeneralInfo?.Subclient?.ApplicationId) == 134;
        }
        /// <summary>
        /// Returns true only when the subclient ApplicationId equals 137; a missing link in the
        /// chain gives false.
        /// </summary>
        private bool IsExchangeJob(Job job)
        {
            return (job?.JobDetails?.Job?.JobDetail?.GeneralInfo?.Subclient?.ApplicationId) == 137;
        }
        /// <summary>
        /// Returns true only when the subclient ApplicationId equals 78; a missing link in the
        /// chain gives false.
        /// </summary>
        private bool IsSharepointJob(Job job)
        {
            return (job?.JobDetails?.Job?.JobDetail?.GeneralInfo?.Subclient?.ApplicationId) == 78;
        }
        /// <summary>
        /// Returns null when any link of the details chain is missing.
        /// </summary>
        private int? GetSubclientId(Job job)
        {
            return (job?.JobDetails?.Job?.JobDetail?.GeneralInfo?.Subclient?.SubclientId);
        }
        /// <summary>
        /// Returns null when any link of the details chain is missing; CollectEndpointData passes
        /// this value as the id in the Office365 endpoint URLs.
        /// </summary>
        private int? GetClientId(Job job)
        {
            return (job?.JobDetails?.Job?.JobDetail?.GeneralInfo?.Subclient?.ClientId);
        }
        /// <summary>
        /// A null response yields an empty list, so callers can filter the result without null
        /// checks.
        /// </summary>
        private async Task<List<OneDriveUser>> GetOneDriveUsers(int subclientId)
        {
            var endpoint = $"/V4/Office365/OneDrive/{subclientId}/Users?propertyLevel=AllProperties";
            var response = await ExecuteGetRequest<ListOfOneDriveUsersResponse>(endpoint);
            var resourceDetails = response?.Users ?? new List<OneDriveUser>();

            return resourceDetails;
        }
        /// <summary>
        /// A null response or null Mailboxes list yields an empty list.
        /// </summary>
        private async Task<List<ExchangeMailbox>> GetExchangeMailboxes(int subclientId)
        {
            var endpoint = $"/V4/Office365/Exchange/{subclientId}/Mailboxes?propertyLevel=AllProperties";
            var response = await ExecuteGetRequest<ListOfExchangeMailboxesResponse>(endpoint);
            var resourceDetails = response?.Mailboxes ?? new List<ExchangeMailbox>();

            return resourceDetails;
        }
        /// <summary>
        /// A null response or null Sites list yields an empty list.
        /// </summary>
        private async Task<List<SharepointSite>> GetSharepointSites(int subclientId)
        {
            var endpoint = $"/V4/Office365/Sharepoint/{subclientId}/Sites?propertyLevel=AllProperties";
            var response = await ExecuteGetRequest<ListOfSharepointSitesResponse>(endpoint);
            var resourceDetails = response?.Sites ?? new List<SharepointSite>();

            return resourceDetails;
        }
        /// <summary>
        /// Returns an empty list instead of throwing when the request fails after its retries, so a
        /// single job's failed items never stop the endpoint splitting. The response either carries
        /// a CSV table or a structured list, and both are mapped to entity and reason pairs.
        /// </summary>
        private async Task<List<FailedItem>> GetFailedItems(long jobId)
        {
            var result = new List<FailedItem>();
            var endpoint = $"/Job/{jobId}/FailedItems";

            ListOfFailedItems response = new ListOfFailedItems();
            try
            {
                response = await ExecuteGetRequest<ListOfFailedItems>(endpoint);
            }
            catch (Exception ex)
            {
                Logger.LogDomError($"Failed to get failed items for job ID {jobId}: {ex.Message}");
                return result;
            }

            if (response.IsFailedItemsCSV && response.FailedItemsCsv != null)
            {
                // Columns are located by header name; without a User column no rows are read and
                // the result stays empty.
                int userColIndex = response.FailedItemsCsv.Columns.IndexOf("User");
                int failReasonColIndex = response.FailedItemsCsv.Columns.IndexOf("Fail Reason");

                foreach (var row in response.FailedItemsCsv.Rows)
                {
                    // Rows too short to hold the User cell are skipped, while a missing or short
                    // Fail Reason cell gives an empty reason.
                    if (userColIndex >= 0 && row.Row.Count > userColIndex)
                    {
                        var userName = row.Row[userColIndex];
                        var failReason = failReasonColIndex >= 0 && row.Row.Count > failReasonColIndex ? row.Row[failReasonColIndex] : string.Empty;
                        result.Add(new FailedItem
                        {
                            Entity = userName,
                            FailureReason = failReason
                        });
                    }
                }
                return result;
            }
            else
            {
                // Non-CSV responses use the structured FailedItems list, or an empty list when it
                // is null.
                return response?.FailedItems ?? new List<FailedItem>();
            }
        }
        /// <summary>
        /// Collects endpoint data for Exchange, SharePoint, and OneDrive jobs
        /// by querying endpoint APIs and creating separate job instances for each entity.
        /// </summary>
        /// <param name="jobs">List of jobs that already have basic endpoint summary information</param>
        /// <returns>Modified list with endpoint-specific job data and original jobs removed</returns>
        private async Task<List<Job>> CollectEndpointData(List<Job> jobs)
        {
            // Split originals are collected here and later removed from jobs by JobId, while
            // newJobs gathers the clones plus every job kept unchanged.
            var jobsToRemove = new List<Job>();
            var newJobs = new List<Job>();

            foreach (var job in jobs)
            {
                if (IsOneDriveJob(job))
                {
                    // Get OneDrive specific job details
                    var subclientId = GetSubclientId(job);
                    var clientId = GetClientId(job);
                    // Without a client id or job id no endpoint lookup is possible, so the job is
                    // kept unchanged.
                    if (!clientId.HasValue || job.JobSummary == null || job.JobSummary.JobId == null)
                    {
                        newJobs.Add(job);
                        continue;
                    }
                    var failedItems = await GetFailedItems(job.JobSummary.JobId);
                    // Only users with status INCLUDED_IN_BACKUP produce clones; if none qualify,
                    // the original job falls through and is kept.
                    var oneDriveUsers = (await GetOneDriveUsers(clientId.Value)).Where(u => u.Status == "INCLUDED_IN_BACKUP").ToList();

                    if (oneDriveUsers.Any())
                    {
                        // Example: three included users turn one job into three jobs that all keep
                        // the original JobId.
                        jobsToRemove.Add(job);
                        foreach (var user in oneDriveUsers)
                        {
                            // Clone original OneDrive job and update the entity names
                            var newJob = CloneJob(job);
                            newJob.JobSummary.DestinationClient.DisplayName = user.EmailAddress;
                            newJob.JobSummary.SubClientName = "OneDrive Account";
                            // Failures are matched on the user's Name, while the display name
                            // shown is the email address.
                            SetEndpointJobStatus(newJob, failedItems, user.Name);
                            newJobs.Add(newJob);
                        }
                        continue;
                    }
                }
                else if (IsExchangeJob(job))
                {
                    // Get Exchange specific job details
                    var subclientId = GetSubclientId(job);
                    var clientId = GetClientId(job);
                    // Same guard as the first branch: without a client id or job id the job is
                    // kept unchanged.
                    if (!clientId.HasValue || job.JobSummary == null || job.JobSummary.JobId == null)
                    {
                        newJobs.Add(job);
                        continue;
                    }
                    var failedItems = await GetFailedItems(job.JobSummary.JobId);
                    // Only mailboxes with status INCLUDED_IN_BACKUP produce clones; with none, the
                    // original job is kept.
                    var exchangeMailboxes = (await GetExchangeMailboxes(clientId.Value))
                                            .Where(u => u.Status == "INCLUDED_IN_BACKUP")
                                            .ToList();

                    if (exchangeMailboxes.Any())
                    {
                        jobsToRemove.Add(job);
                        foreach (var user in exchangeMailboxes)
                        {
                            // Clone original Exchange job and update the entity names
                            var newJob = CloneJob(job);
                            newJob.JobSummary.DestinationClient.DisplayName = user.EmailAddress;
                            newJob.JobSummary.SubClientName = "Exchange Mailbox";
                            // Mailbox failures are matched on the same email address that is set
                            // as the display name.
                            SetEndpointJobStatus(newJob, failedItems, user.EmailAddress);
                            newJobs.Add(newJob);
                        }
                        continue;
                    }
                }
                else if (IsSharepointJob(job))
                {
                    // Get SharePoint specific job details
                    var subclientId = GetSubclientId(job);
                    var clientId = GetClientId(job);
                    // Same guard as the first branch: without a client id or job id the job is
                    // kept unchanged.
                    if (!clientId.HasValue || job.JobSummary == null || job.JobSummary.JobId == null)
                    {
                        newJobs.Add(job);
                        continue;
                    }
                    var failedItems = await GetFailedItems(job.JobSummary.JobId);
                    // Only sites with status INCLUDED_IN_BACKUP produce clones; with none, the
                    // original job is kept.
                    var sharepointSites = (await GetSharepointSites(clientId.Value))
                                            .Where(u => u.Status == "INCLUDED_IN_BACKUP")
                                            .ToList();

                    if (sharepointSites.Any())
                    {
                        jobsToRemove.Add(job);
                        foreach (var site in sharepointSites)
                        {
                            // Clone original SharePoint job and update the entity names
                            var newJob = CloneJob(job);
                            newJob.JobSummary.DestinationClient.DisplayName = site.Name;
                            newJob.JobSummary.SubClientName = "Sharepoint Site";
                            // Site failures are matched on the site Name, which is also the
                            // display name.
                            SetEndpointJobStatus(newJob, failedItems, site.Name);
                            newJobs.Add(newJob);
                        }
                        continue;
                    }
                }

                // Add the original job when it was not replaced by endpoint jobs
                newJobs.Add(job);
            }
            // Removes every job whose JobId equals that of a split job, so other entries with the
            // same JobId are dropped too; the clones share that JobId but are not in jobs yet.
            jobs.RemoveAll(x => jobsToRemove
                .Where(y =>
                {
                    return y.JobSummary != null && y.JobSummary.JobId != null;
                })
                .Select(y =>
                {
                    return y.JobSummary.JobId;
                }).Contains(x.JobSummary.JobId));
            // The originals kept are still in jobs: only the endpoint jobs are added.
            jobs.AddRange(newJobs.Except(jobs));
            // The input list is modified in place and also returned.
            return jobs;

        }

        /// <summary>
        /// Marks the job Failed with the reason from the first failed item whose Entity equals
        /// clientName ignoring case; with no match the status copied from the original job is left
        /// as it was.
        /// </summary>
        private void SetEndpointJobStatus(Job job, List<FailedItem> failedItems, string clientName)
        {
            var item = failedItems.FirstOrDefault(f => f.Entity.Equals(clientName, StringComparison.OrdinalIgnoreCase));
            if (item != null)
            {
                job.JobSummary.Status = "Failed";
                job.JobSummary.PendingReason = item.FailureReason;
            }
        }

        /// <summary>
        /// A JSON round trip yields a deep copy, so changing one clone's JobSummary does not change
        /// the original or the other clones; members Json.NET does not serialize are not carried
        /// over.
        /// </summary>
        private Job CloneJob(Job job)
        {
            var json = JsonConvert.SerializeObject(job);
            return JsonConvert.DeserializeObject<Job>(json);
        }
    }
}
