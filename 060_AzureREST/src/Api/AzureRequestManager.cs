/*
 * Sends authenticated GET and POST calls to Azure REST endpoints, retries failed attempts, and
 * turns known harmless error responses into empty results. Each request method builds a full URL
 * for logging and matching. It gets a message with a bearer token from GetHttpRequestMessageAsync,
 * then loops up to the configured number of attempts, sleeping between them through ProcessDelay.
 * The token, its expiry and the resource it was issued for live in three fields shared by every
 * call, and Authenticate replaces them when a call targets another base address. A final failure
 * becomes either a logged skip, when settings allow it, or an exception for the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Selrifen.ManagedAPI.Extensions;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using AzureREST.Api.ResponseModels;
using AzureREST.Api.Models;
using AzureREST.Helper;
using AzureREST.Exceptions;
using System.IO;

namespace AzureREST.Api
{
    public class AzureRequestManager : IAzureRequestManager
    {
        private readonly AzureRequestManagerSettings _apiSettings;
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Cached token response. With the two fields below it, this is the single token state that
        /// IsAuthenticated checks and Authenticate overwrites, so only one resource's token is held
        /// at a time.
        /// </summary>
        private GetAuthTokenRsp _apiAccessTokenRsp;
        /// <summary>
        /// Expiry of the cached token, compared against DateTime.UtcNow. An expiry not later than
        /// now forces a new token request.
        /// </summary>
        private DateTime _tokenExpiresOn;
        /// <summary>
        /// Resource the cached token was issued for, which is the base address text from
        /// GetHttpRequestMessageAsync. A call to any other base address counts as unauthenticated.
        /// </summary>
        private string _authorizedOnApiResourceName;

        public Uri DefaultBaseAddress { get; set; }
        public Uri LogAnalyticsUri { get; set; }
        public string AzurePortalUrl { get; set; }
        /// <summary>
        /// Only TestConnection changes behaviour here. It turns off the shortcuts that map
        /// DisallowedOperation, FeatureNotSupportedForAccount and not-found responses to empty
        /// results, so those errors go on to the retry, skip or throw paths.
        /// </summary>
        public AzureRestBackupUpdateType BackupUpdateType { get; set; }
        public string CostManagementClientType { get; private set; }

        public AzureRequestManager(AzureRequestManagerSettings apiSettings, AzureRestBackupUpdateType backupUpdateType)
        {
            _apiSettings = apiSettings;
            // Both URL settings must be absolute URIs; otherwise the Uri constructor throws, so a
            // bad setting fails at construction.
            DefaultBaseAddress = new Uri(_apiSettings.AzureManagementUrl);
            LogAnalyticsUri = new Uri(_apiSettings.LogAnalyticsUrl);
            AzurePortalUrl = _apiSettings.AzurePortalUrl;
            // A blank or whitespace setting falls back to a fixed client type name.
            CostManagementClientType = string.IsNullOrWhiteSpace(_apiSettings.CostManagementClientType)
                ? "SelrifenAzure-Default"
                : _apiSettings.CostManagementClientType;
            // One client serves every attempt. A request that runs past the 180-second timeout
            // surfaces as an exception, which the request loops catch and retry like a network
            // failure.
            _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(180) };

            // Assigns the process-wide ServicePointManager protocol setting, limiting it to TLS
            // 1.2 and 1.3.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12
                                                    | SecurityProtocolType.Tls13;
        }

        /// <summary>
        /// Requests a client-credentials token for the given resource unless a valid one for that
        /// exact resource is cached, then reports whether the cache is valid.
        /// </summary>
        public async Task<bool> Authenticate(string apiResourceName)
        {
            if (IsAuthenticated(apiResourceName))
            {
                return true;
            }
            // Anonymous object that ToKeyValue flattens into form fields, since ExecutePostRequest
            // defaults to form URL encoding.
            var requestData = new
            {
                grant_type = "client_credentials",
                client_id = _apiSettings.ClientId,
                client_secret = _apiSettings.ClientSecret,
                resource = apiResourceName
            };
            // isAuthRequired is false so the token call does not try to authenticate itself, and
            // the login URL replaces the management base address. If the call is skipped under
            // SkipFailedApiEndpointsWithWarnings, an empty response object comes back and the
            // check below reports failure.
            dynamic responseData = await ExecutePostRequest<GetAuthTokenRsp>(
                $"{_apiSettings.TenantId}/oauth2/token",
                requestData,
                isAuthRequired: false,
                customBaseAddress: new Uri(_apiSettings.LoginUrl),
                customSecondsRetryWait: 5);
            _apiAccessTokenRsp = responseData;
            // expires_on is read as seconds since the Unix epoch; for example, 3600 gives one hour
            // past the epoch.
            _tokenExpiresOn = DateTimeOffset.Parse("1970-01-01T00:00:00Z").DateTime.AddSeconds(_apiAccessTokenRsp.expires_on);
            _authorizedOnApiResourceName = apiResourceName;

            // Re-checked rather than assumed, so an empty or already expired token counts as a
            // failure.
            bool isAuthenticated = IsAuthenticated(apiResourceName);

            // log
            if (isAuthenticated)
            {
                Selrifen.ManagedAPI.Logger.LogInfo($"Authentication complete for the next resource: {apiResourceName}{Environment.NewLine}");
            }
            else
            {
                Selrifen.ManagedAPI.Logger.LogDomWarn($"Authentication failed for the next resource: {apiResourceName}{Environment.NewLine}");
            }

            return isAuthenticated;
        }

        /// <summary>
        /// Sends a POST and returns the parsed body, an empty T for tolerated errors or skipped
        /// endpoints, or throws. customSecondsRetryWait replaces the common retry wait for non-429
        /// failures only.
        /// </summary>
        public async Task<T> ExecutePostRequest<T>(string methodUrl, object requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null, Uri customBaseAddress = null, PostContentType postContentType = PostContentType.FormUrlEncodedContent, int? customSecondsRetryWait = null) where T : class, new()
        {
            int retryCount = 0;
            // A non-positive setting falls back to five attempts.
            int retryLimit = _apiSettings.RetryCount > 0 ? _apiSettings.RetryCount : 5;
            T result = new T();
            // In Uri mode, requestParams must be a Dictionary<string, string>, and values go into
            // the query string without URL encoding. For example, {a=1, b=2} becomes "&a=1&b=2",
            // the Substring drops the leading ampersand, and the URL gains "?a=1&b=2". A form body
            // is still built below by the default branch.
            if (postContentType == PostContentType.Uri)
            {
                string getFilterFromJson =
                    ((Dictionary<string, string>)(dynamic)requestParams).Aggregate(new StringBuilder(""), (sb, prop) => sb.Append("&" + prop.Key + "=" + prop.Value)).ToString();
                getFilterFromJson = getFilterFromJson.Substring(1, getFilterFromJson.Length - 1);
                methodUrl += "?" + getFilterFromJson;
            }
            // Used for logging, endpoint matching and error text. GetHttpRequestMessageAsync
            // addresses the request itself by joining the same base address text with methodUrl.
            string fullApiEndpointUrl = $"{customBaseAddress ?? DefaultBaseAddress}{methodUrl}";
            // Set just before parsing a success body, so the catch block can tell a parse failure
            // from a transport failure.
            bool isParsingResponse = false;
            // currentContentString and statusCode keep the last attempt's values for the skip
            // check and error text after the loop. statusCode stays 0 if no response ever arrived.
            string currentContentString = string.Empty;
            int statusCode = 0;
            // The loop makes exactly retryLimit attempts unless it returns, throws or breaks
            // first. Because ++retryCount runs before the test, a limit of 5 runs the body for
            // retryCount 0 through 4.
            do
            {
                try
                {
                    IDictionary<string, string> prop = requestParams.ToKeyValue();
                    Selrifen.ManagedAPI.Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Post request through Azure REST API with the " +
                        $"next URL: {fullApiEndpointUrl}{Environment.NewLine}");

                    HttpContent content = null;
                    // ApplicationJson serializes the original object and drops null properties.
                    // Every other mode, Uri included, sends the flattened key-value pairs as a
                    // form body.
                    switch (postContentType)
                    {
                        case PostContentType.FormUrlEncodedContent:
                            content = new FormUrlEncodedContent(prop);
                            break;
                        case PostContentType.ApplicationJson:
                            string contentParams = JsonConvert.SerializeObject(requestParams, Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                            content = new StringContent(contentParams, Encoding.UTF8, "application/json");
                            break;
                        default:
                            content = new FormUrlEncodedContent(prop);
                            break;
                    }
                    using (var request = await GetHttpRequestMessageAsync(HttpMethod.Post, customBaseAddress, methodUrl, isAuthRequired, defaultHeaders, content))
                    {
                        using (var response = await _httpClient.SendAsync(request))
                        {
                            // Response and content headers are merged into one dictionary for
                            // exceptions and delay logs. A content header overwrites a response
                            // header with the same name.
                            var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);
                            if (response.Content != null && response.Content.Headers != null)
                            {
                                foreach (var responseHeader in response.Content.Headers)
                                {
                                    headers[responseHeader.Key] = responseHeader.Value;
                                }
                            }
                            currentContentString = await response.Content.ReadAsStringAsync();
                            statusCode = (int)response.StatusCode;
                            if (response.IsSuccessStatusCode)
                            {
                                isParsingResponse = true;
                                result = ParseJson<T>(currentContentString);
                                return result;
                            }
                            else if (BackupUpdateType != AzureRestBackupUpdateType.TestConnection  
                                && response.StatusCode == HttpStatusCode.BadRequest 
                                && currentContentString.Contains(@"""code"":""DisallowedOperation""", StringComparison.InvariantCultureIgnoreCase)
                                && !fullApiEndpointUrl.Contains(@"/providers/Microsoft.RecoveryServices/vaults", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Reached outside TestConnection for a 400 whose body carries the
                                // DisallowedOperation code. Recovery Services vault URLs are
                                // excluded and go on to the retry and failure branches.
                                Selrifen.ManagedAPI.Logger.LogDomInfo(
                                    $"Azure REST API returned Disallowed Operation response for request with URL: {fullApiEndpointUrl}.{Environment.NewLine}{currentContentString}");
                                return new T();
                            }
                            else if (BackupUpdateType != AzureRestBackupUpdateType.TestConnection
                                && response.StatusCode == HttpStatusCode.NotFound
                                && currentContentString.Contains(@"""code"":""ResourceNotFound""", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Only a 404 with the ResourceNotFound code is tolerated here; any
                                // other 404 is retried like a common failure.
                                Selrifen.ManagedAPI.Logger.LogDomInfo(
                                    $"Azure REST API returned Resource Not Found response for request with URL: {fullApiEndpointUrl}.{Environment.NewLine}{currentContentString}");
                                return new T();
                            }
                            else if (IsNonRetryableStatusCode(statusCode))
                            {
                                // 401 and 403 are never retried. The endpoint is skipped if
                                // settings allow; otherwise the AzureException reaches the caller
                                // through the catch block's rethrow.
                                if (ShouldSkipFailedApiEndpointWithWarning(fullApiEndpointUrl, response.StatusCode, currentContentString))
                                {
                                    return new T();
                                }

                                throw CreateAzureException(response.StatusCode, fullApiEndpointUrl, currentContentString, headers);
                            }
                            else if (statusCode == 429 && retryCount + 1 < retryLimit)
                            {
                                // A 429 waits as long as the response headers ask plus two
                                // seconds, or the configured 429 wait. On the last attempt a 429
                                // skips this branch and reaches the final else.
                                int retryAfterSeconds = Resolve429RetryWaitSeconds(response);
                                ProcessDelay(fullApiEndpointUrl, retryCount, response, currentContentString, headers, "Too Many Requests (429)", retryAfterSeconds);
                            }
                            else if (retryCount + 1 < retryLimit)
                            {
                                // The wait is the custom, then configured, then 30-second value,
                                // though ProcessDelay prefers a Retry-After delta from the
                                // response when present.
                                ProcessDelay(fullApiEndpointUrl, retryCount, response, currentContentString, headers, $"{response.StatusCode} ({(int)response.StatusCode})", (customSecondsRetryWait ?? _apiSettings.SecondsRetryWaitForCommon) ?? 30);
                            }
                            else
                            {
                                // The last attempt failed with an HTTP error, so it is skipped or
                                // thrown here instead of reaching the generic exception after the
                                // loop.
                                if (ShouldSkipFailedApiEndpointWithWarning(fullApiEndpointUrl, response.StatusCode, currentContentString))
                                {
                                    return new T();
                                }
                                throw CreateAzureException(response.StatusCode, fullApiEndpointUrl, currentContentString, headers);
                            }
                        }
                    }
                    content.Dispose();
                }
                catch (Exception ex)
                {
                    // AzureException is the code's own final verdict and goes straight to the
                    // caller. Any other exception, such as a network error or a timeout, is
                    // retried, except one raised while parsing a successful response.
                    if (ex is AzureException)
                    {
                        throw;
                    }
                    // A successful response whose body cannot be parsed is not sent again; the
                    // code after the loop skips or fails the endpoint as after the last attempt.
                    if (isParsingResponse)
                    {
                        break;
                    }

                    // Transport errors and timeouts arrive here with statusCode still holding the
                    // last response's code, or 0 if none arrived.
                    string exceptionMsg = CommonMethods.GetDefaultExceptionMessage(ex);

                    // No wait happens when the last recorded status was 401, 403 or 429. With
                    // statusCode 0 the wait always applies.
                    if (!IsNonRetryableStatusCode(statusCode) && statusCode != 429)
                    {
                        ProcessDelay(fullApiEndpointUrl, retryCount, null, exceptionMsg, null, string.Empty, (customSecondsRetryWait ?? _apiSettings.SecondsRetryWaitForCommon) ?? 30);
                    }
                }
            } while (++retryCount < retryLimit);
            // Reached after a parse failure or once every attempt ended in a caught exception. The
            // generic Exception thrown below is not an AzureException.
            if (ShouldSkipFailedApiEndpointWithWarning(fullApiEndpointUrl, statusCode, currentContentString))
            {
                return new T();
            }
            var error = $"Unable to get data from Azure API endpoint with URL: '{fullApiEndpointUrl}' after {retryLimit} retries.{Environment.NewLine}{currentContentString}";
            throw new Exception(error);
        }

        /// <summary>
        /// GET counterpart of ExecutePostRequest with the same attempt count and skip rules. It
        /// adds XML parsing, a FeatureNotSupportedForAccount shortcut and tolerance of any 404. Its
        /// retry wait always comes from settings.
        /// </summary>
        public async Task<T> ExecuteGetRequest<T>(string methodUrl, Dictionary<string, string> requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null, Uri customBaseAddress = null, ApiFormat apiFormat = ApiFormat.Json, bool encodeParams = true) where T : class, new()
        {
            int retryCount = 0;
            int retryLimit = _apiSettings.RetryCount > 0 ? _apiSettings.RetryCount : 5;
            T result = new T();

            methodUrl = methodUrl.TrimStart('/');
            if (requestParams != null && requestParams.Any())
            {
                // Values are URL-encoded only when encodeParams is true, and keys never are.
                // {filter="a b"} becomes "filter=a+b" once the leading ampersand is removed.
                string paramStr =
                    requestParams.Aggregate(new StringBuilder(""), (sb, prop) => sb.Append("&" + prop.Key + "=" + (encodeParams ? HttpUtility.UrlEncode(prop.Value) : prop.Value))).ToString();
                paramStr = paramStr.Substring(1, paramStr.Length - 1);
                methodUrl = methodUrl + "?" + paramStr;
            }
            string fullApiEndpointUrl = $"{(customBaseAddress ?? DefaultBaseAddress).ToString().TrimEnd('/')}/{methodUrl}";
            bool isParsingResponse = false;
            string currentContentString = string.Empty;
            int statusCode = 0;

            do
            {
                try
                {
                    Selrifen.ManagedAPI.Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Get request through Azure REST API with the next URL: {fullApiEndpointUrl}{Environment.NewLine}");

                    using (var request = await GetHttpRequestMessageAsync(HttpMethod.Get, customBaseAddress, methodUrl, isAuthRequired, defaultHeaders))
                    {
                        using (var response = await _httpClient.SendAsync(request))
                        {
                            var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);
                            if (response.Content != null && response.Content.Headers != null)
                            {
                                foreach (var responseHeader in response.Content.Headers)
                                {
                                    headers[responseHeader.Key] = responseHeader.Value;
                                }
                            }
                            currentContentString = await response.Content.ReadAsStringAsync();
                            statusCode = (int)response.StatusCode;
                            if (response.IsSuccessStatusCode)
                            {
                                isParsingResponse = true;
                                // Any format other than Json goes to the XML serializer.
                                return apiFormat == ApiFormat.Json ? ParseJson<T>(currentContentString) : ParseXml<T>(currentContentString);
                            }
                            else if (BackupUpdateType != AzureRestBackupUpdateType.TestConnection
                                && response.StatusCode == HttpStatusCode.BadRequest 
                                && currentContentString.Contains(@"""code"":""DisallowedOperation""", StringComparison.InvariantCultureIgnoreCase)
                                && !fullApiEndpointUrl.Contains(@"/providers/Microsoft.RecoveryServices/vaults", StringComparison.InvariantCultureIgnoreCase))
                            {
                                return LogAndReturnDefault<T>("Disallowed Operation", fullApiEndpointUrl, currentContentString);
                            }
                            else if (BackupUpdateType != AzureRestBackupUpdateType.TestConnection
                                        && response.StatusCode == HttpStatusCode.BadRequest
                                        && currentContentString.Contains(@"""code"":""FeatureNotSupportedForAccount""", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Also outside TestConnection only: a 400 carrying the
                                // FeatureNotSupportedForAccount code is logged as information and
                                // returns an empty T.
                                return LogAndReturnDefault<T>("Feature Not Supported For Account", fullApiEndpointUrl, currentContentString);
                            }
                            else if (BackupUpdateType != AzureRestBackupUpdateType.TestConnection
                                && response.StatusCode == HttpStatusCode.NotFound)
                            {
                                // Outside TestConnection, any 404 becomes an empty result logged
                                // as a warning, whatever the error code in the body.
                                return LogAndReturnDefault<T>("Resource Not Found", fullApiEndpointUrl, currentContentString, true);
                            }
                            else if (IsNonRetryableStatusCode(statusCode))
                            {
                                if (ShouldSkipFailedApiEndpointWithWarning(fullApiEndpointUrl, response.StatusCode, currentContentString))
                                {
                                    return new T();
                                }

                                throw CreateAzureException(response.StatusCode, fullApiEndpointUrl, currentContentString, headers);
                            }
                            else if (statusCode == 429 && retryCount + 1 < retryLimit)
                            {
                                int retryAfterSeconds = Resolve429RetryWaitSeconds(response);
                                ProcessDelay(fullApiEndpointUrl, retryCount, response, currentContentString, headers, "Too Many Requests (429)", retryAfterSeconds);
                            }
                            else if (retryCount + 1 < retryLimit)
                            {
                                // Unlike POST, there is no per-call override: the wait is the
                                // configured common value or 30, or a Retry-After delta from the
                                // response.
                                ProcessDelay(fullApiEndpointUrl, retryCount, response, currentContentString, headers, $"{response.StatusCode} ({(int)response.StatusCode})", _apiSettings.SecondsRetryWaitForCommon ?? 30);
                            }
                            else
                            {
                                if (ShouldSkipFailedApiEndpointWithWarning(fullApiEndpointUrl, response.StatusCode, currentContentString))
                                {
                                    return new T();
                                }
                                // Logged before throwing, so the status and body reach the domain
                                // log even if the caller handles the exception.
                                Selrifen.ManagedAPI.Logger.LogDomInfo($"HTTP status code: {response.StatusCode} ({(int)response.StatusCode}). URL: {fullApiEndpointUrl}.{Environment.NewLine}{currentContentString}");
                                throw CreateAzureException(response.StatusCode, fullApiEndpointUrl, currentContentString, headers);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (ex is AzureException)
                    {
                        throw;
                    }
                    // A successful response whose body cannot be parsed is not sent again; the
                    // code after the loop skips or fails the endpoint as after the last attempt.
                    if (isParsingResponse)
                    {
                        break;
                    }

                    string exceptionMsg = CommonMethods.GetDefaultExceptionMessage(ex);

                    if (!IsNonRetryableStatusCode(statusCode) && statusCode != 429)
                    {
                        ProcessDelay(fullApiEndpointUrl, retryCount, null, exceptionMsg, null, string.Empty, _apiSettings.SecondsRetryWaitForCommon ?? 30);
                    }
                }
            } while (++retryCount < retryLimit);
            if (ShouldSkipFailedApiEndpointWithWarning(fullApiEndpointUrl, statusCode, currentContentString))
            {
                return new T();
            }
            var error = $"Unable to get data from Azure API endpoint with URL: {fullApiEndpointUrl} after {retryLimit} retries.{Environment.NewLine}{currentContentString}";
            Selrifen.ManagedAPI.Logger.LogDomInfo(error);
            throw new Exception(error);
        }

        /// <summary>
        /// Only 401 and 403 are final at once. Every other failing status, 5xx and 429 included,
        /// goes through the retry branches.
        /// </summary>
        private static bool IsNonRetryableStatusCode(int statusCode)
        {
            return statusCode == 401 || statusCode == 403;
        }

        /// <summary>
        /// Carries the numeric status, raw body and merged headers for callers to inspect; the
        /// message itself holds only the status and URL.
        /// </summary>
        private static AzureException CreateAzureException(HttpStatusCode statusCode, string fullApiEndpointUrl, string responseContent, Dictionary<string, IEnumerable<string>> headers)
        {
            string errorMessage = $"HTTP status code: {statusCode} ({(int)statusCode}). URL: {fullApiEndpointUrl} ";
            return new AzureException(errorMessage, (int)statusCode, responseContent, headers);
        }

        /// <summary>
        /// Maps a missing status to 0, which the other overload treats as no status to report.
        /// </summary>
        private bool ShouldSkipFailedApiEndpointWithWarning(
            string fullApiEndpointUrl,
            HttpStatusCode? statusCode = null,
            string responseContent = null)
        {
            return ShouldSkipFailedApiEndpointWithWarning(
                fullApiEndpointUrl,
                statusCode.HasValue ? (int)statusCode.Value : 0,
                responseContent);
        }

        /// <summary>
        /// Returns true after logging a warning, and only when SkipFailedApiEndpointsWithWarnings
        /// is Yes; callers then return an empty T instead of throwing. A status of 0 or less leaves
        /// the status line out of the warning.
        /// </summary>
        private bool ShouldSkipFailedApiEndpointWithWarning(
            string fullApiEndpointUrl,
            int statusCode,
            string responseContent)
        {
            if (_apiSettings.SkipFailedApiEndpointsWithWarnings != BoolWithDefaultNoEnum.Yes)
            {
                return false;
            }

            string details = statusCode > 0
                ? $"HTTP status code: {statusCode}.{Environment.NewLine}{responseContent ?? string.Empty}"
                : (responseContent ?? string.Empty);

            Selrifen.ManagedAPI.Logger.LogDomWarn(
                $"Azure REST API endpoint with URL: '{fullApiEndpointUrl}' skipped, since unable to get data.{Environment.NewLine}{details}");

            return true;
        }

        /// <summary>
        /// Logs the tolerated response as information, or as a warning when warning is true, and
        /// returns a fresh T so callers get an empty object rather than null.
        /// </summary>
        private T LogAndReturnDefault<T>(string message, string fullApiEndpointUrl, string currentContentString, bool warning = false) where T : class, new()
        {
            string logMessage = $"Azure REST API returned {message} response for request with URL: {fullApiEndpointUrl}.{Environment.NewLine}{currentContentString}";
            if (warning)
            {
                Selrifen.ManagedAPI.Logger.LogDomWarn(logMessage);
            }
            else
            {
                Selrifen.ManagedAPI.Logger.LogDomInfo(logMessage);
            }
            return new T();
        }

        /// <summary>
        /// Logs the reason for the wait, logs headers at verbose level, then blocks the current
        /// thread with Thread.Sleep instead of awaiting.
        /// </summary>
        private void ProcessDelay(string methodUrl, int retryCount, HttpResponseMessage response, string resultText, Dictionary<string, IEnumerable<string>> headers, string reasonText, int customWaitSeconds = 30)
        {
            // A non-positive wait becomes 30 seconds.
            int waitSeconds = customWaitSeconds > 0 ? customWaitSeconds : 30;
            // For 429, the caller has already read every rate-limit header, so waitSeconds is used
            // as is. For other reasons, a Retry-After delta wins: a 503 with a 10-second delta
            // sleeps 10 seconds even when 30 was passed.
            TimeSpan timeToSleep = reasonText == "Too Many Requests (429)" ? new TimeSpan(0, 0, waitSeconds) : response?.Headers?.RetryAfter?.Delta ?? new TimeSpan(0, 0, waitSeconds);
            string printString = string.Empty;
            // The 429 message leaves out the retry number. The message for a caught exception,
            // where response is null, leaves out the HTTP reason.
            if (reasonText == "Too Many Requests (429)")
            {
                printString = $"{DateTime.UtcNow:o}: Delay for {timeToSleep}, to {methodUrl} due '{reasonText}' http error, message is: {resultText}{Environment.NewLine}";
            }
            else if (response != null)
            {
                printString = $"{DateTime.UtcNow:o}: Delay for {timeToSleep}, retry call [{retryCount + 1}] to {methodUrl} due '{reasonText}' http error, message is: {resultText}{Environment.NewLine}";
            }
            else
            {
                printString = $"{DateTime.UtcNow:o}: Delay for {timeToSleep}, retry call [{retryCount + 1}] to {methodUrl}, message is: {resultText}{Environment.NewLine}";
            }

            Selrifen.ManagedAPI.Logger.LogDomInfo(printString);
            if (headers != null && headers.Any())
            {
                StringBuilder headerStrings = new StringBuilder();
                foreach (var header in headers)
                {
                    headerStrings.AppendLine(header.Key + ": " + string.Join(",", header.Value));
                }
                Selrifen.ManagedAPI.Logger.LogVerbose($"Method {methodUrl} response headers: {headerStrings}");
            }

            Thread.Sleep(timeToSleep);
        }

        #region Private Methods

        /// <summary>
        /// Joins the base address text and methodUrl with no separator handling. The base address
        /// text is also the token resource name, so alternating between management and Log
        /// Analytics addresses re-authenticates on each switch.
        /// </summary>
        private async Task<HttpRequestMessage> GetHttpRequestMessageAsync(HttpMethod method, Uri customBaseAddress, string methodUrl, bool isAuthRequired, Dictionary<string, string> headers, HttpContent content = null)
        {
            string apiResourceName = (customBaseAddress ?? DefaultBaseAddress).ToString();
            var request = new HttpRequestMessage(method, apiResourceName + methodUrl)
            {
                Content = content
            };

            // A new token is requested only when the cached one is missing, expired or issued for
            // another resource.
            if (isAuthRequired)
            {
                if (!IsAuthenticated(apiResourceName))
                {
                    await Authenticate(apiResourceName);
                }

                request.Headers.Add("Authorization", $"Bearer {_apiAccessTokenRsp.access_token}");
            }
            if (headers != null && headers.Any())
            {
                foreach (var header in headers)
                {
                    request.Headers.Add(header.Key, header.Value);
                }
            }
            return request;
        }

        /// <summary>
        /// Returns the largest wait in seconds that any rate-limit header asks for, or null when
        /// none gives a positive value. Retry-After is read as a delta, or else as a date measured
        /// from now. The quota reset and cost management headers are then folded in through
        /// MaxWaitSeconds.
        /// </summary>
        private int? GetRetryWaitSecondsFromResponse(HttpResponseMessage response)
        {
            int? retryAfterSeconds = null;

            if (response.Headers.RetryAfter?.Delta.HasValue == true)
            {
                // Fractional seconds round up, so a delta of 2.1 seconds counts as 3.
                retryAfterSeconds = MaxWaitSeconds(retryAfterSeconds, (int)Math.Ceiling(response.Headers.RetryAfter.Delta.Value.TotalSeconds));
            }
            else if (response.Headers.RetryAfter?.Date.HasValue == true)
            {
                // A date already past gives a non-positive difference, which is ignored.
                double retryAfterDateSeconds = (response.Headers.RetryAfter.Date.Value - DateTimeOffset.UtcNow).TotalSeconds;
                if (retryAfterDateSeconds > 0)
                {
                    retryAfterSeconds = MaxWaitSeconds(retryAfterSeconds, (int)Math.Ceiling(retryAfterDateSeconds));
                }
            }

            // Only the first value is read, and only in hh:mm:ss form: "00:01:30" gives 90
            // seconds, and any other form is ignored.
            if (response.Headers.TryGetValues("x-ms-user-quota-resets-after", out var resetAfterValues))
            {
                string resetAfterValue = resetAfterValues.FirstOrDefault();
                if (!string.IsNullOrWhiteSpace(resetAfterValue) &&
                    TimeSpan.TryParseExact(resetAfterValue, @"hh\:mm\:ss", null, out TimeSpan resetAfter))
                {
                    retryAfterSeconds = MaxWaitSeconds(retryAfterSeconds, (int)resetAfter.TotalSeconds);
                }
            }

            // Cost management retry headers are matched by name prefix and suffix. Each positive
            // integer value is a candidate, and the largest wins.
            foreach (var header in response.Headers)
            {
                if (header.Key.StartsWith("x-ms-ratelimit-microsoft.costmanagement-", StringComparison.OrdinalIgnoreCase) &&
                    header.Key.EndsWith("-retry-after", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (var value in header.Value)
                    {
                        if (int.TryParse(value, out int headerRetryAfterSeconds) && headerRetryAfterSeconds > 0)
                        {
                            retryAfterSeconds = MaxWaitSeconds(retryAfterSeconds, headerRetryAfterSeconds);
                        }
                    }
                }
            }

            return retryAfterSeconds;
        }

        /// <summary>
        /// Adds two seconds to any header-derived wait: a 10-second Retry-After and a cost
        /// management header of 25 give 25, so 27 seconds. With no usable header, the configured
        /// 429 wait or 300 seconds is used unchanged.
        /// </summary>
        private int Resolve429RetryWaitSeconds(HttpResponseMessage response)
        {
            int? retryAfterSeconds = GetRetryWaitSecondsFromResponse(response);
            if (retryAfterSeconds.HasValue)
            {
                return retryAfterSeconds.Value + 2;
            }

            return _apiSettings.SecondsRetryWaitFor429 ?? 300;
        }

        /// <summary>
        /// Ignores non-positive candidates, so a zero or negative header value never sets or lowers
        /// the wait.
        /// </summary>
        private static int? MaxWaitSeconds(int? currentMax, int candidateSeconds)
        {
            if (candidateSeconds <= 0)
            {
                return currentMax;
            }

            return currentMax.HasValue
                ? Math.Max(currentMax.Value, candidateSeconds)
                : candidateSeconds;
        }

        /// <summary>
        /// All four must hold: a token response exists, its token is not blank, it expires later
        /// than now, and it was issued for the same resource string.
        /// </summary>
        private bool IsAuthenticated(string apiResourceName)
        {
            return _apiAccessTokenRsp != null
                    && !string.IsNullOrWhiteSpace(_apiAccessTokenRsp.access_token)
                    && _tokenExpiresOn > DateTime.UtcNow
                    && _authorizedOnApiResourceName == apiResourceName;
        }

        #endregion Private Methods

        #region ParsingResponse

        /// <summary>
        /// A body starting with a quote is a JSON string literal wrapping the real JSON, so it is
        /// unwrapped once: a quoted string holding {"a":1} becomes {"a":1} before the second pass.
        /// Parse errors go to the caller's catch block, which stops retrying.
        /// </summary>
        private T ParseJson<T>(string json) where T : class, new()
        {
            string jsonCopy = json;
            if (jsonCopy.StartsWith("\""))
            {
                jsonCopy = JsonConvert.DeserializeObject<string>(jsonCopy);
            }
            return JsonConvert.DeserializeObject<T>(jsonCopy);
        }

        /// <summary>
        /// Deserializes the whole body as T with XmlSerializer. A body that does not match T's XML
        /// shape throws, and the GET loop treats that as a parse failure.
        /// </summary>
        private T ParseXml<T>(string xml) where T : class, new()
        {
            XmlSerializer oXmlSerializer = new XmlSerializer(typeof(T));
            using (var sreader = new StringReader(xml))
            {
                return (T)oXmlSerializer.Deserialize(sreader);
            }
        }

        #endregion ParsingResponse
    }
}
