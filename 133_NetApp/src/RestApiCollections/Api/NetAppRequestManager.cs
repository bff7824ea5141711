/*
 * Runs authenticated HTTP GET requests against the NetApp REST API and turns the JSON replies into
 * typed objects. ExecuteGetRequest wraps the async request in ExecuteCapturedMethod, which may
 * replay a stored DataContract result or record a fresh one under a tag. It then blocks until the
 * result is ready. Each attempt uses a new HttpClient. A 504 reply waits and retries up to the
 * retry limit; any other failure status raises NetAppApiException with the body and headers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using NetApp.RestApiCollections.Api.Model;
using System.Net.Security;

namespace NetApp.RestApiCollections.Api
{
    public class NetAppRequestManager
    {
        private readonly int _requestTimeoutInMinutes;
        private readonly int _requestMaxRetry;
        private readonly int _requestRetryTimeOutSeconds;
        private readonly Uri _baseAddress;
        private readonly AuthToken _authToken;
        private readonly string _captureName;

        public virtual LoggerWrapper _Logger { get; }

        public NetAppRequestManager(string apiBaseUrl, AuthToken authToken, LoggerWrapper logger, int requestTimeoutInMinutes,
            int requestMaxRetry, int requestRetryTimeOutSeconds, string captureName)
        {
            // Rejects a non-positive timeout before any field is set, logging through Logger
            // rather than the _Logger property, which is not yet assigned.
            if (requestTimeoutInMinutes <= 0)
            {
                string message = $"Invalid value {requestTimeoutInMinutes} for RequestTimeoutInMinutes property";
                Logger.LogDomError(message);
                throw new Exception(message);
            }
            
            _requestTimeoutInMinutes = requestTimeoutInMinutes;
            // Non-positive retry settings fall back to 5 attempts and 10 seconds between them.
            _requestMaxRetry = requestMaxRetry > 0 ? requestMaxRetry : 5;
            _requestRetryTimeOutSeconds = requestRetryTimeOutSeconds > 0 ? requestRetryTimeOutSeconds : 10;
            _baseAddress = new Uri(apiBaseUrl);
            _authToken = authToken;
            _Logger = logger;
            _captureName = captureName;
        }

        public T ExecuteGetRequest<T>(string methodUrl, string captureTag, Dictionary<string, string> requestParams) where T : class, new()
        {
            // GetAwaiter().GetResult() blocks the caller and rethrows the original exception
            // rather than an AggregateException.
            return ExecuteCapturedMethod(async () =>
                    await ExecuteGetRequestAsync<T>(methodUrl, requestParams, CancellationToken.None),
                captureTag, _captureName).GetAwaiter().GetResult();
        }

        private async Task<T> ExecuteCapturedMethod<T>(Func<Task<T>> mapperFunc, string tag, string captureName)
        {
            // An empty capture name skips capture entirely and always sends the real request.
            if (captureName == "")
            {
                return await mapperFunc();
            }

            var capture = CaptureUtil.Get(captureName);
            // In playback, the stored text for this tag is deserialized and returned without any
            // HTTP call, so the returned types must suit DataContract serialization.
            if (capture.PlayingBack(tag))
                return capture.DataContractDeserializeObject<T>(capture.ReadPlayback(tag));

            var result = await mapperFunc();
            // Capturing happens only after a successful request, so failed calls leave nothing
            // recorded under the tag.
            if (capture.Capturing(tag))
                capture.WriteCapture(tag, capture.DataContractSerializeObject(result));
            return result;
        }

        private async Task<T> ExecuteGetRequestAsync<T>(string methodUrl, Dictionary<string, string> requestParams,
            CancellationToken token) where T : class, new()
        {
            int retryCount = 0;

            do
            {
                // A fresh client and handler are made for every attempt and disposed at the end of
                // it.
                using (var client = GetHttClient())
                {
                    client.DefaultRequestHeaders.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // Sent as token type, a space, then access token, for example "Bearer xyz".
                    client.DefaultRequestHeaders.Add("Authorization", _authToken.TokenType + " " + _authToken.AccessToken);
                    
                    string requestUri;
                    if (requestParams != null && requestParams.Any())
                    {
                        // Each pair is appended as &key=encodedValue and the leading & is then
                        // dropped, so fields=* on api/storage/disks gives
                        // api/storage/disks/?fields=*.
                        requestUri = requestParams
                                .Aggregate(new StringBuilder(""), (sb, prop) => sb.Append("&" + prop.Key + "=" + System.Web.HttpUtility.UrlEncode(prop.Value))).ToString();
                        requestUri = requestUri.Substring(1, requestUri.Length - 1);
                        requestUri = methodUrl + "/?" + requestUri;
                    }
                    else
                    {
                        requestUri = methodUrl;
                    }

                    _Logger.LogInfo(string.Format("{0:o}: Executing NetApp REST API GET request with the next URL: {1}{2}.{3}", 
                        DateTime.UtcNow, _baseAddress, requestUri, Environment.NewLine));
                    
                    using (var response = await client.GetAsync(requestUri).ConfigureAwait(false))
                    {
                        // Content headers are copied over the response headers, replacing any
                        // entry with the same key, so the exception gets both sets.
                        var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);

                        if (response.Content != null && response.Content.Headers != null)
                        {
                            foreach (var item in response.Content.Headers)
                            {
                                headers[item.Key] = item.Value;
                            }
                        }

                        var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                        if (response.IsSuccessStatusCode)
                            return ParseJson<T>(body);

                        if (response.StatusCode == HttpStatusCode.GatewayTimeout)
                        {
                            _Logger.LogInfo(string.Format("{0:o}: Delay for {1}, and retry count [{2}] ", DateTime.UtcNow, _requestRetryTimeOutSeconds, retryCount + 1) + "for " + requestUri + " - http error message is: " + body);
                            // Only 504 Gateway Timeout is retried; the delay comes before the loop
                            // counter is raised.
                            await Task.Delay(new TimeSpan(0, 0, _requestRetryTimeOutSeconds));
                        }
                        else
                        {
                            // Any other failure status ends the loop at once. Network errors and
                            // client timeouts are not caught here either, so they are never
                            // retried.
                            throw new NetAppApiException(
                            "HTTP status code: " + response.StatusCode + " (" + (int) response.StatusCode + "). " +
                            "URL: " + _baseAddress + requestUri,
                            (int) response.StatusCode, body, headers, null);
                        }
                    }
                }
                // With the default limit of 5, five 504 replies in a row mean five requests and
                // five delays before the exception below.
                retryCount++;
            } while (retryCount < _requestMaxRetry);

            throw new Exception("Retry attempts to " + methodUrl + " ended");
        }

        /// <summary>
        /// Virtual, so a subclass can return its own client. This one resolves relative paths
        /// against the base address and cancels requests that run longer than the configured
        /// minutes.
        /// </summary>
        public virtual HttpClient GetHttClient()
        {
            HttpClient httpClient = new HttpClient(GetHttpHandler());
            httpClient.BaseAddress = _baseAddress;
            httpClient.Timeout = TimeSpan.FromMinutes(_requestTimeoutInMinutes);

            return httpClient;
        }

        private HttpClientHandler GetHttpHandler()
        {
            // The certificate callback accepts a server certificate only when the chain and name
            // checks report no SSL policy errors.
            return new HttpClientHandler
            {
                ServerCertificateCustomValidationCallback = (request, cert, chain, errors) => { return errors == SslPolicyErrors.None; }
            };
        }

        /// <summary>
        /// Encodes the UTF-8 bytes of the text as Base64, so "ab" becomes "YWI=".
        /// </summary>
        public static string ToBase64String(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        }

        private T ParseJson<T>(string json) where T : class, new()
        {
            var body = json;

            // A reply that is itself a JSON string literal holding JSON text is unwrapped once,
            // before the real deserialization into T.
            if (json.StartsWith("\""))
            {
                body = JsonConvert.DeserializeObject<string>(json);
            }

            return JsonConvert.DeserializeObject<T>(body);
        }
    }

    public class NetAppApiException : Exception
    {
        public int StatusCode { get; private set; }
        public string Response { get; private set; }
        public Dictionary<string, IEnumerable<string>> Headers { get; private set; }

        /// <summary>
        /// The message keeps at most the first 512 characters of the response; the full text stays
        /// in Response.
        /// </summary>
        public NetAppApiException(string message, int statusCode, string response, Dictionary<string, IEnumerable<string>> headers, Exception innerException)
            : base(message + "\n\nStatus: " + statusCode + "\nResponse: \n" + response.Substring(0, response.Length >= 512 ? 512 : response.Length), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers;
        }

        public NetAppApiException(string message, int statusCode, string response, Exception innerException)
            : base(message + "\n\nStatus: " + statusCode + "\nResponse: \n" + response.Substring(0, response.Length >= 512 ? 512 : response.Length), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = new Dictionary<string, IEnumerable<string>>();
        }
        
        public override string ToString()
        {
            // Puts the full response text ahead of the usual exception text.
            return string.Format("HTTP Response: \n\n{0}\n\n{1}", Response, base.ToString());
        }
    }

    /// <summary>
    /// Adds a typed result to NetAppApiException; every other value goes to the base constructor.
    /// </summary>
    public class PhoenixException<TResult> : NetAppApiException
    {
        public TResult Result { get; private set; }

        public PhoenixException(string message, int statusCode, string response, Dictionary<string, IEnumerable<string>> headers, TResult result, Exception innerException)
            : base(message, statusCode, response, headers, innerException)
        {
            Result = result;
        }
    }
}
