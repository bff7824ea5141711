/*
 * Lists nodes using the same ShareSsh shape as shares: name, path, size and capacity.
 */
namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;

public class NodesSshResponse
{
    public List<ShareSsh> Nodes { get; set; } = [];
}
