/*
 * An SSH query returning FolderSize, the same result type as GetFolderSizeQuery; FolderPath
 * defaults to null.
 */
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh;

public class GetQuotaSizeQuery : GetQuerySshBase<FolderSize>
{
    public string? FolderPath { get; set; }
}
