/*
 * An SSH query yielding storage pools, adding no fields to GetQuerySshBase.
 */
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh;

public class GetStoragePoolsSshQuery: GetQuerySshBase<StoragePoolsSshResponse>
{
}
