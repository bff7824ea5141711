/*
 * Wraps a list of ShareSsh entries, starting empty, in the same shape as
 * NFSShareSshConfigResponse.
 */
namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;

public class SMBShareSshConfigResponse
{
    public List<ShareSsh> Shares { get; set; } = [];
}
