using Selrifen.ManagedAPI;

namespace AwsNative
{
    /// <summary>
    /// The storage part of Plugin. S3 bucket storage is collected by the storage collection's AWS connector (034),
    /// which the 013 factory hands this plugin's settings; as with the other storage plugins the connectors wrap
    /// (DataDomain, EMCUnity, GenericStorage), the plugin itself does not collect it.
    /// </summary>
    public partial class Plugin : IStorageCollector
    {
        public void CollectStorage()
        {
            throw new NotSupportedException();
        }
    }
}
