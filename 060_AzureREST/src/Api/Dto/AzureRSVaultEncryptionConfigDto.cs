namespace AzureREST.Api.Dto
{
    /// <summary>
    /// Represents the encryption configuration settings.
    /// </summary>
    public class AzureRSVaultEncryptionConfigDto : BaseAzureResourceDto
    {
        /// <summary>
        /// Settings are kept as the strings returned and are not interpreted here.
        /// </summary>
        public AzureVaultEncryptionConfigPropertiesDto Properties { get; set; }


    }

    /// <summary>
    /// Represents the encryption configuration properties.
    /// </summary>
    public sealed class AzureVaultEncryptionConfigPropertiesDto
    { 
        public string EncryptionAtRestType { get; set; }
        public string InfrastructureEncryptionState { get; set; }
        /// <summary>
        /// May be empty when the vault does not use a key URI; nothing here checks it.
        /// </summary>
        public string KeyUri { get; set; }
        public string LastUpdateStatus { get; set; }
        public string SubscriptionId { get; set; }
    }
}
