/*
 * Holds a list of folders, starting empty, each with an optional name and path and a long size.
 */
namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh
{
    public class FoldersResponse
    {
        public List<Folder> Folders { get; set; } = [];
    }
    public class Folder
    {
        public string? Name { get; set; }
        public string? Path { get; set; }
        public long Size { get; set; }
    }
}
