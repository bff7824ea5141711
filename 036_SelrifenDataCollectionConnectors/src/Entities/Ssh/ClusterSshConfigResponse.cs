/*
 * Holds a cluster name and four long capacity figures; unlike the REST entities, it carries no
 * JSON key attributes.
 */
namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;

public class ClusterSshConfigResponse
{
    public string? Name { get; set; }
    public long Total { get; set; }
    public long Used { get; set; }
    public long Available { get; set; }
    public long UsedVHS { get; set; }


}
