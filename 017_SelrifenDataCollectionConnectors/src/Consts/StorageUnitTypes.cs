/*
 * Storage Type values, matching those ParseHelper writes for systems and pools.
 */
namespace Selrifen.DataCollection.Connectors.EMCUnity.Infra.Consts;

public static class StorageUnitTypes
{
    public const string System = "System";
    public const string Pool = "Storage Pool";
}
