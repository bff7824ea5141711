/*
 * Wraps blocking GET and form-encoded POST calls to the Acronis Cyber Protect REST API, with
 * retries on throttling and tracking of the session cookie. Authenticate fills the shared cookie
 * container. Each request then builds a fresh HttpClient whose handler reuses that same container,
 * so cookies set by one call travel with the next. After every response the X-Apigw-Session cookie
 * is copied into ApiCredential.Token. Each response ends one of four ways: parsed JSON on success,
 * a wait and retry on 429 or 503, the Location header stored in
 * ApiCredential.AuthenticationLocation on 302, 303 or 403, or an AcronisCyberProtectException
 * otherwise.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using AcronisCyberProtect.Api.Models;
using System.Threading.Tasks;


namespace AcronisCyberProtect.Api {
    public class RequestManager {

        /// <summary>
        /// Shared with the caller and written back to by this class: Token, AuthenticationLocation
        /// and the retry settings all live here.
        /// </summary>
        public RestApiCredential ApiCredential { get; set; }

        /// <summary>
        /// The one cookie jar used by every handler GetHttpClient creates, which is how session
        /// cookies outlive each short-lived HttpClient.
        /// </summary>
        private CookieContainer CookieContainer { get; set; } = new CookieContainer();

        public RequestManager(RestApiCredential apiCredential) {

            ApiCredential = apiCredential;

            // Sets the process-wide protocol set for ServicePointManager, so it affects every
            // connection in the process, not just this instance.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
        }

        public bool Authenticate() {

            // Replaces the cookie jar with the one produced by the login flow, blocking until it
            // completes; later requests then reuse these cookies.
            CookieContainer = new Authentication(ApiCredential).Authenticate().Result;

            SaveToken();

            // Success means only that at least one cookie came back; it does not check for the
            // session cookie itself.
            return CookieContainer.Count > 0;
        }

        public T ExecutePostRequest<T>(string methodUrl, object requestParams, Dictionary<string, string> defaultHeaders = null) where T : class, new() {

            int retryCount = 0;
            // Counts attempts, not extra retries: a RetryCount of 0 or less gives 5 attempts,
            // while 3 gives 3.
            int maxRetry = ApiCredential.RetryCount > 0 ? ApiCredential.RetryCount : 5;

            // Returned as is on a 302, 303 or 403, so callers receive an empty instance rather
            // than null.
            T result = new T();

            do {
                HttpClientHandler handler;
                using (HttpClient httpClient = GetHttpClient(defaultHeaders, out handler)) {

                    // Flattens the request object into name/value pairs, which are sent as an
                    // application/x-www-form-urlencoded body.
                    IDictionary<string, string> requestDict = requestParams.ToKeyValue();
                    Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Post request through Acronis Cyber Protect API with the next URL: {ApiCredential.AcronisCyberProtectBaseURL}{methodUrl}{Environment.NewLine}");
                    using (var content = new FormUrlEncodedContent(requestDict))
                    using (var response = Task.Run(async () => await httpClient.PostAsync(methodUrl, content)
                                                                                       .ConfigureAwait(false))
                                                                    .GetAwaiter().GetResult()) {

                        // Runs before any status check, so a session cookie refreshed by a failing
                        // or throttled response is still saved.
                        SaveToken(handler);

                        // Response and content headers are merged into one dictionary, with
                        // content headers winning on a name clash; it is used only for logging and
                        // the exception.
                        var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);

                        if (response.Content != null && response.Content.Headers != null) {
                            foreach (var header in response.Content.Headers) {
                                headers[header.Key] = header.Value;
                            }
                        }
                        var resultText = Task.Run(async () => await response.Content.ReadAsStringAsync()
                                                                                    .ConfigureAwait(false))
                                                   .GetAwaiter().GetResult();

                        if (response.IsSuccessStatusCode) {
                            result = ParseJson<T>(resultText, methodUrl);
                            return result;
                        }
                        else if (ShouldDelay(response)) {
                            // Blocks for the wait time, then `continue` jumps to the while test,
                            // so the retry counter still advances.
                            ProcessDelay(methodUrl, retryCount, response, resultText, headers);
                            continue;
                        }
                        else if (response.StatusCode == HttpStatusCode.SeeOther
                                 || response.StatusCode == HttpStatusCode.Found
                                 || response.StatusCode == HttpStatusCode.Forbidden) {
                            if (response.Headers.TryGetValues("Location", out IEnumerable<string> locations)
                                && locations.Any()) {
                                // Only the first Location value is kept; the caller is expected to
                                // follow it, for example during the login flow.
                                ApiCredential.AuthenticationLocation = locations.First();
                            }
                            return result;
                        }

                        // Any other status, including 4xx, other 3xx and 5xx except 503, fails at
                        // once without retrying.
                        throw new AcronisCyberProtectException(
                            $"HTTP status code: {response.StatusCode} ({(int)response.StatusCode}). " +
                            $"URL: {ApiCredential.AcronisCyberProtectBaseURL}{methodUrl} ",
                            (int)response.StatusCode,
                            resultText,
                            headers,
                            null
                        );
                    }

                }
            } while (++retryCount < maxRetry);

            // Reached only when every attempt was throttled. With 5 attempts there are 5 waits,
            // and the last wait happens just before this throw.
            throw new Exception("Retry attempts to " + methodUrl + " ended");
        }

        public T ExecuteGetRequest<T>(string methodUrl, List<KeyValuePair<string, string>> requestParams, Dictionary<string, string> defaultHeaders = null) where T : class, new() {

            int retryCount = 0;
            int maxRetry = ApiCredential.RetryCount > 0 ? ApiCredential.RetryCount : 5;

            T result = new T();

            do {
                HttpClientHandler handler;
                using (HttpClient httpClient = GetHttpClient(defaultHeaders, out handler)) {

                    string requestUri;
                    if (requestParams != null && requestParams.Any()) {
                        // Keys are appended raw and only values are URL-encoded. For example,
                        // [("a","x y"),("b","1")] builds "&a=x+y&b=1".
                        requestUri = requestParams.Aggregate(new StringBuilder(""), (sb, prop) => sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value))).ToString();
                        requestUri = requestUri.Substring(1, requestUri.Length - 1); // remove the first "&" character
                        // Assumes methodUrl has no query string of its own; otherwise a second '?'
                        // would be appended.
                        requestUri = methodUrl + "?" + requestUri;
                    }
                    else {
                        requestUri = methodUrl;
                    }
                    Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Get request through Acronis Cyber Protect API with the next URL: {ApiCredential.AcronisCyberProtectBaseURL}{requestUri}{Environment.NewLine}");
                    using (var response = Task.Run(async () => await httpClient.GetAsync(requestUri)
                                                                                 .ConfigureAwait(false))
                                                              .GetAwaiter().GetResult()) {

                        SaveToken(handler);

                        var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);

                        if (response.Content != null && response.Content.Headers != null) {
                            foreach (var header in response.Content.Headers) {
                                headers[header.Key] = header.Value;
                            }
                        }

                        var resultText = Task.Run(async () => await response.Content.ReadAsStringAsync()
                                                                                     .ConfigureAwait(false))
                                                   .GetAwaiter().GetResult();

                        if (response.IsSuccessStatusCode) {
                            // The authorize page returns HTML rather than JSON, so the body is
                            // scanned for the local login link instead of being parsed.
                            if (methodUrl.StartsWith("/idp/authorize?client_id=", StringComparison.InvariantCultureIgnoreCase)) {
                                // Matches from "/idp/authorize/local?req=" up to the next double
                                // quote, which ends the attribute value in the page markup.
                                var regex = new System.Text.RegularExpressions.Regex("/idp/authorize/local\\?req=[^\"]+", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Singleline);
                                foreach (System.Text.RegularExpressions.Match match in regex.Matches(resultText)) {
                                    if (match.Success) {
                                        ApiCredential.AuthenticationLocation = match.Value;
                                        break;
                                    }
                                }

                                // If the page has no link, AuthenticationLocation is left
                                // unchanged and an empty T is still returned.
                                return result;
                            }
                            result = ParseJson<T>(resultText, methodUrl);
                            return result;
                        }
                        else if (ShouldDelay(response)) {
                            ProcessDelay(methodUrl, retryCount, response, resultText, headers);
                            continue;
                        }
                        else if (response.StatusCode == HttpStatusCode.Found
                                 || response.StatusCode == HttpStatusCode.SeeOther
                                 || response.StatusCode == HttpStatusCode.Forbidden) {
                            if (response.Headers.TryGetValues("Location", out IEnumerable<string> locations)
                                && locations.Any()) {
                                ApiCredential.AuthenticationLocation = locations.First();
                            }
                            return result;
                        }


                        throw new AcronisCyberProtectException(
                            $"HTTP status code: {response.StatusCode} ({(int)response.StatusCode}). " +
                            $"URL: {ApiCredential.AcronisCyberProtectBaseURL}{methodUrl} ",
                            (int)response.StatusCode,
                            resultText,
                            headers,
                            null
                        );
                    }
                }
            } while (++retryCount < maxRetry);

            throw new Exception("Retry attempts to " + methodUrl + " ended");
        }

        /// <summary>
        /// 429 is cast from its number because the HttpStatusCode enum in use may lack a
        /// TooManyRequests member.
        /// </summary>
        private static bool ShouldDelay(HttpResponseMessage response) => response.StatusCode == (System.Net.HttpStatusCode)429 /*TooManyRequests*/ || response.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable;

        private void ProcessDelay(string methodUrl, int retryCount, HttpResponseMessage response, string resultText, Dictionary<string, IEnumerable<string>> headers) {
            // Fallback wait when the server gives none: RetryWaitTimeoutSeconds if positive,
            // otherwise 330 seconds (5 min 30 s).
            var retryWaitTimeoutSeconds = ApiCredential.RetryWaitTimeoutSeconds > 0 ? ApiCredential.RetryWaitTimeoutSeconds : 330;
            // Only the seconds form of Retry-After is honoured. "Retry-After: 10" waits 10 s, but
            // a date-form value leaves Delta null and falls back to the configured wait.
            var delay = response.Headers?.RetryAfter?.Delta ?? new TimeSpan(0, 0, retryWaitTimeoutSeconds);
            Logger.LogInfo($"{DateTime.UtcNow:o}: Delay for {delay}, and retry call [{retryCount + 1}] to {methodUrl} due 'Too Many Requests' http error, message is: {resultText}");
            if (headers != null && headers.Any()) {
                var headersStr = new StringBuilder();
                foreach (var header in headers) {
                    headersStr.AppendLine($"{header.Key}: {string.Join(",", header.Value)}");
                }
                Logger.LogVerbose($"Method {methodUrl} response headers: {headersStr}");
            }
            // Blocks the calling thread for the whole wait.
            Task.Delay(delay).GetAwaiter().GetResult();
        }

        private HttpClient GetHttpClient(Dictionary<string, string> defaultHeaders, out HttpClientHandler handler) {
            // The base URI comes from the IP-based setting, not the AcronisCyberProtectBaseURL
            // shown in log messages, and relative method URLs are resolved against it.
            Uri baseAddress = new Uri(ApiCredential.AcronisCyberProtectBaseIpUrl);
            HttpClient client;
            // The handler receives the shared container by reference, so cookies it stores are
            // visible to the next client and to SaveToken.
            handler = new HttpClientHandler() {
                AllowAutoRedirect = true,// default value
                UseCookies = true,
                CookieContainer = this.CookieContainer
            };

            client = new HttpClient(handler) {
                BaseAddress = baseAddress,
                Timeout = TimeSpan.FromSeconds(ApiCredential.ApiRequestTimeoutSeconds)
            };

            if (defaultHeaders != null && defaultHeaders.Any()) {
                foreach (var header in defaultHeaders) {
                    // Added without validation, so each header must be a valid request header name
                    // for HttpClient.
                    client.DefaultRequestHeaders.Add(header.Key, header.Value);
                }
            }
            return client;
        }
        private T ParseJson<T>(string json, string methodUrl) where T : class, new() {
            try {
                // Only this exact text, with no whitespace, is short-circuited; it yields a new
                // empty T rather than an object deserialized from an empty list.
                if (json == "{\"data\":[]}") {
                    Logger.LogInfo($"Empty Acronis API response found ({{\"data\":[]}}). Returning null");
                    return new T();
                }
                else if (json.StartsWith("\"")) {
                    json = JsonConvert.DeserializeObject<string>(json);
                }

                // A literal "null" body deserializes to null here, unlike the empty-data case
                // above.
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception ex) {
                Logger.LogError($"\r\nmethodUrl: {methodUrl}\r\n" +
                                $"typeOf(T): {typeof(T).FullName}\r\n\r\n" +
                                $"Failed to parse JSON response: \r\n{ex.Message}\r\n\r\n" +
                                $"Response content: \r\n{json}\r\n");
                // The bare rethrow keeps the original stack trace after the response body has been
                // logged.
                throw;
            }
        }

       
          
        private void SaveToken(CookieContainer cookieContainer) {

            // Reads only the cookies that would be sent to the base IP URL; cookies scoped to
            // other hosts or paths are ignored.
            var cookies = cookieContainer.GetCookies(new Uri(ApiCredential.AcronisCyberProtectBaseIpUrl)).Cast<Cookie>();
            if (cookies != null) {
                if (cookies.Any(x => x.Name == "X-Apigw-Session")) {
                    // Overwrites the token on every match, so the most recently saved session
                    // value always wins; when the cookie is absent, the old token is kept.
                    ApiCredential.Token = cookies.First(x => x.Name == "X-Apigw-Session").Value;
                    Logger.LogInfo("Authentication token extracted from cookies.");
                }
            }

        }

        private void SaveToken(HttpClientHandler handler) {
            // The handler's container is the same object as the class field, so this reads the
            // shared jar as updated by the last response.
            SaveToken(handler.CookieContainer);
        }
        private void SaveToken() {
            SaveToken(CookieContainer);
        }
    }
}
