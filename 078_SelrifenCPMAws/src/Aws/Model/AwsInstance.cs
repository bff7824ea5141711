/*
 * Holds an instance ID and an image ID settable only within this assembly.
 */
namespace Selrifen.CPMAws.Aws.Model
{
    public class AwsInstance
    {
        public string InstanceId { get; set; }
        public string ImageId { get; internal set; }
    }
}
