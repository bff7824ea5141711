/*
 * Query returning the software version and its per-node details.
 */
namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage;

public class SoftwareVersionQuery : GetQueryBase<Entities.SoftwareVersionResponse>
{
}
