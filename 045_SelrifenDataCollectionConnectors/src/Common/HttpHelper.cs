/*
 * Shared HTTP plumbing for the query handlers. CreateRequest builds a RestSharp request with basic
 * authentication and a timeout. ExecuteRequestAsync sends it through the client abstraction and
 * deserializes the JSON body with ParseHelper. GetClientOptions supplies per-call execute options
 * keyed by the relative endpoint. PrepareApiUrl builds the scheme-qualified base URL from
 * connector settings.
 */
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage;
using Selrifen.ManagedAPI;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.NetApp.Infra.Common
{
    public static class HttpHelper
    {
        /// <summary>
        /// The methodUrl is already the full URL, base plus endpoint. The timeout comes from the
        /// request's ApiTimeOut, in seconds.
        /// </summary>
        public static RestRequest CreateRequest(string methodUrl, IGetQueryBase request, ILogger logger)
        {
            logger.LogTrace("Making request to " + methodUrl);

            if (request.Auth == null)
            {
                // A request without Auth is rejected before any network call.
                throw new ArgumentNullException("Request doesn't have a valid Authentication.");
            }

            return new RestRequest(methodUrl)
            {
                Authenticator = new HttpBasicAuthenticator(request.Auth.Username, request.Auth.Password),
                Timeout = TimeSpan.FromSeconds(request.ApiTimeOut)
            };
        }

        public static async Task<TResponse> ExecuteRequestAsync<TResponse>(IRestSharpHttpClient client, RestRequest req, ILogger logger, CancellationToken cancellationToken, RestSharpHttpClientExecuteOptions options = null) where TResponse : class
        {
            // The request's own Attempts value is passed to the client along with the options.
            var response = await client.ExecuteAsync(req.Attempts, req, cancellationToken, options);

            // Either success flag is enough to parse the body as TResponse.
            if (response.IsSuccessful || response.IsSuccessStatusCode)
            {
                return ParseHelper.ParseJson<TResponse>(response.Content);
            }
            else
            {
                // A 404 yields null without logging, so callers must handle a null response. The
                // paging loop, for example, stops on it.
                if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    return default(TResponse);
                }

                logger.LogError("Request failed. Status code: {StatusCode}, Error message: {ErrorMessage}, Response content: {Content}", response.StatusCode, response.ErrorMessage ?? "No error message available", response.Content ?? "No content available");

                // Auth failures are logged above and then also return null instead of throwing.
                if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    return default(TResponse);
                }

                // Any other failure throws, carrying the status code and RestSharp's error
                // details.
                throw new HttpRequestException(response.ErrorMessage, response.ErrorException, response.StatusCode);
            }
        }

        /// <summary>
        /// Marks the Authorization header and empty names as ignored, and overrides the resource
        /// value with the relative endpoint. Handlers pass the endpoint here, not the full URL with
        /// query strings.
        /// </summary>
        public static RestSharpHttpClientExecuteOptions GetClientOptions(string endpoint)
        {
            return new RestSharpHttpClientExecuteOptions
            {
                IgnoredParameters = new string[] { ApiConstants.Header_Authorization, string.Empty },
                ResourceOverridenValue = endpoint
            };
        }

        /// <summary>
        /// The scheme is https only when the connector is non-null and its AccessMethod is HTTPS.
        /// Otherwise it is http.
        /// </summary>
        public static string PrepareApiUrl(global::NetApp.NetAppPlugin connector)
        {
            // A null connector falls back to http.
            var protocol = connector != null && connector.AccessMethod == global::NetApp.ENABLE_HTTPS.HTTPS ? "https://" : "http://";
            // ServerBaseEndpointUrl wins when non-empty; otherwise Server is used, or "" when both
            // are missing.
            string baseUrl = !string.IsNullOrEmpty(connector?.ServerBaseEndpointUrl) ? connector?.ServerBaseEndpointUrl ?? "" : connector?.Server ?? "";

            // Ensure the base URL ends without a trailing slash
            var apiUrl = baseUrl.TrimEnd('/');

            // Combine protocol and apiUrl to form the full URL
            apiUrl = new Uri(apiUrl.Contains("http") ? apiUrl : protocol + apiUrl).ToString();

            return apiUrl;
        }
    }
}
