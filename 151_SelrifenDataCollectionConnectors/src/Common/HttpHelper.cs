/*
 * Builds and executes the REST calls the query handlers share. CreateRequest checks the query's
 * Auth, adds one auth header chosen by AuthType and an optional tenant impersonation header, and
 * returns a RestRequest. ExecuteRequestAsync sends that request through IRestSharpHttpClient and
 * turns the response into a parsed object, null or an exception. GetClientOptions and
 * PrepareApiUrl supply the client options and base URL those calls use.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
using Microsoft.Extensions.Logging;
using RestSharp;
using System.Net;
using Cohesity;
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;

namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.Common;

public static class HttpHelper
{
    /// <summary>
    /// Requires request.Auth to be non-null. Headers are added before the request is returned, so
    /// callers only execute it.
    /// </summary>
    public static RestRequest CreateRequest(string methodUrl, IGetQueryBase request, ILogger logger)
    {        
        logger.LogTrace($"Making request to {methodUrl}");

        if (request.Auth == null)
        {
            throw new ArgumentNullException("Request doesn't have a valid Authentication.");
        }

        var req = new RestRequest(methodUrl);
        AddAuthenticationTypeHeader(req, request);
        AddTenantImpersonationHeader(req, request);
        Utils.EnsureSecurityProtocolAndValidationBypass(request.SecurityProtocol);

        return req;
    }

    private static void AddAuthenticationTypeHeader(RestRequest req, IGetQueryBase request)
    {
        switch (request?.Auth?.AuthType)
        {
            case AuthenticationType.Bearer:
                // Yields "TokenType AccessToken", such as "Bearer abc". Missing parts become empty
                // strings, and an AuthType outside these three cases adds no header.
                req.AddHeader("Authorization", $"{request?.Auth?.AccessToken?.TokenType ?? ""} {request?.Auth?.AccessToken?.AccessToken ?? ""}");
                break;
            case AuthenticationType.ApiKey:
                req.AddHeader("apiKey", $"{request?.Auth?.ApiKey ?? ""}");
                break;
            case AuthenticationType.Session:
                req.AddHeader("session-id", $"{request?.Auth.Session?.SessionId ?? ""}");
                break;
        }
    }

    private static void AddTenantImpersonationHeader(RestRequest req, IGetQueryBase request)
    {
        // The header is added only for a non-empty TenantId, so queries without one run in the
        // caller's own context.
        if (!string.IsNullOrEmpty(request?.TenantId))
        {
            req.AddHeader("X-IMPERSONATE-TENANT-ID", request.TenantId);
        }
    }

    public static async Task<TResponse> ExecuteRequestAsync<TResponse>(IRestSharpHttpClient client, RestRequest req, ILogger logger, CancellationToken cancellationToken, RestSharpHttpClientExecuteOptions options = null) where TResponse : class
    {
        RestResponse r = await client.ExecuteAsync(req.Attempts, req, cancellationToken, options);

        // Success is parsed as JSON, and 404 returns null without logging. 401 and 403 are logged
        // and return null. Every other failure is logged and thrown as HttpRequestException with
        // its status code, so callers must handle null.
        if (r.IsSuccessful || r.IsSuccessStatusCode)
        {
            return Utils.ParseJson<TResponse>(r.Content);
        }
        if (r.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }

        logger.LogError("Request failed. Status code: {StatusCode}, Error message: {ErrorMessage}, Response content: {Content}", r.StatusCode, r.ErrorMessage ?? "No error message available", r.Content ?? "No content available");

        if (r.StatusCode == HttpStatusCode.Forbidden || r.StatusCode == HttpStatusCode.Unauthorized)
        {
            return null;
        }

        throw new HttpRequestException(r.ErrorMessage, r.ErrorException, r.StatusCode);
    }

    public static RestSharpHttpClientExecuteOptions GetClientOptions(string endpoint)
    {
        // Lists the three auth header names and an empty string as IgnoredParameters and passes
        // endpoint as ResourceOverridenValue, for the client to apply.
        var clientOptions = new RestSharpHttpClientExecuteOptions()
        {
            IgnoredParameters = ["apiKey", "session-id", "Authorization", string.Empty],
            ResourceOverridenValue = endpoint
        };

        return clientOptions;
    }

    public static string PrepareApiUrl(string apiHostName, string server)
    {
        var apiUrl = (!string.IsNullOrEmpty(apiHostName) ? apiHostName : server) ?? "";
            
        var formattedApiUrl = apiUrl.TrimEnd('/');

        formattedApiUrl = new Uri((formattedApiUrl.Contains("http") ? "" : "https://") + formattedApiUrl).ToString();

        return formattedApiUrl;
    }
}
