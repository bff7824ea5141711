/*
 * Builds authenticated GET requests for the storage API and runs them through an
 * IRestSharpHttpClient, turning the JSON body of a successful response into the requested type.
 * QueryHandlerBase calls CreateRequest, then ExecuteRequestAsync with options from
 * GetClientOptions, and the token header is read from the query's Auth session.
 */
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;
using MediatR;
using RestSharp;
using System.Net;
using System.Net.Http;
using DataDomain.Common;

namespace Selrifen.DataCollection.Connectors.DataDomain.Infra.Common;

public static class HttpHelper
{
    public static RestRequest CreateRequest(string methodUrl, IGetQueryBase request, ILogger logger)
    {
        logger.LogTrace("Making request to " + methodUrl);

        // A query without an auth session fails here, before any request object is built.
        if (request.Auth == null)
        {
            throw new ArgumentNullException("Request doesn't have an Authentication Session.");
        }

        var req = new RestRequest(methodUrl, Method.Get)
                    .AddHeader("X-DD-AUTH-TOKEN", request?.Auth?.Headers_X_DD_AUTH_TOKEN ?? "");

        Utils.EnsureSecurityProtocolAndValidationBypass(request.SecurityProtocol);

        return req;
    }

    public static async Task<TResponse> ExecuteRequestAsync<TResponse>(IRestSharpHttpClient client, RestRequest req, ILogger logger, CancellationToken cancellationToken
        , RestSharpHttpClientExecuteOptions? options = null)
        where TResponse : class
    {
        RestResponse res = await client.ExecuteAsync(req.Attempts, req, cancellationToken, options);

        if (res.IsSuccessful || res.IsSuccessStatusCode)
        {
            return Utils.ParseJson<TResponse>(res.Content);
        }

        // A 404 yields null rather than an exception, since TResponse is a reference type, so
        // callers get no result instead of an error; any other failed status is logged and thrown
        // below with its status code.
        if (res.StatusCode == HttpStatusCode.NotFound)
        {
            return default;
        }

        logger.LogError("Request failed. Status code: {StatusCode}, Error message: {ErrorMessage}, Response content: {Content}"
            , res.StatusCode, res.ErrorMessage ?? "No error message available", res.Content ?? "No content available");
        throw new HttpRequestException(res.ErrorMessage, res.ErrorException, res.StatusCode);
    }

    /// <summary>
    /// The auth header name and an empty string are listed as ignored parameters, and the relative
    /// endpoint is passed as the resource override for the client.
    /// </summary>
    public static RestSharpHttpClientExecuteOptions GetClientOptions(string endpoint)
    {
        return new RestSharpHttpClientExecuteOptions
        {
            IgnoredParameters = ["X-DD-AUTH-TOKEN", string.Empty],
            ResourceOverridenValue = endpoint
        };
    }
}
