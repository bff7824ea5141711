/*
 * Wraps a Cherwell REST API behind one password-grant bearer token and generic POST and GET
 * helpers that return deserialized response models. The token and its fetch time live in instance
 * fields; IsAuthorized decides whether they can be reused, and GetTokenAsync refreshes them
 * through ExecutePostRequestAsync on the token path, which skips the authorization branch, so
 * there is no recursion. Each request builds a fresh HttpClient, adds the bearer header, logs the
 * URL and reads the body as text. A success status parses the body into T through ParseJson; any
 * other status throws RestApiException with a message assembled from an ErrorsRsp parse or the raw
 * body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Selrifen.Ticketing.Cherwell.Api.ResponseModels;
using Selrifen.Ticketing.Cherwell.Api.ReponseModels;
using Selrifen.Ticketing.Common.Extensions;
using Newtonsoft.Json;
using Selrifen.Ticketing.Common;
using System.Net.Security;
using System.Web.Script.Serialization;

namespace Selrifen.Ticketing.Cherwell.Api
{
    public class RequestManager
    {
        public static class Constants
        {
            public const long PageSize = 1000000;
            public const string TokenType = "Bearer";
            public const string ApiBaseUrl = "/CherwellAPI/api/V1/";
            public const string GetTokenUrl = "/CherwellAPI/token";
            public const int TokenLifeMinutes = 29;
            public const int RetryTimeOutSeconds = 10;
            public const int MaxRetry = 5;
        }

        #region private Members

        /// <summary>
        /// Null until the first successful GetTokenAsync; each refresh replaces it.
        /// </summary>
        private GetAuthTokenRsp _accessToken;
        private readonly Uri _baseAddress;
        private readonly Uri _baseTokenAddress;
        private readonly string _instanceName;
        private readonly string _userName;
        private readonly string _password;
        private readonly string _clientId;
        /// <summary>
        /// Holds DateTime.MinValue until the first token fetch, so IsAuthorized is false before
        /// then.
        /// </summary>
        private DateTime _lastTokenUpdate;
        private JavaScriptSerializer _serializer;

        #endregion private Members

        #region Constructor

        public RequestManager(string instanceName, string clientId, string userName, string password)
        {
            _instanceName = instanceName;
            _userName = userName;
            _password = password;
            _clientId = clientId;
            _baseAddress = new Uri("https://" + instanceName + Constants.ApiBaseUrl);
            _baseTokenAddress = new Uri("https://" + instanceName + Constants.GetTokenUrl);
            // ServicePointManager is process-wide, so this protocol choice applies to every
            // connection in the AppDomain, not only this instance's.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // Raising MaxJsonLength lets large request objects serialize without hitting the
            // serializer's default length limit.
            _serializer = new JavaScriptSerializer { MaxJsonLength = Int32.MaxValue };
        }

        #endregion Constructor

        #region Public Methods

        public async Task<bool> GetTokenAsync(CancellationToken token)
        {
            // Reuses the cached token while it is still inside its lifetime window.
            if (IsAuthorized)
                return true;

            // The anonymous object is turned into form key/value pairs by ToKeyValue in
            // ExecutePostRequestAsync, because the token endpoint receives form-urlencoded
            // content.
            dynamic fields = new
            {
                Grant_Type = "password",
                Client_Id = _clientId,
                UserName = _userName,
                Password = _password
            };

            // If the POST throws, the exception propagates and neither _accessToken nor
            // _lastTokenUpdate is changed.
            _accessToken = await ExecutePostRequestAsync<GetAuthTokenRsp>(Constants.GetTokenUrl, fields, token);
            _lastTokenUpdate = DateTime.UtcNow;
            // Returns IsAuthorized rather than true, so a response without an access token reports
            // false.
            return IsAuthorized;
        }

        public T ExecutePostRequest<T>(string webMethod, Object requestParams) where T : class, new()
        {
            // Task.Run moves the async call onto the thread pool before blocking, so the caller's
            // synchronization context is not captured; no cancellation is possible here.
            var rtrn = Task.Run(async () => await ExecutePostRequestAsync<T>(webMethod, requestParams, CancellationToken.None)).GetAwaiter().GetResult();
            return rtrn;
        }

        public async Task<T> ExecutePostRequestAsync<T>(string methodUrl, Object requestParams, CancellationToken token, Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            T json = default(T);
            // The token path gets the token base address; every other method URL resolves against
            // the API base.
            using (var httpClient = new HttpClient { BaseAddress = methodUrl == Constants.GetTokenUrl ? _baseTokenAddress : _baseAddress })
            {
                httpClient.DefaultRequestHeaders.Clear();
                // TryAddWithoutValidation is needed because Content-Type is a content header and
                // Add on request headers would throw; the body's real content type comes from the
                // HttpContent.
                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Content-Type", "application/json");
                if (defaultHeaders != null && defaultHeaders.Any())
                {
                    foreach (var s in defaultHeaders)
                    {
                        httpClient.DefaultRequestHeaders.Add(s.Key, s.Value);
                    }
                }
                string json_params = _serializer.Serialize(requestParams);
                IDictionary<string, string> kv = requestParams.ToKeyValue(false);
                HttpContent content = new StringContent(json_params, Encoding.UTF8, "application/json");
                if (methodUrl == Constants.GetTokenUrl)
                {
                    // The token endpoint replaces the JSON body with form-urlencoded pairs and
                    // sends no Authorization header.
                    content = new FormUrlEncodedContent(kv);
                }
                else
                {
                    // Non-token requests refresh the token first when it is missing or older than
                    // the lifetime window.
                    if (!IsAuthorized)
                        await GetTokenAsync(token);
                    httpClient.DefaultRequestHeaders.Add("Authorization", $"{Constants.TokenType} {_accessToken.AccessToken}");
                }
                global::Common.Log.Info($"Executing Cherwell API POST request with the URL: {httpClient.BaseAddress}{methodUrl}.{Environment.NewLine}");
                using (HttpResponseMessage response = await httpClient.PostAsync(methodUrl, content).ConfigureAwait(false))
                {
                    // Response and content headers are merged into one dictionary for the
                    // exception; a content header replaces a response header with the same key.
                    var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                    if (response.Content != null && response.Content.Headers != null)
                    {
                        foreach (var item in response.Content.Headers)
                            headers[item.Key] = item.Value;
                    }

                    var responseBodyAsText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                    if (response.IsSuccessStatusCode)
                    {
                        json = ParseJson<T>(responseBodyAsText);
                    }
                    else
                    {
                        global::Common.Log.Error(responseBodyAsText);
                        var rsp = $"\nCherwell RESTAPI HTTP response status code: {(int)response.StatusCode} \n";
                        try
                        {
                            // Error bodies come in two shapes: when HasError is true the
                            // ErrorMessage fields are used, otherwise the OAuth-style Message and
                            // Error_Description; if parsing throws, the raw body is appended
                            // instead.
                            var error = ParseJson<ErrorsRsp>(responseBodyAsText);
                            if (error?.HasError == true)
                                rsp += error?.ErrorMessage + " - (" + error?.ErrorCode + ")";
                            else
                                rsp += error?.Message + ": " + error?.Error_Description + " -(" + error?.ErrorCode + ")";
                        }
                        catch (Exception)
                        {
                            rsp += responseBodyAsText;
                        }
                        // The status code, composed message and merged headers all travel on the
                        // exception so callers can inspect them.
                        throw new RestApiException($"HTTP response status code: {(int)response.StatusCode}", (int)response.StatusCode, rsp, headers);
                    }
                }
            }
            return json;
        }

        public T ExecuteGetRequest<T>(string methodUrl, Dictionary<string, string> requestParams = null) where T : class, new()
        {
            var data = Task.Run(async () => await ExecuteGetRequestAsync<T>(methodUrl, requestParams, CancellationToken.None)).GetAwaiter().GetResult();
            return data;
        }

        public async Task<T> ExecuteGetRequestAsync<T>(string methodUrl, Dictionary<string, string> requestParams, CancellationToken token) where T : class, new()
        {
            // Authorization failures are rethrown as a plain Exception: a RestApiException gets
            // the generic credentials message, other exceptions get their inner exception's
            // message when there is one.
            if (!IsAuthorized)
            {
                try
                {
                    await GetTokenAsync(token);
                }
                catch (Exception ex)
                {
                    var exceptionMessage = "Cherwell REST API Authorization failed. Check your username, password and client id properties. Review log file for details.";
                    if (ex is RestApiException == false && ex.InnerException?.Message != null)
                    {
                        exceptionMessage = ex.InnerException?.Message ?? "";
                    }
                    global::Common.Log.Error(ex.ToString());
                    throw new Exception(exceptionMessage);
                }
            }

            T json = default(T);
            using (var httpClient = new HttpClient { BaseAddress = _baseAddress })
            {
                httpClient.DefaultRequestHeaders.Clear();
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The header is added after the authorization check above, so _accessToken has
                // been set by this point on the normal path.
                httpClient.DefaultRequestHeaders.Add("Authorization", $"{Constants.TokenType} {_accessToken.AccessToken}");
                string url;
                if (requestParams != null && requestParams.Any())
                {
                    // Values are URL-encoded but keys are not; for {a:"x y", b:"1"} this builds
                    // "&a=x+y&b=1", the next line drops the leading "&", and the result becomes
                    // "method/?a=x+y&b=1".
                    url = requestParams.Aggregate(new StringBuilder(""), (sb, prop) => sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value))).ToString();
                    url = url.Substring(1, url.Length - 1);
                    url = $"{methodUrl}/?{url}";
                }
                else
                {
                    url = $"{methodUrl}";
                }

                global::Common.Log.Info($"Executing Cherwell REST API GET request with the URL: {_baseAddress}{url}.{Environment.NewLine}");
                // Only a non-success status throws; a success with an empty body returns whatever
                // ParseJson yields.
                using (var response = await httpClient.GetAsync(url).ConfigureAwait(false))
                {
                    var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                    if (response.Content != null && response.Content.Headers != null)
                    {
                        foreach (var item in response.Content.Headers)
                            headers[item.Key] = item.Value;
                    }

                    var responseBodyAsText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                    if (response.IsSuccessStatusCode)
                    {
                        json = ParseJson<T>(responseBodyAsText);
                    }
                    else
                    {
                        global::Common.Log.Error(responseBodyAsText);
                        var rsp = $"\nCherwell RESTAPI HTTP response status code: {(int)response.StatusCode} \n";
                        try
                        {
                            var error = ParseJson<ErrorsRsp>(responseBodyAsText);
                            if (error?.HasError == true)
                                rsp += error?.ErrorMessage + " - (" + error?.ErrorCode + ")";
                            else
                                rsp += error?.Message + ": " + error?.Error_Description + " -(" + error?.ErrorCode + ")";
                        }
                        catch (Exception)
                        {
                            rsp += responseBodyAsText;
                        }
                        throw new RestApiException($"HTTP response status code: {(int)response.StatusCode}", (int)response.StatusCode, rsp, headers);
                    }
                }
            }
            return json;
        }



        #endregion Public Methods

        #region Private Methods



        private bool IsAuthorized
        {
            // A token counts as valid for 29 minutes after _lastTokenUpdate, measured in UTC.
            get { return _accessToken != null && !string.IsNullOrWhiteSpace(_accessToken.AccessToken) && _lastTokenUpdate.AddMinutes(29) > DateTime.UtcNow; }
        }

        private string ToBase64String(string value)
        {
            // Encodes the string's UTF-8 bytes as Base64.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        }

        private T ParseJson<T>(string json) where T : class, new()
        {
            string JsonText = json;
            T jsonObj = default(T);
            // Some responses arrive as a JSON string literal wrapping JSON; for the body
            // "\"{\\\"a\\\":1}\"" the first pass yields {"a":1}, which is then deserialized into
            // T.
            if (JsonText.StartsWith("\""))
            {
                JsonText = JsonConvert.DeserializeObject<string>(JsonText);
            }
            jsonObj = JsonConvert.DeserializeObject<T>(JsonText);
            return jsonObj;
        }
        #endregion Private Methods
    }

}
