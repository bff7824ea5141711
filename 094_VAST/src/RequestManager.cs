/*
 * Wraps an HTTPS REST API that issues a bearer token from a password-grant token endpoint and
 * sends that token on later GET and POST calls. Authenticate posts the stored credentials to
 * /api/token/, first form-encoded and, if that throws, as JSON, then keeps the response.
 * IsAuthenticated turns true once that response has a non-blank access value. ExecutePostRequest
 * and both ExecuteGetRequest overloads build a new HttpClient on the instance's BaseAddress for
 * each call, sign in on demand when a token is needed, and block on the async calls. Each records
 * the last HTTP status in statusCode and turns the body into an object through ParseJson.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace VAST
{
    public class RequestManager
    {
        public static class Const
        {
            /// <summary>
            /// Sent as the grant_type field by Authenticate.
            /// </summary>
            public const string ApiGrantType = "password";
            public const string TokenType = "Bearer";
        }

        /// <summary>
        /// Gets or sets the base address.
        /// </summary>
        /// <value>
        /// The base address.
        /// </value>
        public Uri BaseAddress { get; set; }

        /// <summary>
        /// Gets or sets the status code.
        /// </summary>
        /// <value>
        /// The status code.
        /// </value>
        public System.Net.HttpStatusCode statusCode { get; set; }

        /// <summary>
        /// Requests the manager.
        /// </summary>
        public RequestManager(string serverName)
        {
            BaseAddress = new Uri("https://" + serverName);
        }

        private readonly string _userName;
        private readonly string _password;
        /// <summary>
        /// Null until a token request has been deserialized. Its access value is the bearer token
        /// that IsAuthenticated checks and that every authorized request sends.
        /// </summary>
        private AccessAuthTokenRsp _apiAccessTokenRsp;

        /// <summary>
        /// Requests the manager.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <param name="serverName">Name of the server.</param>
        public RequestManager(string serverName, string userName, string password)
        {
            BaseAddress = new Uri("https://" + serverName);
            _userName = userName;
            _password = password;
            // Changes the process-wide ServicePointManager setting to allow TLS 1.0, 1.1 and 1.2.
            // This affects every connection in the process, not just this instance, and only this
            // constructor sets it.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Authenticates this instance.
        /// </summary>
        public bool Authenticate()
        {
            // Once a token is held no request is made. Nothing in this class clears
            // _apiAccessTokenRsp, so the first token is reused for the life of the instance.
            if (IsAuthenticated == true)
            {
                return true;
            }

            // These property names become the form fields or the JSON keys grant_type, username
            // and password, depending on the encoding ExecutePostRequest uses.
            dynamic request = new { grant_type = Const.ApiGrantType, username = _userName, password = _password };

            Logger.LogInfo("User Name: " + _userName);
            try
            {
                // isAuthRequired is false so that GetHttpClient does not call Authenticate again,
                // which would recurse with no token held. This first attempt uses the default
                // form-urlencoded body.
                _apiAccessTokenRsp = ExecutePostRequest<AccessAuthTokenRsp>("/api/token/", request, false);
            }
            catch (Exception e)
            {

                var errorMsg = e is AggregateException
                    ? GetAggregateExceptionMessage(e as AggregateException)
                    : e.Message;
                // The first failure is only logged. The same request is then retried as a JSON
                // body.
                Logger.LogDomInfo("First pass result: " + errorMsg);

                try
                {
                    _apiAccessTokenRsp = ExecutePostRequest<AccessAuthTokenRsp>("/api/token/", request, false, PostContentType.ApplicationJson);
                }
                catch (Exception ex)
                {
                    errorMsg = ex is AggregateException
                    ? GetAggregateExceptionMessage(ex as AggregateException)
                    : ex.Message;
                    Logger.LogDomInfo("Second pass result: " + errorMsg);

                    // Rethrows the second failure, so the caller sees only that exception while
                    // the first one stays in the log.
                    throw;
                }


            }

            // Returns false without throwing when the endpoint answered but the parsed body has no
            // usable access value, for example an error object.
            return IsAuthenticated;
        }
        /// <summary>
        /// Selects how ExecutePostRequest encodes requestParams. Form encoding is the default
        /// there.
        /// </summary>
        public enum PostContentType
        {
            FormUrlEncodedContent = 0,
            ApplicationJson = 1
        }
        /// <summary>
        /// Executes the post request.
        /// </summary>
        /// <typeparam name="T">Reposen Type</typeparam>
        /// <param name="methodUrl">The method URL.</param>
        /// <param name="requestParams">The request parameters.</param>
        /// <returns>
        /// Returns the parsed response.
        /// </returns>
        public T ExecutePostRequest<T>(string methodUrl, object requestParams, bool isAuthRequired = true, PostContentType postContentType = PostContentType.FormUrlEncodedContent, Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            var responseObj = new T();

            string url = $"{BaseAddress}{methodUrl}";

            // When isAuthRequired is true, this can trigger Authenticate, so any token request
            // happens before the body is built.
            using (HttpClient httpClient = GetHttpClient(isAuthRequired, defaultHeaders))
            {
                // The key/value list is consumed only by the form-encoded branches. The JSON
                // branch serializes requestParams directly.
                var kvList = requestParams.ToKeyValue();

                Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Post request through REST API with the URL: {url}");

                HttpContent content = null;
                // Any value outside the enum, such as (PostContentType)5, falls to default and is
                // sent form-encoded.
                switch (postContentType)
                {
                    case PostContentType.FormUrlEncodedContent:
                        Logger.LogInfo("Before FormUrlEncodedContent");
                        content = new FormUrlEncodedContent(kvList);
                        break;
                    case PostContentType.ApplicationJson:
                        Logger.LogInfo("Before SerializeObject");
                        // Null properties are dropped, so new { a = 1, b = (string)null } is sent
                        // as {"a":1}.
                        content = new StringContent(JsonConvert.SerializeObject(requestParams,
                                                                                Newtonsoft.Json.Formatting.None,
                                                                                new JsonSerializerSettings
                                                                                {
                                                                                    NullValueHandling = NullValueHandling.Ignore
                                                                                }),
                                                                                    Encoding.UTF8,
                                                                                    "application/json");
                        break;
                    default:
                        content = new FormUrlEncodedContent(kvList);
                        break;
                }

                Logger.LogInfo("Before PostAsync");

                // methodUrl is resolved against BaseAddress by HttpClient. A leading slash makes
                // it replace any path that BaseAddress already has.
                using (Task<HttpResponseMessage> postTask = httpClient.PostAsync(methodUrl, content))
                {
                    try
                    {
                        // A failure here is logged and not rethrown at this point. Reading
                        // postTask.Result below then throws it wrapped in an AggregateException,
                        // which is why the callers unwrap that type.
                        postTask.Wait();
                    }
                    catch (Exception e)
                    {
                        var errorMsg = e is AggregateException
                                        ? GetAggregateExceptionMessage(e as AggregateException)
                                        : e.Message;
                        Logger.LogDomInfo("After PostAsync Wait: " + errorMsg);
                    }

                    var headers = postTask.Result.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                    if (postTask.Result.Content != null && postTask.Result.Content.Headers != null)
                        foreach (var item in postTask.Result.Content.Headers)
                        {
                            headers[item.Key] = item.Value;
                        }
                    // Recorded before the body is read, so statusCode is set even if reading or
                    // parsing the body fails.
                    statusCode = postTask.Result.StatusCode;

                    using (Task<string> responseTask = postTask.Result.Content.ReadAsStringAsync())
                    {
                        responseTask.Wait();
                        var response = responseTask.Result;

                        // A non-success status is only logged. The body is still handed to
                        // ParseJson, so an error body either deserializes into T or throws on
                        // invalid JSON.
                        if (!postTask.Result.IsSuccessStatusCode)
                        {
                            Logger.LogDomWarn($"HTTP status code: {statusCode} ({(int)statusCode}).");
                            Logger.LogDomWarn($"{response}");
                        }

                        return ParseJson<T>(response);
                    }
                }
            }
        }

        /// <summary>
        /// Executes the get request.
        /// </summary>
        /// <param name="methodUrl">The method URL.</param>
        /// <returns></returns>
        public string ExecuteGetRequest(string methodUrl)
        {
            // A new client is created and disposed on each call, so no connection or header state
            // carries over between calls.
            using (HttpClient httpClient = new HttpClient() { BaseAddress = BaseAddress })
            {
                // This signs in first when no usable token is held, then sends the stored token.
                if (!IsAuthenticated)
                {
                    Authenticate();
                }
                httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + _apiAccessTokenRsp.access);
                using (Task<HttpResponseMessage> getTask = httpClient.GetAsync(methodUrl))
                {
                    // Reading Result blocks until the response arrives, so this method is
                    // synchronous even though it uses GetAsync.
                    statusCode = getTask.Result.StatusCode;
                    using (Task<string> responseTask = getTask.Result.Content.ReadAsStringAsync())
                    {
                        responseTask.Wait();
                        // A failure status yields an empty string and discards the body. Only
                        // statusCode shows what happened.
                        return getTask.Result.IsSuccessStatusCode ? responseTask.Result : string.Empty;
                    }
                }
            }
        }

        public T ExecuteGetRequest<T>(string methodUrl) where T : class, new()
        {
            T result = null;
            using (HttpClient httpClient = new HttpClient() { BaseAddress = BaseAddress })
            {
                if (!IsAuthenticated)
                {
                    Authenticate();
                }
                httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + _apiAccessTokenRsp.access);
                using (Task<HttpResponseMessage> getTask = httpClient.GetAsync(methodUrl))
                {
                    statusCode = getTask.Result.StatusCode;
                    using (Task<string> responseTask = getTask.Result.Content.ReadAsStringAsync())
                    {
                        responseTask.Wait();
                        var response = responseTask.Result;
                        if (getTask.Result.IsSuccessStatusCode)
                        {
                            result = ParseJson<T>(response);
                        }
                        else
                        {
                            // Unlike the string overload, this overload throws on a failure status
                            // and uses the raw response body as the exception message.
                            throw new ApplicationException(response);
                        }
                        return result;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a client the caller must dispose, already holding the bearer header and any
        /// extra headers. It may sign in first as a side effect.
        /// </summary>
        private HttpClient GetHttpClient(bool isAuthRequired, Dictionary<string, string> defaultHeaders)
        {

            HttpClient httpClient = new HttpClient(new HttpClientHandler()) { BaseAddress = BaseAddress };

            if (isAuthRequired)
            {
                if (!IsAuthenticated)
                {
                    Authenticate();
                }

                httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + _apiAccessTokenRsp.access);
            }

            if (defaultHeaders != null && defaultHeaders.Any())
            {
                foreach (var item in defaultHeaders)
                {
                    // DefaultRequestHeaders.Add rejects invalid or content-only header names such
                    // as Content-Type by throwing, and it also throws on a null value.
                    httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
                }
            }

            return httpClient;
        }

        /// <summary>
        /// Flattens nested AggregateExceptions, then walks each inner exception's InnerException
        /// chain, writing one line per non-empty message. An HttpRequestException wrapping a
        /// WebException gives two lines.
        /// </summary>
        private string GetAggregateExceptionMessage(AggregateException aggEx)
        {
            var sb = new StringBuilder();
            foreach (var ex in aggEx.Flatten().InnerExceptions)
            {
                var innerEx = ex;
                do
                {
                    if (!string.IsNullOrEmpty(innerEx.Message))
                    {
                        sb.AppendLine(innerEx.Message);
                    }
                    innerEx = innerEx.InnerException;
                }
                while (innerEx != null);
            }

            return sb.ToString();
        }

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this instance is authenticated.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is authenticated; otherwise, <c>false</c>.
        /// </value>
        private bool IsAuthenticated => _apiAccessTokenRsp != null && !string.IsNullOrWhiteSpace(_apiAccessTokenRsp.access);

        #endregion

        /// <summary>
        /// Parses the json.
        /// </summary>
        /// <typeparam name="T">Type of the result.</typeparam>
        /// <param name="json">The json.</param>
        /// <returns>Returns the deserialized result.</returns>
        public T ParseJson<T>(string json) where T : class, new()
        {
            var stringResult = json;

            // Handles JSON sent as a quoted string, such as "{\"a\":1}". That text is first
            // decoded to the plain string {"a":1} and then deserialized into T. Only the first
            // character is checked, so leading whitespace stops the unwrapping.
            if (stringResult.StartsWith("\""))
            {
                stringResult = JsonConvert.DeserializeObject<string>(stringResult);
            }

            return JsonConvert.DeserializeObject<T>(stringResult);
        }
    }
}
