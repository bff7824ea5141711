/*
 * Obtains a client-credentials token and uses it to call a REST API over GET. AuthorizeAsync posts
 * the client id and secret to the token endpoint and caches the returned token together with the
 * time it arrived. GET requests send that token as a bearer header and renew it once it is older
 * than the configured lifetime. Each request builds a fresh HttpClient, which may go through the
 * configured proxy, and parses a successful body into T. GET failures with selected server
 * statuses are retried after a fixed delay; other failures return an empty T or throw
 * PhoenixException, depending on the skip flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PhoenixREST.Api.Model;
using Selrifen.ManagedAPI.Extensions;
using PhoenixREST.Api.ResponseModels;
using System.Text;
using Selrifen.ManagedAPI;
using static PhoenixREST.PhoenixCommon.Constants;

namespace PhoenixREST.Api
{
    public class PhoenixRequestManager
    {
        #region Constants
        /// <summary>
        /// TokenLifeMinutes bounds how long a cached token counts as valid, and RetrySeconds with
        /// MaxRetry drive the GET retry loop.
        /// </summary>
        public static class Const
        {
            public const long PageSize = 1000000;
            public const string TokenType = "Bearer";
            public const string DefaultApiBaseUrl = "https://apis.talrono.com";
            public const string GetTokenUrl = "token";
            public const int TokenLifeMinutes = 29;
            public const int RetrySeconds = 20;
            public const int MaxRetry = 5;
        }
        #endregion

        #region Private members
        /// <summary>
        /// Stays null until AuthorizeAsync stores a response; each GET reads it to build the bearer
        /// header.
        /// </summary>
        private GetAuthTokenRsp _accessToken;
        private ProxyInfo _proxyInfo;

        private readonly Uri _baseAddress;
        private readonly string _clientId;
        private readonly string _secretKey;
        private DateTime _lastTokenUpdate;

        /// <summary>
        /// When Yes, a GET whose failure is not retried logs a warning and returns an empty T
        /// instead of throwing.
        /// </summary>
        private readonly PhoenixBoolWithDefaultNoEnum _skipFailedApiEndpointsWithWarnings;
        /// <summary>
        /// Only the keys are consulted: 500, 503 and 504 get a delayed retry, and any other failure
        /// status goes straight to the skip-or-throw branch.
        /// </summary>
        private static readonly Dictionary<int, string> HttpStatusCodeToRetry = new Dictionary<int, string> { { 500, "InternalServerError" }, { 503, "ServiceUnavailable" }, { 504, "Timeout" } };
        #endregion

        /// <summary>
        /// Initializes a new instance
        /// </summary>
        /// <param name="clientId">Client Id</param>
        /// <param name="secretKey">Secret Key</param>
        /// <param name="apiBaseUrl">Api Base Url. If null use default value (<see cref="Const.DefaultApiBaseUrl"/>)</param>
        /// <param name="skipFailedApiEndpointsWithWarnings">Boolean value if you need skip failed api endpoints</param>
        public PhoenixRequestManager(string clientId, string secretKey, string apiBaseUrl, PhoenixBoolWithDefaultNoEnum skipFailedApiEndpointsWithWarnings, ProxyInfo proxyInfo)
        {
            _clientId = clientId;
            _secretKey = secretKey;
            // A null or empty URL falls back to the default, while a malformed one makes the Uri
            // constructor throw.
            _baseAddress = String.IsNullOrEmpty(apiBaseUrl) ? new Uri(Const.DefaultApiBaseUrl) : new Uri(apiBaseUrl);

            // Process-wide setting: when the system chooses the protocol nothing changes,
            // otherwise TLS 1.2 is OR-ed into the protocols already enabled.
            if (ServicePointManager.SecurityProtocol != SecurityProtocolType.SystemDefault)
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

            _skipFailedApiEndpointsWithWarnings = skipFailedApiEndpointsWithWarnings;
            _proxyInfo = proxyInfo;
        }

        /// <summary>
        /// Get authorize token for Druvas web service
        /// </summary>
        public async Task<bool> AuthorizeAsync(CancellationToken token)
        {
            if (IsAuthorized)
                return true;

            var requestParams = new
            {
                grant_type = "client_credentials",
                scope = "read"
            };

            // Credentials travel in an HTTP Basic header as base64 of "clientId:secretKey", while
            // grant type and scope go as form fields in the body.
            var auth = Convert.ToBase64String(Encoding.UTF8.GetBytes(_clientId + ":" + _secretKey));

            var headers = new Dictionary<string, string>()
            {
                {"authorization", $"Basic {auth}" }
            };

            // If the post throws, neither assignment runs, so the previous token and timestamp are
            // kept.
            _accessToken = await ExecutePostRequestAnonymousAsync<GetAuthTokenRsp>(Const.GetTokenUrl, requestParams, token, headers);
            // The lifetime is counted from the arrival of the response, not from when the server
            // issued the token.
            _lastTokenUpdate = DateTime.UtcNow;

            return IsAuthorized;
        }

        #region Class methods

        public T ExecutePostRequestAnonymous<T>(string webMethod, object requestParams) where T : class, new()
        {
            // Runs the async call on a thread-pool thread and blocks on it, so the awaited work
            // does not capture the caller's synchronization context; GetResult rethrows the
            // exception unwrapped.
            return Task.Run(async () => await ExecutePostRequestAnonymousAsync<T>(webMethod, requestParams, CancellationToken.None)).GetAwaiter().GetResult();
        }

        public async Task<T> ExecutePostRequestAnonymousAsync<T>(string methodUrl, object requestParams, CancellationToken token,
            Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            // A new client and handler are built on every call, so the current proxy settings
            // apply, and disposing the client also disposes the handler.
            using (var client = new HttpClient(GetHttpHandler()) { BaseAddress = _baseAddress })
            {
                client.DefaultRequestHeaders.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                if (defaultHeaders != null && defaultHeaders.Any())
                {
                    foreach (var header in defaultHeaders)
                        client.DefaultRequestHeaders.Add(header.Key, header.Value);
                }

                var serializedRequestParams = requestParams.ToKeyValue();

                Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Phoenix REST API POST request with the next URL: {_baseAddress}{methodUrl}{Environment.NewLine}.");

                using (var content = new FormUrlEncodedContent(serializedRequestParams))
                using (var response = await client.PostAsync(methodUrl, content).ConfigureAwait(false))
                {
                    // Response and content headers are merged, with content headers overwriting
                    // same-named keys, so the exception can report all of them.
                    var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                    if (response.Content != null && response.Content.Headers != null)
                    {
                        foreach (var item in response.Content.Headers) { headers[item.Key] = item.Value; }
                    }

                    var jsonResult = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                    // This path has no retry: any non-success status throws below.
                    if (response.IsSuccessStatusCode)
                    {
                        return ParseJson<T>(jsonResult);
                    }

                    throw new PhoenixException(
                        $"HTTP status code: {response.StatusCode} ({(int)response.StatusCode}). " +
                        $"URL: {_baseAddress}{methodUrl}", (int)response.StatusCode, jsonResult, headers, null);
                }
            }
        }

        public T ExecuteGetRequest<T>(string methodUrl, Dictionary<string, string> requestParams) where T : class, new()
        {
            return Task.Run(async () => await ExecuteGetRequestAsync<T>(methodUrl, requestParams, CancellationToken.None)).GetAwaiter().GetResult();
        }


        public async Task<T> ExecuteGetRequestAsync<T>(string methodUrl, Dictionary<string, string> requestParams, CancellationToken token) where T : class, new()
        {
            // The loop condition post-increments this, so attempts 1 to 4 may retry and a fifth
            // retryable failure falls through to skip-or-throw, giving at most five requests and
            // four delays.
            int retryCount = 1;

            do
            {
                // Checked on every pass, so a token that expires during the retry delays is
                // renewed before the next request.
                if (!IsAuthorized)
                {
                    try
                    {
                        await AuthorizeAsync(token);
                    }
                    catch (Exception ex)
                    {
                        // The original exception is only logged, and callers receive this fixed
                        // message.
                        var exceptionText = "Talrono Phoenix REST API authorization failed. Please check your 'API Client Id' and 'API Secret Key' properties.";

                        Logger.LogError(ex.Message);

                        throw new Exception(exceptionText);
                    }
                }

                using (var client = new HttpClient(GetHttpHandler()) { BaseAddress = _baseAddress })
                {
                    client.DefaultRequestHeaders.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.DefaultRequestHeaders.Add("Authorization", $"{Const.TokenType} {_accessToken.AccessToken}");

                    string requestUri;

                    if (requestParams != null && requestParams.Any())
                    {
                        // Each pair is appended as "&key=value" with only the value URL-encoded;
                        // for example {a:"1", b:"x y"} gives "&a=1&b=x+y".
                        requestUri = requestParams
                            .Aggregate(
                                new StringBuilder(""),
                                (sb, prop) => sb.Append("&" + prop.Key + "=" + System.Web.HttpUtility.UrlEncode(prop.Value))
                            ).ToString();

                        // Drops the leading ampersand, so the example becomes methodUrl +
                        // "/?a=1&b=x+y".
                        requestUri = requestUri.Substring(1, requestUri.Length - 1);
                        requestUri = methodUrl + "/?" + requestUri;
                    }
                    else
                        requestUri = methodUrl;


                    Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Phoenix REST API GET request with the next URL: {_baseAddress}{requestUri}{Environment.NewLine}.");

                    using (var response = await client.GetAsync(requestUri).ConfigureAwait(false))
                    {
                        var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                        if (response.Content != null && response.Content.Headers != null)
                        {
                            foreach (var item in response.Content.Headers) { headers[item.Key] = item.Value; }
                        }

                        var jsonResult = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                        if (response.IsSuccessStatusCode)
                        {
                            return ParseJson<T>(jsonResult);
                        }

                        // After the delay, control reaches the loop condition and the request is
                        // rebuilt from scratch, including the authorization check.
                        if (HttpStatusCodeToRetry.ContainsKey((int)response.StatusCode) && retryCount < Const.MaxRetry)
                        {
                            Logger.LogInfo($"{DateTime.UtcNow:o}: Delay for {Const.RetrySeconds} seconds, retry count [{retryCount}] " +
                                           $"for {requestUri} - http error message is: {jsonResult}");

                            await Task.Delay(new TimeSpan(0, 0, Const.RetrySeconds));
                        }
                        else if (_skipFailedApiEndpointsWithWarnings == PhoenixBoolWithDefaultNoEnum.Yes)
                        {
                            Logger.LogDomWarn($"Phoenix REST API endpoint with URL: '{_baseAddress}{requestUri}' skipped because of an " +
                                              $"Phoenix error HTTP response code: {response.StatusCode} ({(int)response.StatusCode}){Environment.NewLine}" +
                                              $"Phoenix response-text: '{jsonResult}'");

                            // The new() constraint guarantees T can be constructed, so callers get
                            // an empty object instead of an error.
                            return new T();
                        }
                        else
                        {
                            // Reached when skipping is off, for a status not listed for retry or
                            // for a listed one on the last attempt.
                            throw new PhoenixException(
                                $"HTTP status code: {response.StatusCode} ({(int)response.StatusCode}). " +
                                $"URL: {_baseAddress}{requestUri}", (int)response.StatusCode, jsonResult, headers, null);
                        }
                    }
                }
            } while (retryCount++ <= Const.MaxRetry);

            throw new Exception($"Retry attempts to {methodUrl} ended");
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Requires a non-blank access token fetched less than TokenLifeMinutes ago; for example, a
        /// token fetched at 10:00 UTC stops counting as authorized at 10:29.
        /// </summary>
        private bool IsAuthorized => _accessToken != null &&
            !String.IsNullOrWhiteSpace(_accessToken.AccessToken) &&
                _lastTokenUpdate.AddMinutes(Const.TokenLifeMinutes) > DateTime.UtcNow;

        private string ToBase64String(string value) => Convert.ToBase64String(Encoding.UTF8.GetBytes(value));


        /// <summary>
        /// Some bodies are a JSON string whose text is itself JSON; such a body is unwrapped once
        /// and then deserialized into T.
        /// </summary>
        private T ParseJson<T>(string json) where T : class, new()
        {
            var strJsonCopy = json;

            // Only the first character is tested, so leading whitespace skips the unwrap; for
            // example "\"{\\\"id\\\":1}\"" becomes {"id":1} before the second deserialization.
            if (strJsonCopy.StartsWith("\""))
                strJsonCopy = JsonConvert.DeserializeObject<string>(strJsonCopy);

            return JsonConvert.DeserializeObject<T>(strJsonCopy);
        }

        private HttpClientHandler GetHttpHandler()
        {
            var httpHandler = new HttpClientHandler();

            // A proxy is set only when both host and port are non-empty, joined as "host:port";
            // _proxyInfo itself is dereferenced here and must not be null.
            if (!String.IsNullOrEmpty(_proxyInfo.ProxyServerUrl) && !String.IsNullOrEmpty(_proxyInfo.ProxyServerPort))
            {
                httpHandler.Proxy = new WebProxy(_proxyInfo.ProxyServerUrl + ":" + _proxyInfo.ProxyServerPort);
                httpHandler.UseProxy = true;

                // Credentials are attached only when a username is given, and a null password
                // becomes an empty string.
                if (!String.IsNullOrEmpty(_proxyInfo.ProxyServerUsername))
                    httpHandler.Proxy.Credentials = new NetworkCredential(_proxyInfo.ProxyServerUsername, _proxyInfo.ProxyServerPassword ?? String.Empty);
            }

            return httpHandler;
        }
        #endregion
    }
}
