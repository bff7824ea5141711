/*
 * Named metric with a long Total; Name is required and init-only.
 */
namespace Selrifen.DataCollection.Connectors.AzureREST.Entities;


public class StorageAccountMetric
{
	public required string Name { get; init; }

	public long Total { get; init; }
}
