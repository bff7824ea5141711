/*
 * Blob record pairing a nullable name with optional properties that hold the content length.
 */
namespace Selrifen.DataCollection.Connectors.AzureREST.Entities;

public class ContainerBlob
{
	public string? Name { get; set; }

	public BlobProperties? Properties { get; set; }
}

public class BlobProperties
{
	public long ContentLength { get; set; }
}
