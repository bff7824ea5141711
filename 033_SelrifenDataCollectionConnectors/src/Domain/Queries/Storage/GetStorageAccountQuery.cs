/*
 * Authenticated query declaring a sequence of StorageAccount as its result for one subscription;
 * the subscription and management URL are both required.
 */
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.AzureREST.Entities;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;

public class GetStorageAccountQuery : AuthenticatedRetriableQuery, IQuery<IEnumerable<StorageAccount>>
{
	public required string Subscription { get; init; }

	public required string AzureManagementUrl { get; init; }
}
