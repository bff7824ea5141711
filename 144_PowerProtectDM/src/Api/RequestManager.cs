/*
 * Sends authenticated GET requests and an anonymous login POST to the PowerProtectDM REST API,
 * retrying failed calls and parsing JSON replies into typed models. A GET takes an HttpClient from
 * the shared pool and makes sure a bearer token is current under a lock shared by every instance.
 * It then builds the query string, sends, and either parses a success body, throws for a
 * non-retryable status, or waits and tries again. Login goes through a similar retry loop without
 * a token and stores the reply with the time it arrived, which IsAuthorized uses to judge expiry.
 * Each request rewrites the pooled client's default headers before sending.
 */
using DataDomain.Common;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Newtonsoft.Json;
using PowerProtectDM.Api.Model;
using PowerProtectDM.Api.ResponseModels;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Script.Serialization;

namespace PowerProtectDM.Api
{
    /// <summary>
    /// Each instance caches one token at a time; the credentials and retry settings are fixed at
    /// construction.
    /// </summary>
    public class RequestManager
    {
        /// <summary>
        /// Last login reply; null until the first login, and its AccessToken is blanked after a 401
        /// so that the next check logs in again.
        /// </summary>
        private GetAuthTokenRsp _accessToken;
        /// <summary>
        /// Statuses that lead to a delay and another attempt instead of an immediate exception. 401
        /// is listed, but the login POST still throws on it at once, while a GET logs in again
        /// before retrying.
        /// </summary>
        public static readonly Dictionary<int, string> HttpStatusCodesToRetry =new Dictionary<int, string>
        {
            { 401, "Unauthorized" },
            { 408, "Request Timeout" },
            { 429, "Too Many Requests" },
            { 500, "Internal Server Error" },
            { 502, "Bad Gateway" },
            { 503, "Service Unavailable" },
            { 504, "Gateway Timeout" }
        };

        private readonly Uri _baseAddress;
        private readonly string _userName;
        private readonly string _password;
        private readonly string _port;
        /// <summary>
        /// UTC time the current token was stored; IsAuthorized adds the token lifetime to it.
        /// </summary>
        private DateTime _lastTokenUpdate;
        /// <summary>
        /// Used only to serialize POST bodies; replies are parsed with JsonConvert. MaxJsonLength
        /// is raised so large bodies are not rejected for length.
        /// </summary>
        private JavaScriptSerializer _serializer;
        /// <summary>
        /// Static, so token checks and refreshes are serialized across every RequestManager in the
        /// process, not only within this one.
        /// </summary>
        private static readonly object _lock = new object();
        /// <summary>
        /// Base wait between attempts, in seconds, before a server Retry-After and jitter are
        /// applied.
        /// </summary>
        private readonly int _retryTimeOutSeconds;
        /// <summary>
        /// Upper bound on attempts per request; the do-while loops still make one attempt when it
        /// is zero or negative.
        /// </summary>
        private readonly int _maxRetries;
        private HttpClientPool _httpClientPool;
        /// <summary>
        /// Shared by all instances; System.Random is not thread-safe, so GetRetryDelaySeconds locks
        /// on it.
        /// </summary>
        private static readonly Random _jitterRandom = new Random();

        public RequestManager(HttpClientPool httpClientPool, string userName, string password, int retryTimeoutSeconds, int maxRetries)
        {
            _httpClientPool = httpClientPool;
            _userName = userName;
            _password = password;

            // enable tls 1.1 and 1.2
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            _serializer = new JavaScriptSerializer();
            _serializer.MaxJsonLength = Int32.MaxValue;

            _retryTimeOutSeconds = retryTimeoutSeconds;
            _maxRetries = maxRetries;
        }

        #region REST API Methods

        /// <summary>
        /// Logs in only when the cached token is missing or expired; GET callers hold _lock so
        /// concurrent requests do not each log in. The reply replaces the cached token and resets
        /// the timestamp, and the result reports whether the new token passes the expiry check.
        /// </summary>
        private async Task<bool> GetTokenAsync(HttpClient client, CancellationToken token)
        {
            if (this.IsAuthorized)
                return true;

            // The anonymous object's property names become the JSON keys of the login body.
            dynamic usernamePasswordObject = new { username = _userName, password = _password };
            var response = await this.ExecutePostRequestAnonymousAsync<GetAuthTokenRsp>(
                client, Constants.GetTokenUrl,
                usernamePasswordObject, token);

            this._accessToken = response;
            this._lastTokenUpdate = DateTime.UtcNow;

            return this.IsAuthorized;
        }

        /// <summary>
        /// Retry loop for calls made without a token. A 401 ends it with an exception at once, so a
        /// failed login is not retried.
        /// </summary>
        private async Task<T> ExecutePostRequestAnonymousAsync<T>(HttpClient client, 
            string methodUrl, object requestParams, CancellationToken token,
            Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            int retryCount = 0;
            int lastStatusCode = 0;
            string lastResponseBody;
            do
            {
                T parsedResponse = default(T);
                // The pooled client is shared, so headers left by an earlier request are cleared
                // before this request's headers are set.
                client.DefaultRequestHeaders.Clear();
                client.DefaultRequestHeaders.TryAddWithoutValidation("Content-Type", "application/json");

                if (defaultHeaders != null && defaultHeaders.Any())
                {
                    foreach (var header in defaultHeaders)
                    {
                        client.DefaultRequestHeaders.Add(header.Key, header.Value);
                    }
                }

                var request = new StringContent(_serializer.Serialize(requestParams), Encoding.UTF8, "application/json");

                requestParams.ToKeyValue();
                Logger.LogInfo($"Executing PowerProtectDM API POST request with the URL: " +
                               $"{_baseAddress}{methodUrl}.{Environment.NewLine}");

                var processTimer = Stopwatch.StartNew();
                using (var response = await client.PostAsync(methodUrl, request, token).ConfigureAwait(false))
                {
                    processTimer.Stop();

                    Logger.LogInfo($"POST request for {_baseAddress}{methodUrl} " +
                        $"took {processTimer.ElapsedMilliseconds}ms.{Environment.NewLine}");

                    // Response and content headers are merged into one map for the exception; a
                    // content header overwrites a response header of the same name.
                    var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                    if (response.Content != null && response.Content.Headers != null)
                    {
                        foreach (var item in response.Content.Headers)
                        {
                            headers[item.Key] = item.Value;
                        }
                    }

                    processTimer.Restart();
                    string valueStr = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                    if (response.IsSuccessStatusCode)
                    {
                        parsedResponse = this.ParseJson<T>(valueStr);

                        processTimer.Stop();

                        Logger.LogInfo($"Deserialization of request " +
                            $"{_baseAddress}{methodUrl} response " +
                            $"took {processTimer.ElapsedMilliseconds}ms.{Environment.NewLine}");

                        return parsedResponse;
                    }

                    if (!RetryRequest((int)response.StatusCode) || response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        processTimer.Stop();
                        throw new PowerProtectDMException<T>($"The HTTP status code of the response for {_baseAddress}{methodUrl} was not expected (" +
                                                      (int)response.StatusCode + ").",
                            (int)response.StatusCode, valueStr, headers, null, null);
                    }

                    processTimer.Stop();
                    lastStatusCode = (int)response.StatusCode;
                    lastResponseBody = valueStr;
                    int retryDelay = GetRetryDelaySeconds(response);

                    Logger.LogInfo($"{DateTime.UtcNow:o}: " +
                        $"Delay for {retryDelay}s, and retry count [{retryCount + 1}] " +
                        $"for {methodUrl} - HTTP {lastStatusCode} - " +
                        $"http error message is: {valueStr}");
                    // The wait follows every retryable failure, including the last, before the
                    // loop condition is checked: with _maxRetries 3 and three 503 replies there
                    // are three attempts and three waits, then the exception below.
                    await Task.Delay(TimeSpan.FromSeconds(retryDelay));
                }
            }
            while (++retryCount < _maxRetries);

            // Reached only when every attempt got a retryable status.
            throw new Exception($"Retry attempts to {methodUrl} ended after {_maxRetries} retries. " +
                                $"Last HTTP status: {lastStatusCode}. Response: {lastResponseBody}");
        }

        /// <summary>
        /// Blocking wrapper for synchronous callers; GetAwaiter().GetResult() lets the async call's
        /// exceptions surface unwrapped rather than as AggregateException.
        /// </summary>
        public T ExecuteGetRequest<T>(string methodUrl, Dictionary<string, string> requestParams) where T : class, new()
        {
            return ExecuteGetRequestAsync<T>(methodUrl, requestParams).GetAwaiter().GetResult();
        }

        async Task<T> ExecuteGetRequestAsync<T>(string methodUrl, Dictionary<string, string> requestParams) where T : class, new()
        {
            var client = await _httpClientPool.GetClientAsync();
            try
            {
                return await ExecuteGetRequestAsync<T>(client, methodUrl, requestParams, CancellationToken.None);
            }
            finally
            {
                // Released in finally, so the client goes back to the pool whether the request
                // returns or throws.
                _httpClientPool.ReleaseClient(client); 
            }
        }

        /// <summary>
        /// GET retry loop that renews the token as needed and turns requestParams into a
        /// URL-encoded query string.
        /// </summary>
        async Task<T> ExecuteGetRequestAsync<T>(HttpClient client, string methodUrl, Dictionary<string, string> requestParams, CancellationToken token) where T : class, new()
        {
            int retryCount = 0;
            int lastStatusCode = 0;
            string lastResponseBody;
            do
            {
                // Checked at the top of every attempt, so a token that expires between retries is
                // renewed before the next send. The login is waited on synchronously because await
                // is not allowed inside a lock block.
                lock (RequestManager._lock)
                {
                    if (!IsAuthorized)
                        AuthorizeAsync(client, token).GetAwaiter().GetResult();
                }

                T parsedResponse = default(T);
                client.DefaultRequestHeaders.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // Produces the value "Bearer <token>" from Constants.TokenType and the cached
                // token.
                client.DefaultRequestHeaders.Add("Authorization", Constants.TokenType + " " + this._accessToken.AccessToken);

                string requestUri;
                // Example: {"a":"1","b":"x y"} builds "&a=1&b=x+y", the leading '&' is dropped,
                // and the result is "methodUrl?a=1&b=x+y". Only values are URL-encoded, not keys.
                if (requestParams != null && requestParams.Any())
                {
                    requestUri = requestParams
                        .Aggregate(
                            new StringBuilder(""),
                            (sb, prop) => sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value))
                        ).ToString();
                    requestUri = requestUri.Substring(1, requestUri.Length - 1);
                    requestUri = methodUrl + "?" + requestUri;
                }
                else
                {
                    requestUri = methodUrl;
                }

                Logger.LogInfo($"[{retryCount}] Executing PowerProtectDM API GET request with the URL: " +
                               $"{_baseAddress}{requestUri}.{Environment.NewLine}");

                var processTimer = Stopwatch.StartNew();
                using (var response = await client.GetAsync(requestUri).ConfigureAwait(false))
                {
                    processTimer.Stop();

                    Logger.LogInfo($"[{retryCount}] GET request for {_baseAddress}{methodUrl} " +
                        $"took {processTimer.ElapsedMilliseconds}ms.{Environment.NewLine}");

                    var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                    if (response.Content != null && response.Content.Headers != null)
                    {
                        foreach (var item in response.Content.Headers)
                        {
                            headers[item.Key] = item.Value;
                        }
                    }

                    processTimer.Restart();
                    string valueStr = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    string response_body = valueStr;

                    if (response.IsSuccessStatusCode)
                    {
                        parsedResponse = this.ParseJson<T>(response_body);

                        processTimer.Stop();

                        Logger.LogInfo($"[{retryCount}] Deserialization of request " +
                            $"{_baseAddress}{methodUrl} response " +
                            $"took {processTimer.ElapsedMilliseconds}ms.{Environment.NewLine}");

                        return parsedResponse;
                    }

                    // Non-retryable status: ends at once with the body and merged headers in the
                    // exception.
                    if (!RetryRequest((int)response.StatusCode))
                    {
                        processTimer.Stop();
                        throw new PowerProtectDMException<T>($"The HTTP status code of the response for {_baseAddress}{methodUrl} was not expected (" +
                                                      (int)response.StatusCode + ").",
                            (int)response.StatusCode, valueStr, headers, null, null);
                    }

                    processTimer.Stop();
                    lastStatusCode = (int)response.StatusCode;
                    lastResponseBody = valueStr;
                    // On 401 the token text is blanked so the expiry check cannot pass, then a
                    // fresh login runs before the wait; a failed login escapes as AuthorizeAsync's
                    // exception and ends the loop.
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        lock (RequestManager._lock)
                        {
                            _accessToken.AccessToken = string.Empty;
                            AuthorizeAsync(client, token).GetAwaiter().GetResult();
                        }
                    }
                    int retryDelay = GetRetryDelaySeconds(response);

                    Logger.LogInfo($"{DateTime.UtcNow:o}: " +
                        $"Delay for {retryDelay}s, and retry count [{retryCount + 1}] " +
                        $"for {requestUri} - HTTP {lastStatusCode} - " +
                        $"http error message is: {valueStr}");
                    await Task.Delay(TimeSpan.FromSeconds(retryDelay));
                }
            }
            while (++retryCount < _maxRetries);

            throw new Exception($"Retry attempts to {methodUrl} ended after {_maxRetries} retries. " +
                                $"Last HTTP status: {lastStatusCode}. Response: {lastResponseBody}");
        }

        /// <summary>
        /// Turns any login failure into one generic exception with a fixed message; the original is
        /// only logged, not attached.
        /// </summary>
        private async Task AuthorizeAsync(HttpClient client, CancellationToken token)
        {
            try
            {
                await GetTokenAsync(client, token);
            }
            catch (Exception ex)
            {
                string exceptionMessage ="PowerProtectDM REST API Authorization failed. Check your username, password and port properties.";
                Logger.LogError(ex.ToString());
                throw new Exception(exceptionMessage);
            }
        }

        /// <summary>
        /// Decided by membership in HttpStatusCodesToRetry alone; each caller handles 401 on its
        /// own.
        /// </summary>
        private bool RetryRequest(int statusCode)
        {
            return HttpStatusCodesToRetry.ContainsKey(statusCode);
        }

        /// <summary>
        /// Example: with _retryTimeOutSeconds 10 and a Retry-After of 30 seconds, the delay is
        /// max(10, 30) = 30 plus jitter, so 30 to 35 seconds. With no response, or a Retry-After
        /// given as a date instead of a delta, the base value plus jitter is used.
        /// </summary>
        private int GetRetryDelaySeconds(HttpResponseMessage response = null)
        {
            int retryDelay = _retryTimeOutSeconds;

            if (response != null)
            {
                var serverRetryAfter = response.Headers?.RetryAfter?.Delta;
                if (serverRetryAfter != null)
                {
                    serverRetryAfter = response.Headers.RetryAfter.Delta;
                    // Fractional seconds are truncated, so 2.9 seconds becomes 2.
                    int serverDelay = (int)serverRetryAfter.Value.TotalSeconds;  // Convert TimeSpan to seconds
                    retryDelay = Math.Max(retryDelay, serverDelay);  // Ensure we use the larger delay
                }
            }

            // Jitter: add a random number between 0-5 seconds
            lock (_jitterRandom)
            {
                retryDelay += _jitterRandom.Next(0, 6);
            }

            return retryDelay;
        }

        #endregion REST API Methods

        #region Private Methods

        /// <summary>
        /// A token is valid when it exists, has non-blank text and was stored less than its
        /// lifetime ago. ExpiresIn is used whenever a token object exists, so a value of 0 makes it
        /// count as expired immediately; 28800 seconds is 8 hours.
        /// </summary>
        private bool IsAuthorized
        {
            get
            {
                var tokenLifeSeconds = this._accessToken?.ExpiresIn ?? Constants.TokenLifeSeconds;
                return this._accessToken != null && !string.IsNullOrWhiteSpace(this._accessToken.AccessToken) &&
                       this._lastTokenUpdate.AddSeconds(tokenLifeSeconds) > DateTime.UtcNow;
            }
        }

        private string ToBase64String(string value)
        {
            var valueBytes = Encoding.UTF8.GetBytes(value);
            return Convert.ToBase64String(valueBytes);
        }

        /// <summary>
        /// A body that starts with a double quote is a JSON string literal wrapping JSON, so it is
        /// unwrapped first: the literal "{\"id\":1}" becomes {"id":1}, which is then parsed into T.
        /// </summary>
        private T ParseJson<T>(string json) where T : class, new()
        {
            string jsonCorrect = json as string;
            if (jsonCorrect.StartsWith("\""))
                jsonCorrect = JsonConvert.DeserializeObject<string>(jsonCorrect);

            return JsonConvert.DeserializeObject<T>(jsonCorrect);
        }

        /// <summary>
        /// GetTokenUrl is a relative path, so it resolves against the client's base address;
        /// TokenType prefixes the Authorization header.
        /// </summary>
        public static class Constants
        {
            public const string TokenType = "Bearer";
            public const string GetTokenUrl = "v2/login";
            public const int TokenLifeSeconds = 28800;
        }

        #endregion Private Methods
    }
}
