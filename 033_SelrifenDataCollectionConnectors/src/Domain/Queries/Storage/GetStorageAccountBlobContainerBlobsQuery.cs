/*
 * Authenticated query declaring a sequence of ContainerBlob as its result. The container is given
 * by account name, container name and blob URL, all required.
 */
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.AzureREST.Entities;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;


public class GetStorageAccountBlobContainerBlobsQuery : AuthenticatedRetriableQuery, IQuery<IEnumerable<ContainerBlob>>
{
	public required string AccountName { get; init; }

	public required string ContainerName { get; init; }

	public required string BlobUrl { get; init; }
}
