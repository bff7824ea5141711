/*
 * Wraps a Nutanix Prism REST endpoint with blocking form-encoded POST and query-string GET calls
 * that share one credential object as mutable session state. Authenticate posts the login form;
 * because redirects are not followed, the POST path copies the redirect Location into the
 * credential, and SaveToken copies session cookies into it. GetHttpClient builds a fresh client
 * per attempt and replays those cookies, so later calls reuse the session. Both request methods
 * retry on throttling via ProcessDelay, turn success bodies into T through ParseJson, and throw
 * NutanixException on other failures.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Nutanix.Api.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using System.Web;

namespace Nutanix.Api
{
    public class NutanixRequestManager
    {
        /// <summary>
        /// Per-request HttpClient timeout, applied to every client built by GetHttpClient.
        /// </summary>
        private const int HttpClientTimeoutSeconds = 120;
        private const string AuthenticationUrl = "/PrismGateway/j_spring_security_check";

        public NutanixRestApiCredential ApiCredential { get; set; }

        public NutanixRequestManager(NutanixRestApiCredential apiCredential)
        {
            ApiCredential = apiCredential;
        
            // ServicePointManager is static, so this protocol choice applies process-wide, not
            // just to this instance.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Returns true only when the login POST ends in a redirect whose Location equals the
        /// login-success path; any other Location, or no redirect, yields false.
        /// </summary>
        public bool Authenticate()
        {            
            var authenticationContent = new Dictionary<string, string>
            {
                { "j_username", ApiCredential.Login },
                { "j_password", ApiCredential.Password }
            };

            // Seeded before the POST so that, if no Location header comes back, the comparison
            // below sees the original URL and fails.
            ApiCredential.AuthenticationLocation = AuthenticationUrl;
            var customHeaders = new Dictionary<string, string> { { "content-type", "application/x-www-form-urlencoded" } };
            // The result is discarded: the outcome is read from AuthenticationLocation, and the
            // session cookies are captured by SaveToken inside this call.
            ExecutePostRequest<object>(ApiCredential.AuthenticationLocation, authenticationContent, customHeaders);

            if ("/PrismGateway/nmb/loginsuccess".Equals(ApiCredential.AuthenticationLocation, StringComparison.OrdinalIgnoreCase))
                return true;

            return false;
        }

        /// <summary>
        /// requestParams is flattened to key/value pairs and sent form-encoded. Success parses the
        /// body into T; 302, 303 and 403 return an empty new T after recording any Location; 429
        /// waits and retries; any other status throws NutanixException.
        /// </summary>
        public T ExecutePostRequest<T>(string methodUrl, object requestParams, Dictionary<string, string> defaultHeaders = null)
            where T : class, new()
        {
            var retryCount = 0;
            // Non-positive RetryCount falls back to 5. With 5, five consecutive 429s mean five
            // requests and five waits; retryCount then reaches 5, the loop condition fails and the
            // generic exception is thrown.
            var retryAttempts = ApiCredential.RetryCount > 0 ? ApiCredential.RetryCount : 5;
            var response_ = new T();

            do
            {
                HttpClientHandler handler;
                // A new client and handler per attempt, so each retry picks up the token saved by
                // an earlier attempt.
                using (var client = GetHttpClient(defaultHeaders: defaultHeaders, handler: out handler))
                {
                    JsonConvert.SerializeObject(requestParams);

                    var requestData = Selrifen.ManagedAPI.Extensions.ObjectExtensions.ToKeyValue(requestParams, false);

                    Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Post request through Nutanix API with the next URL: {ApiCredential.NutanixBaseURL}{methodUrl}{Environment.NewLine}");

                    using (var content = new FormUrlEncodedContent(requestData))
                    using (HttpResponseMessage response = Task.Run(async () => await client.PostAsync(methodUrl, content).ConfigureAwait(false)).GetAwaiter().GetResult())
                    {
                        // Runs for every response, including failures, so any session cookie the
                        // server sets is kept in ApiCredential.
                        SaveToken(handler: handler);

                        // Content headers are merged over response headers; on a duplicate key the
                        // content header's value wins.
                        var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                        if (response.Content != null && response.Content.Headers != null)
                            foreach (var h in response.Content.Headers)
                                headers[h.Key] = h.Value;

                        var resultText = Task.Run(async () => await response.Content.ReadAsStringAsync().ConfigureAwait(false)).GetAwaiter().GetResult();
                        
                        if (response.IsSuccessStatusCode)
                        {
                            response_ = ParseJson<T>(json: resultText);
                            return response_;
                        }

                        if (response.StatusCode.Equals((HttpStatusCode)429)) //429
                        {
                            ProcessDelay(methodUrl, retryCount, response, resultText, headers);
                            retryCount++;
                            // In a do-while, continue jumps to the retryCount < retryAttempts
                            // check rather than straight back to the top.
                            continue;
                        }

                        if (response.StatusCode == HttpStatusCode.SeeOther || response.StatusCode == HttpStatusCode.Found || response.StatusCode == HttpStatusCode.Forbidden) //303, 302, 403
                        {
                            // The login flow relies on this redirect target being stored, since
                            // AllowAutoRedirect is off and the redirect is never followed.
                            if (response.Headers.TryGetValues("Location", out var locationVals) && locationVals.Any())
                            {
                                var location = locationVals.First();
                                ApiCredential.AuthenticationLocation = location;
                            }
                            return response_;
                        }

                        throw new Nutanix.Api.Models.NutanixException(
                            "HTTP status code: " + response.StatusCode + " (" + (int)response.StatusCode + "). " +
                            "URL: " + ApiCredential.NutanixBaseURL + methodUrl + " ",
                            (int)response.StatusCode, resultText, headers, null);
                    }
                }
            }
            while (retryCount < retryAttempts);

            throw new Exception("Retry attempts to " + methodUrl + " ended");
        }

        /// <summary>
        /// Unlike the POST path, this does not call SaveToken, and it retries on 401 as well as
        /// 429; success and other failures are handled the same way.
        /// </summary>
        public T ExecuteGetRequest<T>(string methodUrl, List<KeyValuePair<string, string>> requestParams, Dictionary<string, string> defaultHeaders = null)
            where T : class, new()
        {
            var retryCount = 0;
            var retryAttempts = ApiCredential.RetryCount > 0 ? ApiCredential.RetryCount : 5;
            var response_ = new T();

            do
            {
                HttpClientHandler handler;
                using (var client = GetHttpClient(defaultHeaders, out handler))
                {
                    string requestUri;
                    if (requestParams != null && requestParams.Any())
                    {
                        // Values are URL-encoded but keys are not. Example: [("a","1"),("b","x
                        // y")] builds "&a=1&b=x+y", the leading "&" is cut, giving
                        // "methodUrl?a=1&b=x+y".
                        requestUri = requestParams.Aggregate(new StringBuilder(""), (sb, prop) => sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value))).ToString();
                        requestUri = requestUri.Substring(1, requestUri.Length - 1);
                        requestUri = methodUrl + "?" + requestUri;
                    }
                    else
                        requestUri = methodUrl;

                    Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Get request through Nutanix API with the next URL: {ApiCredential.NutanixBaseURL}{requestUri}{Environment.NewLine}");

                    // Blocks the calling thread until the response arrives; Task.Run keeps the
                    // awaited continuation off the caller's synchronization context.
                    using (HttpResponseMessage response = Task.Run(async () => await client.GetAsync(requestUri).ConfigureAwait(false)).GetAwaiter().GetResult())
                    {
                        var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                        if (response.Content != null && response.Content.Headers != null)
                            foreach (var h in response.Content.Headers)
                                headers[h.Key] = h.Value;

                        var resultText = Task.Run(async () => await response.Content.ReadAsStringAsync().ConfigureAwait(false)).GetAwaiter().GetResult();

                        if (response.IsSuccessStatusCode)
                            return ParseJson<T>(json: resultText);

                        if (response.StatusCode.Equals((HttpStatusCode)429) //Too Many Requests
                            || response.StatusCode.Equals(HttpStatusCode.Unauthorized)) //401
                        {
                            ProcessDelay(methodUrl, retryCount, response, resultText, headers);
                            retryCount++;
                            continue;
                        }

                        // The message carries methodUrl without the query string, while the log
                        // line above shows the full request URI.
                        throw new NutanixException(
                            "HTTP status code: " + response.StatusCode + " (" + (int)response.StatusCode + "). " +
                            "URL: " + ApiCredential.NutanixBaseURL + methodUrl + " ",
                            (int)response.StatusCode, resultText, headers, null);
                    }
                }
            }
            while (retryCount < retryAttempts);

            throw new Exception("Retry attempts to " + methodUrl + " ended");
        }

        /// <summary>
        /// Process the delay on get/post requests due error 429: Too Many Requests
        /// </summary>
        /// <param name="methodUrl"></param>
        /// <param name="retryCount"></param>
        /// <param name="response"></param>
        /// <param name="resultText"></param>
        /// <param name="headers"></param>
        private void ProcessDelay(string methodUrl, int retryCount, HttpResponseMessage response, string resultText, Dictionary<string, IEnumerable<string>> headers)
        {
            // Non-positive RetryWaitTimeoutSeconds falls back to 330 seconds.
            var timeoutSeconds = ApiCredential.RetryWaitTimeoutSeconds > 0 ? ApiCredential.RetryWaitTimeoutSeconds : 330;

            // Only a relative Retry-After (Delta) is honoured; an absolute-date Retry-After or a
            // missing header uses the configured or 330-second wait.
            var timeSpan = response.Headers?.RetryAfter?.Delta is TimeSpan delta ? delta : new TimeSpan(0, 0, timeoutSeconds);

            // The same wording is logged when the GET path retries after a 401.
            Logger.LogInfo($"{DateTime.UtcNow:o}: Delay for {timeSpan}, and retry call [{retryCount + 1}] to {methodUrl} due 'Too Many Requests' http error, message is: {resultText}");
            if (headers != null && headers.Any())
            {
                var headersString = new StringBuilder();
                foreach (var h in headers)
                    headersString.AppendLine(h.Key + ": " + string.Join(",", h.Value));
                Logger.LogVerbose("Method " + methodUrl + " response headers: " + headersString);
            }

            // Blocks the calling thread for the whole wait, then returns so the caller's loop can
            // retry.
            Task.Delay(timeSpan).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Builds a client rooted at NutanixBaseURL; relative method URLs resolve against it. The
        /// handler is returned through the out parameter so the caller can read cookies the server
        /// set during the request.
        /// </summary>
        private HttpClient GetHttpClient(Dictionary<string, string> defaultHeaders, out HttpClientHandler handler)
        {
            var uri = new Uri(ApiCredential.NutanixBaseURL);
            HttpClient client;

            // With a saved token, both session cookies are preloaded so the request runs inside
            // the existing session; without one, the request goes out cookieless.
            if (!string.IsNullOrEmpty(ApiCredential.Token))
            {
                var cookieContainer = new CookieContainer();
                cookieContainer.Add(uri, new Cookie("JSESSIONID", ApiCredential.Token));
                cookieContainer.Add(uri, new Cookie("NTNX_SESSION_META", ApiCredential.NtnxSessionMeta));

                // Redirects are disabled so 302/303 responses reach ExecutePostRequest, which
                // reads their Location header.
                handler = new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = cookieContainer };
            }
            else
                handler = new HttpClientHandler { AllowAutoRedirect = false };

            client = new HttpClient(handler) { BaseAddress = uri, Timeout = TimeSpan.FromSeconds(HttpClientTimeoutSeconds) };
            
            if (defaultHeaders != null && defaultHeaders.Any())
                foreach(var h in defaultHeaders)
                {
                    // A Content-Type entry, matched case-insensitively, is also added as an Accept
                    // media type before being added as a raw header.
                    if ("Content-Type".Equals(h.Key, StringComparison.OrdinalIgnoreCase))
                        client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue(h.Value));

                    client.DefaultRequestHeaders.TryAddWithoutValidation(h.Key, h.Value);
                }

            return client;
        }

        /// <summary>
        /// Handles bodies that are a JSON string wrapping JSON by unwrapping once, e.g.
        /// "\"{\\\"a\\\":1}\"" becomes {"a":1}, then deserializes that into T.
        /// </summary>
        private T ParseJson<T>(string json)
            where T : class, new()
        {
            var resultJson = json;
            if (resultJson.StartsWith("\""))
                resultJson = JsonConvert.DeserializeObject<string>(resultJson);

            return JsonConvert.DeserializeObject<T>(resultJson);
        }

        /// <summary>
        /// Method which saves the session token and cookies from the handler's cookie container
        /// </summary>
        /// <param name="handler"></param>
        private void SaveToken(HttpClientHandler handler)
        {
            // Reads cookies scoped to the base URL, including any the server set during the
            // request just sent.
            var cookies = handler.CookieContainer.GetCookies(new Uri(ApiCredential.NutanixBaseURL)).Cast<Cookie>();
            if (cookies != null)
            {
                // Each cookie is copied only when present, so a response without it leaves the
                // previously saved value unchanged.
                if (cookies.Any(x => x.Name == "JSESSIONID"))
                    ApiCredential.Token = cookies.First(x => x.Name == "JSESSIONID").Value;

                if (cookies.Any(x => x.Name == "NTNX_SESSION_META"))
                    ApiCredential.NtnxSessionMeta = cookies.First(x => x.Name == "NTNX_SESSION_META").Value;
            }
        }
    }
}
