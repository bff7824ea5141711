/*
 * Holds a database snapshot identifier and its allocated storage.
 */
namespace Selrifen.CPMAws.Aws.Model
{
    public class AwsDBSnapshot
    {
        public int AllocatedStorage { get; set; }
        public string DBSnapshotIdentifier { get; set; }
    }
}
