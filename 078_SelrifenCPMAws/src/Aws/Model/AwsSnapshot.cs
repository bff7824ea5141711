/*
 * Holds a snapshot ID and an integer volume size.
 */
namespace Selrifen.CPMAws.Aws.Model
{
    public class AwsSnapshot
    {
        public int VolumeSize { get; set; }
        public string SnapshotId { get; set; }
    }
}
