/*
 * An SSH query for one folder's size and capacity; FolderPath is optional and stays null unless
 * set.
 */
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh;

public class GetFolderSizeQuery : GetQuerySshBase<FolderSize>
{
    public string? FolderPath { get; set; }
}
