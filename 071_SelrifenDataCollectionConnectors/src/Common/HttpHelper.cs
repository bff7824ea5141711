using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Polly;
using Polly.Retry;
using RestSharp;
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using InfiniGuard;
using InfiniGuard.Common;
using InfiniGuard.Dto;


namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Common
{
    public static class HttpHelper
    {
        private static readonly object _headerInitLock = new object();
        private static string _defaultUserAgent;
        private static string _defaultXSource;

        // Ensure default headers are initialized only once and cached to reduce repeated work.
        private static void EnsureDefaultHeadersInitialized(ILogger logger)
        {
            // This is a lock-free fast path. Both values are set once, under the lock, and are
            // never cleared afterwards.
            if (_defaultUserAgent != null && _defaultXSource != null)
            {
                return;
            }

            lock (_headerInitLock)
            {
                // Each value is checked again inside the lock, so concurrent first callers build
                // each header only once.
                if (_defaultUserAgent == null)
                {
                    _defaultUserAgent = Utils.BuildUserAgent(logger, null);
                }

                if (_defaultXSource == null)
                {
                    _defaultXSource = Utils.GenerateAlvizaSource("InfiniSDK-{uuid}", logger);
                }
            }
        }

        /// <summary>
        /// Creates a RestRequest configured with the appropriate session cookie, headers, and timeout.
        /// </summary>
        /// <param name="methodUrl">The API endpoint URL.</param>
        /// <param name="request">The request object containing session and timeout.</param>
        /// <returns>Configured RestRequest instance.</returns>
        public static RestRequest CreateRequest(string methodUrl, IGetQueryBase request, ILogger logger)
        {
            // Default to GET method if not specified, matching original behavior
            return CreateRequest(methodUrl, request, logger, Method.Get);
        }

        /// <summary>
        /// Creates a RestRequest configured with the appropriate session cookie, headers, and timeout,
        /// using a specified HTTP method.
        /// </summary>
        /// <param name="methodUrl">The API endpoint URL.</param>
        /// <param name="request">The request object containing session and timeout.</param>
        /// <param name="logger">The logger instance for logging.</param>
        /// <param name="method">The HTTP method to use for the request (e.g., GET, PUT).</param>
        /// <param name="userAgent">Optional userAgent.</param>
        /// <param name="sourceHeader">Optional sourceHeader</param>
        /// <returns>Configured RestRequest instance.</returns>
        public static RestRequest CreateRequest(
            string methodUrl,
            IGetQueryBase request,
            ILogger logger,
            Method method,
            string userAgent = null,
            string sourceHeader = null)
        {
            logger.LogTrace("Making {Method} request to {Url}", method, methodUrl);
            var req = new RestRequest(methodUrl, method)
            {
                Timeout = TimeSpan.FromSeconds(request.ApiTimeOut)
            };

            // Add or update JSESSIONID cookie
            if (!string.IsNullOrEmpty(request.SessionCookie))
            {
                // The cookie header is only sent when a session exists. Requests made before login
                // go out without it.
                req.AddOrUpdateHeader("Cookie", "JSESSIONID=" + request.SessionCookie);
            }

            // Add generic headers - Use AddOrUpdateHeader to prevent duplicates
            AddOrUpdateHeader(req, "Accept", "application/json");
            AddOrUpdateHeader(req, "Content-Type", "application/json");
            AddOrUpdateHeader(req, "Cache-Control", "no-cache");

            // Ensure default headers cached
            EnsureDefaultHeadersInitialized(logger);

            // Use cached defaults unless caller supplied overrides
            var effectiveUserAgent = !string.IsNullOrEmpty(userAgent) ? userAgent : _defaultUserAgent;
            var effectiveSource = !string.IsNullOrEmpty(sourceHeader) ? sourceHeader : _defaultXSource;

            // The header values are resolved before being added, so a caller override replaces the
            // cached default instead of sitting beside it.
            AddOrUpdateHeader(req, "User-Agent", effectiveUserAgent);
            AddOrUpdateHeader(req, "X-Infinidat-Source", effectiveSource);

            return req;
        }

        // Helper method to add or update an HTTP header, preventing duplicates.
        private static void AddOrUpdateHeader(RestRequest req, string name, string value)
        {
            // Remove existing header(s) with the same name first (case-insensitive check)
            foreach (var param in req.Parameters.Where(p => p.Type == ParameterType.HttpHeader && string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)).ToList())
            {
                // Matching header parameters are removed case-insensitively before the add, so
                // headers differing only in case never appear twice.
                req.Parameters.RemoveParameter(param);
            }
            // Now add the header
            req.AddOrUpdateHeader(name, value);
        }

        /// <summary>
        /// Executes an HTTP request using the provided RestClient, respecting cancellation tokens and logging errors.
        /// </summary>
        /// <typeparam name="TResponse">The type of the response data.</typeparam>
        /// <param name="client">The configured RestClient.</param>
        /// <param name="req">The RestRequest to execute.</param>
        /// <param name="logger">Logger for diagnostics.</param>
        /// <param name="cancellationToken">Cancellation token to abort requests.</param>
        /// <returns>Deserialized response data of type TResponse.</returns>
        /// <exception cref="HttpRequestException">Thrown if the request fails or response is unsuccessful.</exception>
        public static async Task<TResponse> ExecuteRequestAsync<TResponse>(
            IRestSharpHttpClient client,
            RestRequest req,
            ILogger logger,
            CancellationToken cancellationToken,
            RestSharpHttpClientExecuteOptions options = null)
            where TResponse : class
        {
            // The attempt count is taken from the request itself. Any retry behaviour belongs to
            // the client implementation.
            var restResponse = await client.ExecuteAsync(req.Attempts, req, cancellationToken, options);

            if (restResponse.IsSuccessful || restResponse.IsSuccessStatusCode)
            {
                var response = ParseJson<TResponse>(restResponse.Content);
                // Capture JSESSIONID cookie from login responses
                if (response as LoginResponse is not null && restResponse.Headers != null && typeof(TResponse) == typeof(LoginResponse))
                {
                    var setCookieHeader = restResponse.Headers.FirstOrDefault(h =>
                        h.Name != null && h.Name.Equals("Set-Cookie", StringComparison.OrdinalIgnoreCase) &&
                        h.Value != null && h.Value.ToString().Contains("JSESSIONID=", StringComparison.OrdinalIgnoreCase));

                    if (setCookieHeader != null)
                    {
                        var raw = setCookieHeader.Value.ToString();
                        // Only the first cookie segment is kept, and the cookie's attributes after
                        // ';' are dropped. Example: "JSESSIONID=abc; Path=/" becomes "abc".
                        var first = raw.Split(';')[0].Trim(); // e.g. "Set-Cookie: JSESSIONID=..." or "JSESSIONID=..."
                        var cookieVal = first;
                        int eq = first.IndexOf('=');
                        // If there is no '=' or nothing follows it, the whole segment is used as
                        // the value.
                        if (eq >= 0 && eq < first.Length - 1)
                        {
                            cookieVal = first.Substring(eq + 1);
                        }

                        var loginResponse = response as LoginResponse;
                        if (loginResponse?.Result != null)
                        {
                            loginResponse.Result.SessionCookie = cookieVal;
                            logger.LogInformation("Captured JSESSIONID cookie value.");
                        }
                    }
                }
                return response;
            }
            else if (restResponse.StatusCode == HttpStatusCode.NotFound)
            {
                // A 404 is treated as absent data and returns null without logging an error.
                return null;
            }


            logger.LogError(
                "Request failed. Status code: {StatusCode}, Error message: {ErrorMessage}, Response content: {Content}",
                restResponse.StatusCode,
                restResponse.ErrorMessage ?? "No error message available",
                restResponse.Content ?? "No content available"
            );

            if (restResponse.StatusCode == HttpStatusCode.Forbidden || 
                restResponse.StatusCode == HttpStatusCode.Unauthorized)
            {
                // Authorization failures are logged but return null instead of throwing, so
                // callers must handle null for both 401 and 403.
                return null;
            }
        
            throw new HttpRequestException(restResponse.ErrorMessage, restResponse.ErrorException, restResponse.StatusCode);
        }

        /// <summary>
        /// The listed headers are ignored by the client's execute options, and the endpoint value
        /// overrides the resource.
        /// </summary>
        public static RestSharpHttpClientExecuteOptions GetClientOptions(string endpoint)
        {
            return new RestSharpHttpClientExecuteOptions()
            {
                ResourceOverridenValue = endpoint,
                IgnoredParameters = [
                    "Cookie",
                    "Accept",
                    "Content-Type",
                    "Cache-Control",
                    "User-Agent",
                    "X-Infinidat-Source"
                ]
            };
        }

        public static T ParseJson<T>(string json)
        {
            var jsonString = json;
            // A body that starts with a quote is a JSON string that contains JSON. It is unwrapped
            // once before the typed parse. A null body throws here.
            if (jsonString.StartsWith("\""))
            {
                // Unwrap and unescape if it's a stringified JSON
                jsonString = JsonConvert.DeserializeObject<string>(jsonString) ?? string.Empty;
            }
            var pars = JsonConvert.DeserializeObject<T>(jsonString);
            return pars;
        }
    }
}
