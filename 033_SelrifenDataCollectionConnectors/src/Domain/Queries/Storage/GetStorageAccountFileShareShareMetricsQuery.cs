/*
 * Authenticated query declaring one ShareMetric as its result. The share is given by account name,
 * share name and file URL, all required.
 */
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.AzureREST.Entities;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;


public class GetStorageAccountFileShareShareMetricsQuery : AuthenticatedRetriableQuery, IQuery<ShareMetric>
{
	public required string AccountName { get; init; }

	public required string ShareName{ get; init; }

	public required string FileUrl { get; init; }
}
