/*
 * Sends requests to a REST API and turns the JSON responses into typed objects, with record and
 * playback hooks and retry handling. The GET path checks authentication once and then makes a
 * single request. The POST paths retry up to five times, sleeping and calling Authenticate between
 * attempts. Subclasses supply Authenticate and IsAuthenticated, and can fill the shared
 * default-header dictionary and the AuthenticationHeaderValue field, which every outgoing request
 * reads. When the credentials select capture or playback, responses are stored or replayed under a
 * key built from the method URL alone.
 */
using System;
using System.Collections;
using System.Threading;
using System.Threading.Tasks;
using Selrifen.ManagedAPI.Extensions;
using System.Text;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Selrifen.ManagedAPI;
using System.Collections.Concurrent;
using DbLinq.Vendor;
using Selrifen.Rubrik.Api;
using Newtonsoft.Json;
using System.IO;
using Selrifen.Rubrik.Models;
using Selrifen.Capture;

namespace Selrifen.Rubrik.Api
{
    /// <summary>
    /// Request to the Data Protection REST API.
    /// </summary>
    public abstract class RestApi
    {
        #region Constants

        /// <summary>
        /// Holds the shared settings used in the retry paths: the reason labels written to the
        /// delay log and the wait used for 504 responses.
        /// </summary>
        public static class Constants
        {
            /// <summary>
            /// These labels only appear in the ProcessDelay log line; they do not affect which
            /// branch runs.
            /// </summary>
            public const string ReasonText429 = "Too Many Requests (429)";
            public const string ReasonText504 = "Gateway Timeout (504)";
            public const int DefaultRetryCount = 5;
            public const int DefaultRetryWaitTimeoutSeconds = 330;
            public const int DefaultError504WaitSeconds = 30;
            public const int HttpClientTimeoutSeconds = 160;
            public static readonly int MaxDegreeOfParallelism = 10;
            /// <summary>
            /// Passed as the wait for 504 responses. Because it holds 0 rather than null, the
            /// fallback to defaultTimeOut is skipped, so a 504 with no Retry-After header is
            /// retried after a zero-second sleep.
            /// </summary>
            internal static readonly int? GatewayTimeoutRetrySeconds = 0;
            internal static int RetryCount = 0;


            public static string DefaultRestApiClientId = "dp-gui";
        }

        #endregion

        #region Internal - Constructors

        /// <summary>
        /// Also decides the capture and playback mode and whether the service-account address is
        /// used.
        /// </summary>
        protected readonly RestApiProperties _apiCredentials;
        private readonly Uri _baseAddress;
        /// <summary>
        /// Used only by ExecutePostBasicAuthorization; when the credentials are not a service
        /// account it is the same Uri as _baseAddress.
        /// </summary>
        private readonly Uri _rscBaseAddress;

        /// <summary>
        /// Constructor with receiving access token required.
        /// </summary>
        /// <param name="apiCredentials">Credentials for Rest API request.</param>
        public RestApi(RestApiProperties apiCredentials)
        {
            // new Uri throws if BaseUrl (or RSCEndpoint, when that branch is taken) is null or not
            // an absolute URI, so a bad address fails here rather than at the first request.
            _apiCredentials = apiCredentials;
            CaptureName = apiCredentials.CaptureName;
            _baseAddress = new Uri(apiCredentials.BaseUrl);
            // For a service account, the token request can go to a different host than the data
            // requests.
            _rscBaseAddress = apiCredentials.ISRSCServiceAccount() ? new Uri(apiCredentials.RSCEndpoint) : _baseAddress;

            //If SSH certificate is self signed, set trust to: TLS 1.3, TLS 1.2, TLS 1.1 and TLS 1.0
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => true;
        }

        #endregion

        #region Public - Methods

        #region Authentication

        /// <summary>
        /// Called before a GET when IsAuthenticated is false, and after every retry delay in the
        /// POST paths; its return value is not checked by any caller here.
        /// </summary>
        public abstract bool Authenticate();

        /// <summary>
        /// Checked only by the GET path; the POST paths do not consult it before their first
        /// attempt.
        /// </summary>
        public abstract bool IsAuthenticated();


        /// <summary>
        /// Execute a Get request.
        /// </summary>
        /// <typeparam name="T">Expected type to be returned as a response.</typeparam>
        /// <param name="methodUrl">Method URL to execute.</param> 
        /// <returns>Data from the response.</returns>
        public T ExecuteGetRequest<T>(string methodUrl, Dictionary<string, string> requestParams = null) where T : class, new()
        {
            // No await runs inside ExecuteGetRequestAsync, so the task has already finished when
            // this returns. Wait still wraps any failure, such as the non-success
            // CollectBackupException, in an AggregateException.
            Task<T> resultTask = ExecuteGetRequestAsync<T>(methodUrl, requestParams, CancellationToken.None);
            resultTask.Wait();
            return resultTask.Result;
        }

        /// <summary>
        /// Asynchronous request.
        /// </summary>
        public async Task<T> ExecuteGetRequestAsync<T>(string methodUrl, Dictionary<string, string> requestParams, CancellationToken token)
                where T : class, new()
        {
            // In playback mode a stored response for this URL is returned without any network
            // call. If nothing is stored for the key, the method falls through to a live request.
            if (_apiCredentials?.IsPlayback() ?? false)
            {
                var cKey = new CaptureKey()
                {
                    MethodUrl = methodUrl
                };

                // Only MethodUrl is set on the key, so GET requests to the same URL with different
                // parameters share one capture entry.
                if (CaptureUtil.Get(CaptureName).PlayingBack(cKey.Key()))
                {
                    string result2 = CaptureUtil.Get(CaptureName).ReadPlayback(cKey.Key());
                    return ParseJson<T>(result2);
                }
            }
            
            // responseText starts empty so the finally block has a value to capture even when the
            // request throws before reading a body.
            T objectModel = null;
            string responseText = string.Empty;
            try
            {
                //check is there any valid Authentication...if not request one
                if (!IsAuthenticated())
                {
                    // The request continues even if authentication fails; a missing or invalid
                    // header then shows up as a non-success status.
                    Authenticate();
                }

                Logger.LogInfo($"Executing Get request through Data Protector REST API with the next URL: {_baseAddress}{methodUrl}{Environment.NewLine}");

                //build request and set default headers
                using (var client = new HttpClient()
                {
                    BaseAddress = _baseAddress
                })
                {
                    // This adds every shared default header and the authorization value, then asks
                    // for a JSON response.
                    SetDefaultHeaders(client);
                    client.DefaultRequestHeaders?.Add("accept", "application/json");

                    string url;

                    //set the request parameters
                    if (requestParams != null && requestParams.Any())
                    {
                        // Example: {"a":"1","b":"x y"} builds "&a=1&b=x+y". Only the values are
                        // URL-encoded, and a space becomes "+"; the keys are appended as they are.
                        url = requestParams.Aggregate(new StringBuilder(""),
                            (sb, prop) => sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value))).ToString();

                        // This drops the leading "&". Combined with the next step, "v1/items"
                        // becomes "v1/items/?a=1&b=x+y", so a slash is always inserted before the
                        // query.
                        url = url.Substring(1, url.Length - 1);

                        url = methodUrl + "/?" + url;
                    }
                    else
                    {
                        url = methodUrl;
                    }

                    // The relative URL is resolved against BaseAddress, so the usual Uri rules
                    // apply to a trailing slash on the base and a leading slash on methodUrl.
                    var responseTask = client.GetAsync(url);
                    responseTask.Wait();

                    //execute the get request and validate the response
                    using (var response = responseTask.Result)
                    {
                        // Response and content headers are merged, and a content header replaces a
                        // response header with the same name.
                        var responseHeadersList = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                        if (response.Content != null && response.Content.Headers != null)
                        {
                            foreach (var contentHeader in response.Content.Headers)
                            {
                                responseHeadersList[contentHeader.Key] = contentHeader.Value;
                            }
                        }

                        // The body is read before the status is checked, so an error body is still
                        // available to the capture step in finally.
                        var resultTask = response.Content.ReadAsStringAsync();
                        resultTask.Wait();
                        responseText = resultTask.Result;

                        //success
                        if (response.IsSuccessStatusCode)
                        {
                            objectModel = ParseJson<T>(responseText);
                        }
                        else
                        {
                            // A GET is never retried: any non-2xx status ends the call with this
                            // exception.
                            throw new CollectBackupException($"The HTTP status code of the response was not expected ({(int)response.StatusCode}).");
                        }

                        return objectModel;
                    }
                }
            }
            finally
            {
                // The response is captured whether the call succeeded or failed, so an error body
                // or an empty string can be stored and later played back as if it were valid JSON.
                try
                {
                    if (_apiCredentials?.IsCapture() ?? false)
                    {
                        var cKey = new CaptureKey()
                        {
                            MethodUrl = methodUrl
                        };

                        if (CaptureUtil.Get(CaptureName).Capturing(cKey.Key()))
                        {
                            // The write happens only if the capture store reports it is capturing
                            // this key.
                            CaptureUtil.Get(CaptureName).WriteCapture(cKey.Key(), responseText);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Capture errors are logged and swallowed, so they never replace the request's
                    // own result or exception.
                    Logger.LogInfo($"Error ignored during capture: {ex.ToString()}");
                }
            }
        }
        
        /// <summary>
        /// Execute a POST request
        /// </summary>
        /// <typeparam name="T">Expected type to be returned as a response.</typeparam>
        /// <param name="methodUrl">Method URL to execute.</param>
        /// <param name="requestParams">Request body in JSON.</param>
        /// <param name="isAuthRequired">Is authentication header required?</param>
        /// <param name="defaultHeaders">Default headers required to make the request.</param> 
        /// <param name="customBaseAddress">Custom base address, it will override the current value.</param> 
        /// <param name="executeCapture">Set it to false when login direct in DP API, otherwise all credentials will be saved as plain text in capture folder.</param>
        /// <param name="timeoutMiliseconds">Timeout in milliseconds.</param>
        /// <returns>Data from the response.</returns>
        public T ExecutePostRawRequest<T>(string methodUrl, object requestParams,
            bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null,
            Uri customBaseAddress = null, bool executeCapture = true, int? timeoutMiliseconds = null) where T : class, new()
        {
            // With executeCapture false, as for a login whose body holds credentials, both
            // playback and capture are skipped.
            if (executeCapture)
            {
                if (_apiCredentials?.IsPlayback() ?? false)
                {
                    var cKey = new CaptureKey()
                    {
                        MethodUrl = methodUrl
                    };

                    if (CaptureUtil.Get(CaptureName).PlayingBack(cKey.Key()))
                    {
                        string result2 = CaptureUtil.Get(CaptureName).ReadPlayback(cKey.Key());
                        return ParseJson<T>(result2);
                    }
                }
            }
            
            string responseText = null;
            try
            {
                responseText = null;
                // retryCount runs from 0 to 4, so at most five attempts are made. Each failed
                // attempt, including the last one, is followed by a delay and a re-authentication.
                int retryCount = 0;
                int RETRYCOUNT = 5;
                Exception lastException = null;

                Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Post request through Data Protector REST API with the next URL: {_baseAddress}{methodUrl}{Environment.NewLine}");

                do
                {
                    try
                    {
                        // The URL is a plain string join of the absolute base and methodUrl, so
                        // the caller's methodUrl must supply or omit the separating slash to match
                        // the base. This request gets the shared default headers but not
                        // AuthenticationHeaderValue.
                        WebRequest webRequest = WebRequest.Create(_baseAddress.AbsoluteUri + methodUrl);
                        webRequest.Method = "POST";
                        webRequest.ContentType = "application/json; charset=utf-8";

                        //Set Timeout
                        if (timeoutMiliseconds != null)
                        {
                            // Without a value the request keeps the WebRequest default timeout.
                            webRequest.Timeout = timeoutMiliseconds.Value;
                        }

                        // Set default headers
                        SetDefaultHeaders(webRequest);

                        // End the stream.
                        var strData = JsonConvert.SerializeObject(requestParams);
                        // The request object is serialized with Json.NET and sent as UTF-8 bytes.
                        byte[] byteArray = Encoding.UTF8.GetBytes(strData);
                        Stream dataStream = webRequest.GetRequestStream();
                        dataStream.Write(byteArray, 0, byteArray.Length);
                        dataStream.Flush();
                        // For HttpWebRequest, GetResponse throws a WebException on non-success
                        // statuses, so every HTTP error, like every network error, lands in the
                        // catch below and is retried.
                        using (WebResponse response = webRequest.GetResponse())
                        {
                            using (Stream data = response.GetResponseStream())
                            using (var sr = new StreamReader(data))
                            {
                                responseText = sr.ReadToEnd();
                                // A parse failure also throws into the catch, which causes the
                                // request to be sent again.
                                return ParseJson<T>(responseText);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Only the latest failure is kept. The ProcessDelay overload called next
                        // sleeps for defaultTimeOut (3 seconds) and uses the exception text as the
                        // reason in its log line.
                        lastException = e;
                    }

                    //Process Delay
                    ProcessDelay(methodUrl, retryCount, lastException.ToString(), responseText);

                    // Example: if all five attempts throw, the total sleep is 5 × 3 = 15 seconds,
                    // plus five Authenticate calls, before the loop ends.
                    retryCount++;
                }
                while (retryCount < RETRYCOUNT);//avoid infinite loop

                if (lastException != null)
                {
                    // Every pass through the loop that does not return sets lastException, so the
                    // last failure is what the caller sees.
                    throw lastException;
                }

                //This should never happen because an Exception broke the loop
                throw new Exception($"Retry attempts to {methodUrl} ended. Last Exception: ");
            }
            finally
            {
                // responseText is reset to null only once before the loop and is set only after a
                // response body is read, so when every attempt fails the value captured here is
                // null.
                try
                {
                    if (executeCapture)
                    {
                        if (_apiCredentials?.IsCapture() ?? false)
                        {
                            var cKey = new CaptureKey()
                            {
                                MethodUrl = methodUrl
                            };

                            if (CaptureUtil.Get(CaptureName).Capturing(cKey.Key()))
                            {
                                CaptureUtil.Get(CaptureName).WriteCapture(cKey.Key(), responseText);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogInfo($"Error ignored during capture: {ex.ToString()}");
                }
            }
        }

        /// <summary>
        /// Execute a POST request
        /// </summary>
        /// <typeparam name="T">Expected type to be returned as a response.</typeparam>
        /// <param name="methodUrl">Method URL to execute.</param>
        /// <param name="requestParams">Request body in JSON.</param>
        /// <param name="isAuthRequired">Is authentication header required?</param>
        /// <param name="defaultHeaders">Default headers required to make the request.</param> 
        /// <param name="customBaseAddress">Custom base address, it will override the current value.</param> 
        /// <param name="executeCapture">Set it to false when login direct in DP API, otherwise all credentials will be saved as plain text in capture folder.</param>
        /// <returns>Data from the response.</returns>
        public T ExecutePostFormEncondeRequest<T>(string methodUrl, object requestParams,
            bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null,
            Uri customBaseAddress = null, bool executeCapture = true) where T : class, new()
        {
            // This is the same playback gate as the raw POST: it is skipped when executeCapture is
            // false.
            if (executeCapture)
            {
                if (_apiCredentials?.IsPlayback() ?? false)
                {
                    var cKey = new CaptureKey()
                    {
                        MethodUrl = methodUrl
                    };

                    if (CaptureUtil.Get(CaptureName).PlayingBack(cKey.Key()))
                    {
                        string result2 = CaptureUtil.Get(CaptureName).ReadPlayback(cKey.Key());
                        return ParseJson<T>(result2);
                    }
                }
            }
            
            string responseText = string.Empty;
            try
            {
                // Unlike the raw POST, only statuses 429 and 504 wait before retrying; other
                // statuses stop the loop.
                int retryCount = 0;
                int RETRYCOUNT = 5;
                Exception lastException = null;

                Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Post request through Data Protector REST API with the next URL: {_baseAddress}{methodUrl}{Environment.NewLine}");

                do
                {
                    try
                    {
                        // The request object is converted to form fields by ToKeyValue and posted
                        // as application/x-www-form-urlencoded.
                        using (var formContent = new FormUrlEncodedContent(requestParams.ToKeyValue(false)))
                        {
                            // A fresh HttpClient on each attempt picks up any headers or token
                            // that Authenticate changed during the previous delay.
                            using (var client = new HttpClient() { BaseAddress = _baseAddress })
                            {
                                SetDefaultHeaders(client);

                                var responseTask = client.PostAsync(methodUrl, formContent);
                                responseTask.Wait();

                                using (var response = responseTask.Result)
                                {
                                    // The merged header map is used only for logging inside
                                    // ProcessDelay.
                                    var responseHeadersList = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);

                                    if (response.Content != null && response.Content.Headers != null)
                                    {
                                        foreach (var contentHeader in response.Content.Headers)
                                        {
                                            responseHeadersList[contentHeader.Key] = contentHeader.Value;
                                        }
                                    }

                                    var resultTask = response.Content.ReadAsStringAsync();
                                    resultTask.Wait();
                                    responseText = resultTask.Result;

                                    // Success returns at once; 429 and 504 sleep and retry; any
                                    // other status records an error and leaves the loop.
                                    if (response.IsSuccessStatusCode)
                                    {
                                        return ParseJson<T>(responseText);
                                    }
                                    else if (response.StatusCode == (HttpStatusCode)429)
                                    {
                                        // For 429 the wait is the server's Retry-After delta when
                                        // present, otherwise defaultTimeOut (3 seconds).
                                        ProcessDelay(methodUrl, retryCount, response, responseText, responseHeadersList, Constants.ReasonText429);
                                    }
                                    else if (response.StatusCode == HttpStatusCode.GatewayTimeout) //504
                                    {
                                        // For 504 the wait is Retry-After when present, otherwise
                                        // GatewayTimeoutRetrySeconds, which is zero seconds.
                                        ProcessDelay(methodUrl, retryCount, response, responseText, responseHeadersList, Constants.ReasonText504, Constants.GatewayTimeoutRetrySeconds);
                                    }
                                    else
                                    {
                                        lastException = new CollectBackupException($"HTTP status code: {response.StatusCode} ({(int)response.StatusCode}). " +
                                                                         $"URL: {_baseAddress}{methodUrl} ");
                                        // The break skips retryCount++ and goes straight to the
                                        // throw below, so a 400 or 401, for example, is not
                                        // retried.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Exceptions such as connection failures or JSON errors are retried
                        // immediately, with no delay and no re-authentication.
                        lastException = e;
                    }
                    retryCount++;
                }
                while (retryCount < RETRYCOUNT);//avoid infinite loop

                // If all five attempts got 429 or 504, lastException is still null and the generic
                // exception below is thrown.
                if (lastException != null)
                {
                    throw lastException;
                }

                //This should never happen because an Exception broke the loop
                throw new Exception($"Retry attempts to {methodUrl} ended. Last Exception: ");
            }
            finally
            {
                // This is the same capture step as the other POST paths; responseText holds the
                // last body read, or empty if no body was read.
                try
                {
                    if (executeCapture)
                    {
                        if (_apiCredentials?.IsCapture() ?? false)
                        {
                            var cKey = new CaptureKey()
                            {
                                MethodUrl = methodUrl
                            };

                            if (CaptureUtil.Get(CaptureName).Capturing(cKey.Key()))
                            {
                                CaptureUtil.Get(CaptureName).WriteCapture(cKey.Key(), responseText);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogInfo($"Error ignored during capture: {ex.ToString()}");
                }
            }
        }

        /// <summary>
        /// Execute a POST request
        /// </summary>
        /// <typeparam name="T">Expected type to be returned as a response.</typeparam>
        /// <param name="methodUrl">Method URL to execute.</param>
        /// <param name="requestParams">Request body in JSON.</param>
        /// <param name="username">Login username</param>
        /// <param name="password">Login password</param>
        /// <returns>Data from the response.</returns>
        public T ExecutePostBasicAuthorization<T>(string methodUrl, object requestParams, string username, string password) where T : class, new()
        {
            // Don't use capture
            if ((_apiCredentials?.IsPlayback() ?? false) ||
                (_apiCredentials?.IsCapture() ?? false))
            {
                // In capture or playback mode no request is made and the result is null, since T
                // is a class.
                return default(T);
            }

            // These are local retry settings; the capture and playback hooks do not apply to this
            // method.
            string responseText = string.Empty;
            int retryCount = 0;
            int RETRYCOUNT = 5;
            Exception lastException = null;

            Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Post request through Data Protector REST API with the next URL: {_baseAddress}{methodUrl}{Environment.NewLine}");
            do
            {
                try
                {
                    using (var formContent = new FormUrlEncodedContent(requestParams.ToKeyValue(false)))
                    {
                        // A service account sends this request to RSCEndpoint; all other
                        // credentials use the main base address.
                        using (var client = new HttpClient() { BaseAddress = _apiCredentials.ISRSCServiceAccount() ? _rscBaseAddress : _baseAddress })
                        {
                            SetDefaultHeaders(client);

                            // Basic authorization overrides any Authorization value set by
                            // SetDefaultHeaders. Example: username "u" and password "p" give
                            // "u:p", which becomes "Basic dTpw".
                            if (!_apiCredentials.ISRSCServiceAccount())
                            {
                                var authHeaderValueString = username + ":" + password;
                                var authHeaderValue = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(authHeaderValueString)));
                                client.DefaultRequestHeaders.Authorization = authHeaderValue;
                            }

                            // The form-encoded body is sent to methodUrl relative to the chosen
                            // base address.
                            var responseTask = client.PostAsync(methodUrl, formContent);
                            responseTask.Wait();

                            using (var response = responseTask.Result)
                            {
                                var responseHeadersList = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);

                                if (response.Content != null && response.Content.Headers != null)
                                {
                                    foreach (var contentHeader in response.Content.Headers)
                                    {
                                        responseHeadersList[contentHeader.Key] = contentHeader.Value;
                                    }
                                }

                                var resultTask = response.Content.ReadAsStringAsync();
                                resultTask.Wait();
                                responseText = resultTask.Result;

                                // The 429 and 504 handling matches ExecutePostFormEncondeRequest,
                                // including the call to Authenticate after the sleep.
                                if (response.IsSuccessStatusCode)
                                {
                                    return ParseJson<T>(responseText);
                                }
                                else if (response.StatusCode == (HttpStatusCode)429)
                                {
                                    ProcessDelay(methodUrl, retryCount, response, responseText, responseHeadersList, Constants.ReasonText429);
                                }
                                else if (response.StatusCode == HttpStatusCode.GatewayTimeout) //504
                                {
                                    ProcessDelay(methodUrl, retryCount, response, responseText, responseHeadersList, Constants.ReasonText504, Constants.GatewayTimeoutRetrySeconds);
                                }
                                else
                                {
                                    // Any other status throws straight away; the catch below
                                    // rethrows it without retrying.
                                    throw new CollectBackupException($"HTTP status code: {response.StatusCode} ({(int)response.StatusCode}). " +
                                                                     $"URL: {_baseAddress}{methodUrl} ");
                                }
                            }
                        }
                    }
                }
                catch (CollectBackupException)
                {
                    // Catching this type first lets status errors skip the general handler, which
                    // would otherwise retry them.
                    throw;
                }
                catch (Exception e)
                {
                    // Other exceptions, such as transport errors, are retried immediately.
                    lastException = e;
                }

                retryCount++;
            }
            while (retryCount < RETRYCOUNT);//avoid infinite loop

            // As in the form POST, five consecutive 429 or 504 responses leave lastException null
            // and lead to the generic exception.
            if (lastException != null)
            {
                throw lastException;
            }

            //This should never happen because an Exception broke the loop
            throw new Exception($"Retry attempts to {methodUrl} ended. Last Exception: ");
        }

        #endregion

        #endregion

        #region Internal - Properties

        protected DateTime _tokenExpiresOn;
        /// <summary>
        /// Used to look up the shared capture store on every capture and playback check.
        /// </summary>
        public readonly string CaptureName;

        #endregion

        #region Internal - Fields

        //Default timeout in seconds
        private int defaultTimeOut = 3;

        /// <summary>
        /// When set, this is applied as the Authorization header on every HttpClient request; the
        /// raw WebRequest path does not use it.
        /// </summary>
        protected AuthenticationHeaderValue AuthenticationHeaderValue;

        /// <summary>
        /// Shared by all requests from this instance, and concurrent to allow writes from several
        /// threads.
        /// </summary>
        protected readonly ConcurrentDictionary<string, string> _defaultHeaders = new ConcurrentDictionary<string, string>();

        #endregion

        #region Internal - Methods

        /// <summary>
        /// This adds the header or overwrites it, so the last value set for a name wins.
        /// </summary>
        public void AddDefaultHeader(string key, string value)
        {
            if (_defaultHeaders.ContainsKey(key))
                _defaultHeaders[key] = value;
            else
                _defaultHeaders.TryAdd(key, value);
        }

        /// <summary>
        /// Set all required headers to start a connection with the REST API.
        /// </summary>
        /// <param name="client">Client to set the headers.</param>
        private void SetDefaultHeaders(HttpClient client)
        {
            foreach (var defaultHeader in _defaultHeaders.Keys)
            {
                // HttpHeaders.Add validates the name and rejects content headers such as
                // Content-Type on request headers, which would throw before the request is sent.
                client.DefaultRequestHeaders?.Add(defaultHeader, _defaultHeaders[defaultHeader]);
            }

            // Applied last, so this Authorization value replaces any Authorization entry added
            // from the dictionary.
            if(AuthenticationHeaderValue != null)
            {
                client.DefaultRequestHeaders.Authorization = AuthenticationHeaderValue;
            }
        }

        /// <summary>
        /// This copies only the dictionary entries onto the WebRequest; no authorization field is
        /// applied.
        /// </summary>
        private void SetDefaultHeaders(WebRequest client)
        {
            foreach (var defaultHeader in _defaultHeaders.Keys)
            {
                client.Headers.Add(defaultHeader, _defaultHeaders[defaultHeader]);
            }
        }

        private void ProcessDelay(string methodUrl, int retryCount, HttpResponseMessage response, string resultText, Dictionary<string, IEnumerable<string>> headers, string reasonText, int? customWaitSeconds = null)
        {
            // The server's Retry-After delta takes priority; otherwise the custom seconds are
            // used, and if those are null, defaultTimeOut. Example: a 429 with no header and no
            // custom value waits 3 seconds, while "Retry-After: 10" waits 10 seconds.
            var waitTime = response.Headers?.RetryAfter?.Delta ?? new TimeSpan(days: 0, hours: 0, minutes: 0, seconds: customWaitSeconds ?? defaultTimeOut);

            // MONITORING: Check Methods that not delayed correctly or that they trigger 429 sporadically.
            Logger.LogDomInfo($"{DateTime.UtcNow:o}: Delay for {waitTime}, retry call [{retryCount + 1}] to {methodUrl} due '{reasonText}' http error, message is: {resultText}{Environment.NewLine}");

            // The response headers are logged verbosely, one per line with their values joined by
            // commas, to help diagnose rate limits.
            if (headers != null && headers.Any())
            {
                var messageHeaders = new StringBuilder();
                foreach (var header in headers)
                {
                    messageHeaders.AppendLine(header.Key + ": " + string.Join(",", header.Value));
                }

                Logger.LogVerbose($"Method {methodUrl} response headers: {messageHeaders.ToString()}");
            }

            // This blocks the calling thread; afterwards Authenticate runs so the next attempt can
            // use fresh credentials.
            Thread.Sleep(waitTime);
            Authenticate();
        }


        private void ProcessDelay(string methodUrl, int retryCount,
                                    string reasonText, string resultText, int? customWaitSeconds = null)
        {
            // This overload has no response to read Retry-After from, so it always waits the
            // custom seconds or defaultTimeOut.
            var waitTime = new TimeSpan(days: 0, hours: 0, minutes: 0, seconds: customWaitSeconds ?? defaultTimeOut);
            // MONITORING: Check Methods that not delayed correcty or that they trigger 429 sporadically.
            Logger.LogDomInfo($"{DateTime.UtcNow:o}: Delay for {waitTime}, retry call [{retryCount + 1}] to {methodUrl} due '{reasonText}' http error, message is: {resultText}{Environment.NewLine}");
            Thread.Sleep(waitTime);
            Authenticate();
        }

        /// <summary>
        /// Converts a JSON string into a T object.
        /// </summary>
        /// <typeparam name="T">Expected type of the object after conversion.</typeparam>
        /// <param name="json">String containing JSON.</param>
        /// <returns>Object of type T built from the JSON string.</returns>
        private T ParseJson<T>(string json) where T : class, new()
        {
            // Some responses arrive as a JSON string literal that wraps the real document.
            string cleanJson = json;
            if (cleanJson.StartsWith("\""))
            {
                // The first pass unwraps the literal. Example: "\"{\\\"a\\\":1}\"" becomes
                // "{\"a\":1}", which the next line then parses into T.
                cleanJson = JsonConvert.DeserializeObject<string>(cleanJson);
            }

            // Json.NET maps the fields onto T. A null json throws at StartsWith before this point.
            return JsonConvert.DeserializeObject<T>(cleanJson);
        }

        #endregion
    }
}
