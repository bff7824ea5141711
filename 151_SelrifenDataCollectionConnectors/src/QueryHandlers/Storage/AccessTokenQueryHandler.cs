using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.Cohesity.Infra.Common;
using Cohesity;
using MediatR;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.QueryHandlers.Storage;

public class AccessTokenQueryHandler : IRequestHandler<AccessTokenQuery, AccessTokenResponse>
{
    private readonly ILogger<AccessTokenQueryHandler> _logger;
    private readonly IClientFactory _httpClientFactory;

    public AccessTokenQueryHandler(ILogger<AccessTokenQueryHandler> logger, IClientFactory httpClientFactory)
    {
        _logger = logger;
        _httpClientFactory = httpClientFactory;
    }

    public async Task<AccessTokenResponse> Handle(AccessTokenQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        IRestSharpHttpClient client = _httpClientFactory.CreateRestSharpClient();

        var methodUrl = $"{request.ApiUrl}{ApiConstants.EndPoint_AccessToken}";
        _logger.LogTrace($"Authenticating into {methodUrl}");

        var req = new RestRequest(methodUrl, Method.Post);

        req.AddHeader("Content-Type", "application/json");
        var body = JsonConvert.SerializeObject(new { username = request.Username, password = request.Password, domain = request.Domain });
        req.AddJsonBody(body);

        var response = await client.ExecuteAsync(req.Attempts, req, cancellationToken, HttpHelper.GetClientOptions(ApiConstants.EndPoint_AccessToken));

        if (response.IsSuccessStatusCode)
        {
            return Utils.ParseJson<AccessTokenResponse>(response.Content);
        }

        _logger.LogTrace("Error trying to authenticate via access token.");

        throw new HttpRequestException(response.ErrorMessage, response.ErrorException, response.StatusCode);
    }
}
