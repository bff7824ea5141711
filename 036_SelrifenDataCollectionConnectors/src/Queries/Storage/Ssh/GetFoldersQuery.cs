/*
 * An SSH query listing folders under an optional ParentPath; DepthLevel is held as a string, not a
 * number, and both default to null.
 */
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh
{
    public class GetFoldersQuery : GetQuerySshBase<FoldersResponse>
    {
        public string? ParentPath { get; set; }
        public string? DepthLevel { get; set; }
    }
}
