using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Selrifen.Ticketing.Common;
using System.Net;
using System.Web;

using Common.Crypto;
using DAL;
using Common;

namespace Selrifen.Ticketing.JiraOnPrem
{
    /// <summary>
    /// Manage the sending Jira net rest API requests where Api versions are prior 3.1
    /// </summary>
    public class JiraOnPremRequestManager : IRestApiRequestManager
    {
        /// <summary>
        /// Constants used to authenticate the requests.
        /// </summary>
        public static class Const
        {
            /// <summary>
            /// Indicates the type of authorization token
            /// </summary>
            public const string TokenType = "Basic";
        }

        /// <summary>
        /// Gets or sets the base URI for the server. It should include URL scheme and port (if required)
        /// </summary>
        public Uri BaseAddress { get; set; }

        private string _authHeader;

        /// <summary>
        /// Initializes a new instance of the <see cref="JiraOnPremRequestManager"/> class.
        /// JiraOnPremRequestManager Api requests.
        /// </summary>        
        /// <param name="baseAddress">The base URI of the server.</param>
        /// <param name="login">Credentials to the server.</param>
        /// <param name="password">Credentials to the server.</param>
        /// <param name="allowNonPrefixedDecryption"></param>
        public JiraOnPremRequestManager(string baseAddress, string login, string password, bool allowNonPrefixedDecryption)
        {
            BaseAddress = new Uri(baseAddress);
            // The stored password is decrypted once, here. After that only the Base64 header is
            // kept, and the plain password is not held in any field.
            password = AESEncryption.Decrypt(password, GeneralSettingsDAL.Instance.GetEncryptionKey("911rem", false), allowNonPrefixedDecryption);

            // This is Basic credentials in "login:password" form. The header carries the Base64 of
            // the UTF-8 bytes. For example, "u:p" becomes "dTpw".
            var byteArray = Encoding.UTF8.GetBytes($"{login}:{password}");
            this._authHeader = System.Convert.ToBase64String(byteArray);
            // This sets the protocols for every ServicePoint in the whole process, not only for
            // this manager's requests. It runs again on each construction.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Calls a secure POST request.
        /// </summary>
        /// <param name="methodUrl">The specified uri to rest api method.</param>
        /// <param name="requestParams">The request parameters.</param>
        /// <param name="isAuthRequired"></param>
        /// <param name="defaultHeaders">The headers specify extra information about the response.</param>
        /// <typeparam name="T">The result type.</typeparam>
        /// <returns>The result.</returns>
        public T ExecutePostRequest<T>(string methodUrl, object requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
            where T : class, new()
        {
            // This blocks the calling thread until the request finishes. ConfigureAwait(false)
            // inside the async method keeps the continuation off the caller's context.
            return this.ExecutePostRequestAsync<T>(methodUrl, requestParams, isAuthRequired, defaultHeaders).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Calls a secure POST request.
        /// </summary>
        /// <param name="methodUrl">The specified uri to rest api method.</param>
        /// <param name="requestParams">The request parameters.</param>
        /// <param name="isAuthRequired"></param>
        /// <param name="defaultHeaders">The headers specify extra information about the response.</param>
        /// <typeparam name="T">The result type.</typeparam>
        /// <returns>The result.</returns>
        public async Task<T> ExecutePostRequestAsync<T>(string methodUrl, object requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
            where T : class, new()
        {
            // The value is replaced on success and never returned on failure, because failure
            // throws.
            T result = new T();
            using (var client = GetHttpClient(isAuthRequired, defaultHeaders))
            {
                // Null properties are left out of the JSON body, so a null value cannot be sent to
                // clear a field.
                string serializedParams = JsonConvert.SerializeObject(requestParams, Formatting.None, new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore
                });

                // Only the base address and method path are logged, never the body or the query
                // parameters.
                Log.Info(string.Format("Executing Post request through Jira REST API with the next URL: {0}{1}.{2}", BaseAddress, methodUrl, Environment.NewLine));
                using (var content = new StringContent(serializedParams, Encoding.UTF8, "application/json"))
                using (var response = await client.PostAsync(methodUrl, content).ConfigureAwait(false))
                {
                    // Headers from the response and from its content are merged into one
                    // dictionary. If a key appears in both, the content header wins.
                    var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                    if (response.Content != null && response.Content.Headers != null)
                    {
                        foreach (var item_ in response.Content.Headers)
                            headers[item_.Key] = item_.Value;
                    }

                    // The body is read before the status is checked, so it is available both for
                    // parsing and for the error report.
                    var resultText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                    if (response.IsSuccessStatusCode)
                    {
                        result = ParseJson<T>(resultText);
                    }
                    else
                    {
                        Log.Error(resultText);
                        // Every non-success status gets the text "Authentication Failure",
                        // including statuses other than 401 and 403. Only the appended Reason line
                        // tells them apart.
                        var msgError = $"\nJira RESTAPI HTTP response status code: {(int)response.StatusCode} - Authentication Failure \n";
                        // 401 and 403 throw a plain Exception, not a RestApiException. Callers
                        // that catch RestApiException will not see these, and the status code and
                        // headers are not carried on the exception.
                        if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            msgError += "Reason: AUTHENTICATED_FAILED";
                            Log.Error(msgError);
                            throw new Exception(msgError);
                        }
                        
                        if (response.StatusCode == HttpStatusCode.Forbidden)
                        {
                            msgError += "Reason: AUTHENTICATED_DENIED";
                            Log.Error(msgError);
                            throw new Exception(msgError);
                        }
                        
                        msgError += "Reason: for more details please review the log file";
                        Log.Error(msgError);
                        // Any other failed status goes here. The exception carries the built
                        // message in place of the response body; the body was only written to the
                        // log above.
                        throw new RestApiException(
                            string.Format("HTTP response status code: {0}", (int)response.StatusCode),
                            (int)response.StatusCode,
                            msgError,
                            headers);

                    }

                    return result;
                }
            }
        }

        /// <summary>
        /// Calls a secure GET request.
        /// </summary>
        /// <param name="methodUrl">The specified uri to rest api method.</param>
        /// <param name="requestParams">The request parameters.</param>
        /// <param name="isAuthRequired"></param>
        /// <param name="defaultHeaders">The headers specify extra information about the response.</param>
        /// <typeparam name="T">The result type.</typeparam>
        /// <returns>The result.</returns>
        public T ExecuteGetRequest<T>(string methodUrl, Dictionary<string, string> requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            return this.ExecuteGetRequestAsync<T>(methodUrl, requestParams, isAuthRequired, defaultHeaders).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Calls a secure GET request.
        /// </summary>
        /// <param name="methodUrl">The specified uri to rest api method.</param>
        /// <param name="requestParams">The request parameters.</param>
        /// <param name="isAuthRequired"></param>
        /// <param name="defaultHeaders">The headers specify extra information about the response.</param>
        /// <typeparam name="T">The result type.</typeparam>
        /// <returns>The result.</returns>
        public async Task<T> ExecuteGetRequestAsync<T>(string methodUrl, Dictionary<string, string> requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            T result = new T();
            using (var client = GetHttpClient(isAuthRequired, defaultHeaders))
            {
                string requestUri;
                if (requestParams != null && requestParams.Any())
                {
                    var builtUrl = requestParams.Aggregate(new StringBuilder(""), (sb, prop) => sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value))).ToString();
                    // Every pair is written with a leading "&", so Substring(1) drops only the
                    // first one. For example, {a:"1", b:"x y"} builds "&a=1&b=x+y", which becomes
                    // "a=1&b=x+y". Keys are not URL-encoded; only values go through
                    // HttpUtility.UrlEncode.
                    requestUri = builtUrl.Substring(1, builtUrl.Length - 1);
                    // The query is joined with "/?", so the request path always ends with a slash
                    // before the query string. With methodUrl "search" and the pairs above, the
                    // result is "search/?a=1&b=x+y".
                    requestUri = methodUrl + "/?" + requestUri;
                }
                else
                {
                    requestUri = methodUrl;
                }

                // The logged URL leaves out the query string built above.
                Log.Info(string.Format("Executing Get request through Jira REST API with the next URL: {0}{1}.{2}", BaseAddress, methodUrl, Environment.NewLine));
                using (var response = await client.GetAsync(requestUri).ConfigureAwait(false))
                {
                    var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                    if (response.Content != null && response.Content.Headers != null)
                    {
                        foreach (var item_ in response.Content.Headers)
                        {
                            headers[item_.Key] = item_.Value;
                        }
                    }

                    var resultText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                    if (response.IsSuccessStatusCode)
                    {
                        result = ParseJson<T>(resultText);
                    }
                    else
                    {
                        // GET failures carry the raw response body and do no logging, unlike POST
                        // and PUT.
                        throw new RestApiException(
                            string.Format("HTTP response status code: {0}", (int)response.StatusCode),
                            (int)response.StatusCode,
                            resultText,
                            headers);
                    }

                    return result;
                }
            }
        }

        /// <summary>
        /// Calls a secure PUT request.
        /// </summary>
        /// <param name="methodUrl">The specified uri to rest api method.</param>
        /// <param name="requestParams">The request parameters.</param>
        /// <param name="isAuthRequired"></param>
        /// <param name="defaultHeaders">The headers specify extra information about the response.</param>
        /// <typeparam name="T">The result type.</typeparam>
        /// <returns>The result.</returns>
        public T ExecutePutRequest<T>(string methodUrl, object requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
            where T : class, new()
        {
            return this.ExecutePutRequestAsync<T>(methodUrl, requestParams, isAuthRequired, defaultHeaders).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Calls a secure PUT request.
        /// </summary>
        /// <param name="methodUrl">The specified uri to rest api method.</param>
        /// <param name="requestParams">The request parameters.</param>
        /// <param name="isAuthRequired"></param>
        /// <param name="defaultHeaders">The headers specify extra information about the response.</param>
        /// <typeparam name="T">The result type.</typeparam>
        /// <returns>The result.</returns>
        public async Task<T> ExecutePutRequestAsync<T>(string methodUrl, object requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
            where T : class, new()
        {
            T result = new T();
            using (var client = GetHttpClient(isAuthRequired, defaultHeaders))
            {
                string serializedParams = JsonConvert.SerializeObject(requestParams, Formatting.None, new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore
                });

                Log.Info(string.Format("Executing Put request through Jira REST API with the next URL: {0}{1}.{2}", BaseAddress, methodUrl, Environment.NewLine));
                // The body is sent as application/json in UTF-8. methodUrl is resolved against
                // BaseAddress.
                using (var content = new StringContent(serializedParams, Encoding.UTF8, "application/json"))
                using (var response = await client.PutAsync(methodUrl, content).ConfigureAwait(false))
                {
                    var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                    if (response.Content != null && response.Content.Headers != null)
                    {
                        foreach (var item_ in response.Content.Headers)
                            headers[item_.Key] = item_.Value;
                    }

                    var resultText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                    if (response.IsSuccessStatusCode)
                    {
                        result = ParseJson<T>(resultText);
                    }
                    else
                    {
                        Log.Error(string.Format("Jira HTTP response status code: {0} - {1}", (int)response.StatusCode, resultText));
                        throw new RestApiException(
                            string.Format("Jira HTTP response status code: {0}", (int)response.StatusCode),
                            (int)response.StatusCode,
                            resultText,
                            headers);

                    }

                    return result;
                }
            }
        }

        #region Private methods

        /// <summary>
        /// Prepare boolean flag that specifies whether the request requires authentication.
        /// Prepared default headers for HttpClient.
        /// </summary>
        /// <param name="isAuthRequired"></param>
        /// <param name="defaultHeaders"></param>
        /// <returns></returns>
        private HttpClient GetHttpClient(bool isAuthRequired, Dictionary<string, string> defaultHeaders)
        {
            // Each call creates a new handler and a new client, and the caller disposes of both
            // after one request. Nothing is shared between calls.
            var httpClient = new HttpClientHandler();
            var client = new HttpClient(httpClient);
            client.BaseAddress = this.BaseAddress;

            if (isAuthRequired)
            {
                // The header is added only when isAuthRequired is set. Without it the request is
                // sent anonymously.
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(Const.TokenType, this._authHeader);

            }

            if (defaultHeaders != null && defaultHeaders.Any())
            {
                foreach (var header in defaultHeaders)
                {
                    // Add throws if a key is a content header such as Content-Type, or if it
                    // duplicates an invalid or existing single-value header.
                    client.DefaultRequestHeaders.Add(header.Key, header.Value);
                }
            }

            return client;
        }

        /// <summary>
        /// Parse string result into the specified type object.
        /// </summary>
        /// <param name="json">The json string.</param>
        /// <returns>The result.</returns>
        private T ParseJson<T>(string json) where T : class, new()
        {
            string body = json;
            T result;
            // Some replies are a JSON string that itself holds JSON text. The outer quotes are
            // removed by deserializing to string first, and then the inner text is deserialized
            // into T.
            if (body.StartsWith("\""))
            {
                body = JsonConvert.DeserializeObject<string>(body);
            }
            // If the body is empty or "null", DeserializeObject returns null. The caller's "new
            // T()" default is then overwritten with null.
            result = JsonConvert.DeserializeObject<T>(body);                    
            return result;
        }

        #endregion
    }
}
