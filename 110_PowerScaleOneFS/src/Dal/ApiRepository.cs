/*
 * Talks to the cluster's REST API over one shared HttpClient and keeps the login session in that
 * client's default headers. Each public GET goes through ExecuteGetRequestAsync, which first calls
 * EnsureSessionCookiesAuthorization. That method logs in through GetTokenAsync when the cached
 * AuthSessionResponse has expired or the Cookie, X-CSRF-Token and Referer headers are incomplete,
 * and then rewrites those headers. Method URLs carry a {0} slot that is filled with the API
 * version chosen once in the constructor. The GET and the login POST both make up to five
 * attempts, and their failures end in TreatException, which turns them into a
 * PowerScaleOneFSException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Selrifen.Capture;
using Newtonsoft.Json;
using PowerScaleOneFS.Common;
using static PowerScaleOneFS.Common.Constants;
using PowerScaleOneFS.Dto;
using PowerScaleOneFS.IoC.Repositories;

namespace PowerScaleOneFS.Dal
{
    /// <summary>
    /// The session state lives in two places, _accessToken and the client's default headers, and
    /// EnsureSessionCookiesAuthorization updates both before each request attempt.
    /// </summary>
    public class ApiRepository : IApiRepository
    {
        private readonly ApiRepositoryOptions _options;
        /// <summary>
        /// Null until the first login, and reset to null after a 401 on a first GET attempt, which
        /// forces a new login on the next attempt.
        /// </summary>
        private AuthSessionResponse _accessToken;
        private readonly HttpClient _httpClient;

        /// <summary>
        /// Fills the {0} slot in method URLs and is non-empty once the constructor returns.
        /// </summary>
        private string _apiVersion;

        /// <summary>
        /// When no ApiVersion is configured, construction blocks on a login and a GET to
        /// platform/latest, so any failure there is thrown from the constructor.
        /// </summary>
        public ApiRepository(HttpClient httpClient, ApiRepositoryOptions options)
        {
            _httpClient = httpClient;
            _options = options;
            InitializeApiVersion();
            EnsureServerCertificateValidationBypass();
        }

        /// <summary>
        /// Only sets the process-wide ServicePointManager protocol list to TLS 1.0, 1.1 and 1.2,
        /// and it is applied again before every GET.
        /// </summary>
        private static void EnsureServerCertificateValidationBypass()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Chooses the version in this order: the configured option, then the server's reported
        /// latest, then "10". For example, with no option and a reply of {"latest":"16"}, the
        /// result is "16".
        /// </summary>
        private void InitializeApiVersion()
        {
            if (!string.IsNullOrEmpty(_options?.ApiVersion))
            {
                _apiVersion = _options.ApiVersion;
            }
            else
            {
                // Runs while _apiVersion is still null, which is harmless because platform/latest
                // has no {0} slot for string.Format to fill.
                var latest = GetPlatformLatestVersion().GetAwaiter().GetResult();
                if (latest != null)
                {
                    _apiVersion = latest.Latest;
                }
            }

            if (string.IsNullOrEmpty(_apiVersion))
            {
                _apiVersion = "10";
            }
        }
        public async Task<ClusterConfigResponse> GetClusterConfig()
        {
            Utils.Log(Utils.LogType.DomInfo, "Getting Cluster Config data...");
            // The {0} becomes the version, so _apiVersion "16" gives platform/16/cluster/config,
            // which GetAsync resolves against the client's BaseAddress.
            var response = await ExecuteGetRequestAsync<ClusterConfigResponse>("platform/{0}/cluster/config", null, CancellationToken.None);
            return response;
        }

        public async Task<PlatformLatestVersionResponse> GetPlatformLatestVersion()
        {
            Utils.Log(Utils.LogType.DomInfo, "Getting Platform Latest Version data...");
            var response = await ExecuteGetRequestAsync<PlatformLatestVersionResponse>("platform/latest", null, CancellationToken.None);
            return response;
        }

        /// <summary>
        /// Makes up to five attempts. A 504 waits 30 seconds and retries, a 401 on the first
        /// attempt clears the session so that the next attempt logs in again, and any other failing
        /// status stops the loop. Other exceptions are logged and retried with no delay. For
        /// example, a 401 followed by another 401 exits on the second attempt, and TreatException
        /// then reports invalid credentials.
        /// </summary>
        public async Task<T> ExecuteGetRequestAsync<T>(string methodUrl, Dictionary<string, string> requestParams, CancellationToken token) where T : class, new()
        {
            EnsureServerCertificateValidationBypass();
            var retryCount = 0;
            HttpResponseMessage response = null;
            Exception lastException = null;

            // The URL is logged before formatting, so the message shows the raw {0} template.
            Utils.Log(Utils.LogType.Info, $"Executing API GET request with the URL: {_httpClient.BaseAddress}{methodUrl}.{Environment.NewLine}");

            methodUrl = string.Format(methodUrl, _apiVersion);
            do
            {
                try
                {
                    // Runs on every attempt, so a session cleared by a 401 or expired during a
                    // 30-second wait is renewed before the request is sent.
                    await EnsureSessionCookiesAuthorization();

                    var requestUri = ConstructRequestUri($"{methodUrl}", requestParams);                    

                    using (response = await _httpClient.GetAsync(requestUri))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            var mappedResult = await ProcessSuccessfulResponse<T>(response);
                            return mappedResult;
                        }
                    if (response.StatusCode == HttpStatusCode.GatewayTimeout)
                    {
                        // On the last attempt the 30-second wait still happens before the loop
                        // ends.
                        await HandleRetryAsync(requestUri, retryCount);
                    }
                    else if (retryCount == 0 && response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        _accessToken = null;
                    }
                    else
                    {
                            break;
                        }
                    }
                }
                catch (PowerScaleOneFSException)
                {
                    // Domain errors, such as a failed login, end the loop at once and are not
                    // retried.
                    throw;
                }
                catch (Exception ex)
                {
                    var logMessage = $"Error while trying to execute a GET request for {methodUrl}. Retries: {retryCount}. Error: {ex.Message}";
                    Utils.Log(Utils.LogType.Error, logMessage);
                    lastException = ex;
                }

                retryCount++;
            }
            while (retryCount < 5);

            // response still holds the last reply, so a final 401 maps to the credentials error.
            throw TreatException(methodUrl, response, lastException);
        }

        /// <summary>
        /// Values are URL-encoded but keys are not. For example, limit=10 and dir="a b" give
        /// path?limit=10&amp;dir=a+b. Null or empty parameters return the path unchanged.
        /// </summary>
        private string ConstructRequestUri(string baseUrl, Dictionary<string, string> queryParams)
        {
            if (queryParams == null || !queryParams.Any())
            {
                return baseUrl;
            }

            var queryString = queryParams
                .Select(p => $"{p.Key}={HttpUtility.UrlEncode(p.Value)}")
                .Aggregate((current, next) => $"{current}&{next}");

            return $"{baseUrl}?{queryString}";
        }

        /// <summary>
        /// Keeps only the default headers named Accept, cache-control or Authorization, then adds
        /// customHeaders. Dropping Cookie, X-CSRF-Token and Referer makes
        /// AnyAuthorizationHeaderMissing return true, so the next request logs in again.
        /// </summary>
        private void ConfigureHttpRequestHeaders(Dictionary<string, string> customHeaders)
        {
            var allowedHeaders = new HashSet<string>
            {
                "Accept",
                "cache-control",
                "Authorization",
            };

            var existingHeaders = _httpClient.DefaultRequestHeaders
                .Where(h => allowedHeaders.Contains(h.Key))
                .ToList();

            _httpClient.DefaultRequestHeaders.Clear();

            foreach (var header in existingHeaders)
            {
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


        private async Task<T> ProcessSuccessfulResponse<T>(HttpResponseMessage response) where T : class, new()
        {
            var apiResult = JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
            return apiResult;
        }

        /// <summary>
        /// A fixed 30-second pause; the log numbers the attempt as retryCount + 1.
        /// </summary>
        private async Task HandleRetryAsync(string requestUri, int retryCount)
        {
            Utils.Log(Utils.LogType.Info, $"{DateTime.UtcNow:o}: Delay for 30, and retry count [{retryCount + 1}] for {requestUri}");
            await Task.Delay(TimeSpan.FromSeconds(30));
        }

        /// <summary>
        /// In playback for the tag, it returns the recorded object without invoking mapperFunc.
        /// Otherwise it runs mapperFunc and, when capturing, records the serialized result under
        /// the same tag.
        /// </summary>
        private async Task<T> ExecuteCapturedMethod<T>(Func<Task<T>> mapperFunc, string tag, string captureName)
        {
            var capture = CaptureUtil.Get(captureName);
            if (capture.PlayingBack(tag))
            {
                return capture.DataContractDeserializeObject<T>(capture.ReadPlayback(tag));
            }

            var mappedObject = await mapperFunc.Invoke();

            if (capture.Capturing(tag))
            {
                capture.WriteCapture(tag, capture.DataContractSerializeObject(mappedObject));
            }

            return mappedObject;
        }

        /// <summary>
        /// Returns false only when one Cookie value contains both isicsrf and isisessid and both
        /// the X-CSRF-Token and Referer headers exist. missingSession and missingAnotherHeaders are
        /// true when those items are present.
        /// </summary>
        private bool AnyAuthorizationHeaderMissing()
        {
            if (_httpClient.DefaultRequestHeaders.TryGetValues("Cookie", out var cookieHeaders))
            {
                var missingSession = cookieHeaders.Any(c => c.Contains("isicsrf") && c.Contains("isisessid"));
                var missingAnotherHeaders = _httpClient.DefaultRequestHeaders.Contains("X-CSRF-Token");

                if (missingSession && missingAnotherHeaders)
                {
                    return !_httpClient.DefaultRequestHeaders.Contains("Referer");
                }
            }

            return true; // If any of the above headers are missing, consider it as missing headers
        }

        /// <summary>
        /// Default headers go with every request through the shared client, so setting them here
        /// authenticates all later calls. Remove comes before Add because Add would append a second
        /// value.
        /// </summary>
        private async Task EnsureSessionCookiesAuthorization()
        {
            try
            {
                // IsAuthorized is an extension method, so it accepts a null _accessToken and
                // returns false for it.
                if (!_accessToken.IsAuthorized() || AnyAuthorizationHeaderMissing())
                {
                    await GetTokenAsync(CancellationToken.None);

                    // For example, CSRF "c1" and session "s1" give "isicsrf=c1; isisessid=s1", the
                    // form that AnyAuthorizationHeaderMissing looks for.
                    var sessionCookie = $"isicsrf={_accessToken.CsrfToken}; isisessid={_accessToken.SessionId}";
                    _httpClient.DefaultRequestHeaders.Remove("Cookie");
                    _httpClient.DefaultRequestHeaders.Remove("X-CSRF-Token");

                    _httpClient.DefaultRequestHeaders.Add("Cookie", sessionCookie);
                    _httpClient.DefaultRequestHeaders.Add("X-CSRF-Token", _accessToken.CsrfToken);

                    _httpClient.DefaultRequestHeaders.Remove("Referer");
                    _httpClient.DefaultRequestHeaders.Add("Referer", _options.ApiUrl);
                }
            }
            catch (PowerScaleOneFSException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Utils.Log(Utils.LogType.Error, "Authentication failed. Unable to set session cookies and headers. Message {0}.", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Replaces the cached session with a new login and returns true only if both cookies came
        /// back and the absolute timeout has not passed. A failed POST throws; it does not return
        /// false.
        /// </summary>
        public async Task<bool> GetTokenAsync(CancellationToken token)
        {
            var requestParams = new Dictionary<string, object>
            {
                { "username", _options.Username },
                { "password", _options.Password },
                { "services", ApiConstants.SessionAuth_DefaultServices }
            };
            _accessToken = await GetTokenAsync_ExecutePost(requestParams, token);

            var isAuthorized = _accessToken.IsAuthorized();
            return isAuthorized;
        }
        /// <summary>
        /// Posts the credentials as JSON to session/1/session, a path that does not use
        /// _apiVersion. It follows the GET's retry rules: up to five attempts, a 30-second wait
        /// after a 504, a stop on other statuses, and an immediate retry after an exception.
        /// </summary>
        private async Task<AuthSessionResponse> GetTokenAsync_ExecutePost(Dictionary<string, object> requestParams, CancellationToken token)
        {
            var baseUrl = _options.ApiUrl;
            var fullUrl = $"{baseUrl}session/1/session";

            var requestContentJsonString = JsonConvert.SerializeObject(requestParams);
            var requestContent = new StringContent(requestContentJsonString, System.Text.Encoding.UTF8, "application/json");

            var retryCount = 0;
            HttpResponseMessage response = null;
            Exception lastException = null;

            do
            {
                try
                {
                    response = await _httpClient.PostAsync(fullUrl, requestContent);

                    if (response.IsSuccessStatusCode)
                    {
                        // The JSON body supplies the timeouts and services, while the session id
                        // and CSRF token come only from the Set-Cookie headers.
                        var accessTokenResponse = JsonConvert.DeserializeObject<AuthSessionResponse>(await response.Content.ReadAsStringAsync());

                        if (response.Headers.TryGetValues("Set-Cookie", out var cookies))
                        {
                            foreach (var cookie in cookies)
                            {
                                if (cookie.StartsWith("isicsrf="))
                                {
                                    // Keeps the text before the first ';' with the name removed,
                                    // so "isicsrf=abc; path=/" gives "abc".
                                    accessTokenResponse.CsrfToken = cookie.Split(';')[0].Substring("isicsrf=".Length);
                                }
                                else if (cookie.StartsWith("isisessid="))
                                {
                                    accessTokenResponse.SessionId = cookie.Split(';')[0].Substring("isisessid=".Length);
                                }
                            }
                        }
                        return accessTokenResponse; // Success
                    }
                    else if (response.StatusCode == HttpStatusCode.GatewayTimeout)
                    {
                        await HandleRetryAsync(fullUrl, retryCount);
                    }
                    else
                    {
                        break; // No retry on non-timeout errors
                    }
                }
                catch (Exception ex)
                {
                    var logMessage = $"Error while trying to execute a GET request for {fullUrl}. Retries: {retryCount}. Error: {ex.Message}";
                    Utils.Log(Utils.LogType.Error, logMessage);

                    lastException = ex;
                }

                retryCount++;
            }
            while (retryCount < 5);

            throw TreatException(fullUrl, response, lastException);
        }

        /// <summary>
        /// Builds the exception but does not throw it; the callers throw. A 401 takes priority.
        /// Next, a name-resolution message in the exception or its inner exception gives a hostname
        /// hint. Otherwise it wraps the inner exception, else the exception itself, else a new one
        /// carrying the log text.
        /// </summary>
        private static Exception TreatException(string fullUrl, HttpResponseMessage response, Exception lastException)
        {
            if (response?.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new PowerScaleOneFSException("The given client credentials were not valid.", lastException, (int)HttpStatusCode.Unauthorized);
            }
            else
            {
                var remoteNameMessage = "The remote name could not be resolved";

                if (lastException?.InnerException?.Message?.Contains(remoteNameMessage) == true || lastException?.Message?.Contains(remoteNameMessage) == true)
                {
                    return new PowerScaleOneFSException($"{remoteNameMessage}. Check if the Server Name or API Hostname have a valid OneFS Cluster Hostname/IP");
                }
            }

            var logMessage = $"Retry attempts to {fullUrl} ended";
            Utils.Log(Utils.LogType.Error, logMessage);

            var innerException = lastException?.InnerException ?? lastException ?? new Exception(logMessage);

            return new PowerScaleOneFSException("Error while trying to execute request.", innerException);
        }
    }
}
