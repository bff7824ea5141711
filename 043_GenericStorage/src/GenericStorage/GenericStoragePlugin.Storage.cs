
namespace GenericStorage;

/// <summary>
/// The storage part of GenericStoragePlugin. S3-compatible bucket storage is collected by the storage collection's
/// GenericStorage connector (084), which the 013 factory hands this plugin's settings; as with the other storage plugins
/// the connectors wrap (DataDomain, EMCUnity), the plugin itself does not collect it.
/// </summary>
public partial class GenericStoragePlugin
{
    /// <summary>
    /// The plugin and the connector read the AWS SDK's lists as never null, an empty bucket's object list being
    /// empty, as the SDK did before version 4; version 4 keeps that behind this switch.
    /// </summary>
    static GenericStoragePlugin()
    {
        Amazon.AWSConfigs.InitializeCollections = true;
    }

    public void CollectStorage()
    {
        throw new NotSupportedException();
    }
}
