/*
 * FolderSize pairs a long size with a long capacity, both 0 until set.
 */
namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;

public class FolderSize
{
        public long Size { get; set; }
        public long Capacity { get; set; }

}
