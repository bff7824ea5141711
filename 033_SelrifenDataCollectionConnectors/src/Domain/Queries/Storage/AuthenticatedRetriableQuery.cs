/*
 * Adds a required, init-only access token to the retry-counting query base.
 */
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;


namespace Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;


public abstract class AuthenticatedRetriableQuery : RetriableQuery
{
	public required string AccessToken { get; init; }
}
