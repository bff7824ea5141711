/*
 * Attribute names for storage units, kept as string constants so every caller uses the same
 * spelling when setting an attribute Name.
 */
namespace Selrifen.DataCollection.Connectors.GenericStorage.Infra
{
    public static class StorageUnitAttributeConsts
    {
        public const string BucketCount = "Bucket Count";
        public const string StorageType = "Storage Type";
        public const string StorageName = "Storage Name";
        public const string Free = "Free";
        public const string Encryption = "Encryption";
        /// <summary>
        /// This name includes a note in parentheses, so matching on it needs the full text.
        /// </summary>
        public const string ImmutabilityStatus = "Immutability Status (Lock Enabled)";
        public const string ImmutabilityMode = "Immutability Mode";
        public const string AccountId = "Account Id";
        public const string Region = "Region";
        public const string CreationDate = "Creation Date";
    }
}
