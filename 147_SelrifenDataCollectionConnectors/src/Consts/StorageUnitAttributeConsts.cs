/*
 * Holds human-readable attribute names and values for describing storage: subscription and account
 * identity, region, encryption and immutability settings. Names and their allowed values sit side
 * by side, such as EncryptionType next to its CMK and Microsoft-managed texts.
 */
namespace Selrifen.DataCollection.Connectors.AzureREST.Infra.Consts
{
    public static class StorageUnitAttributeConsts
    {
        public const string SubscriptionId = "Subscription ID";
        public const string TenantId = "Tenant ID";

        public const string StorageType = "Storage Type";
        public const string StorageTypeSubscription = "Subscription";
        public const string StorageTypeAccount = "Storage Account";
        public const string Region = "Region";

        public const string StorageAccount = "Storage Name";
        public const string StorageAccountSubType = "Storage Name Sub Type";
        public const string StorageAccountCreationDate = "Storage Account Creation Date";
        public const string StorageTypeAccountContainer = "Container";
        public const string StorageTypeAccountShare = "Share";

        public const string Encryption = "Encryption";
        public const string EncryptionType = "Encryption Type";

        public const string ImmutabilityStatus = "Immutability Status (Lock Enabled)";
        public const string ImmutabilityMode = "Immutability Mode";
        public const string ImmutabilityMaxLockDays = "Max Lock Days";
        public const string ImmutabilityModeVersioning = "Versioning Enabled";


        /// <summary>
        /// This value is shaped like a provider name rather than a label. The existing comment ties
        /// it to CMK, whose display text is EncryptionTypeCMK.
        /// </summary>
        public const string EncryptionTypeKeyVault = "Microsoft.Keyvault"; // CMK
        public const string EncryptionTypeCMK = "Customer-Managed (CMK)";
        public const string EncryptionTypeMSM = "Microsoft-Managed";

        /// <summary>
        /// The encryption and immutability yes/no pairs hold the same texts, so comparing against
        /// either pair gives the same result.
        /// </summary>
        public const string EncryptionTrue = "Yes";
        public const string EncryptionFalse = "No";

        public const string ImmutabilityTrue = "Yes";
        public const string ImmutabilityFalse = "No";
    }
}
