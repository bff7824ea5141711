/*
 * Base holding a settable Attempt counter that starts at zero.
 */
namespace Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;


public abstract class RetriableQuery
{
	public int Attempt { get; set; } = 0;
}
