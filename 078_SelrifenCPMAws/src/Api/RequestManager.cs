/*
 * Wraps calls to a server's HTTPS JSON API under /api/, reaching the server by IP address while
 * sending its original name in the Host header and checking the certificate against that name. The
 * instance shares one bearer token and its fetch time: the GET methods first call
 * AuthentificateAsync, which posts the API key anonymously and stores the returned token until it
 * is 59 minutes old. Each async call builds its own handler and HttpClient, merges response and
 * content headers, and on a non-success status logs the body and throws CPMAwsException. The
 * synchronous methods run their async counterparts on the thread pool and block for the result.
 */
using Selrifen.CPMAws.Api.Model;
using Selrifen.CPMAws.Api;
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http;
using Selrifen.ManagedAPI;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading;
using System.Web;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Selrifen.CPMAws.Api
{
    class RequestManager
    {
        /// <summary>
        /// Null until the first successful token request, then replaced whenever
        /// AuthentificateAsync has to fetch again.
        /// </summary>
        private AccessTokenResponse _accessToken = null;
        private readonly Uri _baseAddress;
        readonly string _apikey;
        readonly string _serverName;
        private const long PageSize = 1000000;
        const string TokenType = "Bearer";
        /// <summary>
        /// Applied only to the GET clients; the anonymous POST client keeps HttpClient's default
        /// timeout.
        /// </summary>
        public const int HttpClientTimeoutSeconds = 300;
        /// <summary>
        /// A token counts as valid only when it is non-blank and less than 59 minutes old; one
        /// fetched at 10:00 UTC is reused until 10:59, and the next GET after that fetches a new
        /// one.
        /// </summary>
        private bool IsAuthentificated => _accessToken != null && !string.IsNullOrWhiteSpace(_accessToken.AccessToken) && _lastTokenUpdate.AddMinutes(59) > DateTime.UtcNow;
        private DateTime _lastTokenUpdate;

        public RequestManager(string serverName, string apiKey)
        {
            var ipAddress = IPAddress.TryParse(serverName, out var address) ? serverName : Dns.GetHostAddresses(serverName)[0].ToString();

            // The trailing slash in /api/ makes relative names like token/obtain/api_key/ resolve
            // beneath it instead of replacing the last path segment.
            _baseAddress = new UriBuilder(Uri.UriSchemeHttps, ipAddress) { Path = "/api/" }.Uri;
            _apikey = apiKey;
            // Kept because the base URI only holds the address; the name is needed for the Host
            // header and the certificate check.
            _serverName = serverName;
            // ServicePointManager is static, so this protocol choice and the callback below apply
            // to the whole process, and each constructed instance adds one more callback.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// If the POST throws, the exception propagates and the old token and timestamp stay as
        /// they were; a response without a token makes this return false.
        /// </summary>
        public async Task<bool> AuthentificateAsync(CancellationToken token)
        {
            if (IsAuthentificated)
            {
                return true;
            }

            // Serializes to a JSON object with a single api_key property.
            var content = new { api_key = _apikey };
            _accessToken = await ExecutePostRequestAnonymousAsync<AccessTokenResponse>("token/obtain/api_key/", content, token);
            _lastTokenUpdate = DateTime.UtcNow;
            return IsAuthentificated;
        }

        /// <summary>
        /// Task.Run keeps the awaited continuations off the caller's synchronization context, and
        /// GetAwaiter().GetResult() rethrows the original exception instead of an
        /// AggregateException.
        /// </summary>
        public T ExecutePostRequestAnonymous<T>(string webMethod, dynamic requestParams) where T : class, new()
        {
            return Task.Run(async () => await ExecutePostRequestAnonymousAsync<T>(webMethod, requestParams, CancellationToken.None)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Sends no Authorization header, which is what lets AuthentificateAsync use it to obtain
        /// the token.
        /// </summary>
        public async Task<T> ExecutePostRequestAnonymousAsync<T>(string webMethod, dynamic requestParams, CancellationToken token) where T : class, new()
        {
            using (var clientHandler = new HttpClientHandler { ServerCertificateCustomValidationCallback = ValidateServerCertificate })
            {
                T result = null;

                using (var client = new HttpClient(clientHandler) { BaseAddress = _baseAddress })
                {
                    client.DefaultRequestHeaders.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // The request URI carries an IP address, so the server name is supplied here
                    // for the server to see.
                    client.DefaultRequestHeaders.Add("Host", _serverName);
                    // The cast is needed because a call with a dynamic argument yields a dynamic
                    // result.
                    var bodo = (string)JsonConvert.SerializeObject(requestParams);
                    using (var content = new StringContent(bodo, Encoding.UTF8, "application/json"))
                    {
                        using (var response = await client.PostAsync(webMethod, content).ConfigureAwait(false))
                        {
                            // Response and content headers are combined for the exception; a
                            // content header replaces a response header with the same key.
                            var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                            if (response.Content != null && response.Content.Headers != null)
                            {
                                foreach (var item in response.Content.Headers)
                                {
                                    headers[item.Key] = item.Value;
                                }
                            }

                            var responseData = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                            var resultData = responseData;

                            if (response.IsSuccessStatusCode)
                            {
                                result = ParseJson<T>(resultData);
                            }
                            else
                            {
                                Logger.LogError("The HTTP status code of the response was not expected (" + (int)response.StatusCode + "): " + responseData);
                                // The exception carries the status code, raw body and merged
                                // headers so callers can inspect the failure.
                                throw new CPMAwsException("The HTTP status code of the response was not expected (" + (int)response.StatusCode + ").", (int)response.StatusCode, responseData, headers, null);
                            }
                            return result;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Authenticates if needed, builds the query string, and parses a successful body into T
        /// through ParseJson.
        /// </summary>
        public async Task<T> ExecuteGetRequesAsync<T>(string methodUrl, Dictionary<string, string> requestParams, CancellationToken token) where T : class, new()
        {
            if (!IsAuthentificated)
            {
                // The returned flag is not checked; if no token was ever stored, reading
                // _accessToken.AccessToken below throws.
                await AuthentificateAsync(token);
            }

            using (var clientHandler = new HttpClientHandler { ServerCertificateCustomValidationCallback = ValidateServerCertificate })
            {
                T result = null;

                using (var client = new HttpClient(clientHandler) { BaseAddress = _baseAddress, Timeout = TimeSpan.FromSeconds(HttpClientTimeoutSeconds) })
                {
                    client.DefaultRequestHeaders.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.DefaultRequestHeaders.Add("Authorization", TokenType + " " + _accessToken.AccessToken);
                    client.DefaultRequestHeaders.Add("Host", _serverName);

                    string params_ = null;


                    // A null or empty dictionary leaves methodUrl as the whole relative path, with
                    // no query.
                    if (requestParams?.Any() == true)
                    {
                        // Only values are URL-encoded, keys go in as given, and pairs follow the
                        // dictionary's enumeration order; {a: "x y", b: "1"} gives "&a=x+y&b=1".
                        params_ = requestParams.Aggregate(new StringBuilder(""), (sb, prop) => sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value))).ToString();
                        // Drops the leading '&', so the example becomes "a=x+y&b=1".
                        params_ = params_.Substring(1, params_.Length - 1);
                        // With methodUrl "items" this yields "items/?a=x+y&b=1", so methodUrl is
                        // expected without a trailing slash.
                        params_ = methodUrl + "/?" + params_;
                    }
                    else
                    {
                        params_ = methodUrl;
                    }


                    // The relative path resolves against the /api/ base address.
                    using (var response = await client.GetAsync(params_).ConfigureAwait(false))
                    {
                        var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                        if (response.Content != null && response.Content.Headers != null)
                        {
                            foreach (var item in response.Content.Headers)
                            {
                                headers[item.Key] = item.Value;
                            }
                        }

                        var responseData = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        var resultData = responseData;

                        if (response.IsSuccessStatusCode)
                        {
                            result = ParseJson<T>(resultData);
                        }
                        else
                        {
                            Logger.LogError("The HTTP status code of the response was not expected (" + (int)response.StatusCode + "): " + responseData);
                            throw new CPMAwsException("The HTTP status code of the response was not expected (" + (int)response.StatusCode + ").", (int)response.StatusCode, responseData, headers, null);
                        }
                        return result;
                    }
                }

            }
        }
        /// <summary>
        /// Blocks on the typed async GET in the same way as the anonymous POST wrapper.
        /// </summary>
        public T ExecuteGetRequest<T>(string methodUrl, Dictionary<string, string> requestParams) where T : class, new()
        {
            return Task.Run(async () => await ExecuteGetRequesAsync<T>(methodUrl, requestParams, CancellationToken.None)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Blocking form of the GET that returns the body as text.
        /// </summary>
        public string ExecuteGetRequest(string methodUrl, Dictionary<string, string> requestParams)
        {
            return Task.Run(async () => await ExecuteGetRequestAsync(methodUrl, requestParams, CancellationToken.None)).GetAwaiter().GetResult();

        }
        /// <summary>
        /// Same authentication, query building and error handling as the typed GET, but the body is
        /// returned without parsing.
        /// </summary>
        public async Task<string> ExecuteGetRequestAsync(string methodUrl, Dictionary<string, string> requestParams, CancellationToken token)
        {
            if (!IsAuthentificated)
            {
                await AuthentificateAsync(token);
            }

            // Stays empty only until a successful response replaces it; failures throw instead.
            var result = string.Empty;

            using (var clientHandler = new HttpClientHandler { ServerCertificateCustomValidationCallback = ValidateServerCertificate })
            {
                using (var client = new HttpClient(clientHandler) { BaseAddress = _baseAddress, Timeout = TimeSpan.FromSeconds(HttpClientTimeoutSeconds) })
                {
                    client.DefaultRequestHeaders.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.DefaultRequestHeaders.Add("Authorization", TokenType + " " + _accessToken.AccessToken);
                    client.DefaultRequestHeaders.Add("Host", _serverName);

                    string params_ = null;


                    if (requestParams?.Any() == true)
                    {
                        params_ = requestParams.Aggregate(new StringBuilder(""), (sb, prop) => sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value))).ToString();
                        params_ = params_.Substring(1, params_.Length - 1);
                        params_ = methodUrl + "/?" + params_;
                    }
                    else
                    {
                        params_ = methodUrl;
                    }


                    using (var response = await client.GetAsync(params_).ConfigureAwait(false))
                    {
                        var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                        if (response.Content != null && response.Content.Headers != null)
                        {
                            foreach (var item in response.Content.Headers)
                            {
                                headers[item.Key] = item.Value;
                            }
                        }

                        var responseData = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        var resultData = responseData;

                        if (response.IsSuccessStatusCode)
                        {
                            // The text is passed through untouched, with no JSON check.
                            result = resultData;
                        }
                        else
                        {
                            Logger.LogError("The HTTP status code of the response was not expected (" + (int)response.StatusCode + "): " + responseData);
                            throw new CPMAwsException("The HTTP status code of the response was not expected (" + (int)response.StatusCode + ").", (int)response.StatusCode, responseData, headers, null);
                        }
                        return result;
                    }
                }

            }
        }

        /// <summary>
        /// Passed to every per-request handler so that certificate validation is decided here for
        /// these clients.
        /// </summary>
        private bool ValidateServerCertificate(HttpRequestMessage request, X509Certificate2 certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Certificates with no policy errors are accepted directly.
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                return true;
            }

            // The connection targets the resolved address, so the certificate name is compared with the server name.
            return sslPolicyErrors == SslPolicyErrors.RemoteCertificateNameMismatch && certificate != null
                && string.Equals(certificate.GetNameInfo(X509NameType.DnsName, false), _serverName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Handles bodies where the JSON is itself sent as a JSON string literal; a body starting
        /// with a quote is first unwrapped to its string value, so a literal holding {"a":1}
        /// becomes {"a":1} and is then deserialized to T.
        /// </summary>
        private T ParseJson<T>(string json) where T : class, new()
        {
            var body = json;
            // The check looks only at the first character, so a quoted body with leading
            // whitespace is not unwrapped.
            if (body.StartsWith("\""))
            {
                body = JsonConvert.DeserializeObject<string>(body);
            }

            return JsonConvert.DeserializeObject<T>(body);
        }
    }
}
