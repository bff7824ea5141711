/*
 * Requests storage pools as StoragePoolsResponse, adding no fields to GetQueryBase.
 */
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;

public class GetStoragePoolsQuery : GetQueryBase<StoragePoolsResponse>
{
}
