/*
 * Attribute names that equal the literal Name strings ParseHelper assigns, so lookups by these
 * values depend on both staying identical.
 */
namespace Selrifen.DataCollection.Connectors.EMCUnity.Infra.Consts;

public static class StorageUnitAttributeConsts
{
    public const string StorageType = "Storage Type";
    public const string StorageName = "Storage Name";
    public const string Free = "Free";
    public const string PreAllocated = "Pre-Allocated";
    public const string Model = "Model";
    public const string Version = "Software Version";
    public const string Serial = "Serial Number";
}
