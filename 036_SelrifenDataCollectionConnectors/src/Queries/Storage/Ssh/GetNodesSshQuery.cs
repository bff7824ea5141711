/*
 * An SSH query yielding NodesSshResponse, adding no fields to GetQuerySshBase.
 */
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh;

public class GetNodesSshQuery: GetQuerySshBase<NodesSshResponse>
{
}
