/*
 * Sends GET and POST calls to the SnapCenter REST API and turns the JSON replies into typed
 * models. The public synchronous methods run the private async ones on the thread pool and block
 * until they finish. Each async call builds its own HttpClient through GetHttpClientAsync, reads
 * the whole body, merges the response and content headers, and passes successful bodies to
 * ParseJson. Failures become a SnapCenterException that carries the status code, body and headers.
 * GET is the exception: a 404, or a 400 whose body contains the no-content text, yields a blank
 * new model. BaseAddress is read each time a client is built, so changing it affects later calls.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using NetAppSnapCenter.Api.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace NetAppSnapCenter.Api
{
    public class SnapCenterRequestManager : ISnapCenterRequestManager
    {
        /// <summary>
        /// Marker text looked for in the body of a 400 GET reply; when it is present, the call
        /// returns an empty model instead of throwing.
        /// </summary>
        public static class Const
        {
            public const string NoContentFoundMessage = "no content found";
        }

        private readonly NetAppSnapCenterApiCredentials _apiCredentials;

        public Uri BaseAddress { get; set; }

        public SnapCenterRequestManager(NetAppSnapCenterApiCredentials apiCredentials)
        {
            _apiCredentials = apiCredentials;
            // new Uri throws if SnapCenterBaseUrl is null or not an absolute URL, so bad
            // credentials fail here rather than at the first request.
            BaseAddress = new Uri(apiCredentials.SnapCenterBaseUrl);
            // ServicePointManager.SecurityProtocol is process-wide, so this setting also applies
            // to every other HTTP connection the process opens afterwards.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        public T ExecutePostRequest<T>(string methodUrl, object requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            // Task.Run keeps the inner awaits off the caller's synchronization context while this
            // thread blocks, and GetAwaiter().GetResult() rethrows the original exception, such as
            // SnapCenterException, rather than an AggregateException.
            return Task.Run(async () => await ExecutePostRequestAsync<T>(methodUrl, requestParams, isAuthRequired, defaultHeaders)).GetAwaiter().GetResult();
        }

        public T ExecuteGetRequest<T>(string methodUrl, Dictionary<string, string> requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            // Same blocking wrapper as ExecutePostRequest, applied to the GET path.
            return Task.Run(async () => await ExecuteGetRequestAsync<T>(methodUrl, requestParams, isAuthRequired, defaultHeaders)).GetAwaiter().GetResult();
        }

        private async Task<T> ExecutePostRequestAsync<T>(string methodUrl, object requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            var responseModel = new T();
            // A fresh client is built for each call and disposed once the response has been
            // handled; it carries the Token header and any extra headers the caller chose.
            using (var client = GetHttpClientAsync(isAuthRequired, defaultHeaders))
            {
                string json = JsonConvert.SerializeObject(requestParams);
                var properties = requestParams.ToKeyValue();
                Logger.LogInfo("Executing POST request through SnapCenter REST API with the next URL: {0}{1}{2}", BaseAddress, methodUrl, Environment.NewLine);
                // The request body is form-url-encoded from the key/value pairs that ToKeyValue
                // yields from requestParams.
                using (FormUrlEncodedContent content = new FormUrlEncodedContent(properties))
                {
                    using (HttpResponseMessage response = await client.PostAsync(methodUrl, content).ConfigureAwait(false))
                    {
                        // Response headers go in first, then content headers such as Content-Type
                        // are copied over them, so a key present in both keeps the content
                        // header's values and one dictionary reaches SnapCenterException.
                        var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                        if (response.Content != null && response.Content.Headers != null)
                        {
                            foreach (var h_ in response.Content.Headers)
                            {
                                headers[h_.Key] = h_.Value;
                            }
                        }
                        // The body is read before the status check so it can be logged and
                        // attached to the exception both on a parse failure and on an HTTP error.
                        string rspString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        if (response.IsSuccessStatusCode)
                        {
                            try
                            {
                                return ParseJson<T>(rspString);
                            }
                            catch (Exception exc)
                            {
                                // A 2xx body that fails to deserialize is logged in full and
                                // rethrown with the real success status code and the parse
                                // exception as the inner exception.
                                Logger.LogError(Environment.NewLine +
                                                "Response parsing error for URL: " + methodUrl + ";" + Environment.NewLine +
                                                " FULL RESPONSE: " + rspString + ";" + Environment.NewLine +
                                                " Exception: " + exc.Message + ";" + Environment.NewLine +
                                                " InnerException: " + exc.InnerException?.Message + "." + Environment.NewLine);
                                throw new SnapCenterException($"Response parsing error. HTTP status code: {response.StatusCode} ({(int)response.StatusCode}). " +
                                                              $"URL: {BaseAddress}{methodUrl} ", (int)response.StatusCode, rspString, headers, exc);
                            }
                        }
                        // Any non-2xx POST status throws; unlike GET, POST has no 404 or
                        // no-content fallback.
                        throw new SnapCenterException($"HTTP status code: {response.StatusCode} ({(int)response.StatusCode}). " +
                                                      $"URL: {BaseAddress}{methodUrl} ", (int)response.StatusCode, rspString, headers, null);
                    }
                }
            }
        }

        private async Task<T> ExecuteGetRequestAsync<T>(string methodUrl, Dictionary<string, string> requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            var rspModel = new T();
            using (var client = GetHttpClientAsync(isAuthRequired, defaultHeaders))
            {
                string url;
                if (requestParams != null && requestParams.Any()) 
                {
                    // Keys are appended as they are, while values are URL-encoded; for example
                    // {a:"x y", b:"1"} builds "&a=x+y&b=1", Substring drops the leading "&", and
                    // the result is methodUrl + "/?a=x+y&b=1".
                    url = requestParams.Aggregate(new StringBuilder(""), (sb, prop) => sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value))).ToString();
                    url = url.Substring(1, url.Length - 1);
                    url = methodUrl + "/?" + url;
                }
                else
                {
                    // Null or empty parameters leave the URL with no query string at all.
                    url = methodUrl;
                }

                Logger.LogInfo("Executing GET request through SnapCenter REST API with the next URL: {0}{1}{2}", BaseAddress, methodUrl, Environment.NewLine);
                // url is relative and is resolved against client.BaseAddress by standard Uri
                // rules, so the last path segment of a base URL without a trailing slash is
                // replaced.
                using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false))
                {
                    var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                    if (response.Content != null && response.Content.Headers != null)
                    {
                        foreach (var h_ in response.Content.Headers)
                        {
                            headers[h_.Key] = h_.Value;
                        }
                    }
                    string rspString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (response.IsSuccessStatusCode)
                    {
                        try
                        {
                            rspModel = ParseJson<T>(rspString);
                            return rspModel;
                        }
                        catch (Exception exc)
                        {
                            Logger.LogError(Environment.NewLine +
                                            "Response parsing error for URL: " + methodUrl + ";" + Environment.NewLine +
                                            " FULL RESPONSE: " + rspString + ";" + Environment.NewLine +
                                            " Exception: " + exc.Message + ";" + Environment.NewLine +
                                            " InnerException: " + exc.InnerException?.Message + "." + Environment.NewLine);
                            throw new SnapCenterException($"Response parsing error. HTTP status code: {response.StatusCode} ({(int)response.StatusCode}). " +
                                                          $"URL: {BaseAddress}{methodUrl} ", (int)response.StatusCode, rspString, headers, exc);
                        }
                    }
                    else if (response.StatusCode == HttpStatusCode.BadRequest && rspString.Contains(Const.NoContentFoundMessage))
                    {
                        return rspModel;
                    }
                    else if (response.StatusCode == HttpStatusCode.NotFound)
                    {
                        Logger.LogInfo("SnapCenter REST API returned 404 (Not Found) while getting info for " + methodUrl);
                        return rspModel;
                    }
                    else
                    {
                        // Every other status, including other 400s and 5xx, is logged with its
                        // body and then thrown.
                        Logger.LogError(Environment.NewLine +
                                        "Response parsing error for URL: " + methodUrl + ";" + Environment.NewLine +
                                        " FULL RESPONSE: " + rspString + ";" + Environment.NewLine);
                        throw new SnapCenterException($"HTTP status code: {response.StatusCode} ({(int)response.StatusCode}). " +
                                                      $"URL: {BaseAddress}{methodUrl} ", (int)response.StatusCode, rspString, headers, null);
                    }
                }
            }
        }

        private HttpClient GetHttpClientAsync(bool isAuthRequired, Dictionary<string, string> defaultHeaders)
        {
            HttpClient client = new HttpClient(new HttpClientHandler());
            client.BaseAddress = BaseAddress;
            if (isAuthRequired)
            {
                // Authentication is a plain "Token" header holding the stored token, sent on every
                // request from this client when isAuthRequired is true.
                client.DefaultRequestHeaders.Add("Token", _apiCredentials.NeverExpiringToken);
            }
            if (defaultHeaders != null && defaultHeaders.Any())
            {
                foreach (var header in defaultHeaders)
                {
                    // Caller headers are added after Token and apply to every request this client
                    // sends.
                    client.DefaultRequestHeaders.Add(header.Key, header.Value);
                }
            }
            return client;
        }

        private T ParseJson<T>(string json) where T : class, new()
        {
            string normalizedJson = json;
            // A body that starts with a quote is treated as a JSON string literal whose content is
            // itself JSON, so it is unwrapped first; for example "\"{\\\"x\\\":1}\"" becomes
            // {"x":1} before deserializing into T. Leading whitespace before the quote skips this
            // step.
            if (normalizedJson.StartsWith("\""))
            {
                normalizedJson = JsonConvert.DeserializeObject<string>(normalizedJson);
            }
            // A body of "null" deserializes to null for the reference type T, so callers must
            // allow for a null result.
            return JsonConvert.DeserializeObject<T>(normalizedJson);
        }
    }
}
