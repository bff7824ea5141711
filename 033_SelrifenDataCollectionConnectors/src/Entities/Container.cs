/*
 * Container record whose only field, Name, may be null.
 */
namespace Selrifen.DataCollection.Connectors.AzureREST.Entities;

public class Container
{
	public string? Name { get; set; }
}
