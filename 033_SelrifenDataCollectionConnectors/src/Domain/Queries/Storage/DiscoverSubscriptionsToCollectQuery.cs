/*
 * Query declaring a sequence of subscriptions as its result. TenantId and AzureManagementUrl are
 * required at construction; SubscriptionId is optional and stays settable afterwards.
 */
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.AzureREST.Entities;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;


public class DiscoverSubscriptionsToCollectQuery : AuthenticatedRetriableQuery, IQuery<IEnumerable<Subscription>>
{
	public required string TenantId { get; init; }
	public string? SubscriptionId { get; set; }

	public required string AzureManagementUrl { get; init; }
}
