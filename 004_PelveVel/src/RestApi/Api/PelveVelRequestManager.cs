/*
 * Sends JSON POST and GET requests to the PelveVel REST API over one shared HTTP client and turns
 * successful responses into typed objects. The constructor builds the client from the credential.
 * Each request method fetches the client through GetHttpClient, which copies the credential's
 * current Token into the headers before every attempt. Both request methods loop up to a retry
 * limit: a 401 leads to sign-in or token renewal, a 429 waits in ProcessDelay, and some statuses
 * throw PelveVelException at once. The credential's Token is the shared state: Authenticate and
 * RenewAccessTokenAsync write it, and GetHttpClient reads it.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using Newtonsoft.Json;
using System.Text;
using System.Linq;
using Selrifen.ManagedAPI;
using System.Net;
using PelveVel.RestApi.Api.ResponseModels;
using PelveVel.RestApi.Api.Models;
using System.Web;
using Newtonsoft.Json.Serialization;
using PelveVel.RestApi.Common;

namespace PelveVel.RestApi.Api
{
    public class PelveVelRequestManager : CommonHttpClient
    {
        private const int HttpClientTimeoutSeconds = 120;
        /// <summary>
        /// Status 429 (Too Many Requests) is held as a cast value; both request methods compare
        /// against it to send a response to ProcessDelay.
        /// </summary>
        private const HttpStatusCode TooManyRequestsStatusCode = (HttpStatusCode)429;
        #region Constructors

        /// <summary>
        /// Mutable credential shared by every method here; its Token changes during sign-in and
        /// renewal and is read again on each attempt.
        /// </summary>
        public readonly PelveVelRestApiCredential ApiCredential = null;

        /// <summary>
        /// One HTTP client for the credential's console URL, with the handler, default headers and
        /// timeout PrepareHttpParameters gives.
        /// </summary>
        public PelveVelRequestManager(PelveVelRestApiCredential apiCredential)
            : base(PrepareHttpParameters(apiCredential, out var handler, out var defaultHeaders, out var timeSpan), handler, defaultHeaders, timeSpan)
        {
            ApiCredential = apiCredential;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Runs before the base constructor and fills the out values that the base call then passes
        /// as its later arguments. C# evaluates arguments left to right, so handler, headers and
        /// timeout are set by then. Returns the base address from PelveVelBaseURL, which must be an
        /// absolute URI or the Uri constructor throws.
        /// </summary>
        private static Uri PrepareHttpParameters(PelveVelRestApiCredential apiCredential, out HttpClientHandler handler,
                                                out Dictionary<string, string> defaultHeaders, out TimeSpan timeSpan)
        {
            // Redirects are followed only for the commandcenter version; for any other version a
            // 302 or 303 reaches the request methods, which throw PelveVelException for them.
            handler = new HttpClientHandler
            {
                AllowAutoRedirect = apiCredential.Version == ApiVersion.commandcenter ? true : false,
            };

            timeSpan = TimeSpan.FromSeconds(HttpClientTimeoutSeconds);

            defaultHeaders = new Dictionary<string, string>
            {
               { "Accept", "application/json" }
            };

            // A token header is set up front only for token authentication with a token already
            // present; otherwise GetHttpClient adds it on the first request made while Token is
            // non-empty.
            if (apiCredential.RestApiAuthenticationType == RestApiAuthenticationType.Token && !string.IsNullOrEmpty(apiCredential.Token))
            {
                defaultHeaders.Add(Constants.TokenKeyName, apiCredential.Token);
            }

            return new Uri(apiCredential.PelveVelBaseURL);
        }

        /// <summary>
        /// Resolves to true when a usable token is held. For token authentication no request is
        /// made, and the result is just whether Token is non-empty. Otherwise Token is cleared, the
        /// username, password and timeout are posted to AuthenticationURL, and a non-empty token in
        /// the reply is stored.
        /// </summary>
        public async Task<bool> Authenticate()
        {
            var isTokenAuthentication = ApiCredential.IsTokenAuthentication();
            if (isTokenAuthentication)
                return !string.IsNullOrEmpty(ApiCredential.Token);

            ApiCredential.Token = string.Empty;

            var requestParams = new Dictionary<string, object>
            {
                { "username", ApiCredential.Username },
                { "password", ApiCredential.Password },
                { "timeout", ApiCredential.TokenTimeOutMinutes }
            };

            // A 401 on the authentication URL makes ExecutePostRequest return a new default
            // AuthenticationRsp instead of calling Authenticate again, so a rejected sign-in
            // cannot recurse.
            var authenticationResultRsp = await ExecutePostRequest<AuthenticationRsp>(ApiCredential.AuthenticationURL, requestParams);

            if (!string.IsNullOrEmpty(authenticationResultRsp?.Token))
            {
                ApiCredential.Token = authenticationResultRsp.Token;
                return true;
            }
            return false;
        }

        public async Task<T> ExecutePostRequest<T>(string url, Dictionary<string, object> requestParams)
                            where T : class, new()
        {
            int retryCount = 0;
            // Attempt limit: the credential's RetryCount when positive, else 5. With RetryCount 3
            // the loop sends at most three requests and then throws.
            int maxRetry = (ApiCredential.RetryCount > 0) ? ApiCredential.RetryCount : Constants.DefaultRetryCount;
            T result = new T();

            do
            {
                var logMessage = $"{DateTime.UtcNow:o}: Executing Post request through Pelvevel API with the next URL: {ApiCredential.PelveVelBaseURL}{url}{Environment.NewLine}";
                Logger.LogInfo(logMessage);

                string AuthenticationParameters = JsonConvert.SerializeObject(requestParams);
                // Bodies sent to URLs containing "login" or "accesstoken", in any letter case,
                // stay out of the log. This covers the password posted by Authenticate and the
                // tokens posted by RenewAccessTokenAsync.
                if (!url.ToLower().Contains("login") && !url.ToLower().Contains("accesstoken"))
                {
                    logMessage = $"{DateTime.UtcNow:o}: Executing Post request through Pelvevel API with the params: {AuthenticationParameters}{Environment.NewLine}";
                    Logger.LogInfo(logMessage);
                }

                using (var content = new StringContent(AuthenticationParameters, Encoding.UTF8, "application/json"))
                {
                    // The client is fetched on each attempt, so a token stored during the previous
                    // attempt's 401 handling is sent with this one.
                    using (var response = await GetHttpClient().PostAsync(url, content))
                    {
                        // Response headers and content headers are merged into one dictionary,
                        // with content headers winning on a shared name. The result feeds
                        // ProcessDelay's log and PelveVelException.
                        var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                        if (response.Content != null && response.Content.Headers != null)
                        {
                            foreach (var h_ in response.Content.Headers)
                                headers[h_.Key] = h_.Value;
                        }
                        var resultText = await response.Content.ReadAsStringAsync();

                        if (response.IsSuccessStatusCode)
                        {
                            resultText = resultText.Replace("\x12", string.Empty);
                            result = ParseJson<T>(resultText);
                            return result;
                        }
                        else if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // A rejected login gives no token. Any other call signs in again and
                            // then uses up an attempt of this loop, so a 401 that keeps coming
                            // ends in the exception below.
                            if (url == ApiCredential.AuthenticationURL)
                                return result;
                            await Authenticate();
                        }
                        else if (response.StatusCode == TooManyRequestsStatusCode)
                        {
                            await ProcessDelay(url, retryCount, response, resultText, headers);
                        }
                        else if (response.StatusCode == HttpStatusCode.SeeOther || response.StatusCode == HttpStatusCode.Found
                            || response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.InternalServerError)
                        {
                            throw new PelveVelException($"HTTP status code: {response.StatusCode} ({(int)response.StatusCode}). " +
                                $"URL: {ApiCredential.PelveVelBaseURL}{url} ", (int)response.StatusCode, resultText, headers);
                        }
                    }
                }

                // A 401, a 429, and any status not handled above all reach here and start another
                // attempt; only the 429 path waits first.
                retryCount++;
            } while (retryCount < maxRetry);

            throw new Exception($"Retry attempts to {url} ended");
        }

        /// <summary>
        /// Uses the same retry loop as ExecutePostRequest, with the parameters sent as a query
        /// string. Here a 500 is retried rather than thrown, and a 401 first renews the token when
        /// token authentication is used.
        /// </summary>
        public async Task<T> ExecuteGetRequest<T>(string url, Dictionary<string, string> requestParams = null)
                            where T : class, new()
        {
            int retryCount = 0;
            int maxRetry = (ApiCredential.RetryCount > 0) ? ApiCredential.RetryCount : Constants.DefaultRetryCount;
            T result = new T();

            do
            {
                var client = GetHttpClient();
                string fullMethodUrl;

                if (requestParams != null && requestParams.Any())
                {
                    // Each pair is appended as "&key=value" with only the value URL-encoded, and
                    // the leading "&" is then dropped. For {a: "1", b: "x y"} this gives
                    // "&a=1&b=x+y", then "a=1&b=x+y", sent as url?a=1&b=x+y.
                    fullMethodUrl = requestParams.Aggregate(new StringBuilder(""),
                       (sb, prop) => sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value)))
                        .ToString();
                    fullMethodUrl = fullMethodUrl.Substring(1, fullMethodUrl.Length - 1);
                    fullMethodUrl = url + "?" + fullMethodUrl;
                }
                else
                {
                    fullMethodUrl = url;
                }
                var logMessage = $"{DateTime.UtcNow:o}: Executing Get request through Pelvevel API with the next URL: {ApiCredential.PelveVelBaseURL}{fullMethodUrl}{Environment.NewLine}";
                Logger.LogInfo(logMessage);

                using (var response = await client.GetAsync(fullMethodUrl))
                {
                    var headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                    if (response.Content != null && response.Content.Headers != null)
                    {
                        foreach (var h_ in response.Content.Headers)
                            headers[h_.Key] = h_.Value;
                    }

                    var readMessage = await response.Content.ReadAsStringAsync();

                    if (response.IsSuccessStatusCode)
                    {
                        readMessage = readMessage.Replace("\x12", string.Empty);
                        result = ParseJson<T>(readMessage);
                        return result;
                    }
                    else if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        // A failed renewal throws CollectBackupException, and
                        // CheckInvalidTokenResponseAsync may throw InvalidTokenException.
                        // Otherwise, for token authentication, Authenticate only reports whether a
                        // Token is now held.
                        if (ApiCredential.IsTokenAuthentication())
                        {
                            await RenewAccessTokenAsync();
                            await CheckInvalidTokenResponseAsync(response); // check expiration of the token
                        }
                        var authResult = await Authenticate();
                        // After a successful sign-in the call is tried again as the next attempt of
                        // this loop, with the saved credentials refreshed.
                        if (!authResult)
                            throw new PelveVelException($"Authentication failed: status code: {(int)response.StatusCode} - {readMessage} ",
                                                (int)response.StatusCode, readMessage, headers);
                    }
                    else if (response.StatusCode == TooManyRequestsStatusCode)
                    {
                        await ProcessDelay(url, retryCount, response, readMessage, headers);
                    }
                    else if (response.StatusCode == HttpStatusCode.Found || response.StatusCode == HttpStatusCode.SeeOther ||
                        response.StatusCode == HttpStatusCode.Forbidden)
                    {
                        throw new PelveVelException($"HTTP status code: {response.StatusCode} ({(int)response.StatusCode}). " +
                               $"URL: {ApiCredential.PelveVelBaseURL}{url} ", (int)response.StatusCode, readMessage, headers);
                    }
                }

                retryCount++;
            } while (retryCount < maxRetry);

            throw new Exception($"Retry attempts to {url} ended");
        }

        /// <summary>
        /// Waits before the next attempt after a 429. The delay is the server's Retry-After delta
        /// when present, else RetryWaitTimeoutSeconds when positive, else 660 seconds. A
        /// Retry-After given as a date has no Delta, so it falls back the same way.
        /// </summary>
        private async Task ProcessDelay(string methodUrl, int retryCount, HttpResponseMessage response, string resultText,
            Dictionary<string, IEnumerable<string>> headers)
        {
            var retryWaitTimeoutSeconds = ApiCredential.RetryWaitTimeoutSeconds > 0
                ? ApiCredential.RetryWaitTimeoutSeconds
                : Constants.DefaultRetryWaitTimeoutSeconds;

            var delay = response.Headers?.RetryAfter?.Delta ?? new TimeSpan(0, 0, retryWaitTimeoutSeconds);
            var logMessage = $"{DateTime.UtcNow:o}: Delay for {delay}, and retry call [{(retryCount + 1)}] to {methodUrl} due 'Too Many Requests' " +
                        $"http error, message is: {resultText}";
            Logger.LogInfo(logMessage);

            // Headers are logged at verbose level, one per line, with several values joined by
            // commas.
            if (headers?.Any() == true)
            {
                var builder = new StringBuilder();
                foreach (var h_ in headers)
                    builder.AppendLine(h_.Key + ": " + string.Join(",", h_.Value));
                Logger.LogVerbose($"Method {methodUrl} response headers: {builder}");
            }

            await Task.Delay(delay);
        }

        /// <summary>
        /// Replaces any token header with the current Token and clears the Authorization header.
        /// When Token is empty, the headers are left unchanged.
        /// </summary>
        private HttpClient GetHttpClient()
        {
            if (!string.IsNullOrEmpty(ApiCredential.Token))
            {
                _httpClient.DefaultRequestHeaders.Remove(Constants.TokenKeyName);
                if (ApiCredential.IsTokenAuthentication())
                {
                    _httpClient.DefaultRequestHeaders.Add(Constants.TokenKeyName, ApiCredential.Token);
                    _httpClient.DefaultRequestHeaders.Authorization = null;
                }
                else
                {
                    _httpClient.DefaultRequestHeaders.Add(Constants.TokenKeyName, ApiCredential.Token);
                    _httpClient.DefaultRequestHeaders.Authorization = null;
                }

            };
            return _httpClient;
        }

        /// <summary>
        /// A body that starts with a quote is treated as a JSON string whose content is JSON, so it
        /// is unwrapped once before the typed parse. For example, "\"{\\\"id\\\":1}\"" becomes
        /// {"id":1}.
        /// </summary>
        private T ParseJson<T>(string json) where T : class, new()
        {
            if (json.StartsWith("\""))
                json = JsonConvert.DeserializeObject<string>(json);
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// Posts the current access and refresh tokens to the version's AccessToken/Renew endpoint.
        /// The returned pair is stored through SaveToken, and its access token becomes the active
        /// Token. Any failure, including one thrown by ExecutePostRequest, is logged and rethrown
        /// as CollectBackupException, so the method either returns true or throws.
        /// </summary>
        private async Task<bool> RenewAccessTokenAsync()
        {
            Dictionary<string, object> requestParams = new Dictionary<string, object>
            {
                { "accessToken", ApiCredential.AuthToken.Token.AccessToken },
                { "refreshToken", ApiCredential.AuthToken.Token.RefreshToken }
            };

            try
            {
                var result = await ExecutePostRequest<AuthTokenRsp>($"/{ApiCredential.Version}/api/V4/AccessToken/Renew", requestParams);

                // saving token for future usage
                ApiCredential.AuthToken.Token = result;
                ApiCredential.AuthToken.SaveToken();
                ApiCredential.Token = ApiCredential.AuthToken.Token.AccessToken;
                Logger.LogDomInfo("Pelvevel authorization token renewed successfully.");
                return true;
            }
            catch (Exception)
            {
                Logger.LogDomError("Failed to renew Pelvevel authorization token.");
                throw new CollectBackupException("Failed to renew Pelvevel authorization token.");
            }
        }

        /// <summary>
        /// Reads the body again and throws InvalidTokenException only when the status is 500 and
        /// the body contains one of the four token or account messages from Constants. Otherwise it
        /// returns with no effect.
        /// </summary>
        private static async Task CheckInvalidTokenResponseAsync(HttpResponseMessage response)
        {
            var res = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            var isInvalidToken = res.Contains(Constants.InvalidToken) ||
                                 res.Contains(Constants.UnexpectedToken) ||
                                 res.Contains(Constants.RenewRequestPlacedAfterLimit) ||
                                 res.Contains(Constants.AccountDisabled);
            if (response.StatusCode == HttpStatusCode.InternalServerError && isInvalidToken)
            {
                throw new InvalidTokenException(res);
            }
        }
        #endregion
    }
}
