/*
 * Immutability details whose three fields are all nullable, defaulting null.
 */
namespace Selrifen.DataCollection.Connectors.AzureREST.Entities;


public class ContainerImmutabilityInfo
{
	public bool? Enabled { get; set; }
    public string? State { get; set; }
    public int? RetentionDays { get; set; }
}
