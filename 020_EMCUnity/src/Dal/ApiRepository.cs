/*
 * Calls the Unity REST API through one shared HttpClient, logging in with Basic credentials and
 * then sending the session cookie and CSRF token as default headers on every request. A public
 * call wraps ExecuteGetRequestAsync in ExecuteWithRetryAsync; each attempt first runs
 * EnsureSessionCookiesAuthorization, which logs in again through GetTokenAsync when the token has
 * expired or a session header is missing. The token in _accessToken and the client's default
 * headers are state shared by all calls, and a 401 on a normal request clears the token so the
 * next attempt starts with a fresh login.
 */
namespace EMCUnity.Dal
{
    using System.Net.Http.Headers;
    using Newtonsoft.Json;
    using System.Net.Http;
    using System.Threading.Tasks;
    using System.Text;
    using System;
    using System.Net;
    using System.Threading;
    using EMCUnity.Dto;
    using EMCUnity.IoC.Repositories;
    using EMCUnity.Common;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography.X509Certificates;
    using System.Net.Security;

    public class ApiRepository : IApiRepository
    {
        private readonly ApiRepositoryOptions _options;
        /// <summary>
        /// Null until the first login and reset to null after a 401; either way IsAuthorized then
        /// returns false and the next request logs in again.
        /// </summary>
        private LoginSessionInfoResponse _accessToken;
        /// <summary>
        /// Its DefaultRequestHeaders hold the session headers, so they apply to every later request
        /// made through this client.
        /// </summary>
        private readonly HttpClient _httpClient;

        public ApiRepository(HttpClient httpClient, ApiRepositoryOptions options)
        {
            _httpClient = httpClient;

            _options = options;

            SetSecurityProtocols();
        }

        /// <summary>
        /// Sets the TLS 1.0, 1.1 and 1.2 protocol list for the whole process; it runs in the
        /// constructor and again before each GET.
        /// </summary>
        private static void SetSecurityProtocols()
        {
            // Certificates are checked by the handler of the injected client, which accepts any
            // certificate only when the SSL certificate installed property is off; a global
            // callback here would override that check for every server of the process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                                                   SecurityProtocolType.Tls11 |
                                                   SecurityProtocolType.Tls12;
        }

        #region Api Calls

        #region System

        public async Task<BasicSystemInfoResponse> GetBasicSystemInfo()
        {
            Utils.Log(Utils.LogType.DomInfo, "Getting Basic System Info data...");

            // Runs with CancellationToken.None, so the call cannot be cancelled and stops only on
            // success, a forwarded error or the retry limit.
            return await ExecuteWithRetryAsync(() =>
                ExecuteGetRequestAsync<BasicSystemInfoResponse>("api/types/basicSystemInfo/instances", CancellationToken.None));
        }
        #endregion

        #endregion

        #region HTTP Methods

        /// <summary>
        /// The session is ensured before the request is sent; a non-success status is thrown as
        /// HttpRequestException so that the retry wrapper waits and tries again.
        /// </summary>
        private async Task<T> ExecuteGetRequestAsync<T>(string requestUri, CancellationToken cancelToken) where T : class, new()
        {
            SetSecurityProtocols();

            Utils.Log(Utils.LogType.Info, $"Executing API GET request with the URL: {_httpClient.BaseAddress}{requestUri}.{Environment.NewLine}");

            await EnsureSessionCookiesAuthorization();

            // The relative path is resolved against the client's BaseAddress.
            using (HttpResponseMessage response = await _httpClient.GetAsync(requestUri, cancelToken))
            {
                if (response.IsSuccessStatusCode)
                {
                    return await ProcessSuccessfulResponse<T>(response);
                }

                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // Clearing the token makes the next retry attempt log in again instead of
                    // resending the rejected session headers.
                    _accessToken = null;
                    throw new HttpRequestException("Unauthorized");
                }

                throw new HttpRequestException($"Unexpected status code: {response.StatusCode}");
            }
        }

        private async Task<T> ProcessSuccessfulResponse<T>(HttpResponseMessage response) where T : class, new()
        {
            string resContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            // A body without JSON content deserializes to null, which callers must allow for.
            return JsonConvert.DeserializeObject<T>(resContent);
        }

        /// <summary>
        /// Returns false only when a Cookie value contains mod_sec_emc and both the EMC-CSRF-TOKEN
        /// and Referer headers are present.
        /// </summary>
        private bool AnyAuthorizationHeaderMissing()
        {
            if (_httpClient.DefaultRequestHeaders.TryGetValues("Cookie", out IEnumerable<string> cookieValues))
            {
                if (cookieValues.Any(c => c.Contains("mod_sec_emc"))
                    && _httpClient.DefaultRequestHeaders.Contains("EMC-CSRF-TOKEN"))
                {
                    return !_httpClient.DefaultRequestHeaders.Contains("Referer");
                }
            }

            return true; // If any of the authorization headers are missing, return true, forcing a new "Login Attempt".
        }

        private async Task EnsureSessionCookiesAuthorization()
        {
            try
            {
                // The token check runs first; either condition forces a login, after which the
                // headers are rewritten from the new token.
                if (!_accessToken.IsAuthorized() || AnyAuthorizationHeaderMissing())
                {
                    await GetTokenAsync(CancellationToken.None);

                    // Replaces the whole Cookie header with just the session cookie taken from the
                    // login response.
                    SetHeader("Cookie", "mod_sec_emc=" + _accessToken.Cookies_MOD_SEC_EMC);
                    SetHeader("X-EMC-REST-CLIENT", "true");
                    SetHeader("EMC-CSRF-TOKEN", _accessToken.Headers_EMC_CSRF_TOKEN);
                    SetHeader("Referer", _options.ApiUrl);
                }
            }
            catch (EMCUnityException)
            {
                throw; // Forwards API expected errors.
            }
            catch (Exception ex)
            {
                // Other failures are logged here and rethrown unchanged, so the retry wrapper can
                // still try again.
                Utils.Log(Utils.LogType.Error, "Authentication failed. Unable to set session cookies and headers. Message {0}.", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Removing before adding matters because Add appends another value to an existing header
        /// instead of replacing it.
        /// </summary>
        private void SetHeader(string headerName, string headerValue)
        {
            _httpClient.DefaultRequestHeaders.Remove(headerName);
            _httpClient.DefaultRequestHeaders.Add(headerName, headerValue);
        }

        /// <summary>
        /// Stores the new token even when it fails the check, and reports whether it is usable.
        /// </summary>
        public async Task<bool> GetTokenAsync(CancellationToken cancelToken)
        {
            // Has its own retry loop inside the caller's; once it runs out it throws
            // EMCUnityException, which the outer loop forwards without retrying.
            _accessToken = await ExecuteWithRetryAsync(() => GetTokenAsync_ExecuteGet(_options.Username, _options.Password, cancelToken));
            return _accessToken.IsAuthorized();
        }

        private async Task<LoginSessionInfoResponse> GetTokenAsync_ExecuteGet(string username, string password, CancellationToken cancelToken)
        {
            string requestUri = _options.ApiUrl + "api/types/loginSessionInfo/instances";

            // Drops any old session cookie so the login is made with Basic credentials alone.
            _httpClient.DefaultRequestHeaders.Remove("Cookie");

            // Basic credentials are Base64 of the ASCII text "username:password".
            string authenticationString = Convert.ToBase64String(Encoding.ASCII.GetBytes(username + ":" + password));

            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authenticationString);

            SetHeader("X-EMC-REST-CLIENT", "true");

            // Redirects come back as 301 or 302 because the plugin's handler turns off automatic
            // redirects.
            HttpResponseMessage response = await _httpClient.GetAsync(requestUri, cancelToken);

            // Follows each 301 or 302 hop by hand, requesting the Location value, until a response
            // that is not a redirect arrives.
            while (response.StatusCode == HttpStatusCode.Found || response.StatusCode == HttpStatusCode.MovedPermanently)
            {
                // Handle redirection manually
                string redirectUrl = response.Headers.Location?.ToString();

                if (string.IsNullOrEmpty(redirectUrl))
                {
                    // A plain Exception, so the retry wrapper waits and tries the login again.
                    throw new Exception("Redirect URL is empty.");
                }

                SetHeader("X-EMC-REST-CLIENT", "true");

                response = await _httpClient.GetAsync(redirectUrl);
            }

            if (response.IsSuccessStatusCode)
            {
                // LastTokenUpdate is set when this object is built, so the idle timer starts at
                // the moment the response is parsed.
                LoginSessionInfoResponse accessToken = JsonConvert.DeserializeObject<LoginSessionInfoResponse>(await response.Content.ReadAsStringAsync());

                if (response.Headers.TryGetValues("Set-Cookie", out IEnumerable<string> setCookies))
                {
                    foreach (string setCookie in setCookies)
                    {
                        if (setCookie.StartsWith("mod_sec_emc="))
                        {
                            // Example: "mod_sec_emc=abc123; Path=/; Secure" is cut at the first
                            // ';' and the prefix removed, leaving "abc123"; if several match, the
                            // last one wins.
                            accessToken.Cookies_MOD_SEC_EMC = setCookie.Split(';')[0].Substring("mod_sec_emc=".Length);
                        }
                    }
                }

                if (response.Headers.TryGetValues("EMC-CSRF-TOKEN", out IEnumerable<string> headers))
                {
                    foreach (string header in headers)
                    {
                        // If the header has several values, the last one is kept.
                        accessToken.Headers_EMC_CSRF_TOKEN = header;
                    }
                }

                return accessToken;
            }
            else
            {
                if (response?.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // Raised as EMCUnityException, so invalid credentials fail at once instead of
                    // waiting through the retries.
                    throw new EMCUnityException("The given client credentials were not valid.", statusCode: Convert.ToInt32(HttpStatusCode.Unauthorized));
                }
                else
                {
                    throw new HttpRequestException($"Unexpected status code: {response.StatusCode}");
                }
            }
        }

        /// <summary>
        /// Makes at most 5 attempts; each ordinary failure is followed by a 30-second wait,
        /// including the fifth, so five failures cost about 150 seconds before the final
        /// EMCUnityException.
        /// </summary>
        private async Task<T> ExecuteWithRetryAsync<T>(Func<Task<T>> action)
        {
            Exception lastException = null;

            for (int retryCount = 0; retryCount < 5; retryCount++)
            {
                try
                {
                    return await action();
                }
                catch (EMCUnityException)
                {
                    throw; // Forwards API expected errors.
                }
                catch (Exception ex) when (ex.InnerException?.Message != null && ex.InnerException.Message.Contains("The remote name could not be resolved")
                || ex.Message != null && ex.Message.Contains("The remote name could not be resolved"))
                {
                    throw new EMCUnityException("The remote name could not be resolved. Check if the Server Name or API Hostname have a valid EMC Unity Hostname/IP");
                }
                catch (Exception ex)
                {
                    await HandleRetryAsync(action.Method.Name, retryCount);
                    lastException = ex;
                }
            }

            string errorMessage = "Max retry attempts reached. " + lastException?.Message;
            Utils.Log(Utils.LogType.Error, errorMessage + " " + lastException?.InnerException?.Message);
            // lastException is set here, since the loop only ends after five caught failures; the
            // inner exception is preferred as the cause when there is one.
            throw new EMCUnityException(errorMessage, lastException.InnerException ?? lastException);
        }

        private async Task HandleRetryAsync(string actionName, int retryCount)
        {
            // The logged count is 1-based, so the first failure reads [1].
            Utils.Log(Utils.LogType.Info, $"{DateTime.UtcNow:o}: Delay for 30, and retry count [{retryCount + 1}] for {actionName}");
            await Task.Delay(TimeSpan.FromSeconds(30));
        }
        #endregion
    }
}
