using System.Collections.Generic;


namespace AzureREST.Api.Dto
{
    /// <summary>
    /// Gets list of backup policies resource in a Recovery Services vault
    /// Corresponds to /api/RSV/GetBackupPolicyList
    /// </summary>
    public class RsvBackupPolicyDto
    {
        public string id { get; set; }
        public string name { get; set; }
        public string type { get; set; }

        /// <summary>
        /// Gets or sets resource properties.
        /// Correspons to API: Microsoft.RecoveryServices/vaults/backupPolicies?api-version=2023-06-10
        /// </summary>    

        public RsvBackupPolicyDtoProp properties { get; set; }

        /// <summary>
        /// True only when a vault retention exists and a run frequency is set; either missing gives
        /// false. The null-conditionals make missing properties return false instead of throwing.
        /// </summary>
        public bool HasVaultPolicy() {
            return this.properties?.vaultRetentionPolicy?.vaultRetention != null 
                && !string.IsNullOrEmpty(this.properties?.schedulePolicy?.scheduleRunFrequency);
        }
    }

    public class RsvBackupPolicyDtoProp
    {
        public string backupManagementType { get; set; }
        public string workLoadType { get; set; }
        public PolicySettings settings { get; set; }
        public Schedulepolicy schedulePolicy { get; set; }
        public Retentionpolicy retentionPolicy { get; set; }
        public List<Subprotectionpolicy> subProtectionPolicy { get; set; }
        public int? protectedItemsCount { get; set; }
        public VaultRetentionPolicy vaultRetentionPolicy { get; set; }
    }
}
