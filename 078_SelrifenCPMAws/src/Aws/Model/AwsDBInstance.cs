/*
 * Holds a database instance identifier and its allocated storage.
 */
namespace Selrifen.CPMAws.Aws.Model
{
    public class AwsDBInstance
    {
        public int AllocatedStorage { get; set; }
        public string DBInstanceIdentifier { get; set; }
    }
}
