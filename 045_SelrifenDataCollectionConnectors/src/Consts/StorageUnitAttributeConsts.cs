/*
 * Human-readable labels: the first class holds attribute names with spaces and punctuation, and
 * the second holds storage unit type names. Changing a value changes the text consumers see, not
 * just an identifier.
 */
namespace Selrifen.DataCollection.Connectors.NetApp.Infra.Consts
{
    /// <summary>
    /// Attribute display names, suitable as the name argument of
    /// ParseHelper.CreateStorageUnitAttribute.
    /// </summary>
    public static class StorageUnitAttributeConsts
    {
        public const string StorageType = "Storage Type";
        public const string StorageName = "Storage Name";
        public const string Free = "Free";
        /// <summary>
        /// GetRatio's parameters are named after these two values. It divides pre by post, rounds
        /// to two places, or returns -1.
        /// </summary>
        public const string PreComp = "Pre-Comp";
        public const string PostComp = "Post-Comp";
        public const string CompRatio = "Comp Ratio";
        public const string Encryption = "Encryption";
        public const string Model = "Model";
        public const string Serial = "Serial Number";
        public const string Version = "Software Version";
        public const string ImmutabilityStatus = "Immutability Status (Lock Enabled)";
        public const string ImmutabilityMode = "Immutability Mode";
        /// <summary>
        /// The lock labels are measured in days, the unit
        /// ParseHelper.Iso8601DurationParser.GetDurationInDays produces.
        /// </summary>
        public const string MinimumLock = "Min Lock Days";
        public const string MaximumLock = "Max Lock Days";
        public const string SvmName = "Storage Virtual Machine";
        public const string ThinProvision = "Thin Provision";
        public const string LogicalUsedCapacity = "Logical Used Capacity";
        public const string SnapshotReserveUsedCapacity = "Snapshot Reserve Used Capacity";
        public const string SnapshotReserveTotalCapacity = "Snapshot Reserve Total Capacity";
    }

    /// <summary>
    /// Type labels for the storage hierarchy. Root aggregates get a label separate from ordinary
    /// aggregates.
    /// </summary>
    public static class StorageUnitTypes
    {
        public const string Cluster = "Cluster";
        public const string Aggregate = "Aggregate";
        public const string RootAggregate = "Root Aggregate";
        public const string Volume = "Volume";
    }
}
