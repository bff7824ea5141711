/*
 * Subscription record whose Id and Name are both required and init-only.
 */
namespace Selrifen.DataCollection.Connectors.AzureREST.Entities;

public class Subscription
{
	public required string Id { get; init; }
	public required string Name { get; init; }
}
