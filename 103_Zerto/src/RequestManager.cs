/*
 * Wraps HTTP access to a backup server's REST API in one of two modes, chosen by the constructor.
 * Windows ZVM mode opens a session with Basic credentials and then sends back the returned
 * x-zerto-session header. Linux ZVM mode gets a Bearer token through a form-encoded password
 * grant. Authenticate stores this session state in instance fields and the GET methods read it, so
 * in Windows mode Authenticate must run before any GET, while Linux GETs authenticate by
 * themselves when no token is held. GETs retry by recursion and POSTs retry in a loop; both wait
 * between attempts, use the same retry settings, and block the caller until the response body is
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace Zerto
{
    public class RequestManager
    {
        #region Consts

        /// <summary>
        /// Request timeout setting that GetHttpClient applies to every client it builds.
        /// </summary>
        public static class Const
        {
            public const string ApiGrantType = "password";
            public const string TokenType = "Bearer";
            public const int HttpClientTimeoutSeconds = 120;
        }

        #endregion Consts

        #region Fields

        public Uri BaseAddress { get; set; }
        /// <summary>
        /// Status of the most recent response from Authenticate (Windows mode) or either GET
        /// method; ExecutePostRequest does not update it.
        /// </summary>
        public HttpStatusCode statusCode { get; set; }
        private readonly ZertoConstants.BackupDataSourceType _backupDataSourceType;
        private readonly string _userName;
        private readonly string _password;
        private readonly string _clientId;
        private readonly int _retryWaitTimeoutSeconds;
        private readonly int _retryCount;
        /// <summary>
        /// Response headers from the Windows session call; the GET methods look up x-zerto-session
        /// here, so a GET run before Authenticate throws KeyNotFoundException from the indexer.
        /// </summary>
        private Dictionary<string, System.Collections.Generic.IEnumerable<string>> headers = new Dictionary<string, System.Collections.Generic.IEnumerable<string>>();
        /// <summary>
        /// Bearer token for Linux mode; null or empty means the next GET calls Authenticate first.
        /// </summary>
        private string tokenValue;

        #endregion Fields

        public RequestManager(string serverName, string userName, string password, string port)
        {
            BaseAddress = BaseAddress = new Uri($"https://{serverName}:{port}");
            _userName = userName;
            _password = password;
            _backupDataSourceType = ZertoConstants.BackupDataSourceType.WindowsZVM;
            // Sets a process-wide flag allowing TLS 1.0 through 1.2, so it affects every
            // connection in the process that uses ServicePointManager, not just this instance.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12
                | SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11
                | SecurityProtocolType.Tls12;
            // Adds to a static callback that accepts every server certificate; since it uses +=,
            // each new instance adds one more delegate.
            System.Net.ServicePointManager.ServerCertificateValidationCallback +=
#pragma warning disable CS0618 // Type or member is obsolete
                delegate
                           (
                              Object obj,
                              System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                              System.Security.Cryptography.X509Certificates.X509Chain chain,
                              System.Net.Security.SslPolicyErrors errors
                           )
#pragma warning restore CS0618 // Type or member is obsolete
                { return true; };
        }

        /// <summary>
        /// Linux ZVM mode: takes a full console URL plus the client id used in the token request
        /// and the retry settings, where values of 0 or less mean the defaults 5 and 330 seconds.
        /// </summary>
        public RequestManager(string consoleURL, string userName, string password, string clientId,
            int retryWaitTimeoutSeconds, int retryCount)
        {
            BaseAddress = new Uri(consoleURL);
            _userName = userName;
            _password = password;
            _clientId = clientId;
            _retryWaitTimeoutSeconds = retryWaitTimeoutSeconds;
            _retryCount = retryCount;
            _backupDataSourceType = ZertoConstants.BackupDataSourceType.LinuxZVM;

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12
                | SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11
                | SecurityProtocolType.Tls12;

            ServicePointManager.ServerCertificateValidationCallback +=
#pragma warning disable CS0618 // Type or member is obsolete
                delegate
                           (
                              Object obj,
                              System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                              System.Security.Cryptography.X509Certificates.X509Chain chain,
                              System.Net.Security.SslPolicyErrors errors
                           )
#pragma warning restore CS0618 // Type or member is obsolete
                { return true; };
        }

        /// <summary>
        /// Opens the session for the configured mode. Any failure, including a non-success status,
        /// ends as an ApplicationException with a generic message, and the original error text is
        /// dropped.
        /// </summary>
        public void Authenticate()
        {
            if (_backupDataSourceType == ZertoConstants.BackupDataSourceType.WindowsZVM)
            {
                var client = new HttpClient(new HttpClientHandler());
                client.BaseAddress = BaseAddress;

                // Basic credentials are the Base64 of "user:password" encoded as UTF-8.
                var byteArray = Encoding.UTF8.GetBytes(_userName + ":" + _password);
                var authValue = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));

                client.DefaultRequestHeaders.Authorization = authValue;
                client.DefaultRequestHeaders.Accept.Add(
                    new MediaTypeWithQualityHeaderValue("application/json"));

                var message = "/v1/session/Add";

                try
                {
                    using (var result = client.PostAsync(message, null))
                    {
                        result.Wait();
                        // Keeps every response header so that later GETs can send back the
                        // x-zerto-session value.
                        headers = result.Result.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                        statusCode = result.Result.StatusCode;
                        using (var resText = result.Result.Content.ReadAsStringAsync())
                        {
                            resText.Wait();
                            string resultText = resText.Result;

                            if (!result.Result.IsSuccessStatusCode)
                            {
                                throw new ApplicationException(resultText);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new ApplicationException("Could not connect to backup server. Check network and credentials.");
                }
            }

            if (_backupDataSourceType == ZertoConstants.BackupDataSourceType.LinuxZVM)
            {
                // Password-grant form fields, sent form-url-encoded through ExecutePostRequest,
                // which retries the token request with its own delays before failing.
                Dictionary<string, string> requestParams = new Dictionary<string, string>
            {
                { "grant_type",  "password"},
                { "client_id",   _clientId},
                { "username" ,   _userName},
                { "password" ,   _password }
            };
                Dictionary<string, string> defaultHeaders = new Dictionary<string, string>
            {
                { "content-type",   "application/x-www-form-urlencoded"},
                { "Accept" ,        "application/json"}
            };
                var message = "/auth/realms/zerto/protocol/openid-connect/token";
                // Cleared before the call, so a failed login leaves no old token for later GETs to
                // use.
                tokenValue = null;
                try
                {
                    AuthenticationResponse response = this.ExecutePostRequest<AuthenticationResponse>(message, requestParams, defaultHeaders);
                    // A success status with an empty token is still treated as a failed login.
                    if (string.IsNullOrEmpty(response.Token))
                    {
                        throw new ApplicationException("Could not connect to backup server. Check credential.");
                    }
                    else
                    {
                        tokenValue = response.Token;
                    }
                }
                catch (Exception ex)
                {
                    throw new ApplicationException("Could not connect to backup server. Check network and credential.");
                }
            }
        }

        /// <summary>
        /// Returns the raw response body, or string.Empty once retries run out. retryCount counts
        /// retries already made, so with the default limit of 5 a request that keeps failing is
        /// sent six times (retryCount 0 through 5) with a wait before each repeat.
        /// </summary>
        public string ExecuteGetRequest(string methodUrl, Dictionary<string, string> requestParams = null, int retryCount = 0)
        {
            int retries = (_retryCount > 0) ? _retryCount : 5;
            using (var client = new HttpClient
            {
                BaseAddress = BaseAddress
            })
            {
                if (_backupDataSourceType == ZertoConstants.BackupDataSourceType.LinuxZVM)
                {
                    if (string.IsNullOrEmpty(tokenValue))
                    {
                        this.Authenticate();
                    }                    
                    // Added on each call because every GET builds a new HttpClient.
                    client.DefaultRequestHeaders.Add("Authorization", "Bearer " + tokenValue);
                    client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                }

                else
                {
                    client.DefaultRequestHeaders.Add("x-zerto-session", this.headers["x-zerto-session"]);
                }

                string url;
                // The query string is built from the pairs with values URL-encoded. The leading
                // "&" is then cut off. For example, {a:"x y", b:"1"} gives "&a=x+y&b=1", then
                // "a=x+y&b=1", and the final URL is methodUrl + "/?a=x+y&b=1".
                if (requestParams != null && requestParams.Any())
                {
                    var builder = requestParams.Aggregate(
                        new System.Text.StringBuilder(""),
                        (sb, prop) => sb.Append($"&{prop.Key}={System.Web.HttpUtility.UrlEncode(prop.Value)}"));
                    string Url = builder.ToString();
                    Url = Url.Substring(1, Url.Length - 1);
                    url = String.Concat(methodUrl, "/?", Url);
                }
                else
                {
                    url = methodUrl;
                }
                // Only methodUrl is logged, not the query string.
                Logger.LogInfo(string.Format("{0:o}: Executing Get request: {1}{2}{3}", DateTime.UtcNow, BaseAddress, methodUrl, Environment.NewLine));

                using (var response = client.GetAsync(url))
                {
                    // Reading Result blocks until the response headers arrive.
                    statusCode = response.Result.StatusCode;
                    if (_backupDataSourceType == ZertoConstants.BackupDataSourceType.LinuxZVM &&
                            statusCode == HttpStatusCode.Unauthorized)
                    {
                        // Clearing the token on 401 makes the recursive retry below call
                        // Authenticate again before it resends.
                        tokenValue = null;
                    }
                    using (var resultText = response.Result.Content.ReadAsStringAsync())
                    {
                        resultText.Wait();
                        if (response.Result.IsSuccessStatusCode)
                        {
                            return resultText.Result;
                        }
                        else if (retryCount < retries)
                        {
                            // Waits the configured time, or 330 seconds when that is 0 or less,
                            // then recurses with the next retry count; each level opens and
                            // disposes its own HttpClient.
                            Task.Delay(new TimeSpan(0, 0, (_retryWaitTimeoutSeconds > 0) ? _retryWaitTimeoutSeconds : 330)).Wait();
                            return ExecuteGetRequest(methodUrl, requestParams, ++retryCount);
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same request and retry flow as the string overload, except that a success body is
        /// deserialized through ParseJson and exhausted retries throw an ApplicationException
        /// carrying the last response body, instead of returning empty.
        /// </summary>
        public T ExecuteGetRequest<T>(string methodUrl, Dictionary<string, string> requestParams = null,
            int retryCount = 0)
            where T : class, new()
        {
            int retries = (_retryCount > 0) ? _retryCount : 5;
            using (var client = new HttpClient
            {
                BaseAddress = BaseAddress
            })
            {
                if (_backupDataSourceType == ZertoConstants.BackupDataSourceType.LinuxZVM)
                {
                    if (string.IsNullOrEmpty(tokenValue))
                    {
                        this.Authenticate();
                    }

                    client.DefaultRequestHeaders.Add("Authorization", "Bearer " + tokenValue);
                    client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                }

                else
                {
                    client.DefaultRequestHeaders.Add("x-zerto-session", this.headers["x-zerto-session"]);
                }

                string url;
                if (requestParams != null && requestParams.Any())
                {
                    var builder = requestParams.Aggregate(
                        new System.Text.StringBuilder(""),
                        (sb, prop) => sb.Append($"&{prop.Key}={System.Web.HttpUtility.UrlEncode(prop.Value)}"));
                    string Url = builder.ToString();
                    Url = Url.Substring(1, Url.Length - 1);
                    url = String.Concat(methodUrl, "/?", Url);
                }
                else
                {
                    url = methodUrl;
                }
                Logger.LogInfo(string.Format("{0:o}: Executing Get request: {1}{2}{3}", DateTime.UtcNow, BaseAddress, methodUrl, Environment.NewLine));

                using (var response = client.GetAsync(url))
                {
                    statusCode = response.Result.StatusCode;
                    if (_backupDataSourceType == ZertoConstants.BackupDataSourceType.LinuxZVM &&
                            statusCode == HttpStatusCode.Unauthorized)
                    {
                        tokenValue = null;
                    }
                    using (var resText = response.Result.Content.ReadAsStringAsync())
                    {
                        tokenValue = null;
                        resText.Wait();
                        var resultText = resText.Result;
                        if (response.Result.IsSuccessStatusCode)
                        {
                            return ParseJson<T>(resultText);
                        }
                        else if (retryCount < retries)
                        {
                            Task.Delay(new TimeSpan(0, 0, (_retryWaitTimeoutSeconds > 0) ? _retryWaitTimeoutSeconds : 330)).Wait();
                            return ExecuteGetRequest<T>(methodUrl, requestParams, ++retryCount);
                        }
                        else
                        {
                            throw new ApplicationException(resultText);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Posts requestParams as a form-url-encoded body and deserializes a success response into
        /// T. Unlike the GETs, retries is the total number of attempts: with the default 5,
        /// attempts run with count 0 through 4. A failed attempt, including the last, goes through
        /// ProcessDelay before the loop continues.
        /// </summary>
        public T ExecutePostRequest<T>(string methodUrl, object requestParams,
            Dictionary<string, string> defaultHeaders = null)
            where T : class, new()
        {
            int count = 0;
            int retries = _retryCount > 0 ? _retryCount : 5;
            T result = new T();
            do
            {
                // Each attempt builds and disposes a fresh client configured with the given
                // default headers.
                using (var client = GetHttpClient(defaultHeaders))
                {
                    JsonConvert.SerializeObject(requestParams);
                    // The form body is built from the key/value pairs that ToKeyValue returns for
                    // requestParams.
                    var props = requestParams.ToKeyValue();
                    Logger.LogInfo(string.Format("{0:o}: Executing Post request: {1}{2}{3}", DateTime.UtcNow, BaseAddress, methodUrl, Environment.NewLine));
                    using (FormUrlEncodedContent content = new FormUrlEncodedContent(props))
                    {
                        // Blocks until the POST completes; running the await inside Task.Run with
                        // ConfigureAwait(false) keeps it off the caller's synchronization context.
                        using (var response = Task.Run(
                            async () => await client.PostAsync(methodUrl, content).ConfigureAwait(false)
                            ).GetAwaiter().GetResult())
                        {
                            // This local collects response and content headers, with content
                            // headers replacing any same-named key, and is used only for the
                            // verbose log in ProcessDelay. The field of the same name is left
                            // unchanged.
                            var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                            if (response.Content != null && response.Content.Headers != null)
                            {
                                foreach (var h in response.Content.Headers)
                                {
                                    headers[h.Key] = h.Value;
                                }
                            }

                            string resultText = Task.Run(
                                async () => await response.Content.ReadAsStringAsync().ConfigureAwait(false)
                                ).GetAwaiter().GetResult();

                            if (response.IsSuccessStatusCode)
                            {
                                result = ParseJson<T>(resultText);
                                // Leaving the loop here skips the ++count, so count stays below
                                // retries and the exhaustion check below does not fire.
                                break;
                            }
                            else
                            {
                                Logger.LogWarn(string.Format("HTTP status code: {0} ({1}), URL: {2}{3}", response.StatusCode, (int)response.StatusCode, BaseAddress, methodUrl));
                                // Any non-success status causes a wait before the next attempt.
                                ProcessDelay(methodUrl, count, response, resultText, headers);
                            }
                        }
                    }
                }
            }
            while (++count < retries);

            // count reaches retries only when every attempt failed. For example, with retries 5,
            // the failure at count 4 increments count to 5, ends the loop and throws.
            if (count == retries)
                throw new ApplicationException("Retry attempts to " + methodUrl + " ended");

            return result;
        }

        /// <summary>
        /// Accepts either plain JSON or JSON wrapped in a JSON string literal. A body starting with
        /// a quote, such as "{\"a\":1}" with its outer quotes, is first unwrapped to {"a":1} and
        /// then deserialized into T.
        /// </summary>
        public T ParseJson<T>(string json)
            where T : class, new()
        {
            string result = json;
            if (result.StartsWith("\""))
            {
                result = JsonConvert.DeserializeObject<string>(result);
            }

            return JsonConvert.DeserializeObject<T>(result);
        }

        /// <summary>
        /// Blocks the current thread for the retry wait and logs the reason. A Retry-After delta
        /// from the server takes priority; otherwise the configured wait is used, or 330 seconds
        /// when that is 0 or less.
        /// </summary>
        private void ProcessDelay(string methodUrl, int retryCount, HttpResponseMessage response, string resultText, Dictionary<string, System.Collections.Generic.IEnumerable<string>> headers)
        {
            int delaySecs = _retryWaitTimeoutSeconds > 0 ? _retryWaitTimeoutSeconds : 330;
            TimeSpan delay = response.Headers?.RetryAfter?.Delta ?? new TimeSpan(0, 0, delaySecs);
            // retryCount + 1 is logged so that the first retry shows as 1.
            Logger.LogInfo(string.Format("{0:o}: Delay for {1}, and retry call [{2}] to {3} due 'Too Many Requests' http error, message is: {4}",
                DateTime.UtcNow, delay, retryCount + 1, methodUrl, resultText));

            if (headers != null && headers.Any())
            {
                var headerTexts = new StringBuilder();
                foreach (var item in headers)
                {
                    headerTexts.AppendLine(item.Key + ": " + string.Join(",", item.Value));
                }

                Logger.LogVerbose(string.Format("Method {0} response headers: {1}", methodUrl, headerTexts));
            }

            Task.Delay(delay).Wait();
        }

        /// <summary>
        /// Builds a client with the base address and a 120-second timeout. Each default header is
        /// added with TryAddWithoutValidation, which does not throw on a value it cannot add.
        /// </summary>
        private HttpClient GetHttpClient(Dictionary<string, string> defaultHeaders)
        {
            HttpClient httpclient = new HttpClient
            {
                BaseAddress = this.BaseAddress,
                Timeout = TimeSpan.FromSeconds(Const.HttpClientTimeoutSeconds)
            };

            if (defaultHeaders != null && defaultHeaders.Any())
            {
                foreach (var h in defaultHeaders)
                {
                    // A Content-Type entry, matched without regard to case, also adds its value as
                    // an Accept media type. With the Linux token headers this adds
                    // application/x-www-form-urlencoded next to application/json.
                    if ("Content-Type".Equals(h.Key, StringComparison.OrdinalIgnoreCase))
                    {
                        httpclient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(h.Value));
                    }

                    httpclient.DefaultRequestHeaders.TryAddWithoutValidation(h.Key, h.Value);
                }
            }
            return httpclient;
        }
    }
}
