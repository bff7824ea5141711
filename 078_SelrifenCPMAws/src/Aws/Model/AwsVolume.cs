/*
 * Holds a volume ID and its integer size.
 */
namespace Selrifen.CPMAws.Aws.Model
{
    public class AwsVolume
    {
        public int Size { get; set; }
        public string VolumeId { get; set; }
    }
}
