/*
 * Share record with a nullable name and optional properties that hold a Quota value.
 */
namespace Selrifen.DataCollection.Connectors.AzureREST.Entities;


public class Share
{
	public string? Name { get; set; }

	public ShareProperties? Properties { get; set; }
}

public class ShareProperties
{
	public long Quota { get; set; }
}
