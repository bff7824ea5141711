/*
 * Wraps a list of ShareSsh entries, each holding an optional name and path plus a long size and
 * capacity.
 */
namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;

public class NFSShareSshConfigResponse
{
    public List<ShareSsh> Shares { get; set; } = [];
}

public class ShareSsh
{
    public string? Name { get; set; }
    public string? Path { get; set; }
    public long Size { get; set; }
    public long Capacity { get; set; }
}
