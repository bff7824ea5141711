/*
 * Wraps a remote REST API behind IApiRepository, turning region, activity, policy and source
 * queries into HTTP calls on one shared HttpClient, with retry loops and JSON parsing. Activity
 * reads run from GetActivities or GetActivitiesOptimized into GetActivitiesFromApi, then into a
 * region or no-region path. That path either posts the time range once or walks cursor pages
 * through AggregatePagedActivityAsync and the raw POST helper. Most reads pass through
 * ExecuteCapturedMethod, so a capture store chosen from the options can record results or replay
 * them instead of calling the API. The POST helpers set no headers themselves; they send whatever
 * DefaultRequestHeaders the shared client holds, which ConfigureHttpRequestHeaders rewrites on
 * every GET attempt.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using CohesityHelios.Common;
using CohesityHelios.Dto;
using CohesityHelios.IoC.Common;
using CohesityHelios.IoC.Repositories;
using Microsoft.Extensions.Caching.Memory;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Activity = CohesityHelios.Dto.Activity;

namespace CohesityHelios.Dal
{
    /// <summary>
    /// Keeps no per-call state beyond the fields below; relative paths such as "/v2/mcm/..." are
    /// resolved against the injected client's BaseAddress, which also prefixes the URLs in log
    /// messages.
    /// </summary>
    public class ApiRepository : IApiRepository
    {
        /// <summary>
        /// Shared options instance that the constructor and GetMaxRegionsPerCall also write into,
        /// so those changes are visible to anything else holding it.
        /// </summary>
        private readonly ApiRepositoryOptions _options;
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Length in microseconds of each time window GetActivitiesOptimized requests; fixed at
        /// construction.
        /// </summary>
        private readonly long _offsetUsecs;
        private readonly IConnectorLogger _logger;
        /// <summary>
        /// Page size sent as pagination.limit and the count at which IsApiLimitReached treats a
        /// window as possibly truncated.
        /// </summary>
        private readonly int _maxApiLimit;
        /// <summary>
        /// Forces paginated activity reads on in the options, derives the window length and page
        /// size, and sets the process-wide TLS protocol.
        /// </summary>
        public ApiRepository(HttpClient httpClient,
            IMemoryCache cache,
            ApiRepositoryOptions options,
            IConnectorLogger logger)
        {
            _httpClient = httpClient;
            _options = options;
            _logger = logger;
            if (_options != null)
            {
                // With this set, both activity paths take the paged branch unless the option is
                // switched off after construction.
                _options.UsePagination = true;
            }
            // BackupChunkSize is scaled by the constant into microseconds, so every window
            // GetActivitiesOptimized sends has this length except a shortened last one.
            _offsetUsecs = _options.BackupChunkSize * CohesityHelios.Common.Constants.ApiConstants.ChunkSizeOneSecondInMicroseconds;
            // An unset MaxApiLimit of 0 falls back to 999; any other value is used as given, and a
            // negative one makes the pager omit the limit field.
            _maxApiLimit = _options.MaxApiLimit == 0 ? 999 : _options.MaxApiLimit;
            // ServicePointManager is static, so this pins TLS 1.2 for every connection in the
            // process that honours it, not only for this client.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }
        /// <summary>
        /// Sends requestParams as JSON and returns the body unparsed, so the pager can read both
        /// the cursor and the activities from one string. A 401 ends at once with a credentials
        /// exception; any other failure is logged and retried immediately, up to five counted
        /// attempts.
        /// </summary>
        private async Task<string> ExecutePostBodyRequestRawAsync(string methodUrl, object requestParams, CancellationToken token)
        {
            int retryCount = 0;
            do
            {
                try
                {
                    // Content is rebuilt on each pass because disposing the request message at the
                    // end of the using block also disposes its content.
                    var content = new StringContent(JsonConvert.SerializeObject(requestParams), Encoding.UTF8, "application/json");
                    using (var request = new HttpRequestMessage(HttpMethod.Post, methodUrl) { Content = content })
                    {
                        _logger.LogInfo($"Executing API POST request (raw) with the URL: {_httpClient.BaseAddress}{methodUrl}.{Environment.NewLine}");
                        using (var response = await _httpClient.SendAsync(request, token))
                        {
                            if (response.IsSuccessStatusCode)
                            {
                                return await response.Content.ReadAsStringAsync();
                            }

                            // A 504 waits ten seconds in HandleRetryAsync; continue jumps straight
                            // to the while test and skips retryCount++, so gateway timeouts do not
                            // use up one of the five attempts.
                            if (response.StatusCode == HttpStatusCode.GatewayTimeout)
                            {
                                await HandleRetryAsync(methodUrl, retryCount);
                                continue;
                            }

                            // Any other non-success status becomes an exception carrying the
                            // numeric status, which the catch below inspects.
                            throw await CreateExceptionFromResponse(response);
                        }
                    }
                }
                catch (CohesityHeliosException credEx)
                {
                    // An exception thrown inside a catch clause is not caught by the sibling
                    // catch, so this leaves the loop at once; the original status exception is not
                    // attached.
                    if (credEx.StatusCode == 401)
                    {
                        throw new Exception("The given client credentials were not valid.");
                    }

                    var error = $"Error while trying to execute a POST request (raw) for {methodUrl}. Retries: {retryCount}. Error: {credEx.Message}";
                    _logger.LogError(error);
                }
                catch (Exception ex)
                {
                    var error = $"Error while trying to execute a POST request (raw) for {methodUrl}. Retries: {retryCount}. Error: {ex.Message}";
                    _logger.LogError(error);
                }
                retryCount++;
            }
            while (retryCount < 5);
            // Reached only after five counted failures.
            throw new Exception($"Retry attempts to {methodUrl} ended");
        }

        // Paginated aggregator: uses cursor-based pagination (body field `pagination`) and `nextCursor`
        private async Task<ActivityResponse> AggregatePagedActivityAsync(string methodUrl, ActivityRequest baseRequest, CancellationToken token)
        {
            var aggregated = new ActivityResponse();
            string cursor = null;
            var pageIndex = 0;
            // Bounds the loop if the server keeps returning cursors; it is compared with pageIndex
            // at the bottom of each pass.
            var maxPages = 10000; // safety cap
            var pageSize = _maxApiLimit;
            // page only numbers the log lines, while pageIndex drives the cap; both advance once
            // per pass.
            var page = 0;
            do
            {
                page++;
                var paginationObj = new JObject();
                // With a negative _maxApiLimit no limit field is sent.
                if (pageSize > 0)
                    paginationObj["limit"] = pageSize;
                if (!string.IsNullOrEmpty(cursor))
                    paginationObj["nextCursor"] = cursor;

                // put the plain time filter at the root (no extra wrapper)
                JObject bodyObj = JObject.FromObject(baseRequest ?? new ActivityRequest());

                // Assigning after FromObject replaces any pagination property the request itself
                // serialized.
                bodyObj["pagination"] = paginationObj;

                // Each page runs the raw helper's own retry loop, so one page can use up to five
                // counted attempts before the whole aggregation fails.
                var rawJson = await ExecutePostBodyRequestRawAsync(methodUrl, bodyObj, token);

                // An empty or whitespace body ends paging with whatever has been gathered.
                if (!string.IsNullOrWhiteSpace(rawJson))
                {
                    try
                    {
                        // JObject.Parse throws a JsonReaderException, which is a JsonException,
                        // when the body is not a JSON object, for instance a whole reply encoded
                        // as a JSON string; that case drops to the fallback below.
                        var jobj = JObject.Parse(rawJson);
                        // Null when either the pagination or the nextCursor token is absent, which
                        // ends the loop after this page.
                        cursor = jobj.SelectToken("pagination.nextCursor")?.ToString();

                        var parsed = ParseJson<ActivityResponse>(rawJson);
                        var parsedCount = parsed?.activity?.Count ?? 0;
                        var reqHint = baseRequest ?? new ActivityRequest();
                        _logger.LogInfo($"Page {page}: returned {parsedCount} activities for range {UsecToDateTime(reqHint)}.");
                        if (parsed != null && parsed.activity?.Count > 0)
                        {
                            aggregated.activity.AddRange(parsed.activity);
                        }
                        // Breaking here also skips the page-cap check for the final page.
                        if (string.IsNullOrEmpty(cursor))
                        {
                            break;
                        }
                    }
                    catch (JsonException)
                    {
                        // ParseJson unwraps a string-encoded body before deserializing; no cursor
                        // is read from it, so paging stops after this page is added.
                        var parsed = ParseJson<ActivityResponse>(rawJson);
                        var parsedCount = parsed?.activity?.Count ?? 0;
                        var reqHint = baseRequest ?? new ActivityRequest();
                        _logger.LogInfo($"Page {page} (parse fallback): returned {parsedCount} activities for range {UsecToDateTime(reqHint)}.");
                        if (parsed != null && parsed.activity?.Count > 0)
                        {
                            aggregated.activity.AddRange(parsed.activity);
                        }
                        break;
                    }
                }
                else
                {
                    break;
                }

                pageIndex++;
                // With maxPages at 10,000 this throws once page 10,001 has been added and still
                // returned a cursor; the activities gathered so far are not returned.
                if (pageIndex > maxPages)
                    throw new Exception("Exceeded maximum number of pagination pages.");
            } while (!string.IsNullOrEmpty(cursor));

            return aggregated;
        }
        private Capture GetCapture()
        {
            // Playback is mapped to Capture, so playback and capture use the same named capture
            // store.
            if (_options.Capture == Capture.Capture || _options.Capture == Capture.Playback)
            {
                return Capture.Capture;
            }
            return _options.Capture;
        }
        /// <summary>
        /// Deserializes a response body, first unwrapping it when the whole body is a JSON string
        /// literal whose text is itself JSON.
        /// </summary>
        private T ParseJson<T>(string json) where T : class, new()
        {
            var processedJson = json;

            // Handle the case where entire response is a JSON string
            if (processedJson.StartsWith("\""))
            {
                // For example, a body that is the JSON string "{\"regions\":[]}" becomes the text
                // {"regions":[]}, which the next line deserializes; the check reads the first
                // character as is, so leading whitespace skips the unwrap.
                processedJson = JsonConvert.DeserializeObject<string>(processedJson);
            }
            return JsonConvert.DeserializeObject<T>(processedJson);
        }
        /// <summary>
        /// Rebuilds the URI and headers on each attempt and retries up to five counted attempts,
        /// but rethrows at once for 400, 401, 403 and 500. No cancellation token reaches the
        /// request or the ten-second waits.
        /// </summary>
        public async Task<T> ExecuteGetRequestAsync<T>(string methodUrl, Dictionary<string, string> requestParams, Dictionary<string, string> customHeaders) where T : class, new()
        {
            int retryCount = 0;
            _logger.LogInfo($"Executing API GET request with the URL: {_httpClient.BaseAddress}{methodUrl}.{Environment.NewLine}");
            do
            {
                try
                {
                    var requestUri = ConstructRequestUri(methodUrl, requestParams);
                    // Headers go onto the shared client's DefaultRequestHeaders, so they also
                    // apply to later POSTs from this instance and to any other request using the
                    // same client.
                    ConfigureHttpRequestHeaders(customHeaders);

                    using (var response = await _httpClient.GetAsync(requestUri))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            return await ProcessSuccessfulResponse<T>(response);
                        }

                        // As in the POST helpers, a 504 delays and then skips the increment, so it
                        // is not counted as an attempt.
                        if (response.StatusCode == HttpStatusCode.GatewayTimeout)
                        {
                            await HandleRetryAsync(requestUri, retryCount);
                            continue;
                        }

                        throw await CreateExceptionFromResponse(response);
                    }
                }
                catch (CohesityHeliosException ex)
                {
                    // Unlike the POST helpers, status errors are split: 400, 401, 403 and 500
                    // propagate unchanged, while others such as 404, 429 or 502 are logged and
                    // retried.
                    if (IsRetryStatusCode(ex.StatusCode))
                    {
                        _logger.LogError($"Error while trying to execute a GET request for {methodUrl}. Retries: {retryCount}. Error: {ex.Message}");
                    }
                    else
                    {
                        throw;
                    }
                }
                catch (Exception ex)
                {
                    // Non-status exceptions, for instance a failed connection, are logged and
                    // retried.
                    _logger.LogError($"Error while trying to execute a GET request for {methodUrl}. Retries: {retryCount}. Error: {ex.Message}");
                }
                retryCount++;
            }
            while (retryCount < 5);

            throw new Exception($"Retry attempts to {methodUrl} ended");
        }
        /// <summary>
        /// Posts requestParams as application/x-www-form-urlencoded and deserializes the reply
        /// through ParseJson; its retry, 504 and 401 handling match ExecutePostBodyRequestRawAsync.
        /// </summary>
        public async Task<T> PostFormUrlEncodedContentAsync<T>(string methodUrl, Dictionary<string, string> requestParams, CancellationToken token) where T : class, new()
        {
            int retryCount = 0;
            do
            {
                try
                {
                    var content = new FormUrlEncodedContent(requestParams);
                    using (var request = new HttpRequestMessage(HttpMethod.Post, methodUrl) { Content = content })
                    {
                        _logger.LogInfo($"Executing API POST request with the URL: {_httpClient.BaseAddress}{methodUrl}.{Environment.NewLine}");
                        using (var response = await _httpClient.SendAsync(request, token))
                        {
                            if (response.IsSuccessStatusCode)
                            {
                                var responseString = await response.Content.ReadAsStringAsync();
                                return ParseJson<T>(responseString);
                            }

                            if (response.StatusCode == HttpStatusCode.GatewayTimeout)
                            {
                                await HandleRetryAsync(methodUrl, retryCount);
                                continue;
                            }

                            throw await CreateExceptionFromResponse(response);
                        }
                    }
                }
                catch (CohesityHeliosException credEx)
                {
                    if (credEx.StatusCode == 401)
                    {
                        throw new Exception("The given client credentials were not valid.");
                    }

                    var error = $"Error while trying to execute a POST request for {methodUrl}. Retries: {retryCount}. Error: {credEx.Message}";
                    _logger.LogError(error);
                }
                catch (Exception ex)
                {
                    var error = $"Error while trying to execute a POST request for {methodUrl}. Retries: {retryCount}. Error: {ex.Message}";
                    _logger.LogError(error);
                }
                retryCount++;
            }
            while (retryCount < 5);
            throw new Exception($"Retry attempts to {methodUrl} ended");
        }
        // as object in body
        public async Task<T> ExecutePostBodyRequestAsync<T>(string methodUrl, object requestParams, CancellationToken token) where T : class, new()
        {
            int retryCount = 0;
            do
            {
                try
                {
                    var content = new StringContent(JsonConvert.SerializeObject(requestParams), Encoding.UTF8, "application/json");
                    using (var request = new HttpRequestMessage(HttpMethod.Post, methodUrl) { Content = content })
                    {
                        _logger.LogInfo($"Executing API POST request with the URL: {_httpClient.BaseAddress}{methodUrl}.{Environment.NewLine}");
                        using (var response = await _httpClient.SendAsync(request, token))
                        {
                            if (response.IsSuccessStatusCode)
                            {
                                var responseString = await response.Content.ReadAsStringAsync();
                                return ParseJson<T>(responseString);
                            }

                            if (response.StatusCode == HttpStatusCode.GatewayTimeout)
                            {
                                await HandleRetryAsync(methodUrl, retryCount);
                                continue;
                            }

                            throw await CreateExceptionFromResponse(response);
                        }
                    }
                }
                catch (CohesityHeliosException credEx)
                {
                    if (credEx.StatusCode == 401)
                    {
                        throw new Exception("The given client credentials were not valid.");
                    }

                    var error = $"Error while trying to execute a POST request for {methodUrl}. Retries: {retryCount}. Error: {credEx.Message}";
                    _logger.LogError(error);
                }
                catch (Exception ex)
                {
                    var error = $"Error while trying to execute a POST request for {methodUrl}. Retries: {retryCount}. Error: {ex.Message}";
                    _logger.LogError(error);
                }
                retryCount++;
            }
            while (retryCount < 5);
            throw new Exception($"Retry attempts to {methodUrl} ended");
        }

        /// <summary>
        /// True for every status except 500, 400, 401 and 403; so 404 gives true and is retried,
        /// while 403 gives false and is rethrown by the GET helper.
        /// </summary>
        private bool IsRetryStatusCode(int statusCode)
        {
            return statusCode != 500 && statusCode != 400 && statusCode != 401 && statusCode != 403;
        }

        /// <summary>
        /// Values are form-encoded and keys are used as given: {"a":"x y","b":"1"} with "/path"
        /// gives "/path?a=x+y&amp;b=1". A null or empty dictionary returns the URL untouched, and
        /// the pair order follows dictionary enumeration.
        /// </summary>
        private string ConstructRequestUri(string baseUrl, Dictionary<string, string> queryParams)
        {
            if (queryParams == null || !queryParams.Any())
            {
                return baseUrl;
            }

            var queryString = queryParams
                .Select(p => $"{p.Key}={System.Web.HttpUtility.UrlEncode(p.Value)}")
                .Aggregate((current, next) => $"{current}&{next}");

            return $"{baseUrl}?{queryString}";
        }

        private void ConfigureHttpRequestHeaders(Dictionary<string, string> customHeaders)
        {
            // Clear removes every default header, including any set elsewhere on this client,
            // before the key, Accept and custom headers are added again.
            _httpClient.DefaultRequestHeaders.Clear();
            _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("ApiKey", _options.ApiKey);
            _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Accept", "application/json");

            foreach (var header in customHeaders ?? new Dictionary<string, string>())
            {
                // TryAddWithoutValidation skips header-format checks, so custom values are sent as
                // written.
                _httpClient.DefaultRequestHeaders.TryAddWithoutValidation(header.Key, header.Value);
            }
        }

        /// <summary>
        /// ConfigureAwait(false) lets the continuation run on any thread; the body goes through
        /// ParseJson like the POST replies.
        /// </summary>
        private async Task<T> ProcessSuccessfulResponse<T>(HttpResponseMessage response) where T : class, new()
        {
            var actualStringResult = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            return ParseJson<T>(actualStringResult);
        }

        /// <summary>
        /// Waits a fixed ten seconds on every attempt; retryCount only feeds the log, shown
        /// one-based, so retryCount 0 logs [1].
        /// </summary>
        private async Task HandleRetryAsync(string requestUri, int retryCount)
        {
            var delay = 10;
            var retryAttempt = retryCount + 1;
            _logger.LogInfo($"{DateTime.UtcNow:o}: Delay for {delay}, and retry count [{retryAttempt}] for {requestUri}");
            await Task.Delay(TimeSpan.FromSeconds(delay));
        }

        /// <summary>
        /// Copies the body and response headers into the exception so catch blocks can branch on
        /// StatusCode; the message carries the numeric status, for example (404).
        /// </summary>
        private async Task<Exception> CreateExceptionFromResponse(HttpResponseMessage response)
        {
            var responseData = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);

            return new CohesityHeliosException(
                $"The HTTP status code of the response was not expected ({(int)response.StatusCode}).",
                (int)response.StatusCode,
                responseData,
                headers,
                null);
        }

        /// <summary>
        /// In playback for the tag, returns the stored value and never calls mapperFunc; otherwise
        /// runs the call and, when capturing that tag, stores the result. Stored values round-trip
        /// through the capture's DataContract serialize and deserialize methods.
        /// </summary>
        private async Task<T> ExecuteCapturedMethod<T>(Func<Task<T>> mapperFunc, string tag, string captureName)
        {
            var capture = CaptureUtil.Get(captureName);

            if (capture.PlayingBack(tag))
            {
                return capture.DataContractDeserializeObject<T>(capture.ReadPlayback(tag));
            }

            var result = await mapperFunc();

            if (capture.Capturing(tag))
            {
                capture.WriteCapture(tag, capture.DataContractSerializeObject(result));
            }

            return result;
        }

        /// <summary>
        /// With ignoreCaptureMode and CollectInAllRegions, fetches live and bypasses the capture
        /// store; with CollectInAllRegions false, uses the configured list whatever
        /// ignoreCaptureMode says; otherwise wraps the live call for capture or playback.
        /// </summary>
        public async Task<RegionResponse> GetRegions(bool ignoreCaptureMode = false)
        {
            if (ignoreCaptureMode && _options.CollectInAllRegions)
            {
                return await ExecuteGetRequestAsync<RegionResponse>("/v2/mcm/dms/regions", null, null);
            }
            else if (_options.CollectInAllRegions == false)
            {
                return await GetRegionsFromServerProperty();
            }
            return await ExecuteCapturedMethod(
                async () => await ExecuteGetRequestAsync<RegionResponse>("/v2/mcm/dms/regions", null, null), CohesityHelios.Common.Constants.CaptureTags.TagRegions, GetCapture().ToString());
        }

        /// <summary>
        /// A missing response or region list gives an empty list, not null.
        /// </summary>
        private async Task<List<string>> GetRegionsIds()
        {
            var regions = await GetRegions();
            return regions?.regions?.Select(x => x.id)?.ToList() ?? new List<string>();
        }

        /// <summary>
        /// A negative setting is clamped to 0 and written back to the options; 0 means all regions
        /// go in one call.
        /// </summary>
        private int GetMaxRegionsPerCall()
        {
            if (_options.MaxRegionsPerCall < 0)
            {
                _options.MaxRegionsPerCall = 0;
            }
            return _options.MaxRegionsPerCall;
        }

        /// <summary>
        /// Builds regions from the RegionsToCollect text, one id per line, setting only the id:
        /// "a\r\n  b \n\n" gives ids "a" and "b". A missing option gives an empty list, and a parse
        /// failure is logged and returns the regions added so far.
        /// </summary>
        private async Task<RegionResponse> GetRegionsFromServerProperty()
        {
            RegionResponse result = new RegionResponse
            {
                regions = new List<Region>()
            };

            try
            {
                if (_options == null || string.IsNullOrWhiteSpace(_options.RegionsToCollect))
                {
                    return result;
                }

                var ids = _options.RegionsToCollect
                    .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => s.Trim())
                    .Where(s => !string.IsNullOrWhiteSpace(s))
                    .ToList();

                foreach (var id in ids)
                {
                    result.regions.Add(new Region { id = id });
                }

                // log how many regions were parsed
                _logger.LogInfo($"Using {result.regions.Count} regions from server property.");
            }
            catch (Exception ex)
            {
                _logger.LogError("Error parsing RegionsToCollect option: " + ex.Message);
            }
            // Task.FromResult only adapts the synchronous result to the async signature.
            return await Task.FromResult(result);
        }

        // Helper method to check if API limit was reached
        private bool IsApiLimitReached(ActivityResponse response)
        {
            // A count equal to the limit counts as reached, because a full page may mean more data
            // was left out: with the default 999, 999 activities trigger it and 998 do not.
            return response.activity.Count >= _maxApiLimit;
        }

        // Helper method to convert microseconds to DateTime
        private string UsecToDateTime(long timeInMicroseconds)
        {
            // Divides down to milliseconds, truncating, then formats in UTC without fractions:
            // 1,500,123 µs becomes 1,500 ms and prints as 00:00:01 past the epoch.
            var dateTimeOffset = DateTimeOffset.FromUnixTimeMilliseconds(timeInMicroseconds / 1000);
            var utcDateTime = dateTimeOffset.UtcDateTime;
            return utcDateTime.ToString("yyyy-MM-dd HH:mm:ss");
        }

        private string UsecToDateTime(ActivityRequest activityRequest)
        {
            // Renders a request as "from to to" for log lines.
            return UsecToDateTime(activityRequest.fromTimeUsecs) + " to " + UsecToDateTime(activityRequest.toTimeUsecs);
        }

        // Helper method to clone ActivityRequest
        private ActivityWithTotalRequest CloneActivityRequest(ActivityRequest activityRequest)
        {
            // Copies only the two time bounds; the count and timing fields are filled in later by
            // GetActivitiesOptimized.
            return new ActivityWithTotalRequest
            {
                fromTimeUsecs = activityRequest.fromTimeUsecs,
                toTimeUsecs = activityRequest.toTimeUsecs
            };
        }

        public async Task<ActivityResponse> GetActivities(ActivityRequest activityRequest)
        {
            // Convenience overload that passes GetActivitiesFromApi for both delegates.
            return await GetActivities(activityRequest, GetActivitiesFromApi, GetActivitiesFromApi);
        }

        public async Task<ActivityResponse> GetActivities(ActivityRequest activityRequest, Func<ActivityRequest, Task<ActivityResponse>> getActivityInitially, Func<ActivityWithTotalRequest, Task<ActivityResponse>> getActivityOptimized)
        {
            // The initial delegate covers the whole range, and the original request is stamped on
            // the result so callers can tell which range it holds.
            ActivityResponse result = await getActivityInitially(activityRequest);
            result.activityRequest = activityRequest;
            return result;
        }

        public async Task<ActivityResponse> GetActivitiesOptimized(ActivityRequest activityRequest, Func<ActivityWithTotalRequest, Task<ActivityResponse>> getActivityMethod)
        {
            // Splits the range into consecutive windows of _offsetUsecs, fetches each through
            // getActivityMethod, and joins the activities while recording each window's count and
            // time in subActivityRequests. With an offset of 100 over 0..250, the windows are
            // 0–100, 100–200 and 200–250, and the remaining duration goes 250, 150, 50, 0.
            // Adjacent windows share a boundary value.
            var result = new ActivityResponse();
            long offsetUsecs = _offsetUsecs; // Initial time range
            long fromTimeUsecs = activityRequest.fromTimeUsecs;
            long remainingDurationUsecs = activityRequest.toTimeUsecs - activityRequest.fromTimeUsecs;
            var totalRequestTesting = new Stopwatch();

            Console.WriteLine(UsecToDateTime(activityRequest) + " BEGIN");
            totalRequestTesting.Start();
            while (remainingDurationUsecs > 0)
            {
                var requestTesting = new Stopwatch();
                ActivityWithTotalRequest subActivityRequest = CloneActivityRequest(activityRequest);
                subActivityRequest.fromTimeUsecs = fromTimeUsecs;
                subActivityRequest.toTimeUsecs = subActivityRequest.fromTimeUsecs + offsetUsecs;

                // Ensure we do not go beyond the original toTimeUsecs
                if (subActivityRequest.toTimeUsecs > activityRequest.toTimeUsecs)
                {
                    // The last window is cut back to the end and offsetUsecs shrunk to its length,
                    // so the remaining duration reaches exactly zero.
                    subActivityRequest.toTimeUsecs = activityRequest.toTimeUsecs;
                    offsetUsecs = subActivityRequest.toTimeUsecs - subActivityRequest.fromTimeUsecs;
                }

                fromTimeUsecs += offsetUsecs;
                remainingDurationUsecs -= offsetUsecs;

                requestTesting.Start();
                var response = await getActivityMethod(subActivityRequest);
                requestTesting.Stop();

                // Handle API limit reached
                if (IsApiLimitReached(response))
                {
                    // A window returning _maxApiLimit or more activities aborts the whole range:
                    // nothing collected so far is returned, and the message asks for a smaller
                    // chunk setting.
                    _logger.LogDomError(($"The API limit was reached for the request during the aoptimization: {subActivityRequest.fromTimeUsecs} to {subActivityRequest.toTimeUsecs} . " + $"The number of activities returned was {response.activity.Count}. The data collection for this connector was stopped to avoid losing data."));
                    throw new Exception("You need to reduce the BackupChunkOverride to a lower value. It was identified that we reached the limit of the Cohesity API for the range " + UsecToDateTime(subActivityRequest));
                }

                // The count and elapsed time stay on the window record that is kept in the result.
                subActivityRequest.totalActivities = response?.activity?.Count ?? 0;
                subActivityRequest.totalRequestTimeTotalMilliseconds = requestTesting.ElapsedMilliseconds;

                result.subActivityRequests.Add(subActivityRequest);

                if (response != null && response.activity?.Count > 0)
                {
                    result.activity.AddRange(response.activity);
                }
                _logger.LogDomInfo($"Request: {UsecToDateTime(subActivityRequest)}. Duration: {requestTesting.ElapsedMilliseconds} ms. Total activities: {subActivityRequest.totalActivities}");
                requestTesting = null;
                subActivityRequest = null;
            }

            // Silent whenever the loop covers the range exactly; a range whose end precedes its
            // start skips the loop and arrives here with a negative remainder.
            if (remainingDurationUsecs != 0)
            {
                _logger.LogDomError($"Error: Duration must be zero. More details: {UsecToDateTime(activityRequest)} Total Duration: {activityRequest.toTimeUsecs - activityRequest.fromTimeUsecs} Total Duration in the end: {remainingDurationUsecs}");
            }

            totalRequestTesting.Stop();
            Console.WriteLine($"{UsecToDateTime(activityRequest)} END in {totalRequestTesting.Elapsed.TotalMilliseconds} ms");
            return result;
        }

        // Main method to get activities
        public async Task<ActivityResponse> GetActivitiesFromApi(ActivityRequest activityRequest)
        {
            // UseRegion picks the path; both paths build a new response with a fresh activity
            // list.
            return await (_options.UseRegion
            ? GetActivitiesWithRegion(activityRequest)
            : GetActivitiesNoRegion(activityRequest));
        }

        private async Task<ActivityResponse> GetActivitiesWithRegion(ActivityRequest activityRequest)
        {
            return await GetActivitiesWithRegionSingleTask(activityRequest);
        }

        /// <summary>
        /// Queries activities per batch of region ids and merges them. A MaxRegionsPerCall of 0
        /// sends all ids in one call, while a positive value splits them: ids a,b,c,d,e with 2 give
        /// three calls, regionIds=a,b then c,d then e. Ids are joined with commas and appended to
        /// the URL without encoding.
        /// </summary>
        private async Task<ActivityResponse> GetActivitiesWithRegionSingleTask(ActivityRequest activityRequest)
        {
            ActivityResponse result = new ActivityResponse
            {
                activity = new List<Activity>()
            };

            var ids = await GetRegionsIds();

            int max = GetMaxRegionsPerCall();

            if (max <= 0)
            {
                // Wrapping the list in a one-element array lets the single-call case reuse the
                // loop body; with no ids the call still goes out with an empty regionIds value.
                var single = new[] { ids };
                foreach (var idBatch in single)
                {
                    var regionsToSearch = string.Join(",", idBatch);
                    // Only the time bounds are copied, so other fields on the caller's request are
                    // not sent on this path.
                    var localRequest = new ActivityRequest
                    {
                        fromTimeUsecs = activityRequest.fromTimeUsecs,
                        toTimeUsecs = activityRequest.toTimeUsecs
                    };

                    Selrifen.ManagedAPI.Logger.LogInfo(string.Format("Pulling jobs SingleTask from the regions {0}, Max regions per call: {1}", regionsToSearch, max));
                    var activitiesEndpoint = "/v2/mcm/data-protect/objects/activity?regionIds=" + regionsToSearch;
                    ActivityResponse response;
                    // Paged and unpaged calls both use the capture tag "Activities", and so does
                    // every batch.
                    if (_options != null && _options.UsePagination)
                    {
                        //For simplicity, pass the base request and reuse paginated aggregator
                        response = await ExecuteCapturedMethod(
                            async () => await AggregatePagedActivityAsync(activitiesEndpoint, localRequest, CancellationToken.None),
                            "Activities",
                            GetCapture().ToString());
                    }
                    else
                    {
                        response = await ExecuteCapturedMethod(
                        async () => await ExecutePostBodyRequestAsync<ActivityResponse>(activitiesEndpoint, localRequest, CancellationToken.None),
                        "Activities",
                        GetCapture().ToString());
                    }

                    // A batch with a null activity list adds nothing instead of failing.
                    if (response.activity != null)
                    {
                        result.activity.AddRange(response.activity);
                    }

                    var jobsFound = response.activity?.Count ?? 0;
                    Selrifen.ManagedAPI.Logger.LogInfo(jobsFound > 0 ? $"Jobs found: {jobsFound}" : $"No jobs found");
                }

                return result;
            }

            // Use LINQ to split into batches of `max` regions each
            IEnumerable<IEnumerable<string>> batches = ids
                .Select((id, index) => new { id, index })
                .GroupBy(x => x.index / max)
                .Select(group => group.Select(x => x.id));

            foreach (var idBatch in batches)
            {
                var regionsToSearch = string.Join(",", idBatch);
                var localRequest = new ActivityRequest
                {
                    fromTimeUsecs = activityRequest.fromTimeUsecs,
                    toTimeUsecs = activityRequest.toTimeUsecs
                };

                Selrifen.ManagedAPI.Logger.LogInfo($"Pulling jobs SingleTask from the regions {regionsToSearch}, Max regions per call: {max}");
                var activitiesEndpoint = "/v2/mcm/data-protect/objects/activity?regionIds=" + regionsToSearch;
                ActivityResponse response;
                if (_options != null && _options.UsePagination)
                {
                    //For simplicity, pass the base request and reuse paginated aggregator
                    response = await ExecuteCapturedMethod(
                        async () => await AggregatePagedActivityAsync(activitiesEndpoint, localRequest, CancellationToken.None),
                        "Activities",
                        GetCapture().ToString());
                }
                else
                {
                    response = await ExecuteCapturedMethod(
                   async () => await ExecutePostBodyRequestAsync<ActivityResponse>(activitiesEndpoint, localRequest, CancellationToken.None),
                   "Activities",
                   GetCapture().ToString());
                }

                if (response.activity != null)
                {
                    result.activity.AddRange(response.activity);
                }

                var jobsFound = response.activity?.Count ?? 0;
                Selrifen.ManagedAPI.Logger.LogInfo(jobsFound > 0 ? $"Jobs found: {jobsFound}" : $"No jobs found");
            }

            return result;
        }
        private async Task<ActivityResponse> GetActivitiesNoRegion(ActivityRequest activityRequest)
        {
            // Sends the caller's whole request object to the activity endpoint without a region
            // filter; failures are logged and rethrown, so the caller still gets the original
            // exception.
            ActivityResponse result = new ActivityResponse
            {
                activity = new List<Activity>()
            };

            try
            {
                Selrifen.ManagedAPI.Logger.LogInfo($"Pulling jobs (no region)...");
                var activitiesEndpoint = "/v2/mcm/data-protect/objects/activity";
                ActivityResponse response;

                if (_options != null && _options.UsePagination)
                {
                    response = await ExecuteCapturedMethod(
                        async () => await AggregatePagedActivityAsync(activitiesEndpoint, activityRequest, CancellationToken.None),
                        "Activities",
                        GetCapture().ToString());
                }
                else
                {
                    response = await ExecuteCapturedMethod(
                        async () => await ExecutePostBodyRequestAsync<ActivityResponse>(activitiesEndpoint, activityRequest, CancellationToken.None),
                        "Activities",
                        GetCapture().ToString());
                }

                if (response.activity != null)
                {
                    result.activity.AddRange(response.activity);
                }

                var jobsFound = response.activity?.Count ?? 0;
                Selrifen.ManagedAPI.Logger.LogInfo(jobsFound > 0 ? $"Jobs found: {jobsFound}" : $"No jobs found");
            }
            catch (Exception ex)
            {
                Selrifen.ManagedAPI.Logger.LogDomError("Failed to pull jobs. Error: " + ex.Message);
                throw;
            }

            return result;
        }

        public async Task<PoliciesResponse> GetPolicies()
        {
            // Captured GET with no query or custom headers; in playback no request is sent.
            return await ExecuteCapturedMethod(async () => await ExecuteGetRequestAsync<PoliciesResponse>("/v2/mcm/data-protect/policies", null, null),
                                               CohesityHelios.Common.Constants.CaptureTags.TagPolicies, GetCapture().ToString());
        }

        public async Task<SourcesResponse> GetSources()
        {
            // Same pattern for sources, under their own capture tag.
            return await ExecuteCapturedMethod(async () => await ExecuteGetRequestAsync<SourcesResponse>("/v2/mcm/data-protect/sources", null, null),
                                               CohesityHelios.Common.Constants.CaptureTags.TagSources, GetCapture().ToString());
        }
    }
}
