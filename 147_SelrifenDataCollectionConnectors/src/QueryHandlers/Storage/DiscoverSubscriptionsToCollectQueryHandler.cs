/*
 * Lists the subscriptions visible to a bearer token with one call to the management endpoint's
 * subscription listing, and can keep only those in one tenant. The handler gets a RestSharp client
 * from the factory and sends a single GET with the token in the Authorization header. Each entry
 * of the JSON "value" array becomes a Subscription holding its subscriptionId and displayName. A
 * non-success status is logged and rethrown as an HttpRequestException that carries the response's
 * status code, so callers get either the list or an exception.
 */
using System.Text.Json.Nodes;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.AzureREST.Entities;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.AzureREST.Infra.QueryHandlers.Storage;

public class DiscoverSubscriptionsToCollectQueryHandler : IRequestHandler<DiscoverSubscriptionsToCollectQuery, IEnumerable<Subscription>>
{
    private readonly ILogger<DiscoverSubscriptionsToCollectQueryHandler> _logger;
    private readonly IClientFactory _clientFactory;

    /// <summary>
    /// Appended straight to AzureManagementUrl with no separator, so that URL must already end in a
    /// slash; e.g. "base/" gives "base/subscriptions?api-version=...".
    /// </summary>
    const string SubscriptionUrlSuffix = "subscriptions?api-version=2022-12-01";

    public DiscoverSubscriptionsToCollectQueryHandler(ILogger<DiscoverSubscriptionsToCollectQueryHandler> logger, IClientFactory clientFactory)
    {
        _logger = logger;
        _clientFactory = clientFactory;
    }

    public async Task<IEnumerable<Subscription>> Handle(DiscoverSubscriptionsToCollectQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var client = _clientFactory.CreateRestSharpClient();
        List<Subscription> subscriptions = [];

        var restRequest = new RestRequest($"{request.AzureManagementUrl}{SubscriptionUrlSuffix}");
        restRequest.AddOrUpdateHeader("Authorization", $"Bearer {request.AccessToken}");
        var response = await client.ExecuteAsync(request.Attempt,
                                                    restRequest,
                                                    cancellationToken,
                                                    new RestSharpHttpClientExecuteOptions { IgnoredParameters = ["Authorization"] });

        if (response.IsSuccessStatusCode)
        {
            var payload = JsonNode.Parse(response.Content!)!.AsObject();
            var nodes = payload["value"]!.AsArray();
            foreach (var node in nodes)
            {
                // A null or empty TenantId turns the filter off and keeps every entry; otherwise
                // an entry is kept only when its tenantId equals TenantId exactly, compared
                // ordinally and case-sensitively.
                if (string.IsNullOrEmpty(request.TenantId) || node!["tenantId"]!.GetValue<string>() == request.TenantId)
                {
                    subscriptions.Add(new Subscription { Id = node!["subscriptionId"]!.GetValue<string>(), Name = node!["displayName"]!.GetValue<string>() });
                }
            }
        }
        else
        {
            _logger.LogError("Error trying to list subscriptions.");
            throw new HttpRequestException(response.ErrorMessage, response.ErrorException, response.StatusCode);
        }
        return subscriptions;
    }
}
