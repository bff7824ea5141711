/*
 * Wraps the REST API of one ServiceNow instance in blocking calls. The constructor decrypts the
 * stored password and chooses Basic or OAuth bearer authentication. For OAuth it first fetches a
 * token through the same request pipeline, using an unauthenticated client. It then builds the
 * shared _client carrying the Authorization header. Each public Execute method goes through
 * ExecuteRequestTokenByForce, which dispatches on the verb to a per-verb method that sends through
 * SendAsync and retries according to the instance settings. The resulting TokenResponse (success
 * flag, body, URI) is either deserialized into T or logged and turned into an exception or null.
 */
using Selrifen.Ticketing.ServiceNow.InputModels;
using Common.Crypto;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace Selrifen.Ticketing.ServiceNow
{
    /// <summary>
    /// Holds one instance's credentials and one HttpClient; every request method blocks until the
    /// response body has been read.
    /// </summary>
    public class ServiceNowRequestManager
    {
        #region Private Fields

        private Entities.TicketingInstanceApiConnection _serviceNowInstance;

        /// <summary>
        /// Set only in OAuth mode; stays null with Basic authentication.
        /// </summary>
        private TokenOauthRsp _accessToken;
        /// <summary>
        /// Scheme word, either "Bearer " or "Basic ", that GetHttpClient puts in front of
        /// _authHeader when it builds the Authorization value.
        /// </summary>
        public string _accessType;
        private string _passwordDecrypted;
        /// <summary>
        /// Either the OAuth access token or the Base64 of "user:password", depending on the branch
        /// taken in the constructor.
        /// </summary>
        private string _authHeader;

        /// <summary>
        /// Replaced by each GetHttpClient assignment; all sends go through whichever client is
        /// current.
        /// </summary>
        private HttpClient _client;

        #endregion Private Fields

        #region Public Fields

        /// <summary>
        /// Total number of attempts per request, not extra retries; zero or less means no request
        /// is sent and ExecuteRequestTokenByForce returns null.
        /// </summary>
        private int MaxRetriesAttempt { get; set; }
        private int RetryInterval { get; set; }

        public Uri BaseAddress { get; set; }

        #endregion Public Fields

        #region Public Methods

        public ServiceNowRequestManager(Entities.TicketingInstanceApiConnection serviceNowInstance, bool allowNonPrefixedDecryption)
        {
            _serviceNowInstance = serviceNowInstance;
            BaseAddress = new Uri("https://" + _serviceNowInstance.InstanceName + ".service-now.com/");

            // timeout and retry
            MaxRetriesAttempt = serviceNowInstance.RetryRequest;
            RetryInterval = serviceNowInstance.RetryInterval;

            // get pass decrypted
            _passwordDecrypted = AESEncryption.Decrypt(serviceNowInstance.Password, DAL.GeneralSettingsDAL.Instance.GetEncryptionKey("911rem", false), allowNonPrefixedDecryption);
            // Both branches need the decrypted password. Basic encodes "u" and "p" as "u:p" and
            // then "dTpw". OAuth sends it in the password grant.
            if (_serviceNowInstance.IsOAuth)
            {
                // GetRequestToken assigns an unauthenticated _client before posting, because
                // SendAsync needs a client to exist. If the token call fails, ExecutePostRequest
                // throws and the constructor fails with it.
                _accessToken = GetRequestToken(_serviceNowInstance.ClientId,
                                                _serviceNowInstance.PrivateKey,
                                                _serviceNowInstance.UserName,
                                                _passwordDecrypted);

                _authHeader = _accessToken.access_token.ToString();

                _accessType = "Bearer ";
            }
            else
            {
                // Basic authentication header value
                _authHeader = Convert.ToBase64String(Encoding.UTF8.GetBytes(_serviceNowInstance.UserName + ":" + _passwordDecrypted));
                _accessType = "Basic ";
            }

            // ServicePointManager is static, so this affects the whole process, and it is set only
            // after any token request has been sent.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // Replaces the unauthenticated token client, so every later request carries the
            // Authorization header.
            _client = GetHttpClient(true, null);
        }

        /// <summary>
        /// requestParams is dynamic and gets bound at run time to a Dictionary&lt;string,string&gt;
        /// parameter, so other types fail at binding. isAuthRequired does not change the headers,
        /// which come from _client as built.
        /// </summary>
        public T ExecutePostRequest<T>(string methodUrl, dynamic requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            TokenResponse response = ExecuteRequestTokenByForce("POST", methodUrl, requestParams, isAuthRequired, defaultHeaders);

            if (response != null && response.success)
            {
                return ParseJson<T>(response.token);
            }
            else
            {
                // If no attempt was made, the response is null and both the URI and the error text
                // come out empty.
                string err =
                    "Error: ServiceNow REST API - POST " + response?.requestUri +
                    " - Error: " + response?.token + "." + Environment.NewLine;
                global::Common.Log.Error(err);
                throw new Exception(err);
            }
        }

        public T ExecuteGetRequest<T>(string methodUrl, Dictionary<string, string> requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            var response = ExecuteRequestTokenByForce("GET", methodUrl, requestParams, isAuthRequired, defaultHeaders);

            if (response != null && response.success)
            {
                return ParseJson<T>(response.token);
            }
            else
            {
                string err =
                    "Error: ServiceNow REST API - GET " + response?.requestUri +
                    " - Error: " + response?.token + "." + Environment.NewLine;
                global::Common.Log.Error(err);
                throw new Exception(err);
            }
        }

        /// <summary>
        /// Returns the raw body without parsing. On failure it logs and returns null instead of
        /// throwing.
        /// </summary>
        public String ExecuteGetStringRequest(string methodUrl, Dictionary<string, string> requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
        {
            var response = ExecuteRequestTokenByForce("GET", methodUrl, requestParams, isAuthRequired, defaultHeaders);

            if (response != null && response.success)
            {
                return response.token;

            }
            else
            {
                string err =
                    "Error: ServiceNow REST API - GET " + response?.requestUri +
                    " - Error: " + response?.token + "." + Environment.NewLine;
                global::Common.Log.Error(err);
                return null;
            }
        }

        public T ExecutePutRequest<T>(string methodUrl, dynamic requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            TokenResponse response = ExecuteRequestTokenByForce("PUT", methodUrl, requestParams, isAuthRequired, defaultHeaders);

            if (response != null && response.success)
            {
                return ParseJson<T>(response.token);
            }
            else
            {
                string err =
                    "Error: ServiceNow REST API - PUT " + response?.requestUri +
                    " - Error: " + response?.token + "." + Environment.NewLine;
                global::Common.Log.Error(err);
                throw new Exception(err);
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Uses the OAuth password grant with the client id and private key as client credentials.
        /// The posted dictionary is sent form-encoded because of the URL check in
        /// ExecutePostRequestToken.
        /// </summary>
        private TokenOauthRsp GetRequestToken(string clientId, string clientSecret, string username, string password)
        {
            Dictionary<string, string> requestParameters = new Dictionary<string, string>();
            requestParameters.Add("grant_type", "password");
            requestParameters.Add("client_id", clientId);
            requestParameters.Add("client_secret", clientSecret);
            requestParameters.Add("username", username);
            requestParameters.Add("password", password);

            _client = GetHttpClient(false, null);

            var accessInfo = ExecutePostRequest<TokenOauthRsp>(Const.RequestTokenUri, requestParameters, false);

            return accessInfo;
        }

        /// <summary>
        /// Builds a new client on a handler that carries the instance's security protocol and proxy
        /// settings. Headers added here apply to every request sent through the client.
        /// </summary>
        private HttpClient GetHttpClient(bool isAuthRequired, Dictionary<string, string> defaultHeaders)
        {
            HttpClientHandler handler = Selrifen.Ticketing.Common.Security.GetProxyHandle((Selrifen.Ticketing.Common.SecurityProtocolEnum)_serviceNowInstance.SecurityProtocol, (Selrifen.Ticketing.Common.ProxyServer)_serviceNowInstance.UseProxyServer, _serviceNowInstance.ProxyServerHost, _serviceNowInstance.ProxyServerPort);
            HttpClient client = new HttpClient(handler);
            client.DefaultRequestHeaders.Clear();
            client.BaseAddress = BaseAddress;

            if (isAuthRequired)
            {
                client.DefaultRequestHeaders.Add("Authorization", _accessType + " " + _authHeader);
            }

            if (defaultHeaders != null && defaultHeaders.Any())
            {
                foreach (var item in defaultHeaders)
                {
                    client.DefaultRequestHeaders.Add(item.Key, item.Value);
                }
            }

            return client;
        }

        /// <summary>
        /// Handles a body that is a JSON string holding JSON. For example, "\"{\\\"a\\\":1}\"" is
        /// unwrapped once to {"a":1} and then deserialized into T. A null json throws on
        /// StartsWith.
        /// </summary>
        private T ParseJson<T>(string json) where T : class, new()
        {
            T deserializedObject;
            var newJson = json;
            deserializedObject = null;
            if (newJson.StartsWith("\""))
            {
                newJson = JsonConvert.DeserializeObject<string>(newJson);
            }

            deserializedObject = JsonConvert.DeserializeObject<T>(newJson);

            return deserializedObject;

        }
        #endregion Private Methods

        /// <summary>
        /// Appends the parameters as a query string. The request is sent relative to BaseAddress
        /// through _client.
        /// </summary>
        internal TokenResponse ExecuteGetRequestToken(string methodUrl, Dictionary<string, string> requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
        {
            TokenResponse tokenResponse;

            string urlParameters;
            if (requestParams != null && requestParams.Any())
            {
                // Keys and values are URL-encoded, with a space becoming '+'. {"a":"1","b":"x y"}
                // builds "&a=1&b=x+y", then "a=1&b=x+y", then "table/?a=1&b=x+y" for methodUrl
                // "table". A null value throws on ToString.
                urlParameters = requestParams.Aggregate(new StringBuilder(""), (sb, prop) => sb.Append("&"
                    + HttpUtility.UrlEncode(prop.Key)
                    + "=" + HttpUtility.UrlEncode(prop.Value.ToString())
                    )).ToString();
                urlParameters = urlParameters.Substring(1, urlParameters.Length - 1);
                urlParameters = methodUrl + "/?" + urlParameters;
            }
            else
            {
                urlParameters = methodUrl;
            }

            // Only the base path is logged, not the query.
            global::Common.Log.Info("ServiceNow REST API - GET " + methodUrl + "." + Environment.NewLine);
            // Every call goes through the shared _client, whose headers were fixed when it was
            // built; the caller's extra headers go on the request alone.
            using (var getResponseTask = SendAsync(HttpMethod.Get, urlParameters, null, defaultHeaders))
            {
                // Wait wraps any failure in an AggregateException. ExecuteRequestTokenByForce
                // relies on this when it checks InnerException for a timeout.
                getResponseTask.Wait();
                using (var responseContentTask = getResponseTask.Result.Content.ReadAsStringAsync())
                {
                    responseContentTask.Wait();
                    // A null body becomes empty, so later success paths always have a non-null
                    // token.
                    tokenResponse = new TokenResponse(getResponseTask.Result.IsSuccessStatusCode,
                                                responseContentTask.Result ?? string.Empty, urlParameters);
                }
            }

            return tokenResponse;
        }

        /// <summary>
        /// Runs one attempt per loop pass for "GET", "PUT" or "POST". With MaxRetriesAttempt 3:
        /// attempts 0 and 1 each wait RetryInterval milliseconds when MustRetry holds, and a
        /// failure on attempt 2 returns. That gives at most three sends and two waits.
        /// </summary>
        internal TokenResponse ExecuteRequestTokenByForce(string request, string methodUrl, dynamic requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
        {
            TokenResponse response = null;
            var retries = 0;

            while (retries < MaxRetriesAttempt)
            {
                try
                {
                    if (request == "GET")
                        response = ExecuteGetRequestToken(methodUrl, (Dictionary<string, string>)requestParams, isAuthRequired, defaultHeaders);

                    if (request == "PUT")
                        response = ExecutePutRequestToken(methodUrl, requestParams, isAuthRequired, defaultHeaders);

                    if (request == "POST")
                        response = ExecutePostRequestToken(methodUrl, requestParams, isAuthRequired, defaultHeaders);

                    // Any other verb leaves response null, so this line throws a
                    // NullReferenceException, which is rethrown below.
                    if (response.success)
                    {
                        return response;
                    }
                    else
                    {
                        // On the last attempt, or when MustRetry is false, the failure is returned
                        // at once instead of waiting.
                        if (response.MustRetry() && retries < MaxRetriesAttempt - 1)
                        {
                            Task.Delay(RetryInterval).Wait();
                        }
                        else
                        {
                            // The returned requestUri is methodUrl, without any query string.
                            return new TokenResponse(false, response?.token, methodUrl);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A TaskCanceledException inside the AggregateException is what an HttpClient
                    // timeout produces. It waits before the next attempt, and on the last attempt
                    // it waits and then returns the exception message as a failure. Every other
                    // exception is rethrown.
                    if (ex.InnerException is TaskCanceledException)
                    {
                        Task.Delay(RetryInterval).Wait();
                        if (retries == MaxRetriesAttempt - 1)
                            return new TokenResponse(false, ex.Message, methodUrl);
                    }
                    else
                        throw ex;
                }

                retries++;
            }

            // Reached only when MaxRetriesAttempt is zero or less, since every final pass returns
            // inside the loop; the result is then null.
            return response;
        }

        /// <summary>
        /// Sends the dictionary as one compact JSON body, with no query string.
        /// </summary>
        internal TokenResponse ExecutePutRequestToken(string methodUrl, Dictionary<string, string> requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
        {
            string urlParameters = methodUrl;
            var json = JsonConvert.SerializeObject(requestParams, Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            HttpContent content = new StringContent(json, Encoding.UTF8, "application/json");

            global::Common.Log.Info("ServiceNow REST API - PUT " + methodUrl + "." + Environment.NewLine);
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            using (var putResponseTask = SendAsync(HttpMethod.Put, urlParameters, content, defaultHeaders))
            {
                putResponseTask.Wait();
                using (var responseContentTask = putResponseTask.Result.Content.ReadAsStringAsync())
                {
                    responseContentTask.Wait();
                    return new TokenResponse(putResponseTask.Result.IsSuccessStatusCode,
                                                responseContentTask.Result ?? string.Empty, urlParameters);
                }
            }
        }

        /// <summary>
        /// Sends a JSON body, except for the token endpoint.
        /// </summary>
        internal TokenResponse ExecutePostRequestToken(string methodUrl, Dictionary<string, string> requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
        {
            string urlParameters = methodUrl;
            var json = JsonConvert.SerializeObject(requestParams, Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            HttpContent content = new StringContent(json, Encoding.UTF8, "application/json");
            // The literal matches Const.RequestTokenUri; that endpoint takes form fields, so the
            // JSON built above is discarded.
            if (methodUrl == "oauth_token.do")
                content = new FormUrlEncodedContent(requestParams);

            global::Common.Log.Info("ServiceNow REST API - POST " + methodUrl + "." + Environment.NewLine);

            using (var postResponseTask = SendAsync(HttpMethod.Post, urlParameters, content, defaultHeaders))
            {
                postResponseTask.Wait();
                using (var responseContentTask = postResponseTask.Result.Content.ReadAsStringAsync())
                {
                    responseContentTask.Wait();
                    return new TokenResponse(postResponseTask.Result.IsSuccessStatusCode,
                                                responseContentTask.Result ?? string.Empty, urlParameters);
                }
            }
        }

        /// <summary>
        /// Sends one request through the shared _client; the caller's extra headers go on this
        /// request alone.
        /// </summary>
        private Task<HttpResponseMessage> SendAsync(HttpMethod method, string urlParameters, HttpContent content, Dictionary<string, string> defaultHeaders)
        {
            // A relative urlParameters is resolved against the client's BaseAddress. Headers added
            // here apply only to this request and add to the client defaults.
            var request = new HttpRequestMessage(method, urlParameters) { Content = content };
            if (defaultHeaders != null)
            {
                foreach (var item in defaultHeaders)
                {
                    request.Headers.Add(item.Key, item.Value);
                }
            }

            return _client.SendAsync(request);
        }

        public static class Const
        {
            public const string HttpNotFound = "HTTP Status 404 – Not Found";
            public const int HttpClientTimeoutSeconds = 60;
            public const string HttpTimeOut = "HTTP Status 408 - Request Timeout";
            public const string HttpRateLimitingExceeded = "HTTP Status 429 - Rate limiting exceeded";
            /// <summary>
            /// Relative token path that GetRequestToken posts to and that ExecutePostRequestToken
            /// compares against to choose form encoding.
            /// </summary>
            public const string RequestTokenUri = "oauth_token.do";
        }
    }
}
