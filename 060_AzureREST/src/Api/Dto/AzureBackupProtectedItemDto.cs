/*
 * Models a protected item from Azure Backup and derives the names used to identify it. The client
 * name is chosen by the item's parent type, and the pool and volume names come from the container
 * and friendly names with opposite fallbacks. The property types below hold the item's status,
 * health and recovery point details.
 */
namespace AzureREST.Api.Dto
{
    public class AzureBackupProtectedItemDto : BaseAzureResourceDto
    {
        public ProtectedItemPropertiesDto properties { get; set; }

        public string BackupClientName
        {
            get
            {
                // The parent type is lowercased and matched by substring, so any casing matches,
                // as does any longer type string that contains the availability group name. The
                // result is the parent name lowercased.
                if (this.properties?.parentType?.ToLower()?.Contains("AzureVmWorkloadSQLAvailabilityGroup".ToLower()) ?? false)
                {
                    return this.properties.parentName.ToLower();
                }
                else if (this.properties?.parentType?.ToLower()?.Contains("AzureVmWorkloadSQLInstance".ToLower()) ?? false)
                {
                    string serverName = string.Empty;
                    if (!string.IsNullOrEmpty(this.properties?.containerName))
                    {
                        // Keeps the text after the last semicolon, so container a;b;srv01 gives
                        // srv01. With no semicolon, LastIndexOf returns -1 and the whole name is
                        // kept.
                        int firstIndex = this.properties.containerName.LastIndexOf(';');
                        serverName = this.properties.containerName.Substring(firstIndex + 1);
                    }
                    else
                    {
                        serverName = this.properties.serverName;
                    }

                    // Builds server, backslash, instance, lowercased: srv01 with parent
                    // MSSQLSERVER gives srv01\mssqlserver.
                    return $"{serverName}\\{this.properties.parentName}".ToLower();
                }
                else if (this.properties?.protectedItemType == "MabFileFolderProtectedItem")
                {
                    return this.properties?.containerName;
                }

                // Every other item falls back to the friendly name, and a null properties object
                // gives null.
                return this.properties?.friendlyName;
            }
        }

        public string MediaPoolName
        {
            get
            {
                // Prefers the container name, while MediaVolumeName prefers the friendly name.
                // Both return null only when both source names are null or properties is null.
                return this.properties?.containerName ?? this.properties?.friendlyName;
            }
        }

        public string MediaVolumeName
        {
            get
            {
                return this.properties?.friendlyName ?? this.properties?.containerName;
            }
        }
    }

    public class ProtectedItemPropertiesDto
    {
        public string friendlyName { get; set; }
        public string serverName { get; set; }
        public string parentName { get; set; }
        public string virtualMachineId { get; set; }
        public string protectionStatus { get; set; }
        public string protectionState { get; set; }
        public string healthStatus { get; set; }
        public HealthDetail[] healthDetails { get; set; }
        public string lastBackupStatus { get; set; }
        public string lastBackupTime { get; set; }
        public string protectedItemDataId { get; set; }
        public string protectedItemType { get; set; }
        public string backupManagementType { get; set; }
        public string workloadType { get; set; }
        public string containerName { get; set; }
        public string sourceResourceId { get; set; }
        public string policyId { get; set; }
        public string policyName { get; set; }
        public string lastRecoveryPoint { get; set; }
        public string backupEngineName { get; set; }
        public ProtectedItemExtendedInfo extendedInfo { get; set; }
        public string parentType { get; set; }
    }

    public class ProtectedItemExtendedInfo
    {
        /// <summary>
        /// protected is a C# keyword, so the JSON key is mapped onto isProtected.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("protected")]
        public bool isProtected { get; set; }
        public bool isPresentOnCloud { get; set; }
        public string lastRefreshedAt { get; set; }
        public string oldestRecoveryPoint { get; set; }
        public int recoveryPointCount { get; set; }
        public string onPremiseOldestRecoveryPoint { get; set; }
        public string onPremiseLatestRecoveryPoint { get; set; }
        public int onPremiseRecoveryPointCount { get; set; }
        public bool isCollocated { get; set; }
        public string protectionGroupName { get; set; }

        /// <summary>
        /// Storage sizes arrive as strings and are not converted here.
        /// </summary>
        public string diskStorageUsedInBytes { get; set; }
        public string totalDiskStorageSizeInBytes { get; set; }
    }

    public class HealthDetail
    {
        public int? code { get; set; }
        public string title { get; set; }
        public string message { get; set; }
        public string[] recommendations { get; set; }
    }
}
