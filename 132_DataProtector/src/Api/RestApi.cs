/*
 * Wraps HTTP calls to a REST service with authentication, retries and a capture/playback layer,
 * and turns each JSON response into an instance of a class the caller chooses. In playback mode,
 * each public request method first looks for a recording under its method URL. If one exists, the
 * method returns it without touching the network. Otherwise it makes up to five attempts, getting
 * a token through the subclass's Authenticate and waiting between failures. When capture mode is
 * on, a finally block in each request method writes the last response text to the capture store,
 * so failed calls are recorded too. Headers registered through AddDefaultHeader are shared by all
 * requests, and ParseJson is the single deserialization path.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using DataProtector.Api.Models;
using DataProtector.RestPlugin.Api;
using Newtonsoft.Json;

namespace DataProtector.Api;

/// <summary>
/// Subclasses supply Authenticate, which is expected to fill _apiAccessTokenRsp and
/// _tokenExpiresOn; IsAuthenticated reads those two fields to decide whether the GET path must call
/// it again.
/// </summary>
public abstract class RestApi
{
    public static class Constants
    {
        /// <summary>
        /// GRant type on API credentials
        /// </summary>
        public const string ApiGrantType = "password";

        public const string TokenType = "Bearer";

        /// <summary>
        /// Url for Get token.
        /// </summary>
        public const string GetTokenBaseAddress = "https://login.microsoftonline.com/";

        public const string GetTokenUrlFormat = "auth/realms/DataProtector/protocol/openid-connect/token";

        public const string GetSessionUrlFormat = "idb/sessions";

        /// <summary>
        /// Logged as the reason text by ProcessDelay when the form-encoded POST receives HTTP 429;
        /// the next constant does the same for 504.
        /// </summary>
        public const string ReasonText429 = "Too Many Requests (429)";
        public const string ReasonText504 = "Gateway Timeout (504)";
        public const int DefaultRetryCount = 5;

        /// <summary>
        /// 5.5 minutes
        /// </summary>
        public const int DefaultRetryWaitTimeoutSeconds = 330;

        /// <summary>
        /// 30 seconds prior to attemt to call Api again if the gateway is unavailable
        /// </summary>
        public const int DefaultError504WaitSeconds = 30;
        
        /// <summary>
        /// 160 seconds
        /// </summary>
        public const int HttpClientTimeoutSeconds = 160;

        public static readonly int MaxDegreeOfParallelism = 10;

        /// <summary>
        /// Passed as the wait for a 504 in the form-encoded POST; with 0 the retry waits zero
        /// seconds unless the response carries a Retry-After delta.
        /// </summary>
        internal static readonly int? GatewayTimeoutRetrySeconds = 0;

        internal static int RetryCount = 0;

        public static string DefaultRestApiClientId = "dp-gui";
    }

    #region Fields and Properties
    /// <summary>
    /// Supplies the base URL, the capture name and the capture/playback mode checks used by every
    /// request method.
    /// </summary>
    protected readonly RestApiProperties _apiCredentials;

    protected ResponseModels.GetAuthTokenRsp _apiAccessTokenRsp;

    private readonly Uri _baseAddress;

    /// <summary>
    /// Compared against DateTime.UtcNow in IsAuthenticated, so it must hold a UTC time; a time in
    /// the past makes the GET path re-authenticate before its next attempt.
    /// </summary>
    protected DateTime _tokenExpiresOn;

    public readonly string CaptureName;

    /// <summary>
    /// Default Host header to use when the Playback is activated. The Replayer library validates the incoming HTTP request, including the host HTTP header.
    /// </summary>
    protected readonly ConcurrentDictionary<string, string> _defaultHeaders = new ConcurrentDictionary<string, string>();

    public abstract bool Authenticate();

    /// <summary>
    /// When set, ParseJson uses this converter and turns off automatic date parsing so date strings
    /// reach it unchanged; when null, dates are parsed and treated as UTC.
    /// </summary>
    public DateTimeConverterTimeZone JsonConverter { get; set; }

    /// <summary>
    /// Seconds that ProcessDelay waits when there is neither a Retry-After delta nor a custom wait.
    /// </summary>
    private int defaultTimeOut = 3;
    #endregion Fields and Properties

    /// <summary>
    /// BaseUrl must be an absolute URI string, otherwise the Uri constructor throws and no instance
    /// is created.
    /// </summary>
    public RestApi(RestApiProperties apiCredentials)
    {
        this._apiCredentials = apiCredentials;

        this.CaptureName = apiCredentials.CaptureName;

        this._baseAddress = new Uri(apiCredentials.BaseUrl);

        // This is a process-wide setting, so each new instance overwrites it with the same
        // protocol set, and it also affects other HTTP code in the process.
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
    }

    /// <summary>
    /// Last write wins: adding an existing key replaces its value, so each header name appears
    /// once. Later requests pick up the change because headers are copied onto every new client or
    /// request.
    /// </summary>
    public void AddDefaultHeader(string key, string value)
    {
        if (_defaultHeaders.ContainsKey(key))
        {
            _defaultHeaders[key] = value;
        }
        else
        {
            _defaultHeaders.TryAdd(key, value);
        }
    }

    /// <summary>
    /// Called on a freshly created HttpClient for each attempt, so headers do not pile up across
    /// retries.
    /// </summary>
    private void SetDefaultHeaders(HttpClient client)
    {
        foreach (var key in _defaultHeaders.Keys)
        {
            client.DefaultRequestHeaders?.Add(key, _defaultHeaders[key]);
        }
    }

    /// <summary>
    /// Same copy for the WebRequest-based raw POST; each retry builds a new request, so each header
    /// is added once per attempt.
    /// </summary>
    private void SetDefaultHeaders(WebRequest client)
    {
        foreach (var key in _defaultHeaders.Keys)
        {
            client.Headers.Add(key, _defaultHeaders[key]);
        }
    }

    /// <summary>
    /// In playback mode this reports authenticated, so no token request is made; otherwise it needs
    /// a stored token response with a non-blank access token and an expiry still in the future.
    /// </summary>
    protected bool IsAuthenticated()
    {
        if (this._apiCredentials?.IsPlayback() == true)
            return true;

        return  _apiAccessTokenRsp != null && !string.IsNullOrWhiteSpace(_apiAccessTokenRsp.AccessToken) && this._tokenExpiresOn > DateTime.UtcNow;    
    }

    /// <summary>
    /// Blocks the calling thread until the async GET finishes; any failure surfaces wrapped in an
    /// AggregateException thrown by Wait.
    /// </summary>
    public T ExecuteGetRequest<T>(string methodUrl, Dictionary<string, string> requestParams = null) where T : class, new()
    {
        var res = this.ExecuteGetRequestAsync<T>(methodUrl, requestParams, CancellationToken.None);
        res.Wait();

        return res.Result;
    }

    public async Task<T> ExecuteGetRequestAsync<T>(string methodUrl, Dictionary<string, string> requestParams, CancellationToken token) where T : class, new()
    {
        if (this._apiCredentials?.IsPlayback() == true)
        {
            var captureKey = new CaptureKey { MethodUrl = methodUrl }.Key();

            // If nothing was recorded for this key, the method falls through to a live call.
            if (Selrifen.Capture.CaptureUtil.Get(this.CaptureName).PlayingBack(captureKey))
                return ParseJson<T>(Selrifen.Capture.CaptureUtil.Get(this.CaptureName).ReadPlayback(captureKey));
        }

        // Stays empty until a response body is read, and that empty text is what the finally block
        // would capture.
        string resultText = string.Empty;
        
        try
        {
            HttpResponseMessage response = null;

            // The post-decrement makes the loop run exactly five times: retries values 5, 4, 3, 2
            // and 1 pass the test, 0 does not.
            int retries = 5;
            while (0 < retries--)
            {
                // Only the GET path checks token validity before each attempt; the POST methods
                // instead call Authenticate after each wait in ProcessDelay.
                if (!this.IsAuthenticated())
                {
                    this.Authenticate();
                }

                var httpClientHandler = new HttpClientHandler();
                
                using (var client = new HttpClient(httpClientHandler) { BaseAddress = this._baseAddress })
                {
                    SetDefaultHeaders(client);

                    client.DefaultRequestHeaders?.Add("accept", "application/json");

                    string uri = methodUrl;

                    // Example: {"a":"x y","b":"1"} builds "&a=x+y&b=1". The leading '&' is then
                    // dropped and the URI becomes methodUrl + "/?a=x+y&b=1". Only values are
                    // URL-encoded; keys are appended as given.
                    if (requestParams != null && requestParams.Any())
                    {
                        uri = requestParams
                            .Aggregate(new StringBuilder(""), (sb, prop) => sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value)))
                            .ToString();

                        uri = uri.Substring(1, uri.Length - 1);

                        uri = methodUrl + "/?" + uri;
                    }

                    Logger.LogInfo($"Executing Get request through Data Protector REST API with the next URL: {this._baseAddress}{uri}{Environment.NewLine}");

                    // Exceptions from the request itself, such as timeouts or cancellation through
                    // token, are not caught inside the loop and end the method at once; only
                    // non-success status codes are retried.
                    response = await client.GetAsync(uri, token);

                    resultText = await response.Content.ReadAsStringAsync();

                    if (response.IsSuccessStatusCode)
                        return ParseJson<T>(resultText);

                    Logger.LogDomWarn($"The HTTP status code of the response was not expected ({response.StatusCode} - {resultText}). Retrying...");

                    // Integer division gives 330 / 11 = 30 seconds. The wait also happens after
                    // the fifth failure, just before the exception is thrown.
                    await Task.Delay(TimeSpan.FromSeconds(Constants.DefaultRetryWaitTimeoutSeconds / 11));
                }
            }

            // Reached only after five non-success responses, and carries the last status code and
            // body.
            throw new CollectBackupException($"The HTTP status code of the response was not expected ({response?.StatusCode} - {resultText}).");
        }
        finally
        {
            #region Capture

            // Capture errors are logged and swallowed so they never replace the request's own
            // result or exception.
            try
            {
                if (this._apiCredentials?.IsCapture() == true)
                {
                    var captureKey = new CaptureKey { MethodUrl = methodUrl }.Key();

                    if (Selrifen.Capture.CaptureUtil.Get(this.CaptureName).Capturing(captureKey))
                    {
                        Selrifen.Capture.CaptureUtil.Get(this.CaptureName).WriteCapture(captureKey, resultText);
                    }
                }
            }
            catch (Exception exCapture)
            {
                Selrifen.ManagedAPI.Logger.LogInfo("Error ignored during capture: " + exCapture.ToString());
            }

            #endregion
        }
    }

    /// <summary>
    /// Serializes requestParams to JSON and posts it with WebRequest. WebRequest throws for
    /// non-success status codes, so every HTTP error lands in the catch block and is retried.
    /// </summary>
    public T ExecutePostRawRequest<T>(string methodUrl, object requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null, Uri customBaseAddress = null, bool executeCapture = true, int? timeoutMiliseconds = null) where T : class, new()
    {
        if (executeCapture)
        {
            if (this._apiCredentials?.IsPlayback() == true)
            {
                var captureKey = new CaptureKey { MethodUrl = methodUrl }.Key();

                if (Selrifen.Capture.CaptureUtil.Get(this.CaptureName).PlayingBack(captureKey))
                {
                    var result = Selrifen.Capture.CaptureUtil.Get(this.CaptureName).ReadPlayback(captureKey);
                    return ParseJson<T>(result);
                }
            }                
        }

        string resultText = null;
      
        try
        {
            resultText = null;

            var retryCount = 0;
            var maxRetry = 5;
            Exception lastException = null;

            Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Post request through Data Protector REST API with the next URL: {this._baseAddress}{methodUrl}{Environment.NewLine}");

            do
            {
                try
                {
                    WebRequest request = WebRequest.Create(this._baseAddress.AbsoluteUri + methodUrl);
                    
                    request.Method = "POST";
                    
                    request.ContentType = "application/json; charset=utf-8";

                    // When given, this millisecond timeout applies to the request; otherwise
                    // WebRequest's own default is used.
                    if (timeoutMiliseconds != null)
                    {
                        request.Timeout = timeoutMiliseconds.Value;
                    }

                    SetDefaultHeaders(request);

                    var executionJson = JsonConvert.SerializeObject(requestParams);
                 
                    byte[] byteArray = Encoding.UTF8.GetBytes(executionJson);
                    Stream dataStream = request.GetRequestStream();
                    dataStream.Write(byteArray, 0, byteArray.Length);
                    dataStream.Flush();

                    using (WebResponse response = request.GetResponse())
                    {
                        using (Stream stream = response.GetResponseStream())
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                resultText = reader.ReadToEnd();

                                // Returning here still runs the finally block, so the successful
                                // body is captured.
                                return ParseJson<T>(resultText);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    lastException = e;
                }

                // Reached only after an exception, since a successful read returns above, so
                // lastException is set here. Each failure, including the fifth, waits
                // defaultTimeOut seconds and re-authenticates.
                this.ProcessDelay(methodUrl, retryCount, lastException.ToString(), resultText);
                
                retryCount++;
            }
            while (retryCount < maxRetry);

            // After five failed attempts lastException holds the latest error, which is rethrown.
            if (lastException != null)
            {
                throw lastException;
            }

            throw new Exception($"Retry attempts to {methodUrl} ended. Last Exception: ");           
        }
        finally
        {
            #region Capture

            try
            {
                if (executeCapture)
                {
                    if (this._apiCredentials?.IsCapture() == true)
                    {
                        var captureKey = new CaptureKey { MethodUrl = methodUrl }.Key();

                        if (Selrifen.Capture.CaptureUtil.Get(this.CaptureName).Capturing(captureKey))
                        {
                            Selrifen.Capture.CaptureUtil.Get(this.CaptureName).WriteCapture(captureKey, resultText);                            
                        }
                    }
                }
            }
            catch (Exception exCapture)
            {
                Selrifen.ManagedAPI.Logger.LogInfo("Error ignored during capture: " + exCapture.ToString());
            }

            #endregion
        }
    }

    /// <summary>
    /// Posts requestParams as form-url-encoded content through HttpClient, blocking on each task.
    /// Success returns at once, 429 and 504 wait and retry, and any other status stops retrying
    /// immediately.
    /// </summary>
    public T ExecutePostFormEncondeRequest<T>(string methodUrl, object requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null, Uri customBaseAddress = null, bool executeCapture = true) where T : class, new()
    {
        if (executeCapture)
        {
            if (this._apiCredentials?.IsPlayback() == true)
            {
                var captureKey = new CaptureKey { MethodUrl = methodUrl }.Key();

                if (Selrifen.Capture.CaptureUtil.Get(this.CaptureName).PlayingBack(captureKey))
                {
                    var result = Selrifen.Capture.CaptureUtil.Get(this.CaptureName).ReadPlayback(captureKey);
                    return ParseJson<T>(result);
                }
            }
        }

        string resultText = string.Empty;

        try
        {
            int retryCount = 0;
            int maxRetry = 5;
            Exception lastException = null;

            Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Post request through Data Protector REST API with the next URL: {this._baseAddress}{methodUrl}{Environment.NewLine}");

            do
            {
                try
                {
                    using (FormUrlEncodedContent content = new FormUrlEncodedContent(requestParams.ToKeyValue(false)))
                    {
                        var httpClientHandler = new HttpClientHandler();
                        
                        using (HttpClient client = new HttpClient(httpClientHandler) { BaseAddress = this._baseAddress })
                        {
                            SetDefaultHeaders(client);

                            Task<HttpResponseMessage> task = client.PostAsync(methodUrl, content);
                            task.Wait();

                            using (var response = task.Result)
                            {
                                // Merges response and content headers into one dictionary, with
                                // content headers replacing response headers of the same name; it
                                // is used only for logging in ProcessDelay.
                                var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);

                                if (response.Content != null && response.Content.Headers != null)
                                {
                                    foreach (var item in response.Content.Headers)
                                    {
                                        headers[item.Key] = item.Value;
                                    }
                                }

                                Task<String> taskStr = response.Content.ReadAsStringAsync();
                                taskStr.Wait();

                                resultText = taskStr.Result;

                                if (response.IsSuccessStatusCode)
                                {
                                    return ParseJson<T>(resultText);
                                }
                                else if (response.StatusCode == (HttpStatusCode)429) // Too Many Requests rls - 1.3 management.
                                {
                                    // A 429 does not set lastException, so if every attempt gets a
                                    // 429 the loop ends with lastException null, or still holding
                                    // an exception from an earlier attempt.
                                    this.ProcessDelay(methodUrl, retryCount, response, resultText, headers, reasonText: Constants.ReasonText429);
                                }
                                else if (response.StatusCode == HttpStatusCode.GatewayTimeout) // 504.
                                {
                                    this.ProcessDelay(methodUrl, retryCount, response, resultText, headers, reasonText: Constants.ReasonText504, customWaitSeconds: Constants.GatewayTimeoutRetrySeconds);
                                }
                                else
                                {
                                    // The error is stored rather than thrown so it goes through
                                    // the rethrow after the loop; break skips the remaining
                                    // attempts.
                                    lastException = new CollectBackupException($"HTTP status code: {response.StatusCode} ({(int)response.StatusCode}). " +
                                                                     $"URL: {this._baseAddress}{methodUrl} ");
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Exceptions from the blocking Wait calls, which arrive wrapped in
                    // AggregateException, are retried at once because ProcessDelay is not called
                    // on this path.
                    lastException = e;
                }

                retryCount++;
            }
            while (retryCount < maxRetry);

            if (lastException != null)
            {
                throw lastException;
            }

            // Reached when no attempt stored an exception, for example after five 429 or 504
            // responses in a row.
            throw new Exception($"Retry attempts to {methodUrl} ended. Last Exception: ");            
        }
        finally
        {
            #region Capture

            try
            {
                if (executeCapture)
                {
                    if (this._apiCredentials?.IsCapture() == true)
                    {
                        var captureKey = new CaptureKey { MethodUrl = methodUrl }.Key();

                        if (Selrifen.Capture.CaptureUtil.Get(this.CaptureName).Capturing(captureKey))
                        {
                            Selrifen.Capture.CaptureUtil.Get(this.CaptureName).WriteCapture(captureKey, resultText);                            
                        }
                    }
                }
            }
            catch (Exception exCapture)
            {
                Selrifen.ManagedAPI.Logger.LogInfo("Error ignored during capture: " + exCapture.ToString());
            }

            #endregion
        }
    }

    /// <summary>
    /// Wait for messages 429 Too much requests
    /// </summary>
    private void ProcessDelay(string methodUrl, int retryCount, HttpResponseMessage response, string resultText, Dictionary<string, IEnumerable<string>> headers, string reasonText, int? customWaitSeconds = null)
    {
        // A Retry-After delta wins when the response sends one. A Retry-After given as a date has
        // no Delta and, like a missing header, falls back to customWaitSeconds or defaultTimeOut.
        // Example: no header and a null customWaitSeconds give 3 seconds; the 504 case passes 0
        // and gets no wait.
        TimeSpan delay = response.Headers?.RetryAfter?.Delta ?? TimeSpan.FromMinutes(0D) + TimeSpan.FromSeconds(customWaitSeconds ?? this.defaultTimeOut);

        Logger.LogDomInfo($"{DateTime.UtcNow:o}: Delay for {delay}, retry call [{retryCount + 1}] to {methodUrl} due '{reasonText}' http error, message is: {resultText}{Environment.NewLine}");

        if (headers != null && headers.Any())
        {
            var sb = new StringBuilder();
            
            foreach (var item in headers)
            {
                sb.AppendLine(item.Key + ": " + String.Join(",", item.Value));
            }
            
            Logger.LogVerbose($"Method {methodUrl} response headers: {sb}");
        }

        // The sleep blocks the calling thread. Authenticate is then called unconditionally,
        // whatever the current token's expiry, before the caller's next attempt.
        Thread.Sleep(delay);

        this.Authenticate();
    }

    private void ProcessDelay(string methodUrl, int retryCount, string reasonText, string resultText, int? customWaitSeconds = null)
    {            
        // This overload has no response headers to honour, so it always waits customWaitSeconds or
        // defaultTimeOut. The raw POST passes no custom value, so its wait is 3 seconds, and its
        // reasonText holds the exception text.
        var delay = TimeSpan.FromMinutes(0D) + TimeSpan.FromSeconds(customWaitSeconds ?? this.defaultTimeOut);

        Logger.LogDomInfo($"{DateTime.UtcNow:o}: Delay for {delay}, retry call [{retryCount + 1}] to {methodUrl} due '{reasonText}' http error, message is: {resultText}{Environment.NewLine}");

        // Like the other overload, it sleeps and then re-authenticates before the caller's next
        // attempt.
        Thread.Sleep(delay);

        this.Authenticate();
    }

    /// <summary>
    /// json must not be null, since StartsWith is called on it.
    /// </summary>
    private T ParseJson<T>(string json) where T : class, new()
    {
        T resultObj;
        var resultJson = json;

        resultObj = default(T);

        // A body that is itself a JSON string literal is unwrapped once: "\"{\\\"id\\\":1}\""
        // becomes {"id":1} before being deserialized to T.
        if (resultJson.StartsWith("\""))
            resultJson = JsonConvert.DeserializeObject<string>(resultJson);        

        if (JsonConverter != null)
        {
            var settings = new JsonSerializerSettings
            {
                Converters = new List<JsonConverter>() { JsonConverter },
                DateParseHandling = DateParseHandling.None
            };

            resultObj = JsonConvert.DeserializeObject<T>(resultJson, settings);
        }
        else
        {
            var settings = new JsonSerializerSettings()
            {
                DateTimeZoneHandling = DateTimeZoneHandling.Utc
            };

            // A body of "null" deserializes to null, so callers can receive null despite the new()
            // constraint.
            resultObj = JsonConvert.DeserializeObject<T>(resultJson, settings);
        }

        return resultObj;
    }
}
