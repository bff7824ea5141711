/*
 * Talks to the storage system's REST API: it logs in with the configured credentials, runs JSON
 * GET probes, and reports failures as InfiniGuardException. Login builds its URL from
 * ApiRepositoryOptions, while GET requests resolve relative paths against the HttpClient's
 * BaseAddress, so both must point at the same host. GetAsync retries only after a 401 that is
 * followed by a successful re-login; any other error status throws at once. The session cookie
 * found at login is kept in a field for the instance's lifetime and copied onto the login result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using InfiniGuard.Common;
using InfiniGuard.Dto;
using InfiniGuard.IoC.Repositories;
using Newtonsoft.Json;

namespace InfiniGuard.Dal
{
    public class ApiRepository : IApiRepository
    {
        private readonly HttpClient _httpClient;
        private readonly ApiRepositoryOptions _options;
        /// <summary>
        /// Starts empty and is replaced only when a login response carries a JSESSIONID cookie. A
        /// later login without one leaves the earlier value in place.
        /// </summary>
        private string _sessionCookie;
        public ApiRepository(HttpClient httpClient, ApiRepositoryOptions options)
        {
            if (httpClient == null) throw new ArgumentNullException(nameof(httpClient));
            if (options == null) throw new ArgumentNullException(nameof(options));

            _httpClient = httpClient;
            _options = options;

            _sessionCookie = string.Empty;
        }

        public async Task<LoginResponse> LoginAsync(CancellationToken cancellationToken)
        {
            var baseUrl = _options.BuildBaseUrl();
            if (string.IsNullOrEmpty(baseUrl))
                throw new InvalidOperationException("ApiUrl was not provided.");

            var url = baseUrl + "/api/rest/users/login";

            var body = new
            {
                username = _options.Username,
                password = _options.Password
            };

            var payload = JsonConvert.SerializeObject(body);

            // Create HTTP request
            var request = new HttpRequestMessage(HttpMethod.Post, url);

            request.Content = new StringContent(payload, Encoding.UTF8, "application/json");

            Utils.Log(Utils.LogType.Info, "ApiRepository.LoginAsync - POST {0}", values: new object[] { url });

            // Send to server
            var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
            // The body is read before the status check so that a failure message can include it.
            var respBody = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
            {
                var msg =
                    string.Format("ApiRepository.LoginAsync - login failed. Status: {0}. Body: {1}",
                        response.StatusCode,
                        respBody);

                Utils.Log(Utils.LogType.Error, msg);
                throw new InfiniGuardException(msg);
            }

            // Only the first Set-Cookie value is scanned. Its ';'-separated parts are trimmed, and
            // the first one starting with "JSESSIONID=" is kept whole, so "JSESSIONID=abc; path=/"
            // stores "JSESSIONID=abc".
            if (response.Headers.TryGetValues("Set-Cookie", out var cookies))
            {
                var raw = cookies.FirstOrDefault();

                if (!string.IsNullOrEmpty(raw))
                {
                    // Parse the cookie (JSESSIONID=91aa...; path=/)
                    var parts = raw.Split(';');
                    foreach (var p in parts)
                    {
                        var kv = p.Trim();

                        if (kv.StartsWith("JSESSIONID=", StringComparison.OrdinalIgnoreCase))
                        {
                            _sessionCookie = kv;
                            Utils.Log(Utils.LogType.Info, "ApiRepository.LoginAsync - session cookie stored.");
                            break;
                        }
                    }
                }
            }

            LoginResponse apiResponse;

            // A parse failure is rethrown as InfiniGuardException carrying only the parser's
            // message, without the original exception.
            try
            {
                apiResponse = JsonConvert.DeserializeObject<LoginResponse>(respBody);
            }
            catch (Exception ex)
            {
                var msg = string.Format("ApiRepository.LoginAsync - error deserializing login response: {0}", ex.Message);
                Utils.Log(Utils.LogType.Error, msg);
                throw new InfiniGuardException(msg);
            }

            // The cookie is attached only when the parsed response and its Result exist and a
            // cookie has been captured.
            if (apiResponse != null && apiResponse.Result != null && !string.IsNullOrEmpty(_sessionCookie))
            {
                apiResponse.Result.SessionCookie = _sessionCookie;
            }

            return apiResponse;
        }
        /// <summary>
        /// Each pass builds a new request, since HttpClient will not send the same
        /// HttpRequestMessage twice, and callers use the default of three attempts. With maxRetries
        /// 3, the sequence 401, re-login, 401, re-login, 200 returns the parsed body on the third
        /// pass. Three 401s, each followed by a successful re-login, leave the loop and reach the
        /// final throw. A maxRetries of 0 or less throws without sending anything.
        /// </summary>
        private async Task<T> GetAsync<T>(
                string relativeUrl,
                string operationName,
                CancellationToken cancellationToken,
                int maxRetries = 3)
                where T : class
        {
            for (int attempt = 1; attempt <= maxRetries; attempt++)
            {
                var uri = new Uri(_httpClient.BaseAddress, relativeUrl);

                Utils.Log(Utils.LogType.Info, "ApiRepository.{0} - sending {1} request to {2} (attempt {3}/{4})",
                        values: new object[] { operationName, HttpMethod.Get.Method, uri, attempt, maxRetries });

                var request = new HttpRequestMessage(HttpMethod.Get, uri);

                var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
                var contentBytes = await response.Content.ReadAsByteArrayAsync();

                if (!response.IsSuccessStatusCode)
                {
                    var responseText = Encoding.UTF8.GetString(contentBytes);
                    var statusCode = (int)response.StatusCode;

                    var errorMessage = string.Format("ApiRepository.{0} - unexpected HTTP status: {1}\nContent: {2}", operationName, statusCode, responseText);
                    Utils.Log(Utils.LogType.Error, errorMessage);

                    // Response headers are copied into a dictionary so the exception keeps them.
                    var headersDict = response.Headers.ToDictionary(h => h.Key, h => (IEnumerable<string>)h.Value);

                    // A 401 triggers a new login, and LoginAsync throws if that login fails, which
                    // ends the loop. If the login succeeds but returns no Result, the generic
                    // exception type is thrown with a default result.
                    if (statusCode == (int)HttpStatusCode.Unauthorized)
                    {
                        var loginResponse = await LoginAsync(cancellationToken);

                        if (loginResponse != null && loginResponse.Result != null)
                        {
                            continue;
                        }

                        throw new InfiniGuardDMException<T>(message: errorMessage, statusCode: statusCode, response: responseText, headers: headersDict, result: default, innerException: null);
                    }

                    // Every other non-success status, such as 404 or 500, throws on the first
                    // attempt with no retry.
                    throw new InfiniGuardException(message: errorMessage, statusCode: statusCode, response: responseText, headers: headersDict, innerException: null);
                }

                string content = Encoding.UTF8.GetString(contentBytes);
                Utils.Log(Utils.LogType.Info, "ApiRepository.{0} - got a {1} response, of size {2} bytes", values: new object[] { operationName, (int)response.StatusCode, content.Length });

                var settings = new JsonSerializerSettings
                {
                    Formatting = Formatting.Indented
                };
                T apiResponse = JsonConvert.DeserializeObject<T>(content, settings);

                // A body of JSON null deserializes to null and is treated as an error, so callers
                // get either a non-null object or an exception.
                if (apiResponse == null)
                    throw new InfiniGuardException("Response deserialized to null.", null, (int)response.StatusCode, content);

                return apiResponse;
            }

            throw new InfiniGuardException(
                $"ApiRepository.{operationName} - All {maxRetries} retry attempts failed due to transient 40x errors.");
        }
        public Task<SystemInfoResponse> GetSystemInfoAsync(CancellationToken cancellationToken)
        {
            const string url = "/api/rest/system?fields=name,serial_number,version";
            return this.GetAsync<SystemInfoResponse>(url, "GetSystemInfoAsync", cancellationToken);
        }
        public Task<DdeNodesMinimalResponse> GetDdeNodesAsync(CancellationToken cancellationToken)
        {
            const string url = "/api/rest/integrations/infiniguard/dde_nodes?sort=dde_instance_id";
            return this.GetAsync<DdeNodesMinimalResponse>(url, "GetDdeNodesAsync", cancellationToken);
        }
        /// <summary>
        /// Logs in first, then makes one GET chosen by SystemType: DDE nodes for InfiniGuard and
        /// system info otherwise. A missing login result, or a missing Result in the probe's
        /// envelope, fails the test with a plain Exception.
        /// </summary>
        public async Task TestConnectionAsync(CancellationToken token)
        {
            var loginResponse = await LoginAsync(token);
            if (loginResponse == null || loginResponse.Result == null)
                throw new Exception("Login returned an empty response.");

            if (_options.SystemType == SystemType.InfiniGuard)
            {
                var dde = await GetDdeNodesAsync(token);
                if (dde == null || dde.Result == null)
                    throw new Exception("DDE Nodes info returned an empty response.");

            }
            else
            {
                var systemInfo = await GetSystemInfoAsync(token);
                if (systemInfo == null || systemInfo.Result == null)
                    throw new Exception("System info returned an empty response.");
            }

        }
    }
}
