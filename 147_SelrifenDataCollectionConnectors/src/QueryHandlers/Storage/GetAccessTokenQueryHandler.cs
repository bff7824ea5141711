/*
 * Obtains an OAuth2 access token with the client-credentials grant. It posts the client id, secret
 * and resource as form fields to the tenant's token endpoint and returns the access_token string
 * from the JSON reply. A failure status is logged and surfaces as an HttpRequestException with the
 * response's status code, so callers receive either a token or an exception, never an empty
 * result.
 */
using System.Text.Json.Nodes;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.AzureREST.Infra.QueryHandlers.Storage;

public class GetAccessTokenQueryHandler : IRequestHandler<GetAccessTokenQuery, string>
{
    private readonly IClientFactory _clientFactory;
    private readonly ILogger<GetAccessTokenQueryHandler> _logger;
    /// <summary>
    /// The {0} placeholder is filled with TenantId after this suffix is appended to LoginUrl; e.g.
    /// LoginUrl "base/" and TenantId "t1" give "base/t1/oauth2/token".
    /// </summary>
    const string LoginUrlSuffix = "{0}/oauth2/token";

    public GetAccessTokenQueryHandler(
        ILogger<GetAccessTokenQueryHandler> logger,
        IClientFactory clientFactory)
    {
        _logger = logger;
        _clientFactory = clientFactory;
    }

    public async Task<string> Handle(GetAccessTokenQuery request, CancellationToken cancellationToken)
    {

        cancellationToken.ThrowIfCancellationRequested();

        var client = _clientFactory.CreateRestSharpClient();
        var loginUrl = string.Format(request.LoginUrl + LoginUrlSuffix, request.TenantId);
        _logger.LogTrace("Authenticating into {url}", loginUrl);
        var restRequest = new RestRequest(loginUrl, Method.Post);
        // With a POST request and GetOrPost parameters, RestSharp sends these four values as a
        // form-encoded body rather than in the query string; the trailing true asks it to encode
        // each value.
        restRequest.AddParameter("grant_type", "client_credentials", ParameterType.GetOrPost, true);
        restRequest.AddParameter("client_id", request.ClientId, ParameterType.GetOrPost, true);
        restRequest.AddParameter("client_secret", request.ClientSecret, ParameterType.GetOrPost, true);
        restRequest.AddParameter("resource", request.Resource, ParameterType.GetOrPost, true);

        // The fully formatted login URL is passed as ResourceOverridenValue, and the two
        // credential fields are listed in IgnoredParameters; how the client uses both options is
        // decided inside its ExecuteAsync.
        var restResponse = await client.ExecuteAsync(request.Attempt,
                                                    restRequest,
                                                    cancellationToken,
                                                    new RestSharpHttpClientExecuteOptions { ResourceOverridenValue = loginUrl, IgnoredParameters = ["client_id", "client_secret"] });
        if (restResponse.IsSuccessStatusCode)
        {
            var node = JsonNode.Parse(restResponse.Content!)!.AsObject();
            return node["access_token"]!.GetValue<string>();
        }
        else
        {
            _logger.LogError("Error trying to authenticate.");
            throw new HttpRequestException(restResponse.ErrorMessage, restResponse.ErrorException, restResponse.StatusCode);
        }

    }
}
