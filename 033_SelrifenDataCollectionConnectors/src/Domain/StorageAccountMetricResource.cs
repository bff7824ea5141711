namespace Selrifen.DataCollection.Connectors.AzureREST.Domain;

/// <summary>
/// Blob is the default resource for account metrics.
/// </summary>
public enum StorageAccountMetricResource
{
	Blob,
	File,
	Queue,
	Table,
}
