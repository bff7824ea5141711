/*
 * Authenticated query declaring a sequence of Share as its result; account name and file URL are
 * both required.
 */
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.AzureREST.Entities;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;


public class GetStorageAccountFileSharesQuery : AuthenticatedRetriableQuery, IQuery<IEnumerable<Share>>
{
	public required string AccountName { get; init; }

	public required string FileUrl { get; init; }
}
