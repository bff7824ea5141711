/*
 * Generic MediatR handler for the read-only queries. A subclass supplies only the relative
 * endpoint. Handle appends it to the query's ApiUrl, builds an authenticated request through
 * HttpHelper and returns the parsed response. That response is null for 401, 403 and 404, and
 * other failures throw.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.Cohesity.Infra.Common;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.QueryHandlers.Storage;

public abstract class QueryHandlerBase<TRequest, TResponse> : IRequestHandler<TRequest, TResponse> where TRequest : GetQueryBase<TResponse>, IRequest<TResponse> where TResponse : class, new()
{
    protected readonly ILogger _logger;
    protected readonly IClientFactory _clientFactory;
    public abstract string GetEndpoint();

    protected QueryHandlerBase(ILogger logger, IClientFactory httpClientFactory)
    {
        _logger = logger;
        _clientFactory = httpClientFactory;
    }

    /// <summary>
    /// Set on each Handle call to the most recent query this instance received.
    /// </summary>
    internal TRequest Request
    {
        get;
        set;
    }

    public async Task<TResponse> Handle(TRequest request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        Request = request;
        var endpoint = GetEndpoint();
        CreateRequest(request, endpoint, out var client, out var req);             
        return await HttpHelper.ExecuteRequestAsync<TResponse>(client, req, _logger, cancellationToken, HttpHelper.GetClientOptions(endpoint));
    }

    private void CreateRequest(TRequest request, string endpoint, out IRestSharpHttpClient client, out RestRequest req)
    {
        client = _clientFactory.CreateRestSharpClient();
        // Plain concatenation, so ApiUrl must end with "/" because the endpoints have no leading
        // slash.
        var methodUrl = $"{request.ApiUrl}{endpoint}";
        req = HttpHelper.CreateRequest(methodUrl, request, _logger);
    }
}
