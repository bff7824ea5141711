/*
 * Authenticated query declaring StorageAccountMetric results. StorageAccountId and
 * AzureManagementUrl are required yet stay settable afterwards; Resource is init-only and defaults
 * to Blob if omitted.
 */
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.AzureREST.Entities;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;


public class GetStorageAccountMetricsQuery : AuthenticatedRetriableQuery, IQuery<IEnumerable<StorageAccountMetric>>
{
	public required string StorageAccountId { get; set; }

	public StorageAccountMetricResource Resource { get; init; } = StorageAccountMetricResource.Blob;

	public required string AzureManagementUrl { get; set; }
}
