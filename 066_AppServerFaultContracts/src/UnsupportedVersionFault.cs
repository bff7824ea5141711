/*
 * Empty data contract, so its serialized form carries no data members.
 */
namespace AppServer.FaultContracts
{
    /// <summary>
    /// Name and Namespace set the wire contract name.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "UnsupportedVersionFault", Namespace = "http://schema.vendor.example/data")]
    public class UnsupportedVersionFault
    {
    }
}
