/*
 * Client for the storage system's REST API that fetches system, file-system, encryption, MTree and
 * MTree compression data as typed objects. Each public getter hands a GET to
 * ExecuteWithRetryAsync, which calls ExecuteGetRequestAsync. That method first runs
 * EnsureSessionHeaderAuthorization, which, under a one-slot semaphore, fetches a token through
 * GetTokenAsync (itself retried) when the cached token is stale or its header is absent. The token
 * lives in _accessToken and as a default header on the shared HttpClient, and a 401 on a GET
 * clears _accessToken so the next attempt logs in again.
 */
using DataDomain.Common;
using DataDomain.Dto;
using DataDomain.Dto.Storage;
using DataDomain.IoC.Repositories;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace DataDomain.Dal
{
    /// <summary>
    /// Provides API access to Data Domain, including operations for the system, file systems and MTrees.
    /// Handles authentication, session management, and HTTP request handling.
    /// </summary>
    public class ApiRepository : IApiRepository
    {
        private readonly ApiRepositoryOptions _options;
        /// <summary>
        /// Null before the first login and after a 401 on a GET; IsAuthorized treats null as not
        /// authorized, which forces a new login.
        /// </summary>
        private AuthResponse _accessToken = null;
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Initial and maximum count of 1, so only one caller checks or refreshes the token at a
        /// time.
        /// </summary>
        private readonly SemaphoreSlim _accessTokenLock = new SemaphoreSlim(1, 1);
        public ApiRepository(HttpClient httpClient, ApiRepositoryOptions options)
        {
            _httpClient = httpClient;
            _options = options;
            Utils.EnsureServerCertificateValidationBypass();
        }

        public async Task<SystemResponse> GetSystem()
        {
            Utils.Log(Utils.LogType.DomInfo, "Getting System data...");
            return await ExecuteWithRetryAsync(() =>
                    ExecuteGetRequestAsync<SystemResponse>("api/v1.0/system", CancellationToken.None));
        }

        public async Task<FileSystemsResponse> GetFileSystems()
        {
            Utils.Log(Utils.LogType.DomInfo, "Getting FileSystems data...");
            return await ExecuteWithRetryAsync(() =>
                ExecuteGetRequestAsync<FileSystemsResponse>("api/v1.0/dd-systems/0/file-systems", CancellationToken.None));
        }

        public async Task<FileSystemsEncryptionsResponse> GetFileSystemsEncryptions()
        {
            Utils.Log(Utils.LogType.DomInfo, "Getting FileSystemsEncryptions data...");
            return await ExecuteWithRetryAsync(() =>
                ExecuteGetRequestAsync<FileSystemsEncryptionsResponse>("api/v1.0/dd-systems/0/file-systems/encryptions", CancellationToken.None));
        }

        public async Task<MTreesResponse> GetMTrees()
        {
            Utils.Log(Utils.LogType.DomInfo, "Getting MTrees data...");
            return await ExecuteWithRetryAsync(() =>
                ExecuteGetRequestAsync<MTreesResponse>("api/v3.0/dd-systems/0/mtrees", CancellationToken.None));
        }

        public async Task<MTreeCompressionStatsResponse> GetMTreeCompressionStats(string mtreeId)
        {
            Utils.Log(Utils.LogType.DomInfo, "Getting MTree compression stats for {0}...", mtreeId);
            // Built once outside the lambda, so every retry requests the same path.
            string endpoint = $"api/v3.0/dd-systems/0/mtrees/{mtreeId}/stats/compressions";
            return await ExecuteWithRetryAsync(() =>
                ExecuteGetRequestAsync<MTreeCompressionStatsResponse>(endpoint, CancellationToken.None));
        }

        /// <summary>
        /// Executes a GET request to the specified API endpoint and parses the JSON response to the requested type.
        /// </summary>
        private async Task<T> ExecuteGetRequestAsync<T>(string requestUri, CancellationToken cancelToken) where T : class, new()
        {
            Utils.EnsureServerCertificateValidationBypass();
            Utils.Log(Utils.LogType.Info, $"Executing API GET request with the URL: {_httpClient.BaseAddress}{requestUri}.{Environment.NewLine}");
            // Runs on every attempt, so a retry after a 401 re-authenticates before sending.
            await EnsureSessionHeaderAuthorization(cancelToken);
            using (var response = await _httpClient.GetAsync(requestUri, cancelToken))
            {
                if (response.IsSuccessStatusCode)
                {
                    return await ProcessSuccessfulResponse<T>(response);
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // Clearing the token and throwing a plain HttpRequestException lets
                    // ExecuteWithRetryAsync retry, and that next attempt fetches a fresh token.
                    _accessToken = null;
                    throw new HttpRequestException(("Unauthorized"));
                }
                // For other non-success status codes
                throw new HttpRequestException((($"Unexpected status code: {response.StatusCode}")));
            }
        }

        /// <summary>
        /// Reads the HTTP response and deserializes it into the specified type.
        /// </summary>
        private async Task<T> ProcessSuccessfulResponse<T>(HttpResponseMessage response) where T : class, new()
        {
            var responseJsonString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            var result = Utils.ParseJson<T>(responseJsonString);
            return result;
        }

        private bool AnyAuthorizationHeaderMissing()
        {
            // Covers a cached token whose header was never set on the shared client or was removed
            // from it.
            return !_httpClient.DefaultRequestHeaders.Contains("X-DD-AUTH-TOKEN");
        }

        /// <summary>
        /// Ensures the HTTP client session is authorized, fetching a new token if needed.
        /// Thread-safe using a semaphore to avoid race conditions.
        /// </summary>
        private async Task EnsureSessionHeaderAuthorization(CancellationToken cancellationToken)
        {
            // If cancellation fires while waiting, the exception is raised before the try block,
            // so no Release runs for a slot that was never taken.
            await _accessTokenLock.WaitAsync(cancellationToken);
            try
            {
                if (!_accessToken.IsAuthorized() || AnyAuthorizationHeaderMissing())
                {
                    // The login cannot be cancelled and runs its own retry loop while holding the
                    // semaphore; with the defaults of 5 attempts and 30 seconds, a failing login
                    // waits 150 seconds before giving up.
                    await GetTokenAsync(CancellationToken.None);
                    // SetHeader replaces any stale token value rather than adding a second one.
                    _httpClient.SetHeader("X-DD-AUTH-TOKEN", _accessToken.Headers_X_DD_AUTH_TOKEN);
                }
            }
            catch (DataDomainException)
            {
                // Preserve the original DataDomainException instead of wrapping it
                throw;
            }
            catch (Exception ex)
            {
                // Only failures other than DataDomainException reach this log, and they are
                // rethrown unchanged.
                Utils.Log(Utils.LogType.Error, "Authentication failed. Unable to set session header. Message {0}.", ex.Message);
                throw;
            }
            finally
            {
                // Released in finally so a failed login does not block later callers.
                _accessTokenLock.Release();
            }
        }

        /// <summary>
        /// Gets an authentication token asynchronously using the username and password from configuration.
        /// </summary>
        /// <returns>True if token retrieved and is authorized; otherwise false.</returns>
        public async Task<bool> GetTokenAsync(CancellationToken cancelToken)
        {
            Utils.Log(Utils.LogType.DomInfo, "Getting Auth Session Token data...");
            _accessToken = await ExecuteWithRetryAsync(() => GetTokenAsync_ExecutePost(_options.Username, _options.Password, cancelToken));
            // Returns IsAuthorized on the new token, so a login whose response lacked the token
            // header yields false.
            return _accessToken.IsAuthorized();
        }

        /// <summary>
        /// Sends POST request to obtain authentication token.
        /// </summary>
        private async Task<AuthResponse> GetTokenAsync_ExecutePost(string username, string password, CancellationToken cancelToken)
        {
            string tokenEndpoint = _options.ApiUrl + "api/v1.0/auth";
            var json = JsonConvert.SerializeObject(new AuthRequest(username, password));
            using (var requestContent = new StringContent(json, Encoding.UTF8, "application/json"))
            using (var response = await _httpClient.PostAsync(tokenEndpoint, requestContent, cancelToken))
            {
                if (response.IsSuccessStatusCode)
                {
                    var result = Utils.ParseJson<AuthResponse>(await response.Content.ReadAsStringAsync());
                    // The session token comes from this response header, not from the body, and
                    // only its first value is kept.
                    if (response.Headers.TryGetValues("X-DD-AUTH-TOKEN", out var xDDAuthTokenValues))
                        result.Headers_X_DD_AUTH_TOKEN = xDDAuthTokenValues.FirstOrDefault();
                    return result;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // Thrown as a DataDomainException so both retry loops stop at once on bad
                    // credentials; status 401 is appended to its message.
                    throw new DataDomainException("The given client credentials were not valid.", null, 401);
                }
                throw new HttpRequestException(($"Unexpected status code: {response.StatusCode}"));
            }
        }

        /// <summary>
        /// Runs action up to ApiMaxRetry times. A DataDomainException passes straight through. Any
        /// other exception is stored, followed by a wait, and retried. After the last attempt, the
        /// final exception is wrapped in a DataDomainException.
        /// </summary>
        public async Task<T> ExecuteWithRetryAsync<T>(Func<Task<T>> action)
        {
            int retryCount = 0;
            Exception lastException = null;

            while (retryCount < _options.ApiMaxRetry)
            {
                try
                {
                    return await action();
                }
                catch (DataDomainException) // Data Domain specific exceptions
                {
                    throw; // immediately rethrow without retrying or logging twice
                }
                catch (Exception ex)
                {
                    lastException = ex;

                    // If its a DNS hostname resolution issue, fail fast with a clearer DataDomainException
                    const string hostNameErrorTextDetails = "The remote name could not be resolved";
                    // Name-resolution failures are recognised by message text on the exception or
                    // its inner exception, and they end the loop at once instead of waiting.
                    if (lastException?.InnerException?.Message?.Contains(hostNameErrorTextDetails) == true ||
                        lastException?.Message?.Contains(hostNameErrorTextDetails) == true)
                    {
                        throw new DataDomainException($"{hostNameErrorTextDetails}. Check if the Server Name or API Hostname have a valid Data Domain Hostname/IP");
                    }

                    // This check is always true inside the loop, so a wait follows every failure,
                    // including the last: 5 attempts mean 5 waits.
                    if (retryCount < _options.ApiMaxRetry)
                        await HandleRetryAsync(action.Method.Name, retryCount);

                    lastException = ex;
                    retryCount++;
                }
            }

            var errorMessage = "Max retry attempts reached. " + lastException?.Message;
            Utils.Log(Utils.LogType.Error, errorMessage + " " + lastException?.InnerException?.Message);
            // Wraps the last exception's inner exception when there is one, otherwise the last
            // exception itself.
            throw new DataDomainException(errorMessage, lastException.InnerException ?? lastException);
        }

        public async Task HandleRetryAsync(string actionName, int retryCount)
        {
            // The logged count is one-based, so the first failure logs [1]; the delay is the same
            // fixed value on every attempt.
            Utils.Log(Utils.LogType.Info, $"{DateTime.UtcNow:o}: Delay for {_options.ApiRetryTimeOutSeconds}, and retry count [{retryCount + 1}] for {actionName}");
            await Task.Delay(TimeSpan.FromSeconds(_options.ApiRetryTimeOutSeconds));
        }


    }
}
