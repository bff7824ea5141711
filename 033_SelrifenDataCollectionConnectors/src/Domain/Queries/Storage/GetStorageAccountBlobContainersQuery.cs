/*
 * Authenticated query declaring a sequence of Container as its result; account name and blob URL
 * are both required.
 */
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.AzureREST.Entities;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;


public class GetStorageAccountBlobContainersQuery : AuthenticatedRetriableQuery, IQuery<IEnumerable<Container>>
{
	public required string AccountName { get; init; }

	public required string BlobUrl { get; init; }
}
