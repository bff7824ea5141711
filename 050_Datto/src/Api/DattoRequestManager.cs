/*
 * Wraps the Datto REST API in blocking GET and POST helpers that build a new HttpClient for each
 * attempt. A 429 reply triggers a wait and a retry, and most other failures become a
 * DattoException. State is shared through ApiCredential. GetHttpClient reads Token to attach a
 * session cookie, SaveToken writes the session cookie back after each GET, and the authentication
 * branches store AuthenticationLocation. TestConnection is a one-item GET that reports any
 * exception message instead of throwing. When the credential's values are not positive, the
 * attempt limit defaults to 5 and the wait to 330 seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Datto.Api.Models;
using Newtonsoft.Json;

namespace Datto.Api
{
    public class DattoRequestManager
    {
        /// <summary>
        /// Per-request limit passed to HttpClient.Timeout. A slow reply ends in a timeout
        /// exception, which is not retried because only 429 reaches the retry branch.
        /// </summary>
        private const int HttpClientTimeoutSeconds = 120; //2min

        public DattoRestApiCredential ApiCredential { get; set; }

        /// <summary>
        /// It will create RequestManager.
        /// </summary>
        /// <param name="apiCredential">DattoRestApiCredential object.</param>
        public DattoRequestManager(DattoRestApiCredential apiCredential)
        {
            ApiCredential = apiCredential;

            // ServicePointManager is static, so building any manager sets the allowed TLS versions
            // for the whole process, not just for this instance.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// It will test connection the datto server 
        /// </summary>
        /// <returns>a bool indiciating if the connection was successful.</returns>
        public bool TestConnection(out string exceptionMessage)
        {
            exceptionMessage = null;

            try
            {
                // Page 1 with one item per page keeps the probe small, since only success or
                // failure matters.
                var requestParams = new List<KeyValuePair<string, string>>
                {
                    { new KeyValuePair<string, string>("_page", "1") },
                    { new KeyValuePair<string, string>("_perPage", "1") }
                };
                // The parsed result is discarded. A non-2xx status other than 429 throws
                // DattoException, which the catch below turns into false.
                ExecuteGetRequest<Object>($"/v1/bcdr/agent", requestParams);
            }
            catch (Exception ex)
            {
                // Any exception counts as a failed connection, including the one thrown after
                // repeated 429 replies.
                exceptionMessage = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// It will execute post request.
        /// </summary>
        /// <typeparam name="T">Response type.</typeparam>
        /// <param name="methodUrl">An API url.</param>
        /// <param name="requestParams">Request params.</param>
        /// <returns>Response object.</returns>
        public T ExecutePostRequest<T>(string methodUrl, object requestParams, Dictionary<string, string> defaultHeaders = null)
            where T : class, new()
        {
            var retryCount = 0;
            // The limit caps the total number of requests. With RetryCount 3 and three 429s in a
            // row, the counter goes 1, 2, 3, the loop ends and the method throws, after one wait
            // per 429. With RetryCount 0 or below, 5 applies.
            var maxRetryCount = ApiCredential.RetryCount > 0 ? ApiCredential.RetryCount : 5;

            // Starts as an empty instance, so the redirect/forbidden branch below returns a
            // default-constructed T rather than null.
            var result = new T();

            do
            {
                // A fresh client and handler are made for each attempt. Unlike the GET path, the
                // handler's cookies are not saved back to Token here.
                using (var client = GetHttpClient(defaultHeaders, out var handler))
                {
                    var json = JsonConvert.SerializeObject(requestParams);

                    // The request object is turned into string pairs by ToKeyValue and sent as a
                    // form-url-encoded body.
                    var props = requestParams.ToKeyValue();

                    Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Post request through Datto API with the next URL: {ApiCredential.DattoBaseURL}{methodUrl}{Environment.NewLine}");

                    // Task.Run plus GetAwaiter().GetResult() blocks the caller until the response
                    // arrives, running the await on the thread pool.
                    using (var content = new FormUrlEncodedContent(props))
                    using (var response = Task.Run(async () => await client.PostAsync(methodUrl, content).ConfigureAwait(false)).GetAwaiter().GetResult())
                    {
                        // Response and content headers go into one dictionary, with a content
                        // header replacing a same-named response header. The dictionary is used
                        // for logging in ProcessDelay and attached to DattoException.
                        var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);

                        if (response.Content != null && response.Content.Headers != null)
                        {
                            foreach (var h in response.Content.Headers)
                                headers[h.Key] = h.Value;
                        }

                        var resultText = Task.Run(async () => await response.Content.ReadAsStringAsync().ConfigureAwait(false)).GetAwaiter().GetResult();

                        // Any 2xx reply ends the loop with the parsed body.
                        if (response.IsSuccessStatusCode)
                        {
                            result = ParseJson<T>(resultText);
                            return result; // Success - return it.
                        }
                        else
                        {
                            // 429 is compared by number. ProcessDelay blocks for the wait before
                            // continue re-checks the attempt limit.
                            if (response.StatusCode == (HttpStatusCode)429 /*TooManyRequests*/)
                            {
                                ProcessDelay(methodUrl, retryCount, response, resultText, headers);
                                retryCount++;
                                continue; // retry call
                            }
                            else if (response.StatusCode == HttpStatusCode.SeeOther || response.StatusCode == HttpStatusCode.Found || response.StatusCode == HttpStatusCode.Forbidden)
                            {
                                /*
                                 302 TEMPORARY REDIRECT
                                 303 SEE OTHER
                                 403 FORBIDDEN 
                                 => Authentication case
                                 */
                                if (response.Headers.TryGetValues("Location", out var redirectUrls) && redirectUrls.Any())
                                {
                                    // Auto-redirect is off in GetHttpClient, so the Location of a
                                    // 302/303/403 is visible here. The first value is kept on the
                                    // shared credential.
                                    ApiCredential.AuthenticationLocation = redirectUrls.First();
                                }

                                // These three statuses do not throw. The caller gets the empty T
                                // from above and can only detect the case through
                                // AuthenticationLocation.
                                return result;
                            }
                            else
                            {
                                // The message carries the status name and number, and the
                                // exception also carries the body text and the merged headers.
                                throw new DattoException($"HTTP status code: {response.StatusCode} ({(int)response.StatusCode}). " +
                                                         $"URL: {ApiCredential.DattoBaseURL}{methodUrl} ", (int)response.StatusCode, resultText, headers);
                            }
                        }
                    }
                }
            } while (retryCount < maxRetryCount);

            // Reached only after maxRetryCount consecutive 429 replies.
            throw new Exception($@"Retry attempts to {methodUrl} ended");
        }

        /// <summary>
        /// It will execute get request.
        /// </summary>
        /// <typeparam name="T">Response type.</typeparam>
        /// <param name="methodUrl">An API url.</param> 
        /// <param name="requestParams">Request params.</param>
        /// <param name="defaultHeaders">Default headers.</param>
        /// <returns>Response object.</returns>  
        public T ExecuteGetRequest<T>(string methodUrl, List<KeyValuePair<string, string>> requestParams
            , Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            var retryCount = 0;
            var maxRetryCount = ApiCredential.RetryCount > 0 ? ApiCredential.RetryCount : 5;

            var result = new T();

            // The caller's dictionary, if given, is modified in place by the Adds below.
            if (defaultHeaders == null)
                defaultHeaders = new Dictionary<string, string>();

            // Dictionary.Add throws ArgumentException if the caller already supplied Accept, Host
            // or Authorization, or if the same dictionary is passed to a second call.
            defaultHeaders.Add("Accept", "application/json");
            // The client connects to DattoBaseIpUrl, so the name the server expects is sent
            // explicitly as the Host header.
            defaultHeaders.Add("Host", ApiCredential.Host);
            defaultHeaders.Add("Authorization", ApiCredential.BasicAuthorizationValue);

            do
            {
                using (var client = GetHttpClient(defaultHeaders, out var handler))
                {
                    string requestUri;

                    if (requestParams != null && requestParams.Any())
                    {
                        // Builds "&key=value" for every pair, URL-encoding only the values. For
                        // example, _perPage=100 and _page=2 give "&_perPage=100&_page=2".
                        requestUri = requestParams.Aggregate(new StringBuilder(""),
                                (sb, prop) => sb.Append($"&{prop.Key}={HttpUtility.UrlEncode(prop.Value)}")).ToString();

                        // Drops the leading '&'. The example becomes
                        // "/v1/bcdr/device?_perPage=100&_page=2".
                        requestUri = requestUri.Substring(1, requestUri.Length - 1);
                        requestUri = $@"{methodUrl}?{requestUri}";
                    }
                    else
                        requestUri = methodUrl;

                    Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Get request through Datto API with the next URL: {ApiCredential.DattoBaseURL}{requestUri}{Environment.NewLine}");

                    using (var response = Task.Run(async () => await client.GetAsync(requestUri).ConfigureAwait(false))
                                              .GetAwaiter().GetResult())
                    {
                        // Runs before the status check, so a session cookie set on an error reply
                        // is still stored for the next request.
                        SaveToken(handler);

                        var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);

                        if (response.Content != null && response.Content.Headers != null)
                        {
                            foreach (var h in response.Content.Headers)
                                headers[h.Key] = h.Value;
                        }

                        var resultText = Task.Run(async () => await response.Content.ReadAsStringAsync().ConfigureAwait(false))
                                             .GetAwaiter().GetResult();

                        if (response.IsSuccessStatusCode)
                        {
                            //Short Circuit:
                            if (methodUrl.StartsWith("/idp/authorize?client_id=", StringComparison.InvariantCultureIgnoreCase))
                            {
                                //get and save src location value
                                var regex = new Regex("/idp/authorize/local\\?req=[^\\\"]+",
                                                        RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                foreach (Match m in regex.Matches(resultText))
                                {
                                    if (m.Success)
                                    {
                                        ApiCredential.AuthenticationLocation = m.Value;
                                        break;
                                    }
                                }

                                return result; // Success - return it.
                            }


                            // Every other 2xx body is treated as JSON for T.
                            result = ParseJson<T>(resultText);
                            return result; // Success - return it.
                        }
                        else
                        {
                            // Same retry rule as POST. The three headers were added once before
                            // the loop, so every attempt reuses them.
                            if (response.StatusCode == (HttpStatusCode)429 /*TooManyRequests*/)
                            {
                                ProcessDelay(methodUrl, retryCount, response, resultText, headers);
                                retryCount++;
                                continue; // retry call
                            }
                            else
                            {
                                // Here 3xx and 403 replies also throw, unlike POST, because
                                // auto-redirect is off and only 2xx and 429 are handled.
                                throw new DattoException($"HTTP status code: {response.StatusCode} ({(int)response.StatusCode}). " +
                            $"URL: {ApiCredential.DattoBaseURL}{methodUrl} ", (int)response.StatusCode, resultText, headers);
                            }
                        }
                    }
                }
            } while (retryCount < maxRetryCount);

            throw new Exception($@"Retry attempts to {methodUrl} ended");
        }

        /// <summary>
        /// Waits for the server's Retry-After delta if one is present. Otherwise it uses
        /// RetryWaitTimeoutSeconds, or 330 seconds when that is not positive. For example,
        /// "Retry-After: 30" gives 30 s, while a missing header with a setting of 0 gives 5 min 30
        /// s. A date-form Retry-After has no Delta, so the default applies.
        /// </summary>
        private void ProcessDelay(string methodUrl, int retryCount, HttpResponseMessage response, string resultText, Dictionary<string, IEnumerable<string>> headers)
        {
            var defaultRetryWaitTimeoutSeconds = ApiCredential.RetryWaitTimeoutSeconds > 0 ? ApiCredential.RetryWaitTimeoutSeconds : 330;
            var retryWaitTime = response.Headers?.RetryAfter?.Delta ?? new TimeSpan(0, 0, defaultRetryWaitTimeoutSeconds);

            // retryCount + 1 numbers the retry about to happen, so the first 429 logs "[1]".
            Logger.LogInfo($"{DateTime.UtcNow:o}: Delay for {retryWaitTime}, and retry call [{retryCount + 1}] to {methodUrl} due 'Too Many Requests' http error, message is: {resultText}");

            // Headers are written at verbose level only, one per line, with multiple values joined
            // by commas.
            if (headers != null
                && headers.Any())
            {
                var sb = new StringBuilder();
                foreach (var header in headers)
                {
                    // Credential and session headers are masked so cookies and authorization
                    // values never reach the log.
                    var value = IsSensitiveHeader(header.Key)
                        ? "[REDACTED]"
                        : string.Join(",", header.Value);

                    sb.AppendLine($"{header.Key}: {value}");
                }

                Logger.LogVerbose($"Method {methodUrl} response headers: {sb}");
            }

            // Blocks the calling thread for the whole wait, with no cancellation.
            Task.Delay(retryWaitTime).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Case-insensitive match against four header names. A null or empty name is not treated as
        /// sensitive.
        /// </summary>
        private static bool IsSensitiveHeader(string headerName)
        {
            if (string.IsNullOrEmpty(headerName))
                return false;

            return string.Equals(headerName, "Authorization", StringComparison.OrdinalIgnoreCase)
                || string.Equals(headerName, "Set-Cookie", StringComparison.OrdinalIgnoreCase)
                || string.Equals(headerName, "Cookie", StringComparison.OrdinalIgnoreCase)
                || string.Equals(headerName, "X-Apigw-Session", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds a client rooted at DattoBaseIpUrl. When a Token is stored, it is sent as the
        /// X-Apigw-Session cookie through a new container. Otherwise the handler keeps its own
        /// default container, which SaveToken later reads. Auto-redirect is disabled so 302/303
        /// replies and their Location header reach the callers.
        /// </summary>
        private HttpClient GetHttpClient(Dictionary<string, string> defaultHeaders, out HttpClientHandler handler)
        {
            var dattoUri = new Uri(ApiCredential.DattoBaseIpUrl);

            if (!string.IsNullOrEmpty(ApiCredential.Token))
            {
                var cookies = new CookieContainer();
                cookies.Add(dattoUri, new Cookie("X-Apigw-Session", ApiCredential.Token));

                handler = new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = cookies };
            }
            else
                handler = new HttpClientHandler { AllowAutoRedirect = false };

            var client = new HttpClient(handler)
            {
                BaseAddress = dattoUri,
                Timeout = TimeSpan.FromSeconds(HttpClientTimeoutSeconds)
            };

            // Copies each given header onto every request sent by this client.
            if (defaultHeaders != null && defaultHeaders.Any())
            {
                foreach (var item in defaultHeaders)
                    client.DefaultRequestHeaders.Add(item.Key, item.Value);
            }

            return client;
        }

        /// <summary>
        /// Some replies wrap the JSON in a JSON string literal. A body starting with a quote is
        /// unwrapped first, so "\"{\\\"a\\\":1}\"" becomes {"a":1} and is then deserialized as T.
        /// Leading whitespace skips the unwrap.
        /// </summary>
        private T ParseJson<T>(string json) where T : class, new()
        {
            string jsonText = json;
            if (jsonText.StartsWith("\""))
                jsonText = JsonConvert.DeserializeObject<string>(jsonText);

            var result = JsonConvert.DeserializeObject<T>(jsonText);
            return result;
        }

        /// <summary>
        /// Reads the handler's cookies for DattoBaseIpUrl. If X-Apigw-Session is present, the first
        /// such value replaces Token, so the next GetHttpClient call sends it.
        /// </summary>
        private void SaveToken(HttpClientHandler handler)
        {
            var cookies = handler.CookieContainer.GetCookies(new Uri(ApiCredential.DattoBaseIpUrl)).Cast<Cookie>();

            if (cookies != null
                && cookies.Any(x => x.Name == "X-Apigw-Session"))
            {
                ApiCredential.Token = cookies.First(
                    x => x.Name == "X-Apigw-Session").Value;
            }
        }
    }
}
