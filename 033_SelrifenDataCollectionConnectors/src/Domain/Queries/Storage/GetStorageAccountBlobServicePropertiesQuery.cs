/*
 * Authenticated query declaring BlobServiceProperties as its result. The account is located by
 * management URL, subscription, resource group and account name, each required and init-only.
 */
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.AzureREST.Entities;
using Selrifen.DataCollection.Core.Domain;


namespace Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;


public class GetStorageAccountBlobServicePropertiesQuery : AuthenticatedRetriableQuery, IQuery<BlobServiceProperties>
{
	public required string AzureManagementUrl { get; init; }

	public required string Subscription { get; init; }

	public required string ResourceGroupName { get; init; }
	
	public required string AccountName { get; init; }
}
