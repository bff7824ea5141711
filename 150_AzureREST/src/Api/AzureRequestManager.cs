/*
 * Sends GET and POST calls to Azure REST endpoints over one shared HttpClient, retrying failed
 * calls and turning the JSON or XML bodies into typed results. Every request is built by
 * GetHttpRequestMessageAsync, which checks the single cached client-credentials token and calls
 * Authenticate when the token is missing, expired or issued for another resource. Authenticate
 * fetches that token through ExecutePostRequest with authorization turned off. Failures fall into
 * four outcomes: known Azure error codes return an empty new T, 401/403 and last-attempt HTTP
 * errors throw AzureException, other failures wait and retry, and the
 * SkipFailedApiEndpointsWithWarnings setting can turn any terminal failure into a logged warning
 * and an empty result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Xml.Serialization;
using AzureREST.Api.Models;
using AzureREST.Api.ResponseModels;
using AzureREST.Helper;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Newtonsoft.Json;

namespace AzureREST.Api
{
    /// <summary>
    /// Holds one bearer token at a time, so calls that alternate between base addresses keep
    /// replacing it with a fresh token for the other resource.
    /// </summary>
    public class AzureRequestManager : IAzureRequestManager
    {
        public Uri DefaultBaseAddress { get; set; }
        public Uri LogAnalyticsUri { get; set; }
        public string AzurePortalUrl { get; set; }
        /// <summary>
        /// When this is TestConnection, the handlers that turn DisallowedOperation,
        /// FeatureNotSupportedForAccount and not-found responses into empty results are skipped, so
        /// those errors go on to the retry and exception logic.
        /// </summary>
        public AzureRestBackupUpdateType BackupUpdateType { get; set; }
        /// <summary>
        /// Set only by the constructor, which falls back to a fixed default when the setting is
        /// blank or whitespace.
        /// </summary>
        public string CostManagementClientType { get; private set; }
        private readonly AzureRequestManagerSettings _apiSettings;
        private readonly HttpClient _httpClient;
        /// <summary>
        /// The token response, its expiry time and the resource it was issued for are read together
        /// by IsAuthenticated and replaced together by Authenticate.
        /// </summary>
        private GetAuthTokenRsp _apiAccessTokenRsp;
        private DateTime _tokenExpiresOn;
        private string _authorizedOnApiResourceName = null;

        public AzureRequestManager(AzureRequestManagerSettings apiSettings, AzureRestBackupUpdateType backupUpdateType)
        {
            _apiSettings = apiSettings;
            // The Uri constructor throws here if a configured URL is null or malformed, so a bad
            // setting fails at construction rather than on the first request.
            DefaultBaseAddress = new Uri(_apiSettings.AzureManagementUrl);
            LogAnalyticsUri = new Uri(_apiSettings.LogAnalyticsUrl);
            AzurePortalUrl = _apiSettings.AzurePortalUrl;

            CostManagementClientType = string.IsNullOrWhiteSpace(_apiSettings.CostManagementClientType)
                ? "SelrifenAzure-Default"
                : _apiSettings.CostManagementClientType;

            // The 180-second timeout applies to each attempt on its own, so a call that keeps
            // timing out can take up to RetryCount times this plus the waits between attempts.
            _httpClient = new HttpClient
            {
                Timeout = TimeSpan.FromSeconds(180)
            };

            // ServicePointManager is static, so these protocol flags affect the whole process, not
            // only this instance.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // Each construction adds another handler to the static callback, and each handler
            // accepts a certificate only when the SSL policy reported no errors.
            ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Asks for a token only when the cached one is unusable for this resource, and returns
        /// false instead of throwing when the new token still fails the IsAuthenticated check, for
        /// example when it has no access_token.
        /// </summary>
        public async Task<bool> Authenticate(string apiResourceName)
        {
            //return true if already authenticated
            if (IsAuthenticated(apiResourceName))
                return true;

            //authenticate
            var postContent = new
            {
                grant_type = "client_credentials",
                client_id = _apiSettings.ClientId,
                client_secret = _apiSettings.ClientSecret,
                resource = apiResourceName
            };
            // Sends the client-credentials form to the login base address with authorization
            // turned off, which keeps this call from recursing into Authenticate. It uses a
            // 5-second wait between retries instead of the common setting.
            _apiAccessTokenRsp = await ExecutePostRequest<GetAuthTokenRsp>(
                $"{_apiSettings.TenantId}/oauth2/token"
                , postContent
                , false
                , customBaseAddress: new Uri(_apiSettings.LoginUrl)
                , customSecondsRetryWait: 5);

            // expires_on is read as seconds since the Unix epoch. The DateTime taken from a
            // zero-offset DateTimeOffset holds UTC clock time, so it can be compared with
            // DateTime.UtcNow in IsAuthenticated.
            _tokenExpiresOn = DateTimeOffset.Parse("1970-01-01T00:00:00Z").DateTime.AddSeconds(_apiAccessTokenRsp.expires_on);
            _authorizedOnApiResourceName = apiResourceName;

            // Checking again after storing the response catches a token response that came back
            // with an empty access_token or an expiry already in the past.
            var isAuthenticated = IsAuthenticated(apiResourceName);

            if (isAuthenticated)
                Logger.LogInfo("Authentication complete for the next resource: " + apiResourceName + Environment.NewLine);
            else
                Logger.LogDomWarn("Authentication failed for the next resource: " + apiResourceName + Environment.NewLine);

            return isAuthenticated;
        }

        /// <summary>
        /// Returns the parsed body on any 2xx status. It returns an empty new T for the
        /// soft-handled error codes or when skipping is enabled, and otherwise throws
        /// AzureException for HTTP errors or a plain Exception after transport or parse failures.
        /// </summary>
        public async Task<T> ExecutePostRequest<T>(string methodUrl
            , object requestParams
            , bool isAuthRequired = true
            , Dictionary<string, string> defaultHeaders = null
            , Uri customBaseAddress = null
            , PostContentType postContentType = PostContentType.FormUrlEncodedContent
            , int? customSecondsRetryWait = null
        )
            where T : class, new()
        {
            var rez = new T();
            var currentRetryCount = 0;
            // A RetryCount of zero or less falls back to 5 attempts in total. For example, with 5
            // there are at most four waits, and the fifth failed HTTP response throws.
            var retryCount = _apiSettings.RetryCount > 0 ? _apiSettings.RetryCount : 5;

            // In Uri mode requestParams must be a Dictionary<string, string>, or the cast throws
            // before the retry loop starts. Keys and values go into the query unencoded, and the
            // switch below still sends them as a form body through its default branch.
            if (postContentType == PostContentType.Uri)
            {
                //Generate URL instead of FormUrlEncodedContent
                var urlParams =
                    ((Dictionary<string, string>)requestParams)
                        .Aggregate(new StringBuilder(""),
                            (sb, prop) => sb.Append($"&{prop.Key}={prop.Value}"))
                        .ToString();
                // Removes the leading '&' left by the aggregate, so {a=1, b=2} becomes "a=1&b=2".
                // An empty dictionary gives an empty string, and Substring(1, -1) on it throws
                // ArgumentOutOfRangeException.
                urlParams = urlParams.Substring(1, urlParams.Length - 1);
                methodUrl = $"{methodUrl}?{urlParams}";
            }
            // The base Uri and the method path are joined with no separator added. A host-only
            // base Uri ends with '/', so methodUrl is expected not to start with one.
            var url = $"{customBaseAddress ?? DefaultBaseAddress}{methodUrl}";

            var currentContentString = string.Empty;
            var statusCode = 0;
            // Once a 2xx body reaches the parser this flag stays true, so a parse failure ends the
            // loop instead of sending the request again.
            var isParsingResponse = false;
            do
            {
                try
                {
                    // The conversion runs inside the try, so a failure here is handled like a
                    // transport error and leads to a wait and another attempt.
                    var pars = requestParams.ToKeyValue();

                    Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Post request through Azure REST API with the " +
                                              $"next URL: {url}{Environment.NewLine}");

                    HttpContent formContent = null;
                    // The JSON branch serializes requestParams itself and leaves out null
                    // properties. The form branches send the key/value pairs produced above.
                    switch (postContentType)
                    {
                        case PostContentType.FormUrlEncodedContent:
                            formContent = new FormUrlEncodedContent(pars);
                            break;
                        case PostContentType.ApplicationJson:
                            var json = JsonConvert.SerializeObject(requestParams, Formatting.None,
                                new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                            formContent = new StringContent(json, UTF8Encoding.UTF8, "application/json");
                            break;
                        default:
                            formContent = new FormUrlEncodedContent(pars);
                            break;
                    }

                    // A new request and new content are built on each attempt, because a sent
                    // HttpRequestMessage cannot be sent again.
                    using (var request = await GetHttpRequestMessageAsync(HttpMethod.Post, customBaseAddress, methodUrl, isAuthRequired, defaultHeaders, formContent))
                    using (var response = await _httpClient.SendAsync(request))
                    {
                        // Merges message and content headers into one map for logging and for
                        // AzureException. Content headers overwrite message headers that have the
                        // same name.
                        var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);
                        if (response.Content?.Headers != null)
                        {
                            foreach (var header in response.Content.Headers)
                            {
                                headers[header.Key] = header.Value;
                            }
                        }

                        var result = await response.Content.ReadAsStringAsync();
                        currentContentString = result;
                        statusCode = (int)response.StatusCode;

                        if (response.IsSuccessStatusCode)
                        {
                            // The flag is set before parsing, so an exception thrown by ParseJson
                            // is recognised in the catch block as a failure of a successful
                            // response.
                            isParsingResponse = true;
                            rez = ParseJson<T>(currentContentString);
                            return rez;
                        }
                        else
                        {
                            // A DisallowedOperation 400 is treated as final and returns an empty
                            // result, except on Recovery Services vault URLs, where it goes on to
                            // the normal retry path.
                            if (BackupUpdateType != AzureRestBackupUpdateType.TestConnection &&
                                response.StatusCode == HttpStatusCode.BadRequest &&
                                currentContentString.Contains("\"code\":\"DisallowedOperation\"", StringComparison.InvariantCultureIgnoreCase) &&
                                !url.Contains("/providers/Microsoft.RecoveryServices/vaults", StringComparison.InvariantCultureIgnoreCase))
                            {
                                Logger.LogDomInfo($"Azure REST API returned Disallowed Operation response for request with URL: {url}.{Environment.NewLine}{currentContentString}");

                                rez = new T();
                                return rez; // Exit since response contains error which cannot be resolved
                            }

                            // Unlike the GET path, POST handles 404 softly only when the body has
                            // the ResourceNotFound code; any other 404 is retried like other
                            // errors.
                            if (BackupUpdateType != AzureRestBackupUpdateType.TestConnection &&
                                response.StatusCode == HttpStatusCode.NotFound && currentContentString.Contains("\"code\":\"ResourceNotFound\"", StringComparison.InvariantCultureIgnoreCase))
                            {
                                Logger.LogDomInfo($"Azure REST API returned Resource Not Found response for request with URL: {url}.{Environment.NewLine}{currentContentString}");

                                rez = new T();
                                return rez;
                            }

                            // 401 and 403 are never retried: the call is either skipped by setting
                            // or throws at once, whatever attempt this is.
                            if (IsNonRetryableStatusCode(statusCode))
                            {
                                if (ShouldSkipFailedApiEndpointWithWarning(url, response.StatusCode, currentContentString))
                                {
                                    rez = new T();
                                    return rez;
                                }
                                throw CreateAzureException(response.StatusCode, url, currentContentString, headers);
                            }

                            // For 429 the wait comes from the rate-limit headers, or from the 429
                            // setting when they give none. The condition leaves out the last
                            // attempt, which falls through to the throw branch.
                            if (statusCode == 429 && currentRetryCount + 1 < retryCount)
                            {
                                var backoff = Resolve429RetryWaitSeconds(response);
                                ProcessDelay(url, currentRetryCount, response, currentContentString, headers, "Too Many Requests (429)", backoff);
                            }
                            else if (currentRetryCount + 1 < retryCount)
                            {
                                // Other statuses wait for the caller's custom seconds, or
                                // SecondsRetryWaitForCommon, or 30, though ProcessDelay prefers a
                                // Retry-After delta from the response when one is present.
                                ProcessDelay(url, currentRetryCount, response, currentContentString, headers, $"{response.StatusCode} ({(int)response.StatusCode})",
                                    customSecondsRetryWait ?? _apiSettings.SecondsRetryWaitForCommon.GetValueOrDefault(30));
                            }
                            else
                            {
                                // This is the last attempt for a retryable status, so the call
                                // either skips with a warning or throws AzureException, which the
                                // catch block passes through.
                                if (ShouldSkipFailedApiEndpointWithWarning(url, response.StatusCode, currentContentString))
                                {
                                    rez = new T();
                                    return rez;
                                }
                                throw CreateAzureException(response.StatusCode, url, currentContentString, headers);
                            }
                        }
                    }
                    // Reached only after a retry wait, since success and terminal paths return or
                    // throw first; the content for this attempt is released before the next one
                    // builds its own.
                    formContent.Dispose();
                }
                catch (Exception e)
                {
                    // AzureException is thrown on purpose above and passes through without another
                    // attempt. A failed parse of a successful response leaves the loop and goes to
                    // the skip-or-throw code after it.
                    if (e is AzureException e1)
                        throw;

                    //do not resend a successful response whose body cannot be parsed
                    if (isParsingResponse)
                        break;

                    // statusCode still holds the last response seen, if any. A transport failure
                    // that follows a 401, 403 or 429 response therefore gets no wait before the
                    // next attempt.
                    var exceptionMessage = CommonMethods.GetDefaultExceptionMessage(e);

                    //do not increase delay for bad requests
                    if (!IsNonRetryableStatusCode(statusCode) && statusCode != 429)
                        ProcessDelay(url, currentRetryCount, null, exceptionMessage, null, string.Empty
                            , customSecondsRetryWait ?? _apiSettings.SecondsRetryWaitForCommon.GetValueOrDefault(30));
                }

                // The counter rises after each attempt that neither returned nor threw, including
                // attempts that ended in a caught exception.
                currentRetryCount++;
            }
            while (currentRetryCount < retryCount);

            // Reached after transport failures used up all attempts or a 2xx body failed to parse.
            // statusCode is 0 if no response ever arrived, and then the warning shows only the
            // last content.
            if (ShouldSkipFailedApiEndpointWithWarning(url, statusCode, currentContentString))
            {
                rez = new T();
                return rez;
            }

            var message = $"Unable to get data from Azure API endpoint with URL: '{url}' after {retryCount} retries." +
                          $"{Environment.NewLine}{currentContentString}";
            // A plain Exception, not AzureException, so callers can tell exhausted retries apart
            // from HTTP errors.
            throw new Exception(message);
        }

        /// <summary>
        /// Same retry and skip rules as ExecutePostRequest. This version also handles
        /// FeatureNotSupportedForAccount softly, treats every 404 as a warning and an empty result,
        /// can parse XML, and always uses the common retry wait.
        /// </summary>
        public async Task<T> ExecuteGetRequest<T>(string methodUrl
            , Dictionary<string, string> requestParams
            , bool isAuthRequired = true
            , Dictionary<string, string> defaultHeaders = null
            , Uri customBaseAddress = null
            , ApiFormat apiFormat = ApiFormat.Json
            , bool encodeParams = true
        )
            where T : class, new()
        {
            var rez = new T();
            var currentRetryCount = 0;
            var retryCount = _apiSettings.RetryCount > 0 ? _apiSettings.RetryCount : 5;

            // Removing the leading '/' here and the trailing '/' from the base below makes the
            // logged URL have exactly one slash between base and path.
            methodUrl = methodUrl.TrimStart('/');
            if (requestParams != null && requestParams.Any())
            {
                // Only values are URL-encoded, and only when encodeParams is true; keys are used
                // as given. For example, a value "a eq b" becomes "a+eq+b".
                var urlParams =
                    requestParams.Aggregate(new StringBuilder(""),
                                (sb, prop) => sb.Append($"&{prop.Key}={(encodeParams ? HttpUtility.UrlEncode(prop.Value) : prop.Value)}"))
                            .ToString();
                urlParams = urlParams.Substring(1, urlParams.Length - 1);
                methodUrl = $"{methodUrl}?{urlParams}";
            }
            // This string is used for logs, exceptions and the vault check. The request itself is
            // built from the untrimmed base plus methodUrl in GetHttpRequestMessageAsync.
            var url = $"{(customBaseAddress ?? DefaultBaseAddress).ToString().TrimEnd('/')}/{methodUrl}";

            var currentContentString = string.Empty;
            var statusCode = 0;
            var isParsingResponse = false;
            do
            {
                try
                {
                    Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Get request through Azure REST API with the " +
                                              $"next URL: {url}{Environment.NewLine}");

                    using (var request = await GetHttpRequestMessageAsync(HttpMethod.Get, customBaseAddress, methodUrl, isAuthRequired, defaultHeaders))
                    using (var response = await _httpClient.SendAsync(request))
                    {
                        var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);
                        if (response.Content?.Headers != null)
                        {
                            foreach (var header in response.Content.Headers)
                            {
                                headers[header.Key] = header.Value; // Content headers override message headers when present
                            }
                        }

                        var result = await response.Content.ReadAsStringAsync();
                        currentContentString = result;
                        statusCode = (int)response.StatusCode;

                        if (response.IsSuccessStatusCode)
                        {
                            isParsingResponse = true;
                            // apiFormat chooses the parser; any value other than Json goes to the
                            // XmlSerializer path.
                            rez = apiFormat == ApiFormat.Json ? ParseJson<T>(currentContentString) : ParseXml<T>(currentContentString);
                            return rez;
                        }
                        else
                        {
                            // All three soft cases return an empty T only outside TestConnection
                            // mode, so a connection test sees these errors as failures.
                            if (BackupUpdateType != AzureRestBackupUpdateType.TestConnection)
                            {
                                if (response.StatusCode == HttpStatusCode.BadRequest &&
                                    currentContentString.Contains("\"code\":\"DisallowedOperation\"", StringComparison.InvariantCultureIgnoreCase) &&
                                    !url.Contains("/providers/Microsoft.RecoveryServices/vaults", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    rez = LogAndReturnDefault<T>("Disallowed Operation", url, currentContentString);
                                    return rez; // Exit since response contains error which cannot be resolved
                                }

                                if (response.StatusCode == HttpStatusCode.BadRequest &&
                                    currentContentString.Contains("\"code\":\"FeatureNotSupportedForAccount\"", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    rez = LogAndReturnDefault<T>("Feature Not Supported For Account", url, currentContentString);
                                    return rez; // Exit since response contains error which can not be resolved
                                }

                                // Any 404, whatever its body, is logged as a warning and gives an
                                // empty result.
                                if (response.StatusCode == HttpStatusCode.NotFound)
                                {
                                    rez = LogAndReturnDefault<T>("Resource Not Found", url, currentContentString, warning: true);
                                    return rez;
                                }
                            }

                            // 401 and 403 skip or throw at once, the same as in the POST path.
                            if (IsNonRetryableStatusCode(statusCode))
                            {
                                if (ShouldSkipFailedApiEndpointWithWarning(url, response.StatusCode, currentContentString))
                                {
                                    rez = new T();
                                    return rez;
                                }
                                throw CreateAzureException(response.StatusCode, url, currentContentString, headers);
                            }

                            // The 429 wait is worked out from the headers only when another
                            // attempt will follow.
                            if (statusCode == 429 && currentRetryCount + 1 < retryCount)
                            {
                                var backoff = Resolve429RetryWaitSeconds(response);
                                ProcessDelay(url, currentRetryCount, response, currentContentString, headers, "Too Many Requests (429)", backoff);
                            }
                            else if (currentRetryCount + 1 < retryCount)
                            {
                                // No per-call wait override exists for GET, so this uses
                                // SecondsRetryWaitForCommon, or 30 when it is not set.
                                ProcessDelay(url, currentRetryCount, response, currentContentString, headers, $"{response.StatusCode} ({(int)response.StatusCode})", _apiSettings.SecondsRetryWaitForCommon.GetValueOrDefault(30));
                            }
                            else
                            {
                                if (ShouldSkipFailedApiEndpointWithWarning(url, response.StatusCode, currentContentString))
                                {
                                    rez = new T();
                                    return rez;
                                }
                                // The status is logged before throwing so the final failure shows
                                // in the log even if the caller catches the exception.
                                Logger.LogDomInfo($"HTTP status code: {response.StatusCode} ({(int)response.StatusCode}). URL: {url}.{Environment.NewLine}{currentContentString}");
                                throw CreateAzureException(response.StatusCode, url, currentContentString, headers);
                            }

                        }
                    }
                }
                catch (Exception e)
                {
                    // Same catch rules as POST: AzureException passes through, a failed parse of a
                    // 2xx body ends the loop, and other errors wait and try again.
                    if (e is AzureException e1)
                        throw;

                    //do not resend a successful response whose body cannot be parsed
                    if (isParsingResponse)
                        break;

                    // The transport error message is logged as the delay reason; no wait happens
                    // when the last response seen was 401, 403 or 429.
                    var exceptionMessage = CommonMethods.GetDefaultExceptionMessage(e);

                    //do not increase delay for bad requests
                    if (!IsNonRetryableStatusCode(statusCode) && statusCode != 429)
                        ProcessDelay(url, currentRetryCount, null, exceptionMessage, null, string.Empty, _apiSettings.SecondsRetryWaitForCommon.GetValueOrDefault(30));
                }

                currentRetryCount++;
            }
            while (currentRetryCount < retryCount);

            // As in POST, a parse failure or exhausted transport retries end here, with a warning
            // and an empty result when skipping is enabled.
            if (ShouldSkipFailedApiEndpointWithWarning(url, statusCode, currentContentString))
            {
                rez = new T();
                return rez;
            }

            var message = $"Unable to get data from Azure API endpoint with URL: {url} after {retryCount} retries." +
                          $"{Environment.NewLine}{currentContentString}";
            Logger.LogDomInfo(message);
            throw new Exception(message);
        }

        /// <summary>
        /// Builds one HTTP request with an optional bearer header and any extra headers. Its URL is
        /// the base address string with methodUrl appended as given.
        /// </summary>
        private async Task<HttpRequestMessage> GetHttpRequestMessageAsync(HttpMethod method, Uri customBaseAddress
            , string methodUrl, bool isAuthRequired, Dictionary<string, string> headers, HttpContent content = null)
        {
            var baseAddress = (customBaseAddress ?? DefaultBaseAddress).ToString();
            var request = new HttpRequestMessage(method, baseAddress + methodUrl) { Content = content };
            if (isAuthRequired)
            {
                // The base address string is used as the token resource, so calls against
                // different bases use separate tokens and each switch between them
                // re-authenticates.
                if (!IsAuthenticated(baseAddress)) await Authenticate(baseAddress); //authenticate if not
                request.Headers.Add("Authorization", "Bearer " + _apiAccessTokenRsp.access_token);
            }

            if (headers != null && headers.Any())
            {
                foreach (var header in headers)
                {
                    // Headers.Add throws for content header names such as Content-Type, so only
                    // request-level headers can be passed in this dictionary.
                    request.Headers.Add(header.Key, header.Value);
                }
            }

            return request;
        }

        /// <summary>
        /// Only 401 and 403 count as non-retryable; 400 and 5xx responses are retried unless a soft
        /// case caught them first.
        /// </summary>
        private static bool IsNonRetryableStatusCode(int statusCode)
        {
            return statusCode == 401 || statusCode == 403;
        }

        /// <summary>
        /// The exception carries the status, body and merged headers so callers can inspect the
        /// Azure error without re-reading the response.
        /// </summary>
        private static AzureException CreateAzureException(HttpStatusCode statusCode, string fullApiEndpointUrl, string responseContent, Dictionary<string, IEnumerable<string>> headers)
        {
            var requestInfo = $"HTTP status code: {statusCode} ({(int)statusCode}). URL: {fullApiEndpointUrl} ";
            return new AzureException(requestInfo, (int)statusCode, responseContent, headers);
        }

        private bool ShouldSkipFailedApiEndpointWithWarning(string fullApiEndpointUrl, HttpStatusCode? statusCode = null, string responseContent = null)
        {
            return ShouldSkipFailedApiEndpointWithWarning(fullApiEndpointUrl, statusCode.HasValue ? (int)statusCode.Value : 0, responseContent);
        }

        /// <summary>
        /// Returns true only when the setting is Yes, logging a warning first. Callers then return
        /// an empty new T instead of throwing.
        /// </summary>
        private bool ShouldSkipFailedApiEndpointWithWarning(string fullApiEndpointUrl, int statusCode, string responseContent)
        {
            if (_apiSettings.SkipFailedApiEndpointsWithWarnings != BoolWithDefaultNoEnum.Yes)
                return false;

            // A status of 0 means no HTTP response was received, so the text then shows only the
            // content or exception message.
            var requestInfo = statusCode > 0
                ? $"HTTP status code: {statusCode}.{Environment.NewLine}{responseContent ?? string.Empty}"
                : (responseContent ?? string.Empty);

            Logger.LogDomWarn($"Azure REST API endpoint with URL: '{fullApiEndpointUrl}' skipped, since unable to get data." +
                              $"{Environment.NewLine}{requestInfo}");
            return true;
        }

        /// <summary>
        /// Used by the GET soft cases: logs at info level, or as a warning when warning is true,
        /// then returns a new T with default values.
        /// </summary>
        private T LogAndReturnDefault<T>(string message, string fullApiEndpointUrl, string currentContentString, bool warning = false)
            where T : class, new()
        {
            var logText = $"Azure REST API returned {message} response for request with URL: {fullApiEndpointUrl}." +
                          $"{Environment.NewLine}{currentContentString}";
            if (warning)
            {
                Logger.LogDomWarn(logText);
            }
            else
            {
                Logger.LogDomInfo(logText);
            }
            return new T();
        }

        /// <summary>
        /// Waits by blocking the calling thread with Thread.Sleep, not by awaiting, so the thread
        /// is held for the whole delay even inside the async callers.
        /// </summary>
        private void ProcessDelay(string methodUrl, int retryCount, HttpResponseMessage response
            , string resultText, Dictionary<string, IEnumerable<string>> headers, string reasonText, int customWaitSeconds = 30)
        {
            // Zero or negative waits fall back to 30 seconds.
            var waitSeconds = customWaitSeconds > 0 ? customWaitSeconds : 30;

            // For 429 the caller already worked the headers into waitSeconds, so it is used as is.
            // Otherwise a Retry-After delta in the response wins over waitSeconds, and a
            // response-less transport error always uses waitSeconds.
            TimeSpan delay = reasonText == "Too Many Requests (429)"
                ? new TimeSpan(0, 0, waitSeconds)
                : response?.Headers?.RetryAfter?.Delta ?? new TimeSpan(0, 0, waitSeconds);

            var logString = string.Empty;
            if (reasonText == "Too Many Requests (429)")
            {
                logString = $"{DateTime.UtcNow:o}: Delay for {delay}, to {methodUrl} due '{reasonText}' http error, message is: {resultText}{Environment.NewLine}";
            }
            else if (response != null)
            {
                logString = $"{DateTime.UtcNow:o}: Delay for {delay}, retry call [{retryCount + 1}] to {methodUrl} due '{reasonText}' http error, message is: {resultText}{Environment.NewLine}";
            }
            else
            {
                logString = $"{DateTime.UtcNow:o}: Delay for {delay}, retry call [{retryCount + 1}] to {methodUrl}, message is: {resultText}{Environment.NewLine}";
            }
            Logger.LogDomInfo(logString);

            if (headers != null && headers.Any())
            {
                var headersLog = new StringBuilder();
                foreach (var header in headers)
                {
                    headersLog.AppendLine(header.Key + ": " + string.Join(",", header.Value));
                }
                Logger.LogVerbose($"Method {methodUrl} response headers: {headersLog}");
            }

            // The delay is built from whole seconds, so a 429 wait of 62 sleeps for exactly 62
            // seconds.
            System.Threading.Thread.Sleep(delay);
        }

        /// <summary>
        /// Returns the largest positive wait found across the standard and Azure-specific headers,
        /// or null when none gives one. For example, Retry-After 20, quota reset 00:00:45 and a
        /// cost-management retry-after of 60 give 60.
        /// </summary>
        private int? GetRetryWaitSecondsFromResponse(HttpResponseMessage response)
        {
            int? maxWaitSeconds = null;

            // A Retry-After delta takes priority over a Retry-After date, and partial seconds
            // round up, so 1.2 s gives 2.
            if (response.Headers.RetryAfter?.Delta.HasValue == true)
            {
                maxWaitSeconds = MaxWaitSeconds(maxWaitSeconds, (int)Math.Ceiling(response.Headers.RetryAfter.Delta.Value.TotalSeconds));
            }
            else if (response.Headers.RetryAfter?.Date.HasValue == true)
            {
                // A Retry-After date already in the past gives a negative difference and is
                // ignored.
                var secondsToDate = (response.Headers.RetryAfter.Date.Value - DateTimeOffset.UtcNow).TotalSeconds;
                if (secondsToDate > 0)
                {
                    maxWaitSeconds = MaxWaitSeconds(maxWaitSeconds, (int)Math.Ceiling(secondsToDate));
                }
            }

            // Only the first value is read, and it must be exactly hh:mm:ss; other formats are
            // ignored.
            if (response.Headers.TryGetValues("x-ms-user-quota-resets-after", out var resetAfterValues))
            {
                var resetAfter = resetAfterValues.FirstOrDefault();
                if (!string.IsNullOrWhiteSpace(resetAfter) && TimeSpan.TryParseExact(resetAfter, @"hh\:mm\:ss", null, out var ts))
                {
                    maxWaitSeconds = MaxWaitSeconds(maxWaitSeconds, (int)ts.TotalSeconds);
                }
            }

            // Matches every cost-management rate-limit header ending in "-retry-after", whatever
            // scope sits in the middle of the name, and keeps the largest positive integer value.
            foreach (var header in response.Headers)
            {
                if (!header.Key.StartsWith("x-ms-ratelimit-microsoft.costmanagement-", StringComparison.OrdinalIgnoreCase) ||
                    !header.Key.EndsWith("-retry-after", StringComparison.OrdinalIgnoreCase))
                    continue;

                foreach (var value in header.Value)
                {
                    if (int.TryParse(value, out var parsed) && parsed > 0)
                    {
                        maxWaitSeconds = MaxWaitSeconds(maxWaitSeconds, parsed);
                    }
                }
            }

            return maxWaitSeconds;
        }

        /// <summary>
        /// Adds 2 seconds to a header-derived wait, so 60 becomes 62. With no usable header it uses
        /// SecondsRetryWaitFor429, or 300 when that is null.
        /// </summary>
        private int Resolve429RetryWaitSeconds(HttpResponseMessage response)
        {
            var headerWait = GetRetryWaitSecondsFromResponse(response);
            if (headerWait.HasValue)
            {
                // Add a small safety margin to avoid retrying at the exact boundary.
                return headerWait.Value + 2;
            }

            return _apiSettings.SecondsRetryWaitFor429 ?? 300;
        }

        /// <summary>
        /// Non-positive candidates never replace the current maximum, so an all-zero header set
        /// still gives null.
        /// </summary>
        private static int? MaxWaitSeconds(int? currentMax, int candidateSeconds)
        {
            if (candidateSeconds <= 0)
                return currentMax;

            return currentMax.HasValue ? Math.Max(currentMax.Value, candidateSeconds) : candidateSeconds;
        }

        #region private functions

        /// <summary>
        /// A token is usable only when it is non-blank, not yet expired, and was issued for exactly
        /// this resource string, compared case-sensitively.
        /// </summary>
        private bool IsAuthenticated(string apiResourceName)
        {
            return !string.IsNullOrWhiteSpace(_apiAccessTokenRsp?.access_token)
                   && _tokenExpiresOn > DateTime.UtcNow
                   && _authorizedOnApiResourceName == apiResourceName;
        }

        private T ParseJson<T>(string json) where T : class, new()
        {
            var stringData = json;

            // A body that starts with a quote is a JSON string with JSON inside, so it is
            // unwrapped once before the typed parse. For example, "\"{\\\"a\\\":1}\"" becomes
            // {"a":1}.
            if (stringData.StartsWith("\"")) //adjust string
                stringData = JsonConvert.DeserializeObject<string>(stringData);

            return JsonConvert.DeserializeObject<T>(stringData);
        }
        private T ParseXml<T>(string xml) where T : class, new()
        {
            // XmlSerializer needs T to have a public parameterless constructor, which the new()
            // constraint also requires; an XML body that does not match T makes Deserialize throw.
            var serializer = new XmlSerializer(typeof(T));
            using (var reader = new StringReader(xml))
            {
                return (T)serializer.Deserialize(reader);
            }
        }
        #endregion
    }
}
