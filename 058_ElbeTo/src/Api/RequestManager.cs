/*
 * Obtains a bearer token through a client-credentials exchange and sends JSON HTTP requests
 * against one base address. The constructor's client id and secret become a Basic header on a
 * form-encoded POST to the token path. The returned token and the time it arrived are cached in
 * fields, and every authenticated GET checks them first. Each request builds its own HttpClient
 * asking for JSON and reads the whole body. A non-success status throws InSyncException carrying
 * the status, body and merged headers; otherwise the body is parsed into T or returned as text.
 * The synchronous variants run the async ones on the thread pool and block until they finish.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using ElbeTo.Api.Model;
using ElbeTo.Api.ResponseModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Text;
using System.Web;
using static ElbeTo.Api.RequestManager;

namespace ElbeTo.Api
{
    public class RequestManager
    {
        #region Request Manager

        /// <summary>
        /// Stays null until the first token request. It is replaced each time AuthentificateAsync
        /// gets past its cache check, and it becomes null again if that reply cannot be parsed.
        /// </summary>
        private GetAuthTokenRsp _accessToken = null;
        private readonly Uri _baseAddress;
        private readonly string _clientId;
        private readonly string _secretKey;
        /// <summary>
        /// Written after every token request, whether or not a token came back. IsAuthentificated
        /// counts the token's 29-minute life from this moment.
        /// </summary>
        private DateTime _lastTokenUpdate;
        public RequestManager(string clientId, string secretKey, string apiBaseUrl = null)
        {

            this._clientId = clientId;
            this._secretKey = secretKey;
            // A null or empty apiBaseUrl falls back to Constants.ApiBaseUrl. Relative paths given
            // to the request methods, such as the token path, are resolved against this Uri.
            this._baseAddress = new Uri(string.IsNullOrEmpty(apiBaseUrl) ? Constants.ApiBaseUrl : apiBaseUrl);
            // ServicePointManager.SecurityProtocol is process-wide, so building any instance
            // changes the protocols allowed for every connection in the process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

        }



        /// <summary>
        /// Returns true at once while the cached token is still usable, so repeated calls within
        /// its lifetime send no request.
        /// </summary>
        public async Task<bool> AuthentificateAsync(CancellationToken token)
        {
            if (IsAuthentificated)
            {
                return true;
            }


            // The property names of this anonymous object become the form field names, because the
            // POST method turns requestParams into form content with ToKeyValue.
            var requestParams = new
            {
                grant_type = "client_credentials",
                scope = "read"
            };

            // Example: client id "abc" and secret "xyz" join as "abc:xyz", which is sent as "Basic
            // YWJjOnh5eg==".
            var base64Auth = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{this._clientId}:{this._secretKey}"));

            var headers = new Dictionary<string, string>()
            {
                { "authorization", $"Basic {base64Auth}" }
            };

            // The Basic header travels as defaultHeaders, so the POST method adds it to the client
            // before sending.
            _accessToken = await ExecutePostRequestAnonymousAsync<GetAuthTokenRsp>(Constants.GetTokenUrl, requestParams, token, headers);
            // The timestamp is taken after the reply has arrived, so the validity window starts at
            // receipt rather than at sending.
            _lastTokenUpdate = DateTime.UtcNow;

            // A reply without an access token leaves this false, and the GET methods then throw
            // before building their Authorization header.
            return IsAuthentificated;
        }

        /// <summary>
        /// The token counts as valid only when the reply held a non-blank AccessToken fetched less
        /// than 29 minutes ago. For example, a token received at 10:00 UTC stops counting just
        /// before 10:29, and the next GET then fetches a new one.
        /// </summary>
        private bool IsAuthentificated => _accessToken != null && !string.IsNullOrWhiteSpace(_accessToken.AccessToken) && _lastTokenUpdate.AddMinutes(29) > DateTime.UtcNow;

        public T ExecutePostRequestAnonymous<T>(string webMethod, object requestParams) where T : class, new()
        {
            // Task.Run moves the async call off the caller's synchronization context before
            // blocking on GetResult. Failures surface as the original exception, not an
            // AggregateException.
            var rqString = Task.Run(async () => await ExecutePostRequestAnonymousAsync<T>(webMethod, requestParams, CancellationToken.None)).GetAwaiter().GetResult();
            return rqString;
        }
        /// <summary>
        /// Sends no Bearer token, so it is usable before authentication; the token request itself
        /// uses it. The body is form-url-encoded from requestParams, and any defaultHeaders are
        /// added to the client before sending.
        /// </summary>
        public async Task<T> ExecutePostRequestAnonymousAsync<T>(string webMethod, object requestParams, CancellationToken token, Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            var result = default(T);


            using (var client = new HttpClient() { BaseAddress = _baseAddress })
            {
                client.DefaultRequestHeaders.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                if (defaultHeaders != null && defaultHeaders.Any())
                {
                    foreach (var header in defaultHeaders)
                    {
                        client.DefaultRequestHeaders.Add(header.Key, header.Value);
                    }
                }
                string json = JsonConvert.SerializeObject(requestParams);
                var urlParams = requestParams.ToKeyValue(false);
                using (var content = new FormUrlEncodedContent(urlParams))
                {
                    using (var response = await client.PostAsync(webMethod, content).ConfigureAwait(false))
                    {
                        // Response headers go in first and content headers are copied over them.
                        // When a key such as Content-Type appears in both, the content header's
                        // value wins in the dictionary handed to InSyncException.
                        var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);
                        if (response.Content != null && response.Content.Headers != null)
                        {
                            foreach (var contentHeader in response.Content.Headers)
                                headers[contentHeader.Key] = contentHeader.Value;
                        }

                        var responseText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        var responseData = responseText;
                        // A success status whose body cannot be parsed still returns normally,
                        // with null, because ParseJson logs the exception instead of rethrowing
                        // it.
                        if (response.IsSuccessStatusCode)
                        {
                            result = this.ParseJson<T>(responseData);
                        }
                        else
                            throw new Model.InSyncException("The HTTP status code of the response was not expected (" + (int)response.StatusCode + ").", (int)response.StatusCode, responseData, headers, null);
                    }
                }
            }
            return result;
        }

        public T ExecuteGetRequest<T>(string methodUrl,Dictionary<string, string> requestParams, bool useTracker) where T : class, new()
        {
            var rqString = Task.Run(async () => await ExecuteGetRequesAsync<T>(methodUrl, requestParams, useTracker, CancellationToken.None)).GetAwaiter().GetResult();

            return rqString;
        }

        /// <summary>
        /// Fetches a token first if the cached one is missing or older than 29 minutes. It throws
        /// InvalidOperationException when the token reply carries no usable access token.
        /// </summary>
        public async Task<T> ExecuteGetRequesAsync<T>(string methodUrl, Dictionary<string, string> requestParams, bool useTracker, CancellationToken token) where T : class, new()
        {
            if (!IsAuthentificated)
            {
                if (!await AuthentificateAsync(token))
                    throw new InvalidOperationException("Authentication did not return an access token.");
            }

            var result = default(T);
            using (var client = new HttpClient() { BaseAddress = _baseAddress })
            {
                client.DefaultRequestHeaders.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Add("Authorization", $"{Constants.TokenType} {this._accessToken.AccessToken}");
                string url;
                if (requestParams != null && requestParams.Any())
                {
                    // Each pair adds "&key=value" with only the value URL-encoded; the next line
                    // drops the leading "&". For example, {a:"1", b:"x y"} gives "&a=1&b=x+y",
                    // then "a=1&b=x+y", then "methodUrl?a=1&b=x+y". Null or empty requestParams
                    // leave methodUrl unchanged.
                    url = requestParams
                        .Aggregate(new StringBuilder(""), (sb, prop) => sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value)))
                        .ToString();
                    url = url.Substring(1, url.Length - 1);
                    url = methodUrl + (useTracker ? "?" : "?") + url;
                } else
                {
                    url = methodUrl;
                }
           
                using (var response = await client.GetAsync(url).ConfigureAwait(false))
                {
                    var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);
                    if (response.Content != null && response.Content.Headers != null)
                    {
                        foreach (var contentHeader in response.Content.Headers)
                            headers[contentHeader.Key] = contentHeader.Value;
                    }


                    var responseText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var responseData = responseText;
                    if (response.IsSuccessStatusCode)
                    {
                        result = this.ParseJson<T>(responseData);
                    }
                    else
                        throw new Model.InSyncException("The HTTP status code of the response was not expected (" + (int)response.StatusCode + ").", (int)response.StatusCode, responseText, headers, null);
                }

            }
            return result;
        }

        public string ExecuteGetRequest(string methodUrl, Dictionary<string, string> requestParams)
        {
            var rqString = Task.Run(async () => await ExecuteGetRequestAsync(methodUrl, requestParams, CancellationToken.None)).GetAwaiter().GetResult();

            return rqString;
        }

        /// <summary>
        /// Uses the same authentication and query rules as the generic GET but returns the body as
        /// raw text without JSON parsing. A successful empty body yields an empty string.
        /// </summary>
        public async Task<string> ExecuteGetRequestAsync(string methodUrl, Dictionary<string, string> requestParams, CancellationToken token) 
        {
            if (!IsAuthentificated)
            {
                if (!await AuthentificateAsync(token))
                    throw new InvalidOperationException("Authentication did not return an access token.");
            }            

            var result = string.Empty;
            using (var client = new HttpClient() { BaseAddress = _baseAddress })
            {
                client.DefaultRequestHeaders.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));                
                client.DefaultRequestHeaders.Add("Authorization", $"{Constants.TokenType} {this._accessToken.AccessToken}");
                string url;
                if (requestParams != null && requestParams.Any())
                { 
                    url = requestParams
                        .Aggregate(new StringBuilder(""), (sb, prop) => sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value)))
                        .ToString();
                    url = url.Substring(1, url.Length - 1);
                    // Unlike the generic overload, this one inserts "/?" before the query. Path
                    // "orders" with {a:"1"} becomes "orders/?a=1".
                    url = methodUrl + "/?" + url;
                } else
                {
                    url = methodUrl;
                }
                 
                using (var response = await client.GetAsync(url).ConfigureAwait(false))
                {
                    var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);
                    if (response.Content != null && response.Content.Headers != null)
                    {
                        foreach (var contentHeader in response.Content.Headers)
                            headers[contentHeader.Key] = contentHeader.Value;
                    }


                    var responseText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                    var responseData = responseText;
                    if (response.IsSuccessStatusCode)
                    {
                        result = responseData;
                    }
                    else
                        throw new Model.InSyncException("The HTTP status code of the response was not expected (" + (int)response.StatusCode + ").", (int)response.StatusCode, responseText, headers, null);
                }

            }
            return result;
        }

        /// <summary>
        /// A body beginning with a quote is treated as a JSON string literal that wraps the real
        /// JSON, so it is unwrapped first. For example, "\"{\\\"id\\\":1}\"" becomes {"id":1},
        /// which is then deserialized into T. Any exception is logged with the type name and the
        /// text, and null is returned.
        /// </summary>
        private T ParseJson<T>(string json) where T : class, new()
        {
            var fixedJson = json;

            var result = default(T);
            try
            {
                if (fixedJson.StartsWith("\""))
                    fixedJson = JsonConvert.DeserializeObject<string>(fixedJson.ToString());
                result = JsonConvert.DeserializeObject<T>(fixedJson);
            } catch (Exception ex)
            {
                Logger.LogDomWarn($"Issue during JSON deserialization: {ex.Message}");
                Logger.LogError($"Error while deserializing object:{typeof(T).ToString()}:{Environment.NewLine}{fixedJson}{Environment.NewLine}");
            }
            return result;
        }

        /// <summary>
        /// Produces the same UTF-8 Base64 encoding that AuthentificateAsync builds inline for the
        /// Basic credentials.
        /// </summary>
        private string ToBase64String(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        }

        public static class Constants
        {
            public const long PageSize = 1_000_000;
            /// <summary>
            /// Placed before the access token in the Authorization header of both GET methods,
            /// giving "Bearer &lt;token&gt;".
            /// </summary>
            public const string TokenType = "Bearer";
            public const string ApiBaseUrl = "https://apis.talrono.com";
            /// <summary>
            /// Relative path, resolved against _baseAddress when the token request is posted.
            /// </summary>
            public const string GetTokenUrl = "/token";
            public const int TokenLifeMinutes = 29;
        }

        #endregion
    }
}
