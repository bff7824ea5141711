/*
 * Query whose result is a page of volume records.
 */
namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage;

public class VolumeStorageQuery : GetQueryBase<Entities.VolumeStorageResponse>
{
}
