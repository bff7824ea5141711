/*
 * Builds authenticated requests for the EMC Unity REST API and runs them, following HTTP redirects
 * by hand. CreateRequest copies the session cookies and the CSRF header from the query's login
 * session onto a new request. ExecuteRequestAsync sends that request and, on each redirect, adds
 * the returned cookies and re-sends to the Location target. It then parses JSON on success,
 * returns null on 404, and logs and throws otherwise. GetClientOptions supplies execute options
 * that name the session parameters as ignored and set the resource override.
 */
using System.Net;

using RestSharp;

using global::EMCUnity.Common;

using Microsoft.Extensions.Logging;

using Selrifen.DataCollection.Connectors.EMCUnity.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Infra.Common;

public static class HttpHelper
{
    public static RestRequest CreateRequest(string methodUrl, IGetQueryBase request, ILogger logger)
    {
        logger.LogTrace("Making request to " + methodUrl);

        // The session is checked first because every cookie and header below reads from it.
        if (request.LoginSessionInfo == null)
        {
            throw new ArgumentNullException("Request doesn't have an Authentication Session.");
        }

        var req = new RestRequest(methodUrl);
        // The API URL's host becomes the cookie domain, so ApiUrl must be an absolute URI or this
        // constructor throws.
        var myUri = new Uri(request.ApiUrl!);
        var path = "/";

        req.AddCookie("mod_sec_emc", request.LoginSessionInfo.Cookies_MOD_SEC_EMC!, path, myUri.Host);
        req.AddCookie("MOD_AUTH_CAS_S", request.LoginSessionInfo.Cookies_MOD_AUTH_CAS_S!, path, myUri.Host);
        req.AddHeader("Referer", request.ApiUrl!);
        req.AddHeader("EMC-CSRF-TOKEN", request.LoginSessionInfo.Headers_EMC_CSRF_TOKEN!);
        req.AddHeader("Accept", "application/json");
        // AddOrUpdateHeader replaces an existing value instead of adding a second header with the
        // same name.
        req.AddOrUpdateHeader("X-EMC-REST-CLIENT", "true");

        return req;
    }

    public async static Task<TResponse?> ExecuteRequestAsync<TResponse>(IRestSharpHttpClient client,
        RestRequest req,
        ILogger logger,
        CancellationToken cancellationToken,
        RestSharpHttpClientExecuteOptions? options = null)
        where TResponse : class
    {
        RestResponse? response = null;

        response = await client.ExecuteAsync(req.Attempts, req, cancellationToken, options);

        //following redirects
        while (IsRedirect(response))
        {
            if (response?.Cookies != null)
            {
                foreach (Cookie cookie in response.Cookies)
                {
                    if (cookie != null)
                        req.AddCookie(cookie.Name, cookie.Value, cookie.Path, cookie.Domain);
                }
            }

            var newUri = response?.Headers?.FirstOrDefault(h => h.Name == "Location")?.Value?.ToString();
            // With no Location the loop stops and the 3xx response falls through to the failure
            // path below.
            if (string.IsNullOrEmpty(newUri))
                break;

            // Only the resource changes; the HTTP method and the other headers stay as they were.
            req.Resource = newUri;

            response = await client.ExecuteAsync(req.Attempts, req, cancellationToken, options);
        }

        if (response?.IsSuccessful == true || response?.IsSuccessStatusCode == true)
        {
            return Utils.ParseJson<TResponse>(response.Content);
        }
        else if (response?.StatusCode == HttpStatusCode.NotFound)
        {
            // A 404 means the resource is absent, so callers get null instead of an exception.
            return null;
        }

        logger.LogError("Request failed. Status code: {StatusCode}, Error message: {ErrorMessage}, Response content: {Content}",
            response?.StatusCode,
            response?.ErrorMessage ?? "No error message available",
            response?.Content ?? "No content available");

        throw new HttpRequestException(response?.ErrorMessage, response?.ErrorException, response?.StatusCode);
    }

    private static bool IsRedirect(RestResponse? response)
    {
        // Assumes the response is non-null; the first execute must have returned a response.
        return response!.StatusCode == HttpStatusCode.Moved ||
                response!.StatusCode == HttpStatusCode.Found ||
                response!.StatusCode == HttpStatusCode.RedirectMethod ||
                response!.StatusCode == HttpStatusCode.RedirectKeepVerb;
    }

    public static RestSharpHttpClientExecuteOptions GetClientOptions(string endpoint)
    {
        return new RestSharpHttpClientExecuteOptions()
        {
            IgnoredParameters = new string[] { "mod_sec_emc", "Referer", "EMC-CSRF-TOKEN", "X-EMC-REST-CLIENT" },
            ResourceOverridenValue = endpoint,
            IncludeHeaders = true
        };
    }
}
