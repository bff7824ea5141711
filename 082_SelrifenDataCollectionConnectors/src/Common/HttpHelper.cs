/*
 * Builds and sends authenticated GET requests to the storage REST API and turns the replies into
 * typed results. CreateRequest attaches the query's session id and CSRF token as host-scoped
 * cookies plus matching headers. ExecuteRequestAsync sends the request through the injected client
 * and parses the JSON body on success. GetClientOptions lists those same four parameter names as
 * IgnoredParameters, sets a resource override, and is meant to be passed as the optional options
 * argument.
 */
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;
using PowerScaleOneFS.Common;
using RestSharp;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.Common
{
    public static class HttpHelper
    {
        public static RestRequest CreateRequest(string methodUrl, IGetQueryBase request, ILogger logger)
        {
            logger.LogTrace("Making request to " + methodUrl);
            // Checked before anything is built, so a query without a session fails here rather
            // than with a null reference further down.
            if (request.AuthSession == null)
            {
                throw new ArgumentNullException("Request doesn't have an Authentication Session.");
            }
            var req = new RestRequest(methodUrl, Method.Get);
            var apiUrl = new Uri(request.ApiUrl);
            var resource = "/";
            // Both cookies are bound to the API host and the root path "/".
            req.AddCookie("isisessid", request.AuthSession.SessionId, resource, apiUrl.Host);
            req.AddCookie("isicsrf", request.AuthSession.CsrfToken, resource, apiUrl.Host);
            req.AddHeader("Referer", request.ApiUrl);
            // The CSRF token is sent twice: once as the isicsrf cookie and once in this header.
            req.AddHeader("X-CSRF-Token", request.AuthSession.CsrfToken);

            return req;
        }

        public static async Task<TResponse> ExecuteRequestAsync<TResponse>(IRestSharpHttpClient client, RestRequest req, ILogger logger, CancellationToken cancellationToken, RestSharpHttpClientExecuteOptions options = null)
        {            
            var response = await client.ExecuteAsync(req.Attempts, req, cancellationToken, options);
            if (response.IsSuccessful || response.IsSuccessStatusCode)
            {
                return Utils.ParseJson<TResponse>(response.Content);
            }
            else if (response.Content != null && response.Content.Contains("Privilege check failed"))
            {
                logger.LogTrace("Error making request. " + response.Content);
                return default(TResponse);
            }
            logger.LogTrace("Error making request.");
            // Any other failure throws, carrying the client's error message, inner exception and
            // status code.
            throw new HttpRequestException(response.ErrorMessage, response.ErrorException, response.StatusCode);
        }


        public static RestSharpHttpClientExecuteOptions GetClientOptions(string endpoint)
        {
            return new RestSharpHttpClientExecuteOptions()
            {
                IgnoredParameters = ["isisessid", "isicsrf", "Referer", "X-CSRF-Token"],
                ResourceOverridenValue = endpoint
            };
        }        
    }
}
