/*
 * Per-container figures: required Name plus Used and ObjectCount, both long.
 */
namespace Selrifen.DataCollection.Connectors.AzureREST.Entities;

public class ContainerMetric
{
	public required string Name { get; set; }

	public long Used { get; set; }

	public long ObjectCount { get; set; }
}
