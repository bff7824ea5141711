/*
 * Eight storage unit kind names held as readable text; "Storage Pool" and "File System" contain a
 * space, so a comparison must match it exactly.
 */
namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.Consts
{
    public static class StorageUnitTypes
    {
        public const string Cluster = "Cluster";
        public const string Node = "Node";
        public const string Quota = "Quota";
        public const string StoragePool = "Storage Pool";
        public const string FileSystem = "File System";
        public const string Dedupe = "Dedupe";
        public const string Snapshot = "Snapshot";
        public const string Share = "Share";
    }
}
