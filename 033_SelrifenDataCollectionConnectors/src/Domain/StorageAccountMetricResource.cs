namespace Selrifen.DataCollection.Connectors.AzureREST.Domain;

/// <summary>
/// BlobServices is the default resource for account metrics.
/// </summary>
public enum StorageAccountMetricResource
{
	BlobServices,
	FileServices,
	QueueServices,
	TableServices,
}
