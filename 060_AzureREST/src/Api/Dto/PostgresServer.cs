/*
 * Holds PostgreSQL server backup data and Recovery Services vault data, including the vault's
 * security, redundancy and restore settings. Short-term and long-term backup records share a name,
 * id and type shape, each with its own properties. GetResourceGroupName is the only logic: it
 * scans the vault id's path segments for the resource group name.
 */
namespace AzureREST.Api.Dto
{
    public class PostgresServerDto : BaseAzureResourceDto
    {
        public PostgresServerProperties properties { get; set; }
    }

    public class PostgresServerProperties
    {
        /// <summary>
        /// A public field rather than a property. A serializer binds it only if it includes public
        /// fields, which Newtonsoft.Json does by default.
        /// </summary>
        public PostgresServerBackup backup;
    }

    public class PostgresServerBackup
    {
        /// <summary>
        /// Stays 0 when absent, since the type is not nullable.
        /// </summary>
        public int backupRetentionDays { get; set; }
    }

    /// <summary>
    /// Flexible PostgreSQL STR backup properties
    /// </summary>
    public class PostgresStrBackupProperties
    {
        public string backupType { get; set; }
        public string source { get; set; }
        /// <summary>
        /// Kept as the raw string from the response; callers must parse it themselves.
        /// </summary>
        public string completedTime { get; set; }
    }

    /// <summary>
    /// Flexible PostgreSQL STR backup DTO containing properties
    /// </summary>
    public class PostgresStrBackupDto
    {
        public string name { get; set; }
        public string id { get; set; }
        public string type { get; set; }
        public PostgresStrBackupProperties properties { get; set; }
    }

    /// <summary>
    /// Single Flexible PostgreSQL LTR backup
    /// </summary>
    public class PostgresLtrBackupDto
    {
        public string name { get; set; }
        public string id { get; set; }
        public string type { get; set; }
        public PostgresLtrBackupProperties properties { get; set; }
    }

    /// <summary>
    /// Represents a vault.
    /// </summary>
    public class AzureRecoveryServicesVaultDto : BaseAzureResourceDto
    {
        /// <summary>
        /// Filled from the vault's properties object, which holds security, redundancy and restore
        /// settings.
        /// </summary>
        public AzureRecoveryServicesVaultPropertiesDto Properties { get; set; }

        /// <summary>
        /// This method parses the resourceId to generate the resource group name.
        /// Since valut id  is of type /subscriptions/14445445-3333-333-555-44/resourcegroups/rgOne/providers/microsoft.recoveryservices/vaults/myvault1, you can extract /rgOne/.
        /// This works when the vault belongs to subscription scope.
        /// </summary>
        /// <returns>Returns the resource group name.</returns>
        public string GetResourceGroupName()
        {
            // Splitting on '/' gives an empty first segment for a leading slash, and the empty
            // check skips it. Example: "/subscriptions/s/resourceGroups/rg1/providers/p/vaults/v"
            // splits into "", "subscriptions", "s", "resourceGroups" and "rg1"... The match comes
            // at index 3, so the method returns "rg1".
            string[] idParts = this.id.Split('/');
            string resourceGroup = string.Empty;

            if (idParts != null && idParts.Length > 0)
            {
                for (int i = 0; i < idParts.Length; i++)
                {
                    // The match ignores case, so lowercase "resourcegroups" ids work too. The i +
                    // 1 bound stops a trailing "resourceGroups" segment from reading past the end.
                    if (!string.IsNullOrEmpty(idParts[i]) && string.Compare(idParts[i], AzureRecoveryServicesVaultDto.resourceGroupsPrefix, ignoreCase: true) == 0 && i + 1 < idParts.Length)
                    {
                        resourceGroup = idParts[i + 1];
                        break;
                    }
                }
            }

            // Empty when no segment matches, for example an id with no resourceGroups part.
            return resourceGroup;
        }


        /// <summary>
        /// The segment name that GetResourceGroupName compares against.
        /// </summary>
        private static string resourceGroupsPrefix = "resourceGroups";
    }

    /// <summary>
    /// Represents the vault properties.
    /// </summary>
    public sealed class AzureRecoveryServicesVaultPropertiesDto
    {
        public string ProvisioningState { get; set; }
        public string PrivateEndpointStateForBackup { get; set; }
        public string PrivateEndpointStateForSiteRecovery { get; set; }
        public string BackupStorageVersion { get; set; }
        public AzureSecuritySettingsDto SecuritySettings { get; set; }
        public AzureRedundancySettingsDto RedundancySettings { get; set; }
        public string SecureScore { get; set; }
        public string BcdrSecurityLevel { get; set; }
        public string PublicNetworkAccess { get; set; }
        public AzureRestoreSettingsDto RestoreSettings { get; set; }
    }

    public sealed class AzureSecuritySettingsDto
    {
        public ImmutabilitySettingsDto ImmutabilitySettings { get; set; }
        public SoftDeleteSettingsDto SoftDeleteSettings { get; set; }
        public string MultiUserAuthorization { get; set; }
    }

    public sealed class ImmutabilitySettingsDto
    {
        public string State { get; set; }
    }

    public sealed class SoftDeleteSettingsDto
    {
        /// <summary>
        /// Nullable, so a missing retention period stays null instead of reading as 0 days.
        /// </summary>
        public int? SoftDeleteRetentionPeriodInDays { get; set; }
        public string SoftDeleteState { get; set; }
        public string EnhancedSecurityState { get; set; }
    }

    public sealed class AzureRedundancySettingsDto
    {
        public string StandardTierStorageRedundancy { get; set; }
        public string CrossRegionRestore { get; set; }
    }

    public sealed class AzureRestoreSettingsDto
    {
        public CrossSubscriptionRestoreSettingsDto CrossSubscriptionRestoreSettings { get; set; }
    }

    public sealed class CrossSubscriptionRestoreSettingsDto
    {
        public string CrossSubscriptionRestoreState { get; set; }
    }

}
