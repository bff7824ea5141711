/*
 * Holds a result list that starts empty rather than null.
 */
namespace Selrifen.DataCollection.Connectors.AzureREST.Domain.Entities;

public class EnumerationResults<T>
{
	public List<T> Results { get; set; } = new List<T>();
}
