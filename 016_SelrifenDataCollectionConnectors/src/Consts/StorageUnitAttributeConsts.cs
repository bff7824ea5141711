/*
 * Holds the display names of storage unit attributes and the two storage type values. The strings
 * match the literals that ParseHelper writes into StorageUnitAttribute.Name and Value.
 */
namespace Selrifen.DataCollection.Connectors.DataDomain.Infra.Consts
{
    /// <summary>
    /// Each value must match the corresponding ParseHelper literal exactly, character for
    /// character.
    /// </summary>
    public static class StorageUnitAttributeConsts
    {
        public const string StorageType = "Storage Type";
        public const string StorageName = "Storage Name";
        public const string PreComp = "Pre-Comp";
        public const string PostComp = "Post-Comp";
        public const string CompressionFactor = "Comp Ratio";
        public const string Cleanable = "Cleanable";
        public const string ImmutabilityStatus = "Immutability Status (Lock Enabled)";
        public const string ImmutabilityMode = "Immutability Mode";
        public const string MinimumLock = "Min Lock Days";
        public const string MaximumLock = "Max Lock Days";
        public const string Encryption = "Encryption";
        public const string Model = "Model";
        public const string Serial = "Serial Number";
        public const string Version = "Software Version";
        public const string EOSL = "EOSL";
    }

    /// <summary>
    /// The values written to the "Storage Type" attribute for Tier 1 and Tier 2 units.
    /// </summary>
    public static class StorageUnitTypes
    {
        public const string Appliance = "Appliance";
        public const string MTree = "MTree";
    }
}
