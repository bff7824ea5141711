/*
 * Share usage record: required Name and a long ShareUsageBytes value.
 */
namespace Selrifen.DataCollection.Connectors.AzureREST.Entities;


public class ShareMetric
{
	public required string Name { get; set; }

	public long ShareUsageBytes { get; set; }
}
