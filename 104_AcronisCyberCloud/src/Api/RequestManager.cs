/*
 * Wraps calls to an Acronis cloud REST API: it obtains a bearer token with client-credentials
 * authentication and reuses it for authenticated GET calls, whose JSON bodies are deserialized or
 * returned as raw text. The token and the time it was fetched are kept as instance state; each GET
 * checks them through IsAuthentificated and fetches a new token first when the old one is missing
 * or older than the configured lifetime. Every call builds and disposes its own HttpClient with
 * the same base address, timeout and fixed application headers. Non-success status codes become
 * Acronis exceptions carrying the status, the body and the merged response and content headers.
 */
using AcronisCyberCloud.Api.Model;
using AcronisCyberCloud.Api.ResponseModels;
using AcronisCyberCloud.Helper;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;


namespace AcronisCyberCloud.Api
{
    public class RequestManager
    {
        #region Constants

        public static class Constants
        {
            public const long PageSize = 1000000;
            public const string TokenType = "Bearer";
            public const string ApiBaseUrl = "https://us-cloud.acronis.com";
            public const string GetTokenUrl = "/api/2/idp/token";
            /// <summary>
            /// Token age limit checked by IsAuthentificated, counted from the moment the token
            /// response arrived rather than from any expiry the server reports.
            /// </summary>
            public const int TokenLifeMinutes = 29;
            public const string SelrifenSecretHeaderName = "X-Application-Secret";
            public const string SelrifenAppId = "<application-id>";
        }

        #endregion

        /// <summary>
        /// Last token response; null until the first successful authentication, and replaced whole
        /// on each refresh.
        /// </summary>
        private GetAuthTokenRsp _accessToken;
        private readonly Uri _baseAddress;
        private readonly string _clientId;
        private readonly string _secretKey;
        private DateTime _lastTokenUpdate;
        private readonly int _requestTimeoutSeconds;

        public RequestManager(string dataCenterUrl, string clientId, string secretKey, int requestTimeoutSeconds)
        {
            _clientId = clientId;
            _secretKey = secretKey;
            // A blank or null data center URL falls back to the default base URL; relative method
            // URLs passed to the request methods are resolved against this address.
            _baseAddress = new Uri(string.IsNullOrWhiteSpace(dataCenterUrl) ? Constants.ApiBaseUrl.Trim() : dataCenterUrl.Trim());
            _requestTimeoutSeconds = requestTimeoutSeconds;
            // Process-wide setting: adds TLS 1.2 and clears TLS 1.0 and 1.1 while keeping any
            // other protocol flags already set, so it also affects other HTTP code in the process
            // and is re-applied on every construction.
            ServicePointManager.SecurityProtocol = (ServicePointManager.SecurityProtocol | SecurityProtocolType.Tls12) & ~(SecurityProtocolType.Tls | SecurityProtocolType.Tls11);
        }

        /// <summary>
        /// Authenticate based on customer api id + secret key
        /// </summary>
        /// <param name="token"></param>
        /// <returns>True if Authentication success</returns>
        public async Task<bool> AuthentificateAsync(CancellationToken token)
        {
            // A token younger than TokenLifeMinutes is reused, so repeated calls make no network
            // request.
            if (IsAuthentificated)
                return true;

            var requestParam = new { grant_type = "client_credentials", scope = "read" };
            // Standard HTTP Basic credentials: "id:secret" is UTF-8 encoded and base64'd, then
            // sent in the authorization header with the client_credentials grant in the form body.
            string authenticationString = $"{this._clientId}:{_secretKey}";
            string base64AuthenticationString = Convert.ToBase64String(ASCIIEncoding.UTF8.GetBytes(authenticationString));

            var header = new Dictionary<string, string>();
            header.Add("authorization", "Basic " + base64AuthenticationString);

            // If the token call fails with an HTTP error the exception propagates and the old
            // token stays; if the body cannot be parsed, ParseJson returns null, the token becomes
            // null and the method returns false.
            _accessToken = await ExecutePostRequestAnonymousAsync<GetAuthTokenRsp>(Constants.GetTokenUrl, requestParam, token, header);
            _lastTokenUpdate = DateTime.UtcNow;
            return IsAuthentificated;
        }


        public T ExecutePostRequestAnonymous<T>(string webMethod, object requestParams) where T : class, new()
        {
            // Runs the async version on the thread pool and blocks until it completes;
            // GetAwaiter().GetResult() rethrows the original exception instead of an
            // AggregateException.
            return Task.Run(async () => await ExecutePostRequestAnonymousAsync<T>(webMethod, requestParams, CancellationToken.None)).GetAwaiter().GetResult();
        }

        public async Task<T> ExecutePostRequestAnonymousAsync<T>(string webMethod, object requestParams, CancellationToken token, Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            T result = null;
            using (var client = new HttpClient()
            {
                BaseAddress = _baseAddress,
                Timeout = TimeSpan.FromSeconds(_requestTimeoutSeconds)
            })
            {
                client.DefaultRequestHeaders.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The application secret header is sent on every request, authenticated or not.
                client.DefaultRequestHeaders.Add(Constants.SelrifenSecretHeaderName, Constants.SelrifenAppId);

                if (defaultHeaders != null && defaultHeaders.Any())
                {
                    foreach (var header in defaultHeaders)
                    {
                        client.DefaultRequestHeaders.Add(header.Key, header.Value);
                    }
                }

                // The request object is turned into key/value pairs by the ToKeyValue extension
                // and sent as an application/x-www-form-urlencoded body.
                var hh = requestParams.ToKeyValue();
                using (var content = new FormUrlEncodedContent(hh))
                {
                    using (var response = await client.PostAsync(webMethod, content).ConfigureAwait(false))
                    {
                        // Response headers are gathered first and content headers are written over
                        // them, so a key present in both keeps the content header's values; the
                        // result is passed only to exceptions.
                        var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                        if (response.Content != null && response.Content.Headers != null)
                            foreach (var item in response.Content.Headers)
                                headers[item.Key] = item.Value;

                        string responseData = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        if (response.IsSuccessStatusCode)
                        {
                            // On success the result may still be null when the body is not valid
                            // JSON for T, because ParseJson logs and swallows the error.
                            result = ParseJson<T>(responseData);
                        }
                        else
                        {
                            throw new AcronisException("The HTTP status code of the response was not expected (" + (int)response.StatusCode + ").", (int)response.StatusCode, responseData, headers, null);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Executes the get request.
        /// </summary>
        /// <param name="methodUrl">The method URL.</param>
        /// <param name="requestParams">The request parameters.</param>
        /// <returns></returns>
        public T ExecuteGetRequest<T>(string methodUrl, ICollection<KeyValuePair<string, string>> requestParams) where T : class, new()
        {
            return Task.Run(async () => await ExecuteGetRequesAsync<T>(methodUrl, requestParams, CancellationToken.None)).GetAwaiter().GetResult();
        }

        public async Task<T> ExecuteGetRequesAsync<T>(string methodUrl, ICollection<KeyValuePair<string, string>> requestParams, CancellationToken token) where T : class, new()
        {
            // Refreshes the token lazily before building the Authorization header from it.
            if (!IsAuthentificated)
                await AuthentificateAsync(token);

            T result = null;
            using (var client = new HttpClient
            {
                BaseAddress = _baseAddress,
                Timeout = TimeSpan.FromSeconds(_requestTimeoutSeconds)
            })
            {
                client.DefaultRequestHeaders.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Add("Authorization", Constants.TokenType + " " + _accessToken.AccessToken);
                client.DefaultRequestHeaders.Add(Constants.SelrifenSecretHeaderName, Constants.SelrifenAppId);

                string finalUrl;
                if (requestParams != null && requestParams.Any())
                {
                    // Generating QueryString
                    var stringBuilder = requestParams.Aggregate(new StringBuilder(""), (sb, prop) => sb.Append("&" + prop.Key + "="
                                                                + (prop.Key.IsStartOrEndTime() ? prop.Value : HttpUtility.UrlEncode(prop.Value))));
                    var queryString = stringBuilder.ToString();
                    queryString = queryString.Substring(1, queryString.Length - 1);
                    // This overload joins the path and query with "?", whereas the
                    // string-returning overload uses "/?".
                    finalUrl = methodUrl + "?" + queryString;
                }
                else
                {
                    finalUrl = methodUrl;
                }

                using (var response = await client.GetAsync(finalUrl).ConfigureAwait(false))
                {
                    var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                    if (response.Content != null && response.Content.Headers != null)
                        foreach (var item in response.Content.Headers)
                            headers[item.Key] = item.Value;

                    string responseData = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var responseResult = responseData;

                    if (response.IsSuccessStatusCode)
                    {
                        result = ParseJson<T>(responseResult);
                    }
                    else
                    {
                        // 400 and 403 get dedicated exception types that also carry the raw body
                        // as their typed payload; every other non-success code throws the general
                        // AcronisException.
                        switch ((int)response.StatusCode)
                        {
                            case 400:
                                throw new AcronisBadRequestException<string>("The HTTP BadRequest response received (" + (int)response.StatusCode + ").", (int)response.StatusCode, responseData, headers, responseResult, null);
                            case 403:
                                throw new AcronisForbiddenException<string>("The HTTP Forbidden response received (" + (int)response.StatusCode + ").", (int)response.StatusCode, responseData, headers, responseResult, null);
                            default:
                                throw new AcronisException("The HTTP status code of the response was not expected (" + (int)response.StatusCode + ").", (int)response.StatusCode, responseData, headers, null);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Executes the get request.
        /// </summary>
        /// <param name="methodUrl">The method URL.</param>
        /// <param name="requestParams">The request parameters.</param>
        /// <returns></returns>
        public string ExecuteGetRequest(string methodUrl, Dictionary<string, string> requestParams)
        {
            // Blocking wrapper over ExecuteGetRequestAsync, with the same thread-pool and
            // exception behavior as the other synchronous wrappers.
            return Task.Run(async () => await ExecuteGetRequestAsync(methodUrl, requestParams, CancellationToken.None)).GetAwaiter().GetResult();
        }

        public async Task<string> ExecuteGetRequestAsync(string methodUrl, Dictionary<string, string> requestParams, CancellationToken token)
        {
            if (!IsAuthentificated)
                await AuthentificateAsync(token);

            var result = string.Empty;

            using (var client = new HttpClient
            {
                BaseAddress = _baseAddress,
                Timeout = TimeSpan.FromSeconds(_requestTimeoutSeconds)
            })
            {
                client.DefaultRequestHeaders.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Add("Authorization", Constants.TokenType + " " + this._accessToken.AccessToken);
                client.DefaultRequestHeaders.Add(Constants.SelrifenSecretHeaderName, Constants.SelrifenAppId);

                string finalUrl;
                if (requestParams != null && requestParams.Any())
                {
                    // Generating QueryString
                    var stringBuilder = requestParams.Aggregate(new StringBuilder(""), (sb, prop) => sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value)));
                    var queryString = stringBuilder.ToString();
                    queryString = queryString.Substring(1, queryString.Length - 1);
                    // The path gets a trailing "/" before the query, e.g. "/api/x" with {q=1}
                    // becomes "/api/x/?q=1"; with no parameters the path is used unchanged.
                    finalUrl = methodUrl + "/?" + queryString;
                }
                else
                {
                    finalUrl = methodUrl;
                }

                using (var response = await client.GetAsync(finalUrl).ConfigureAwait(false))
                {
                    var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                    if (response.Content != null && response.Content.Headers != null)
                        foreach (var item in response.Content.Headers)
                            headers[item.Key] = item.Value;

                    string responseData = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var responseResult = responseData;

                    if (response.IsSuccessStatusCode)
                    {
                        // The body is returned as text without parsing; it is empty only if the
                        // server sent an empty body.
                        result = responseResult;
                    }
                    else
                    {
                        // Unlike the generic GET, every non-success code, including 400 and 403,
                        // throws the general AcronisException.
                        throw new AcronisException("The HTTP status code of the response was not expected (" + (int)response.StatusCode + ").", (int)response.StatusCode, responseData, headers, null);
                    }
                }
            }

            return result;
        }

        #region Helpers

        /// <summary>
        /// Determines whether this instance is authentificated.
        /// </summary>
        /// <returns></returns>
        private bool IsAuthentificated => _accessToken != null && !String.IsNullOrWhiteSpace(_accessToken.AccessToken) && _lastTokenUpdate.AddMinutes(Constants.TokenLifeMinutes) > DateTime.UtcNow;


        /// <summary>
        /// Converts string to Base64Encoding
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private string ToBase64String(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        }

        /// <summary>
        /// Returns null instead of throwing when the text cannot be deserialized into T, so callers
        /// must handle a null result.
        /// </summary>
        private T ParseJson<T>(string json) where T : class, new()
        {
            var json2parse = json;
            T responseObject = null;
            try
            {
                // A body starting with a quote is a JSON string literal that wraps the real JSON;
                // it is unwrapped once first, e.g. "{\"id\":1}" in quotes becomes {"id":1} before
                // the typed deserialization.
                if (json2parse.StartsWith("\""))
                    json2parse = JsonConvert.DeserializeObject<string>(json2parse);
                responseObject = JsonConvert.DeserializeObject<T>(json2parse);
            }
            catch (Exception e)
            {
                // Both the exception message and the full text being parsed are logged, so
                // response content can end up in the log.
                Logger.LogDomWarn($"Issue during JSON deserialization: {e.Message}");
                Logger.LogError($"Error while deserializing object:{typeof(T).ToString()}:{Environment.NewLine}{json2parse}{Environment.NewLine}");
            }
            return responseObject;
        }

        #endregion

    }
}
