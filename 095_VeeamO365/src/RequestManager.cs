using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using VeeamO365.Entities;
using System.Threading;
using System.Threading.Tasks;

namespace VeeamO365
{
    /// <summary>
    /// Provides access to Veeam backup REST API with token-based authentication and request handling.
    /// </summary>
    public class RequestManager
    {
        /// <summary>
        /// Contains constants used for token retry and request retry parameters.
        /// </summary>
        public static class Const
        {
            public const string TokenType = "Bearer";
            public const int TooManyRequestsCode = 429;
            public const int DefaultRetryCount = 3;
            public const int DefaultRetryWaitTimeoutSeconds = 2;
        }

        #region cRequestManager private constans

        private readonly string _userName;
        private readonly string _password;
        private readonly string _apiVersion;

        private AccessAuthTokenRsp _apiAccessTokenRsp;
        
        private DateTime _tokenExpiresOn;
        private GrantType _grantType;
        private readonly string _refreshToken;
        private readonly string _clientId;
        private readonly string _assertion;
        private readonly string _disableAntiforgeryToken;
        #endregion

        /// <summary>
        /// Gets or sets the base address used for HTTP requests.
        /// </summary>
        public Uri BaseAddress { get; set; }
        
        /// <summary>
        /// Gets or sets the status code received from the last HTTP request.
        /// </summary>
        public HttpStatusCode statusCode { get; set; }

        /// <summary>
        /// Initializes a new instance of the RequestManager class with the specified server name.
        /// </summary>
        /// <param name="serverName">The name of the server to connect to (e.g., localhost or hostname).</param>
        public RequestManager(string serverName)
        {
            BaseAddress = new Uri($"https://{serverName}");
        }

        /// <summary>
        /// Initializes a new instance of the RequestManager class with all necessary client credentials and settings.
        /// </summary>
        /// <param name="serverName">Server hostname or IP address.</param>
        /// <param name="userName">Username for authentication.</param>
        /// <param name="password">Password for authentication.</param>
        /// <param name="apiVersion">Version of the Veeam API to use (e.g., v8).</param>
        /// <param name="apiPort">Port number of the API endpoint.</param>
        /// <param name="grantType">Type of OAuth2 grant (password, integration, etc.).</param>
        /// <param name="refreshToken">Optional refresh token.</param>
        /// <param name="clientId">Client ID for authentication (used in integration).</param>
        /// <param name="assertion">Assertion string (optional for integration grant).</param>
        /// <param name="disableAntiforgeryToken">Antiforgery disable string for cookie spec (optional).</param>
        public RequestManager(string serverName, string userName, string password, string apiVersion, int apiPort, GrantType grantType, string refreshToken, string clientId, string assertion, string disableAntiforgeryToken)
        {
            BaseAddress = new Uri($"https://{serverName}:{apiPort}");

            _userName = userName;
            _password = password;
            _apiVersion = apiVersion;

            _grantType = grantType;
            _refreshToken = refreshToken;
            _clientId = clientId;
            _assertion = assertion;
            _disableAntiforgeryToken = disableAntiforgeryToken;

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls13 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
        }

        /// <summary>
        /// Authenticates the client using OAuth 2.0 with the configured grant type.
        /// </summary>
        /// <returns>True if the authentication is successful and the token is issued; otherwise, throws an exception.</returns>
        /// <exception cref="ApplicationException">Thrown if authentication fails due to invalid credentials or network error.</exception>
        public bool Authenticate()
        {
            try
            {
                if (IsAuthenticated)
                    return true;

                var method= "";
                switch (_grantType)
                {
                    case GrantType.DefaultPassword:
                        method = "password";
                        break;
                    case GrantType.RefreshToken:
                        method = "refresh_token";
                        break;
                    case GrantType.Integration:
                        method = "integration";
                        break;
                    case GrantType.Operator:
                        method = "operator";
                        break;
                    case GrantType.JwtBearer:
                        method = "urn:ietf:params:oauth:grant-type:jwt-bearer";
                        break;
                };

                var t2 = new
                {
                    grant_type = method,
                    username = _userName,
                    password = _password,
                    refresh_token = _refreshToken,
                    client_id = _clientId,
                    assertion = _assertion,
                    cookie_spec = '\'' +"\'",
                    disableAntiforgeryToken = _disableAntiforgeryToken
                };
                _tokenExpiresOn = DateTime.UtcNow;

                _apiAccessTokenRsp = ExecutePostRequest<AccessAuthTokenRsp>($"/{_apiVersion}/Token", t2, false);
                _tokenExpiresOn = _tokenExpiresOn.AddSeconds(_apiAccessTokenRsp.expires_in);

                return IsAuthenticated;
            }
            catch (Exception ex)
            {
                Exception excFinal = ex is AggregateException aggregateException ? aggregateException.Flatten().InnerException ?? ex : ex;
                while ((excFinal.InnerException != null) && (excFinal.Message == "An error occurred while sending the request."))
                    excFinal = excFinal.InnerException;

                Logger.LogInfo("Authentication failed for user '{0}' at {1} using grant_type '{2}': {3}. {4}", _userName, BaseAddress, _grantType, excFinal, ex);
                throw new ApplicationException($"Error when trying to authenticate: {excFinal.Message}", excFinal);
            }
        }


        /// <summary>
        /// Sends an HTTP POST request to the specified Veeam API endpoint and deserializes the response into the specified type.
        /// </summary>
        /// <typeparam name="T">Type to deserialize the response into.</typeparam>
        /// <param name="methodUrl">The relative API endpoint path (e.g., "/v7/Token").</param>
        /// <param name="requestParams">Request payload to serialize into the POST body.</param>
        /// <param name="isAuthRequired">Indicates whether the request requires authorization. Defaults to true.</param>
        /// <param name="defaultHeaders">Optional headers to include with the request.</param>
        /// <returns>The parsed result of type T.</returns>
        public T ExecutePostRequest<T>(string methodUrl, object requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
            where T : class, new()
        {
            var retryCount = 0;
            var retryMax = Const.DefaultRetryCount;

            do
            {
                try
                {
                    var result = new T();

                    Logger.LogInfo("Getting HTTP client...");

                    using (var httpClient = GetHttpClient(isAuthRequired, defaultHeaders))
                    {
                        var content = JsonConvert.SerializeObject(requestParams);

                        using (var requestContent = new FormUrlEncodedContent(requestParams.ToKeyValue(false)))
                        {

                            Logger.LogInfo("Executing the POST request. URL: " + methodUrl);

                            using (var task = httpClient.PostAsync(methodUrl, requestContent))
                            {
                                task.Wait();

                                Dictionary<string,  IEnumerable<string>> headers = task.Result.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                                if (task.Result.Content != null && task.Result.Content.Headers!= null)
                                {
                                    foreach (var keyValuePair in task.Result.Content.Headers)
                                    {
                                        headers[keyValuePair.Key] = keyValuePair.Value;
                                    }
                                }

                                statusCode = task.Result.StatusCode;

                                using (Task<string> task1read = task.Result.Content.ReadAsStringAsync())
                                {
                                    task1read.Wait();

                                    var t = task1read.Result;

                                    if (task.Result.IsSuccessStatusCode)
                                    {
                                        Logger.LogInfo($"Request to '{methodUrl}' succeeded. Parsing JSON response...");
                                        result = ParseJson<T>(t);
                                        Logger.LogInfo($"Result: {result}");
                                        return result;
                                    }

                                    if (statusCode != (HttpStatusCode)Const.TooManyRequestsCode)
                                    {
                                        var innerError = $"StatusCode: {statusCode} | ReasonPhrase: {task?.Result?.ReasonPhrase} | ResponseBody: {t}";
                                        Logger.LogInfo($"HTTP request to '{methodUrl}' failed: {innerError}");
                                        throw new ApplicationException(innerError);
                                    }

                                    if (retryCount + 1 < retryMax)
                                        ProcessDelay(methodUrl, retryCount, task.Result, t, headers);
                                }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    Exception excFinal = exception is AggregateException aggregateException ? aggregateException.Flatten().InnerException ?? exception : exception;

                    Logger.LogInfo("ExecutePostRequest failed for URL '{0}': {1}. {2}", methodUrl, excFinal, exception);
                    throw;
                }

                retryCount++;
            } while (retryCount < retryMax);

            throw new ApplicationException($"Retry attempts to {methodUrl} ended after {retryMax} retries");
        }

        /// <summary>
        /// Sends an HTTP GET request to the specified Veeam API endpoint and returns a plain text response.
        /// </summary>
        /// <param name="methodUrl">The relative API endpoint path (e.g., "/v7/Token").</param>
        /// <returns>A string containing the raw GET response.</returns>
        public string ExecuteGetRequest(string methodUrl)
        {
            var retryCount = 0;
            var retryMax = Const.DefaultRetryCount;
            do
            {
                using (var client = new HttpClient(new HttpClientHandler()))
                {
                    client.BaseAddress = BaseAddress;
                    if (!IsAuthenticated)
                        Authenticate();
                    client.DefaultRequestHeaders.Add("Authorization", $"{Const.TokenType} {_apiAccessTokenRsp.access_token}");

                    using (var task = client.GetAsync(methodUrl))
                    {
                        statusCode = task.Result.StatusCode;
                        using (Task<string> task1read = task.Result.Content.ReadAsStringAsync())
                        {
                            task1read.Wait();

                            if (task.Result.IsSuccessStatusCode)
                                return task1read.Result;

                            if (statusCode == (HttpStatusCode)Const.TooManyRequestsCode)
                            {
                                var headers = task.Result.Headers.ToDictionary(h => h.Key, h => h.Value);
                                if (retryCount + 1 < retryMax)
                                    ProcessDelay(methodUrl, retryCount, task.Result, task1read.Result, headers);
                            }
                            else
                            {
                                var innerError = $"StatusCode: {statusCode} | ReasonPhrase: {task.Result.ReasonPhrase} | ResponseBody: {task1read.Result}";
                                Logger.LogError($"HTTP GET request to '{methodUrl}' failed: {innerError}");
                                throw new ApplicationException(innerError);
                            }
                        }
                    }
                }
                retryCount++;
            } while (retryCount < retryMax);

            throw new ApplicationException($"Retry attempts to {methodUrl} ended after {retryMax} retries");
        }

        /// <summary>
        /// Sends an HTTP GET request to the specified Veeam API endpoint and deserializes the response into the specified type.
        /// </summary>
        /// <typeparam name="T">Type to deserialize the response into.</typeparam>
        /// <param name="methodUrl">The relative API endpoint path (e.g., "/v7/Token").</param>
        /// <returns>The parsed result of type T.</returns>
        public T ExecuteGetRequest<T>(string methodUrl) where T : class, new()
        {
            var retryCount = 0;
            var retryMax = Const.DefaultRetryCount;

            do
            {
                using (var client = new HttpClient(new HttpClientHandler()))
                {
                    client.BaseAddress = BaseAddress;
                    if (!IsAuthenticated)
                        Authenticate();
                    client.DefaultRequestHeaders.Add("Authorization", $"{Const.TokenType} {_apiAccessTokenRsp.access_token}");

                    using (var task = client.GetAsync(methodUrl))
                    {
                        statusCode = task.Result.StatusCode;
                        using (Task<string> task1read = task.Result.Content.ReadAsStringAsync())
                        {
                            task1read.Wait();
                            var t = task1read.Result;

                            if (task.Result.IsSuccessStatusCode)
                                return ParseJson<T>(t);

                            if (statusCode == (HttpStatusCode)Const.TooManyRequestsCode)
                            {
                                var headers = task.Result.Headers.ToDictionary(h => h.Key, h => h.Value);
                                if (retryCount + 1 < retryMax)
                                    ProcessDelay(methodUrl, retryCount, task.Result, t, headers);
                            }
                            else
                            {
                                throw new ApplicationException(t);
                            }
                        }
                    }
                }

                retryCount++;
            } while (retryCount < retryMax);

            throw new ApplicationException($"Retry attempts to {methodUrl} ended after {retryMax} retries");
        }

        /// <summary>
        /// Delays the execution thread based on the 'Retry-After' header (or a default 2 seconds) when a <c>HTTP 429 (Too Many Requests)</c> response is received.
        /// </summary>
        /// <remarks>
        /// This method must only be invoked after encountering transient errors such as <c>HTTP 429</c>.
        /// It is <b>not</b> intended to retry non-transient failures like invalid permissions, misconfigured policies, 
        /// or incorrect parameters. For such errors, retrying will not help and may degrade performance or block callers.
        /// </remarks>
        private void ProcessDelay(string methodUrl, int retryCount, HttpResponseMessage response, string resultText, Dictionary<string, IEnumerable<string>> headers)
        {
            var retryWait = response.Headers?.RetryAfter?.Delta ?? TimeSpan.FromSeconds(Const.DefaultRetryWaitTimeoutSeconds);

            // Log retry delay
            Logger.LogInfo($"Delay for {retryWait}, and retry call [{retryCount+1}] to {methodUrl} due 'Too Many Requests' http error, message is: {resultText}");

            if (headers != null && headers.Any())
            {
                var headersString = string.Join(Environment.NewLine, headers.Select(h => $"{h.Key}: {string.Join(",", h.Value)}"));
                Logger.LogVerbose($"Method {methodUrl} response headers: {headersString}");
            }

            Thread.Sleep(retryWait);
        }

        /// <summary>
        /// Returns a configured HttpClient for interacting with the API.
        /// </summary>
        /// <param name="isAuthRequired">Whether the client should include an authorization header.</param>
        /// <param name="defaultHeaders">Optional headers to apply.</param>
        /// <returns>Configured HttpClient instance.</returns>
        private HttpClient GetHttpClient(bool isAuthRequired, Dictionary<string, string> defaultHeaders)
        {
            Logger.LogInfo("Initializing HTTP Client...");

            var client = new HttpClient(new HttpClientHandler());
            client.BaseAddress = BaseAddress;

            if (isAuthRequired)
            {
                if (!IsAuthenticated)
                    Authenticate();

                client.DefaultRequestHeaders.Add("Authorization", $"{Const.TokenType} {_apiAccessTokenRsp.access_token}");
            }

            if (defaultHeaders?.Any() == true)
            {
                foreach (var header in defaultHeaders)
                    client.DefaultRequestHeaders.Add(header.Key, header.Value);
            }

            Logger.LogInfo("HTTP Client initialized.");

            return client;
        }

        private bool IsAuthenticated => _apiAccessTokenRsp != null &&
                                !string.IsNullOrWhiteSpace(_apiAccessTokenRsp.access_token) &&
                                _tokenExpiresOn > DateTime.UtcNow;

        /// <summary>
        /// Deserializes a JSON string into an object of type T.
        /// </summary>
        /// <typeparam name="T">The type to deserialize to.</typeparam>
        /// <param name="json">The JSON string to deserialize.</param>
        /// <returns>The deserialized object of type T.</returns>
        public T ParseJson<T>(string json)
            where T : class, new()
        {
            var jt = json;
            if (jt.StartsWith("\""))
                jt = JsonConvert.DeserializeObject<string>(jt);

            return JsonConvert.DeserializeObject<T>(jt);
        }
    }
}
