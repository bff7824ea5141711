/*
 * Holds a file system's name and a size that may be null.
 */
namespace Selrifen.CPMAws.Aws.Model
{
    public class AwsFileSystemDescription
    {
        public long? FileSystemSize { get; set; }
        public string Name { get; set; }
    }
}
