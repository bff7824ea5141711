/*
 * Base class for calls to the server's REST API, using a base address that always ends in "/",
 * plus a set of extra headers that is reapplied to each request. GET requests go through
 * HttpClient with Basic credentials and fail immediately on a non-success status. Raw JSON POSTs
 * go through WebRequest and retry after any exception. Form-encoded POSTs go through HttpClient
 * and retry only on 429 and 504. Every call creates a fresh client, blocks on the asynchronous
 * parts, and hands the response body to ParseJson. ParseJson also accepts a body that is itself a
 * JSON-encoded string.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Networker.RestApi.Models;
using Networker.RestApi.Utils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;

namespace Networker.RestApi.Api
{
    public abstract class RestApi
    {
        protected readonly RestApiProperties _apiCredentials;
        private readonly Uri _baseAddress;
        public readonly String CaptureName;
        /// <summary>
        /// Extra headers reapplied to every new client or request, so a header added later affects
        /// only calls made after that.
        /// </summary>
        protected readonly ConcurrentDictionary<String, String> _defaultHeaders = new ConcurrentDictionary<String, String>();
        /// <summary>
        /// Fallback wait in seconds for both ProcessDelay overloads, used when neither a
        /// Retry-After header nor a custom wait is given.
        /// </summary>
        int defaultTimeOut = 3;

        public static class Constants
        {
            public const String ApiGrantType = "password";
            public const String TokenType = "Bearer";
            public const String GetTokenBaseAddress =
                "https://login.microsoftonline.com/";

            public const String ReasonText429 = "Too Many Requests (429)";
            public const String ReasonText504 = "Gateway Timeout (504)";

            /// <summary>
            /// Because this is 0 rather than null, a 504 without a Retry-After header is retried
            /// with no wait at all, not the 3-second default.
            /// </summary>
            internal static readonly int? GatewayTimeoutRetrySeconds = 0;

            public const int DefaultRetryCount = 5;
            public const int DefaultRetryWaitTimeoutSeconds = 330;
            public const int DefaultError504WaitSeconds = 30;

            public const int HttpClientTimeoutSeconds = 160;

            internal static int RetryCount = 0;
        }


        /// <summary>
        /// The base URL is given a trailing "/" so that its last path segment is kept when relative
        /// method URLs are resolved against it. The TLS setting is a static on ServicePointManager,
        /// so creating any instance changes it for the whole process.
        /// </summary>
        public RestApi(RestApiProperties apiCredentials)
        {
            _apiCredentials = apiCredentials;
            CaptureName = apiCredentials.CaptureName;
            _baseAddress =
                new Uri(StringUtils.ConcatIfNotExists(
                    apiCredentials.BaseUrl, "/"));

            // Enabling modern TLS protocols 1.1 and 1.2
            System.Net.ServicePointManager.SecurityProtocol =
                SecurityProtocolType.Tls |
                SecurityProtocolType.Tls11 |
                SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Replaces the value if the key exists and adds it otherwise, so one key never holds two
        /// values.
        /// </summary>
        public void AddDefaultHeader(String key, String value)
        {
            if (_defaultHeaders.ContainsKey(key))
            {
                _defaultHeaders[key] = value;
                return;
            }
            _defaultHeaders.TryAdd(key, value);
        }

        /// <summary>
        /// Adds a Basic Authorization header built from the ISO-8859-1 bytes of "username:password"
        /// in Base64, then adds each stored extra header.
        /// </summary>
        private void SetDefaultHeaders(HttpClient client)
        {
            var authBytes = Encoding.GetEncoding("ISO-8859-1")
                .GetBytes(_apiCredentials.Username + ":" + _apiCredentials.Password);
            var authString = Convert.ToBase64String(authBytes);
            client.DefaultRequestHeaders?.Add("Authorization", "Basic " + authString);

            foreach (String header in _defaultHeaders.Keys)
            {
                client.DefaultRequestHeaders?.Add(header, _defaultHeaders[header]);
            }
        }

        /// <summary>
        /// This overload adds only the stored extra headers, so WebRequest calls carry no Basic
        /// credentials unless one of those headers supplies them.
        /// </summary>
        private void SetDefaultHeaders(WebRequest client)
        {
            foreach (String header in _defaultHeaders.Keys)
            {
                client.Headers.Add(header, _defaultHeaders[header]);
            }
        }

        /// <summary>
        /// Blocks until the asynchronous call finishes. A failure inside it reaches the caller
        /// wrapped in an AggregateException.
        /// </summary>
        public T ExecuteGetRequest<T>(String methodUrl,
            Dictionary<String, String> requestParams = null) where T : class, new()
        {
            var task = ExecuteGetRequestAsync<T>(
                methodUrl, requestParams, CancellationToken.None);
            task.Wait();
            return task.Result;
        }

        /// <summary>
        /// Although the method is async, it blocks on each step with Wait, and the token is never
        /// passed on, so it cannot cancel the request.
        /// </summary>
        public async Task<T> ExecuteGetRequestAsync<T>(String methodUrl,
            Dictionary<String, String> requestParams, CancellationToken token) where T : class, new()
        {
            var result = default(T);

            Logger.LogInfo($"Executing Get request through Networker REST API with the next URL: {_baseAddress}{methodUrl}{Environment.NewLine}");
            using (var client = new HttpClient(new HttpClientHandler())
            {
                BaseAddress = _baseAddress
            })
            {
                SetDefaultHeaders(client);
                client.DefaultRequestHeaders?.Add("accept", "application/json");
                String url;
                // Parameters are joined into a query string, and the leading "&" is then dropped.
                // For example, {a:"1", b:"x y"} gives "&a=1&b=x+y", which becomes methodUrl +
                // "/?a=1&b=x+y".
                if (requestParams != null && requestParams.Any())
                {
                    url = requestParams.Aggregate(
                            new StringBuilder(""),
                            (sb, prop) => sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value)))
                        .ToString();
                    url = url.Substring(1, url.Length - 1);
                    url = methodUrl + "/?" + url;
                }
                else
                {
                    url = methodUrl;
                }
                var getResult = client.GetAsync(url);
                getResult.Wait();
                using (var response = getResult.Result)
                {
                    var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                    if (response.Content != null && response.Content.Headers != null)
                    {
                        foreach (var h_ in response.Content.Headers)
                        {
                            headers[h_.Key] = h_.Value;
                        }
                    }
                    var getStringResult = response.Content.ReadAsStringAsync();
                    getStringResult.Wait();
                    var jsonContent = getStringResult.Result;
                    // The body is read before the status is checked, so a failure message can
                    // include the server's response text.
                    if (response.IsSuccessStatusCode)
                    {
                        result = ParseJson<T>(jsonContent);
                    }
                    else
                    {
                        // Any non-success status throws right away. GET requests are never
                        // retried.
                        throw new CollectBackupException(
                            "The HTTP status code of the response was not expected. URL: " + url +
                            ". Response (" + ((int)response.StatusCode).ToString() + ") R.: " + jsonContent);
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Sends requestParams as a JSON object body, with a new WebRequest on each of up to 5
        /// attempts. WebRequest raises error statuses as exceptions, so every failure, whether from
        /// the network or an HTTP error, is retried the same way.
        /// </summary>
        public T ExecutePostRawRequest<T>(String methodUrl,
            Dictionary<String, String> requestParams,
            Boolean isAuthRequired = true,
            Dictionary<String, String> defaultHeaders = null,
            Uri customBaseAddress = null,
            Boolean executeCapture = true,
            Int32? timeoutMiliseconds = null
            ) where T : class, new()
        {
            String jsonContent = null;
            jsonContent = null;
            Int32 retryCount = 0;
            Int32 maxRetryCount = 5;
            Exception exception = null;;

            Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Post request through Networker REST API with the next URL: {_baseAddress}{methodUrl}{Environment.NewLine}");
            do
            {
                try
                {
                    var request = WebRequest.Create(_baseAddress.AbsoluteUri + methodUrl);
                    request.Method = "POST";
                    request.ContentType = "application/json; charset=utf-8";
                    // The timeout is in milliseconds. When none is given, the WebRequest default
                    // is kept.
                    if (timeoutMiliseconds.HasValue)
                    {
                        request.Timeout = timeoutMiliseconds.Value;
                    }
                    SetDefaultHeaders(request);

                    // Serialize requestParams to JSON
                    String json = JsonConvert.SerializeObject(requestParams);
                    Byte[] data = Encoding.UTF8.GetBytes(json);
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(data, 0, data.Length);
                        requestStream.Flush();
                    }

                    using (WebResponse response = request.GetResponse())
                    using (Stream stream = response.GetResponseStream())
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        jsonContent = reader.ReadToEnd();
                        // Returning from inside the loop is the only success exit. A parse failure
                        // here is caught and retried like a network error.
                        return ParseJson<T>(jsonContent);
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                }

                // Waits the 3-second default, with the exception text logged as the reason. The
                // wait also runs after the fifth failure, before the exception is thrown.
                ProcessDelay(methodUrl, retryCount, exception.ToString(), jsonContent);

                retryCount++;
            } while (retryCount < maxRetryCount);

            // When all attempts fail, the last caught exception is rethrown.
            if (exception != null)
                throw exception;

            throw new Exception("Retry attempts to " + methodUrl + " ended. Last Exception: ");
        }

        /// <summary>
        /// Only 429 and 504 wait before the next attempt. Any other failing status ends the
        /// attempts and is thrown.
        /// </summary>
        public T ExecutePostFormEncondeRequest<T>(String methodUrl,
            Dictionary<String, String> requestParams,
            Boolean isAuthRequired = true,
            Dictionary<String, String> defaultHeaders = null,
            Uri customBaseAddress = null,
            Boolean executeCapture = true) where T : class, new()
        {
            Int32 retryCount = 0;
            Int32 maxRetryCount = 5;
            Exception exception = null;
            Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Post request through Networker REST API with the next URL: {_baseAddress}{methodUrl}{Environment.NewLine}");
            do
            {
                try
                {
                    // The form body is built from requestParams through ToKeyValue, and a new
                    // handler and client are created on each attempt.
                    Dictionary<String, String> content = requestParams.ToKeyValue();

            using (HttpClientHandler handler = new HttpClientHandler()) {
                using (var formUrlEncodedContent = new FormUrlEncodedContent(content))
                using (var http = new HttpClient(handler) {
                            BaseAddress = _baseAddress
                })
                {
                    SetDefaultHeaders(http);

                    var getResult = http.PostAsync(methodUrl, formUrlEncodedContent);
                    getResult.Wait();
                    using (var response = getResult.Result)
                    {
                        var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                        if (response.Content != null && response.Content.Headers != null)
                        {
                            foreach (var h_ in response.Content.Headers)
                            {
                                headers[h_.Key] = h_.Value;
                            }
                        }
                        var getStringResult = response.Content.ReadAsStringAsync();
                        getStringResult.Wait();
                        var jsonContent = getStringResult.Result;
                        if (response.IsSuccessStatusCode)
                        {
                            return ParseJson<T>(jsonContent);
                        }
                        else if (response.StatusCode == (HttpStatusCode)429)
                        {
                            // With no Retry-After header, a 429 waits the 3-second default before
                            // the next attempt.
                            ProcessDelay(methodUrl, retryCount, response, jsonContent, headers, Constants.ReasonText429);
                        }
                        else if (response.StatusCode == HttpStatusCode.GatewayTimeout)
                        {
                            ProcessDelay(methodUrl, retryCount, response, jsonContent, headers, Constants.ReasonText504, Constants.GatewayTimeoutRetrySeconds);
                        }
                        else
                        {
                            exception = new CollectBackupException(
                            $"HTTP status code: {response.StatusCode} ({(Int32)response.StatusCode}). " +
                            $"URL: {_baseAddress}{methodUrl} ");
                            // Leaving the loop skips the remaining attempts, and the exception
                            // just stored is thrown below.
                            break;
                        }
                    }
                }
            }
            }
            catch (Exception e)
            {
                // A thrown exception, such as a failed Wait, is retried at once with no delay. It
                // stays recorded, so it is still thrown if the later attempts only receive 429 or
                // 504.
                exception = e;
            }
            retryCount++;
            } while (retryCount < maxRetryCount);

            if (exception != null)
                throw exception;

            // This generic exception is reached only when all 5 attempts ended in 429 or 504
            // without any exception.
            throw new Exception("Retry attempts to " + methodUrl + " ended. Last Exception: ");
        }

        /// <summary>
        /// The wait comes from the Retry-After header's delta if there is one. Otherwise it falls
        /// back to customWaitSeconds, then to 3 seconds. For example, "Retry-After: 10" waits 10 s.
        /// A Retry-After given as a date has no delta, so the fallback applies.
        /// </summary>
        private void ProcessDelay(String methodUrl,
                                  Int32 retryCount,
                                  HttpResponseMessage response,
                                  String resultText,
                                  Dictionary<String, IEnumerable<String>> headers,
                                  String reasonText,
                                  Int32? customWaitSeconds = null)
        {
            var delay = response.Headers?.RetryAfter?.Delta
                            ?? new TimeSpan(0, 0, customWaitSeconds ?? defaultTimeOut);

            Logger.LogDomInfo($"{DateTime.UtcNow:o}: Delay for {delay}, retry call [{retryCount + 1}] to {methodUrl} due '{reasonText}' http error, message is: {resultText}{Environment.NewLine}");
            // When headers are present, all response headers are logged at verbose level to help
            // explain the throttling.
            if (headers != null && headers.Any())
            {
                StringBuilder sb = new StringBuilder();
                foreach (var h_ in headers)
                {
                    sb.AppendLine($"{h_.Key}: {String.Join(",", h_.Value)}");
                }
                Logger.LogVerbose($"Method {methodUrl} response headers: {sb}");
            }

            // Sleeps the calling thread, so the whole blocking call is held up for the delay.
            Thread.Sleep(delay);
        }

        /// <summary>
        /// Used by the raw POST path, which has no response object. That caller passes the
        /// exception text as the reason and the last body read, or null, as the message.
        /// </summary>
        private void ProcessDelay(String methodUrl,
                                  Int32 retryCount,
                                  String reasonText,
                  String resultText,
                                  Int32? customWaitSeconds = null)
        {
            TimeSpan delay = new TimeSpan(0, 0, customWaitSeconds ?? defaultTimeOut);
            Logger.LogDomInfo($"{DateTime.UtcNow:o}: Delay for {delay}, retry call [{retryCount + 1}] to {methodUrl} due '{reasonText}' http error, message is: {resultText}{Environment.NewLine}");

            Thread.Sleep(delay);
        }

        /// <summary>
        /// A body that starts with a quote is treated as a JSON string holding JSON, so it is
        /// unwrapped once before the final parse. For example, "\"{\\\"a\\\":1}\"" becomes {"a":1}.
        /// Dates are read as UTC.
        /// </summary>
        private T ParseJson<T>(String json) where T : class, new()
        {
            String jsonContent = json;
            if(jsonContent.StartsWith("\""))
            {
                jsonContent = JsonConvert.DeserializeObject<string>(jsonContent);
            }
            var settings = new JsonSerializerSettings
            {
                DateTimeZoneHandling = DateTimeZoneHandling.Utc
            };
            return JsonConvert.DeserializeObject<T>(jsonContent, settings);
        }
    }
}
