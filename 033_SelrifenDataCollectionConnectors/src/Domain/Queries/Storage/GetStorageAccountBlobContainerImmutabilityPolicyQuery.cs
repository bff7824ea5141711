/*
 * Sealed authenticated query declaring a ContainerImmutabilityInfo result. One container is
 * located by management URL, subscription, resource group, account and container name; all five
 * are required and fixed after initialisation.
 */
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.AzureREST.Entities;
using Selrifen.DataCollection.Core.Domain;


namespace Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;


public sealed class GetStorageAccountBlobContainerImmutabilityPolicyQuery : AuthenticatedRetriableQuery, IQuery<ContainerImmutabilityInfo>
{
	public required string AzureManagementUrl { get; init; }

	public required string Subscription { get; init; }

	public required string ResourceGroupName { get; init; }

	public required string AccountName { get; init; }

	public required string ContainerName { get; init; }
}
