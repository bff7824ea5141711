using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using RubrikSecurityCloud.Common;
using RubrikSecurityCloud.Dto;
using RubrikSecurityCloud.IoC.Repositories;
using Selrifen.Capture;
using Newtonsoft.Json;

namespace RubrikSecurityCloud.Dal
{
    /// <summary>
    /// Rubrik Security Cloud (RSC) API repository implementation.
    ///
    /// This class centralizes GraphQL transport concerns:
    /// - client-credentials token acquisition
    /// - token caching
    /// - GraphQL request execution
    /// - transient retry handling
    /// - diagnostic capture/playback support for controlled live testing
    /// </summary>
    public sealed class ApiRepository : IApiRepository, IDisposable
    {
        #region Members

        /// <summary>
        /// Shared HTTP client used for token requests and GraphQL calls.
        /// </summary>
        private readonly HttpClient httpClient;

        /// <summary>
        /// Repository execution options containing endpoint, credentials, retry settings,
        /// and optional captured bearer token state.
        /// </summary>
        private readonly ApiRepositoryOptions options;

        /// <summary>
        /// Fully-qualified GraphQL endpoint URI.
        /// </summary>
        private readonly Uri graphQlEndpoint;

        /// <summary>
        /// Fully-qualified token endpoint URI.
        /// </summary>
        private readonly Uri tokenEndpoint;

        /// <summary>
        /// Serializes bearer token refresh so only one caller performs token I/O
        /// while concurrent callers share the refreshed value.
        /// </summary>
        private readonly SemaphoreSlim tokenLock = new SemaphoreSlim(1, 1);

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs the RSC API repository.
        /// </summary>
        /// <param name="httpClient">HTTP client used for token and GraphQL requests.</param>
        /// <param name="options">Repository configuration and runtime options.</param>
        public ApiRepository(HttpClient httpClient, ApiRepositoryOptions options)
        {
            if (httpClient == null)
            {
                throw new ArgumentNullException(nameof(httpClient));
            }

            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            if (string.IsNullOrWhiteSpace(options.ApiHostName))
            {
                throw new ArgumentException("ApiHostName is required.", nameof(options));
            }

            if (string.IsNullOrWhiteSpace(options.ClientId))
            {
                throw new ArgumentException("ClientId is required.", nameof(options));
            }

            if (string.IsNullOrWhiteSpace(options.ClientSecret))
            {
                throw new ArgumentException("ClientSecret is required.", nameof(options));
            }

            this.httpClient = httpClient;
            this.options = options;
            // ApiBaseUrl is appended to directly, so it must end with a slash or the paths run
            // together.
            this.graphQlEndpoint = new Uri(options.ApiBaseUrl + "api/graphql");
            this.tokenEndpoint = new Uri(options.ApiBaseUrl + "api/client_token");

            // Only adds a JSON Accept header when the shared client has none, so a caller's own
            // header is kept and repeated construction does not stack duplicates.
            if (this.httpClient.DefaultRequestHeaders.Accept.Count == 0)
            {
                this.httpClient.DefaultRequestHeaders.Accept.Add(
                    new MediaTypeWithQualityHeaderValue("application/json"));
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Executes a basic GraphQL query for connectivity testing and discovery.
        /// </summary>
        public async Task<bool> TestConnectionAsync(CancellationToken cancellationToken)
        {
            // The smallest valid query; any non-error envelope proves both the token and the
            // endpoint work.
            GraphQlResponse<PingData> response = await this.ExecuteAsync<PingData>(
                "query Ping { __typename }",
                new { },
                cancellationToken).ConfigureAwait(false);

            return response != null && response.Data != null;
        }

        /// <summary>
        /// Executes a GraphQL request and deserializes the "data" object into T.
        ///
        /// CaptureUtil integration:
        /// - CompletedJobsCapture capture is used when the importer is running through
        ///   CaptureUtil capture/playback mode.
        /// - The GraphQL operation name is used as the capture identifier.
        /// </summary>
        public async Task<GraphQlResponse<T>> ExecuteAsync<T>(
            string query,
            object variables,
            CancellationToken cancellationToken)
        {
            if (string.IsNullOrWhiteSpace(query))
            {
                throw new ArgumentException("query is required.", nameof(query));
            }

            // Zero or negative settings fall back to defaults, so 0 never means no retries; with 5
            // retries there are up to 6 attempts.
            int maxRetries = options.MaxRetries > 0 ? options.MaxRetries : 5;
            int delaySeconds = options.RetryDelaySeconds > 0 ? options.RetryDelaySeconds : 10;
            string captureTag = BuildGraphQlCaptureTag(query);
            // Every GraphQL call shares the "CompletedJobsCapture" capture, told apart only by the
            // per-operation tag.
            CaptureUtil capture = options.IsCaptureOrPlayback
                ? CaptureUtil.Get("CompletedJobsCapture")
                : null;

            // Playback returns before any token or network work, so replay runs without
            // credentials or connectivity.
            if (capture != null && capture.PlayingBack(captureTag))
            {
                return DeserializeGraphQlResponse<T>(capture.ReadPlayback(captureTag));
            }

            Exception lastException = null;

            // Uses <= so the first try plus maxRetries retries run; the catch filter lets the last
            // failure propagate directly.
            for (int attempt = 0; attempt <= maxRetries; attempt++)
            {
                cancellationToken.ThrowIfCancellationRequested();

                try
                {
                    // Run on every attempt so a token cleared after a 401 is fetched again on the
                    // next pass.
                    await EnsureBearerTokenAsync(cancellationToken).ConfigureAwait(false);

                    var requestBody = new GraphQlRequest
                    {
                        Query = query,
                        Variables = variables
                    };

                    // Null members are left out, so a null Variables is not sent as "variables":
                    // null.
                    string json = JsonConvert.SerializeObject(
                        requestBody,
                        new JsonSerializerSettings
                        {
                            NullValueHandling = NullValueHandling.Ignore
                        });

                    using (var content = new StringContent(
                        json,
                        Encoding.UTF8,
                        "application/json"))
                    using (var message = new HttpRequestMessage(HttpMethod.Post, graphQlEndpoint))
                    {
                        message.Content = content;
                        message.Headers.Authorization =
                            new AuthenticationHeaderValue("Bearer", options.BearerToken);

                        using (HttpResponseMessage response = await httpClient
                            .SendAsync(message, cancellationToken)
                            .ConfigureAwait(false))
                        {
                            string body = await response.Content
                                .ReadAsStringAsync()
                                .ConfigureAwait(false);

                            // Clears the cache before throwing; the HttpRequestException is
                            // retryable, so the next attempt gets a new token.
                            if (response.StatusCode == HttpStatusCode.Unauthorized)
                            {
                                ClearCachedToken();
                                throw new HttpRequestException(
                                    "Unauthorized (401) calling RSC GraphQL. Token will be refreshed.");
                            }

                            if (!response.IsSuccessStatusCode)
                            {
                                throw new HttpRequestException(
                                    $"RSC GraphQL HTTP {(int)response.StatusCode}: {body}");
                            }

                            // Only the raw body of a successful HTTP response is captured, before
                            // GraphQL errors are checked, so replay reproduces those errors too.
                            if (capture != null && capture.Capturing(captureTag))
                            {
                                capture.WriteCapture(captureTag, body);
                            }

                            return DeserializeGraphQlResponse<T>(body);
                        }
                    }
                }
                catch (Exception ex) when (IsRetryable(ex) && attempt < maxRetries)
                {
                    lastException = ex;
                    // Fixed delay with no backoff; the cancellation token cuts the wait short.
                    await Task.Delay(TimeSpan.FromSeconds(delaySeconds), cancellationToken).ConfigureAwait(false);
                }
            }

            // Usually unreachable, because the final attempt's exception is not caught; kept as a
            // guard.
            throw lastException ?? new InvalidOperationException("Request failed.");
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Logical capture tag for GraphQL responses: "GraphQL_{OperationName}".
        ///
        /// Capture identity is based on the GraphQL operation name
        /// so logically different RSC queries can be captured independently even if they
        /// target the same endpoint.
        /// </summary>
        private static string BuildGraphQlCaptureTag(string query)
        {
            string operationName = GetGraphQlOperationName(query);
            return "GraphQL_" + operationName;
        }

        /// <summary>
        /// Extracts the GraphQL operation name (e.g. "query GetBackupJobs(...)" -> "GetBackupJobs").
        /// Falls back to "Anonymous" if a named operation cannot be determined.
        /// </summary>
        private static string GetGraphQlOperationName(string query)
        {
            if (string.IsNullOrWhiteSpace(query))
            {
                return "Unknown";
            }

            // Collapses all whitespace runs into single spaces so the keyword and name split into
            // neighboring tokens.
            string[] tokens = string.Join(" ", query.Split(new[] { '\r', '\n', '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Split(' ');

            for (int i = 0; i < tokens.Length; i++)
            {
                string token = tokens[i].Trim();

                // Only the first query or mutation keyword counts; subscriptions and shorthand "{
                // ... }" queries end up "Anonymous".
                if (token.Equals("query", StringComparison.OrdinalIgnoreCase) ||
                    token.Equals("mutation", StringComparison.OrdinalIgnoreCase))
                {
                    if (i + 1 < tokens.Length)
                    {
                        string rawName = tokens[i + 1].Trim();
                        int parenIndex = rawName.IndexOf('(');

                        // With a leading "(" the index is 0 and nothing is cut; sanitizing later
                        // strips the punctuation.
                        if (parenIndex > 0)
                        {
                            rawName = rawName.Substring(0, parenIndex);
                        }

                        // "query { x }" gives "{" as the next token, which is treated as unnamed.
                        return SanitizeCaptureTagPart(
                            string.IsNullOrWhiteSpace(rawName) || rawName == "{"
                                ? "Anonymous"
                                : rawName);
                    }

                    return "Anonymous";
                }
            }

            return "Anonymous";
        }

        /// <summary>
        /// Keeps capture tags limited to letters and digits.
        /// </summary>
        private static string SanitizeCaptureTagPart(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return "Unknown";
            }

            var sb = new StringBuilder(value.Length);

            foreach (char ch in value)
            {
                // char.IsLetterOrDigit accepts Unicode letters, so tags can contain non-ASCII
                // characters.
                if (char.IsLetterOrDigit(ch))
                {
                    sb.Append(ch);
                }
            }

            return sb.Length == 0 ? "Unknown" : sb.ToString();
        }

        /// <summary>
        /// Determines whether an exception should be retried.
        /// </summary>
        private static bool IsRetryable(Exception ex)
        {
            // Also matches HttpClient timeouts, which .NET Framework reports as
            // TaskCanceledException; user cancellation is caught again by the check at the top of
            // the loop.
            if (ex is TaskCanceledException)
            {
                return true;
            }

            if (ex is HttpRequestException)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Ensures the current bearer token is available, refreshing it if needed.
        /// </summary>
        private async Task EnsureBearerTokenAsync(CancellationToken cancellationToken)
        {
            // Fast path without the lock; the header is attached to each request message by the
            // caller.
            if (!NeedsTokenRefresh())
            {
                return;
            }

            // Double-checked: another caller may have refreshed while this one waited.
            await tokenLock.WaitAsync(cancellationToken).ConfigureAwait(false);

            try
            {
                if (!NeedsTokenRefresh())
                {
                    return;
                }

                // Client-credentials form body; each value is escaped so reserved characters in
                // the secret do not break the encoding.
                string formBody = $"client_id={Uri.EscapeDataString(options.ClientId)}&client_secret={Uri.EscapeDataString(options.ClientSecret)}&grant_type={Uri.EscapeDataString("client_credentials")}";

                using (var request = new HttpRequestMessage(HttpMethod.Post, tokenEndpoint))
                {
                    request.Content = new StringContent(
                        formBody,
                        Encoding.UTF8,
                        "application/x-www-form-urlencoded");

                    using (HttpResponseMessage response = await httpClient
                        .SendAsync(request, cancellationToken)
                        .ConfigureAwait(false))
                    {
                        string body = await response.Content
                            .ReadAsStringAsync()
                            .ConfigureAwait(false);

                        if (!response.IsSuccessStatusCode)
                        {
                            throw new HttpRequestException(
                                $"Failed to get RSC token. HTTP {(int)response.StatusCode}: {body}");
                        }

                        TokenResponse tokenResponse = JsonConvert.DeserializeObject<TokenResponse>(body);

                        if (tokenResponse == null || string.IsNullOrWhiteSpace(tokenResponse.AccessToken))
                        {
                            throw new InvalidOperationException("RSC token response did not contain access_token.");
                        }

                        // Writes back into the shared options object, so other repositories using
                        // the same options see this token.
                        options.BearerToken = tokenResponse.AccessToken;
                        // When expires_in is missing or zero, one hour is assumed; e.g. 3600 gives
                        // a refresh from 58 minutes onward.
                        options.BearerTokenExpiresAtUtc = DateTimeOffset.UtcNow.AddSeconds(
                            tokenResponse.ExpiresIn > 0 ? tokenResponse.ExpiresIn : 3600);

                        // Authorization is attached to each request message rather than to the
                        // shared client's DefaultRequestHeaders.
                        return;
                    }
                }
            }
            finally
            {
                tokenLock.Release();
            }
        }

        /// <summary>
        /// Determines whether the cached bearer token is missing or near expiration.
        /// </summary>
        private bool NeedsTokenRefresh()
        {
            if (string.IsNullOrWhiteSpace(options.BearerToken))
            {
                return true;
            }

            // A token supplied without an expiry is used until a 401 clears it.
            if (!options.BearerTokenExpiresAtUtc.HasValue)
            {
                return false;
            }

            // Refreshes two minutes early so a token does not expire while a request is in flight.
            return DateTimeOffset.UtcNow >= options.BearerTokenExpiresAtUtc.Value.Subtract(TimeSpan.FromMinutes(2));
        }

        /// <summary>
        /// Clears the cached bearer token so the next request attempt can fetch a fresh token.
        /// </summary>
        private void ClearCachedToken()
        {
            // Not done under tokenLock; it can race with a refresh in progress.
            options.BearerToken = null;
            options.BearerTokenExpiresAtUtc = null;
        }

        /// <summary>
        /// Disposes local synchronization resources.
        /// </summary>
        public void Dispose()
        {
            // Does not dispose the HttpClient, which the caller owns.
            tokenLock.Dispose();
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Deserializes a GraphQL response envelope and throws if GraphQL errors are present.
        /// </summary>
        private static GraphQlResponse<T> DeserializeGraphQlResponse<T>(string body)
        {
            GraphQlResponse<T> result = JsonConvert.DeserializeObject<GraphQlResponse<T>>(body);

            if (result == null)
            {
                throw new InvalidOperationException("Failed to deserialize GraphQL response.");
            }

            // A response with data and a non-empty errors array still throws, so partial results
            // are never returned.
            if (result.Errors != null && result.Errors.Length > 0)
            {
                throw new InvalidOperationException(
                    "GraphQL errors: " + JsonConvert.SerializeObject(result.Errors));
            }

            return result;
        }

        #endregion
    }
}
