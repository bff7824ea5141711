/*
 * Values of the Storage Type attribute; the protection group value is a string.Format template.
 */
namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.Consts;

public static class StorageUnitTypes
{
    public const string Cluster = "Cluster";
    
    public const string ProtectionGroup = "Protection Group: {0}";
    
    public const string StorageDomain = "Storage Domain";
}
