/*
 * Sends JSON requests to a NetBackup server over one HttpClient whose base address ends in
 * /netbackup/, blocking on each task with Wait. The constructor fixes TLS 1.2, the timeout and the
 * retry settings. It then either logs in to obtain a token or takes the API key as the token. Each
 * request clears the client's default headers and rebuilds them, so headers from one call do not
 * carry into the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Script.Serialization;
using Selrifen.ManagedAPI;
using Netbackup.Model;
using Netbackup.Rule;

namespace NetbackupREST
{
    internal class RequestManager
    {
        private string _accessToken;
        private string _tokenType;
        private HttpClient _client;
        /// <summary>
        /// Shared by all instances. The static constructor raises MaxJsonLength to Int32.MaxValue
        /// so large bodies do not hit the serializer's default limit.
        /// </summary>
        private static JavaScriptSerializer _serializer;
        private readonly string _defaultRestApiversion;
        private readonly int _retryWaitTimeSec;
        private readonly int _maxRetries;
        static RequestManager()
        {
            _serializer = new JavaScriptSerializer();
            _serializer.MaxJsonLength = Int32.MaxValue;
        }
        public string RestAPIVersion()
        {
            return _defaultRestApiversion;
        }

        /// <summary>
        /// Starts empty, so ApplyCommonHeaders adds nothing until SetCommonHeaders is called, and
        /// that includes the login made inside the constructor.
        /// </summary>
        private Dictionary<string, string> _commonHeaders = new Dictionary<string, string>();

        public RequestManager(
            string serverName,
            string domainType,
            string domainName,
            string userName,
            string password,
            string apiKey,
            string port,
            string retryWaitTimeSec,
            string maxRetries,
            string restApiVersion
            )
        {
            
            // Sets a process-wide static, so every ServicePointManager connection in the process
            // is limited to TLS 1.2.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            HttpClientHandler httpHandler = new HttpClientHandler();
            _client = new HttpClient(httpHandler);
            _client.BaseAddress = new Uri("https://" + serverName + ":" + port + "/netbackup/");
            // A request that runs past 60 seconds is cancelled, and Wait then throws with a
            // TaskCanceledException as the inner exception. The retry loop treats that as a
            // timeout.
            _client.Timeout = TimeSpan.FromSeconds(60);
            // TryParse leaves 0 on failure, so unparsable input and "0" both become a 1 second
            // wait; negative numbers are kept.
            var parsedTime = Int32.TryParse(retryWaitTimeSec, out _retryWaitTimeSec);
            if (_retryWaitTimeSec == 0) _retryWaitTimeSec = 1;
            // The same rule applies here: unparsable input or "0" gives 3 attempts, and a negative
            // value makes the retry loop run no attempts.
            var result = Int32.TryParse(maxRetries, out _maxRetries);
            if (_maxRetries == 0) _maxRetries = 3;
            // if API key is not there we use user name and password to retrieve access token
            if (string.IsNullOrEmpty(apiKey))
            {
                var accessToken = GetAccessToken(domainType, domainName, userName, password);
                _accessToken = accessToken.Token;
                _tokenType = accessToken.TokenType;
            }
            else
            {
                // The key is used verbatim as the Authorization header value, and _tokenType stays
                // null.
                _accessToken = apiKey;
            }

            _defaultRestApiversion = restApiVersion;
        }
        public void SetCommonHeaders(Dictionary<string, string> commonHeaders1)
        {
            _commonHeaders = commonHeaders1 ?? new Dictionary<string, string>();
        }

        private AccessTokenResponse GetAccessToken(string domainType, string domainName, string userName, string password)
        {
            // An empty or null domainName sends only userName and password; otherwise domainType
            // and domainName are added.
            var requestObject = string.IsNullOrEmpty(domainName) ? (dynamic)new { userName = userName, password = password } : (dynamic)new { domainType = domainType, domainName = domainName, userName = userName, password = password };
            return ExecutePostRequest<AccessTokenResponse>("login", requestObject);
        }

        /// <summary>
        /// Only the common headers are sent, with no Authorization header. A non-success status
        /// throws ApplicationException with the response body as its message, and a success body
        /// goes through ParseJson.
        /// </summary>
        private T ExecutePostRequest<T>(string webMethod, dynamic requestParams) where T : class, new()
        {
            var response = default(T);
            _client.DefaultRequestHeaders.Clear();
            ApplyCommonHeaders();
            StringContent content = new StringContent(_serializer.Serialize(requestParams), System.Text.Encoding.UTF8, "application/json");
            using (Task<HttpResponseMessage> task = _client.PostAsync(webMethod, content))
            {
                task.Wait();
                using (Task<string> readContentTask = task.Result.Content.ReadAsStringAsync())
                {
                    readContentTask.Wait();
                    var strResult = (readContentTask).Result;
                    if (task.Result.IsSuccessStatusCode)
                    {
                        response = ParseJson<T>(strResult);
                    }
                    else
                    {
                        throw new ApplicationException(strResult);
                    }
                }
            }
            return response;
        }

        /// <summary>
        /// Headers are built in a fixed order: common headers only when addAcceptHeader is true,
        /// then the per-call headers, then Authorization. An error status is returned in the result
        /// rather than thrown.
        /// </summary>
        internal TokenResponse ExecuteGetRequestToken(string methodUrl, Dictionary<string, object> requestParams, Dictionary<string, string> requestHeaders, bool addAcceptHeader)
        {
            _client.DefaultRequestHeaders.Clear();
            if (addAcceptHeader)
            {
                ApplyCommonHeaders();
            }
            
            if ((requestHeaders != null) && (requestHeaders.Any()))
            {
                foreach (var key in requestHeaders.Keys)
                {
                    _client.DefaultRequestHeaders.Add(key, requestHeaders[key]);
                }
            }
            _client.DefaultRequestHeaders.Add("Authorization", _accessToken);

            string methodUrlWithHttpParams;
            if ((requestParams != null) && (requestParams.Any()))
            {
                // Example: {"page[limit]": 100, "filter": "a b"} gives
                // "&page%5blimit%5d=100&filter=a+b". The leading "&" is then dropped, and the rest
                // is appended after methodUrl + "/?". A null value throws from ToString.
                methodUrlWithHttpParams = requestParams.Aggregate(
                    new StringBuilder(""),
                    (sb, prop) => sb.Append("&" + HttpUtility.UrlEncode(prop.Key) + "=" + HttpUtility.UrlEncode(prop.Value.ToString()))
                    ).ToString();
                methodUrlWithHttpParams = methodUrlWithHttpParams.Substring(1, methodUrlWithHttpParams.Length - 1);

                methodUrlWithHttpParams = methodUrl + "/?" + methodUrlWithHttpParams;
            }
            else
            {
                methodUrlWithHttpParams = methodUrl;
            }
            Logger.LogDebug($"NetBackup RESTful API request - {methodUrl}");
            System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
            watch.Start();
            using (Task<HttpResponseMessage> task = _client.GetAsync(methodUrlWithHttpParams))
            {
                task.Wait();
                watch.Stop();
                double duration = watch.Elapsed.TotalSeconds;
                Logger.LogDebug($"REQUEST {methodUrl} DURATION - {duration} seconds.");
                using (Task<string> readContentTask = task.Result.Content.ReadAsStringAsync())
                {
                    readContentTask.Wait();
                    // A null body becomes an empty string, and the URL kept is the one with the
                    // query string.
                    return new TokenResponse(task.Result.IsSuccessStatusCode, (readContentTask).Result ?? String.Empty, methodUrlWithHttpParams);
                }
            }
        }

        private void ApplyCommonHeaders()
        {
            if (_commonHeaders != null && _commonHeaders.Any())
            {
                foreach (var key in _commonHeaders.Keys)
                {
                    _client.DefaultRequestHeaders.TryAddWithoutValidation(key, _commonHeaders[key]);
                }
            }
        }

        /// <summary>
        /// Example with 3 attempts and a 1 second wait: three error responses mean three requests
        /// and three sleeps, the last coming after the final attempt, and the last response is
        /// returned. A stopRule that accepts an error response ends the loop early. Exceptions
        /// other than a timeout are rethrown at once.
        /// </summary>
        internal TokenResponse ExecuteGetRequestTokenByForce(string methodUrl, Dictionary<string, object> requestParams, Dictionary<string, string> requestHeaders, bool addAcceptHeader = false, IRule stopRule = null)
        {
            TokenResponse response = null;
            for (int i = 0; i < _maxRetries; i++)
            {
                try
                {
                    response = ExecuteGetRequestToken(methodUrl, requestParams, requestHeaders, addAcceptHeader);
                    if (response.success)
                    {
                        return response;
                    }
                    else if(stopRule != null && stopRule.check(response)){ 
                        return response;
                    }
                    Thread.Sleep(_retryWaitTimeSec * 1000);
                }
                catch (Exception ex)
                {
                    if (!(ex.InnerException is TaskCanceledException))
                    {
                        throw ex;
                    }
                    else
                    {
                        Thread.Sleep(_retryWaitTimeSec * 1000);
                        // On the final attempt a timeout becomes a synthetic failure that carries
                        // methodUrl without its query string.
                        if (i == (_maxRetries - 1))
                        {
                            return new TokenResponse(false, "HTTP Status 408 - Request Timeout", methodUrl);
                        }
                    }
                }
            }
            return response;
        }

        private static T ParseJson<T>(string json) where T : class, new()
        {
            string jsonToDeserialize = json;
            // A body starting with a quote is a JSON string holding JSON text, so it is unwrapped
            // to a string before the second Deserialize.
            if (jsonToDeserialize.StartsWith("\""))
            {
                jsonToDeserialize = _serializer.Deserialize<string>(jsonToDeserialize);
            }

            return _serializer.Deserialize<T>(jsonToDeserialize);
        }
    }
}
