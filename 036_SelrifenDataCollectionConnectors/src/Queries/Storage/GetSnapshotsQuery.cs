/*
 * Requests snapshots as SnapshotsResponse, adding no fields to GetQueryBase.
 */
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;

public class GetSnapshotsQuery : GetQueryBase<SnapshotsResponse>
{
}
