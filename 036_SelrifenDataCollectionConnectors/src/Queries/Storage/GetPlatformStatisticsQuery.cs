/*
 * Declares GetPlatformLatestVersionQuery, which yields a PlatformLatestVersionResponse and adds no
 * fields.
 */
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;

public class GetPlatformLatestVersionQuery : GetQueryBase<PlatformLatestVersionResponse>
{
}
