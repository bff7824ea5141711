/*
 * Logs in by posting a username and password as JSON to the users login endpoint. It overrides the
 * base Handle because this call is a POST with a body rather than a GET with query strings. The
 * response is deserialized into a LoginResponse by the shared HTTP helper.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Common;
using global::InfiniGuard.Common;
using global::InfiniGuard.Dto;
using MediatR;
using Microsoft.Extensions.Logging;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.QueryHandlers.Storage;

public sealed class LoginQueryHandler(
    ILogger<LoginQueryHandler> logger, 
    IClientFactory httpClientFactory) 
: QueryHandlerBase<LoginQuery, LoginResponse>(logger, httpClientFactory)
{
    public override string GetEndpoint() => "/api/rest/users/login";

    public override Dictionary<string, string> GetQueryStrings() => [];


    /// <summary>
    /// Replaces the base flow. It builds the URL the same way, but passes Method.Post to the
    /// request helper and adds no query strings.
    /// </summary>
    public override async Task<LoginResponse> Handle(LoginQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        // Stores the request on the handler, just as the base Handle does, so members reading
        // Request see the current query.
        Request = request;

        var endpoint = GetEndpoint();
        var fullUrl = request.ApiUrl + endpoint;
        var client = _clientFactory.CreateRestSharpClient();
        var req = HttpHelper.CreateRequest(fullUrl, request, _logger, Method.Post);

        // Credentials are checked before anything is sent, so a query without Auth fails with
        // InfiniGuardException and makes no network call.
        if (request?.Auth == null)
        {
            throw new InfiniGuardException("No authentication credentials provided");
        }

        // Only the username and password fields are serialized into the body, as an anonymous
        // object.
        req.AddJsonBody(new
        {
            username = request.Auth.Username,
            password = request.Auth.Password
        });

        // Client options are looked up by endpoint path, so this login path gets its own entry in
        // the helper's lookup.
        var clientOptions = HttpHelper.GetClientOptions(endpoint);
        return await HttpHelper.ExecuteRequestAsync<LoginResponse>(client, req, _logger, cancellationToken, clientOptions);
    }
}
