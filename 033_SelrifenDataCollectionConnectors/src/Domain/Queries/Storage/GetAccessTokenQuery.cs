/*
 * Query declaring a string result, with all five inputs required and init-only. It derives from
 * RetriableQuery directly, so it carries no access token of its own.
 */
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;


public class GetAccessTokenQuery : RetriableQuery, IQuery<string>
{
	public required string TenantId { get; init; }

	public required string ClientId { get; init; }

	public required string ClientSecret { get; init; }

	public required string Resource { get; init; }

	public required string LoginUrl { get; init; }
}
