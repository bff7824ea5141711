/*
 * Requests the deduplication summary as a DedupeResponse, adding no fields to GetQueryBase.
 */
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;
public class GetDedupeQuery : GetQueryBase<DedupeResponse>
{
}
