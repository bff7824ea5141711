/*
 * An SSH query whose result is VersionResponse, a single optional version string; it adds no
 * fields of its own.
 */
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;
using System.Text.Json.Serialization;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh;

public class GetVersionSshQuery : GetQuerySshBase<VersionResponse>
{
}
