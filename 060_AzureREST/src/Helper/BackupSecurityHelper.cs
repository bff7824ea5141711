/*
 * Derives nullable "encrypted" and "immutable" flags for backups from Azure resource data: a
 * vault's encryption config, a vault's immutability settings and a storage account's per-service
 * encryption settings. The two encryption methods return only true or null and never false, so
 * null means "not known" rather than "not encrypted". BuildStorageSecurityDictionary turns a
 * storage account list into a cache keyed by account name, ignoring case. FindSecurityInfo then
 * looks a backup job up in such a cache. For a web app job with a storage account name it uses
 * that name, and otherwise it uses the vault name.
 */
using AzureREST.Api.Dto;
using System;
using System.Collections.Generic;

namespace AzureREST.Helper
{
    public static class BackupSecurityHelper
    {
        /// <summary>
        /// Returns true only when the encryption-at-rest type is one of three recognised values,
        /// compared ignoring case. For example, "customermanaged" gives true, while "None" or any
        /// other text gives null.
        /// </summary>
        public static bool? GetEncryptedFlagFromConfig(AzureRSVaultEncryptionConfigDto vaultEncryptionConfigDto)
        {
            // The null-conditional covers both a null config and null Properties in one test.
            if (vaultEncryptionConfigDto?.Properties == null) return null;
            string encryptionAtRestType = vaultEncryptionConfigDto.Properties.EncryptionAtRestType;
            if (string.IsNullOrEmpty(encryptionAtRestType)) return null;
            if (encryptionAtRestType.Equals("MicrosoftManaged", StringComparison.OrdinalIgnoreCase) ||
                encryptionAtRestType.Equals("CustomerManaged", StringComparison.OrdinalIgnoreCase) ||
                encryptionAtRestType.Equals("PlatformManaged", StringComparison.OrdinalIgnoreCase)) return true;
            return null;
        }

        /// <summary>
        /// Walks Properties, then SecuritySettings, then ImmutabilitySettings, then State, and
        /// returns null at the first missing link. "Disabled" maps to false, while both "Unlocked"
        /// and "Locked" map to true, so the result cannot tell those two apart. Any other state
        /// gives null.
        /// </summary>
        public static bool? GetImmutableFlagFromVault(AzureRecoveryServicesVaultDto? vault)
        {
            if (vault == null) return null;
            var props = vault.Properties;
            if (props == null) return null;
            var secSettings = props.SecuritySettings;
            if (secSettings == null) return null;
            var immut = secSettings.ImmutabilitySettings;
            if (immut == null) return null;
            string? state = immut.State;
            if (string.IsNullOrEmpty(state)) return null;
            if (string.Equals(state, "Disabled", StringComparison.OrdinalIgnoreCase)) return false;
            if (string.Equals(state, "Unlocked", StringComparison.OrdinalIgnoreCase)) return true;
            if (string.Equals(state, "Locked", StringComparison.OrdinalIgnoreCase)) return true;
            return null;
        }

        /// <summary>
        /// Reports true when at least one of the blob, file, queue or table services has enabled
        /// set to true. A service whose enabled value is unset counts as not enabled. If no service
        /// qualifies, the result is null rather than false.
        /// </summary>
        public static bool? GetEncryptedFlagFromStorageAccount(StorageAccountDto storageAccount)
        {
            if (storageAccount == null || storageAccount.properties == null || storageAccount.properties.encryption == null || storageAccount.properties.encryption.services == null) return null;
            var services = storageAccount.properties.encryption.services;
            bool any = false;
            // strictly use ARM properties only: encrypted = true if blob/file/queue/table services enabled
            if (services.blob != null && services.blob.enabled.HasValue && services.blob.enabled.Value) any = true;
            // Once one service has matched, the !any guards skip the remaining checks; the result
            // is the same either way.
            if (!any && services.file != null && services.file.enabled.GetValueOrDefault()) any = true;
            if (!any && services.queue != null && services.queue.enabled.GetValueOrDefault()) any = true;
            if (!any && services.table != null && services.table.enabled.GetValueOrDefault()) any = true;
            if (!any) return null;
            return true;
        }

        /// <summary>
        /// The case-insensitive comparer lets a lookup for "MyAcct" find an entry stored as
        /// "myacct". A null list yields an empty dictionary rather than null.
        /// </summary>
        public static Dictionary<string, BackupSecurityInfo> BuildStorageSecurityDictionary(List<StorageAccountDto> accounts)
        {
            var dict = new Dictionary<string, BackupSecurityInfo>(StringComparer.OrdinalIgnoreCase);
            if (accounts == null) return dict;
            foreach (var sa in accounts)
            {
                // immutable is vault-level only; do not compute from storage account
                bool? encrypted = GetEncryptedFlagFromStorageAccount(sa);
                // Indexer assignment rather than Add, so two accounts whose names differ only in
                // case do not throw; the later one replaces the earlier.
                dict[sa.name] = new BackupSecurityInfo
                {
                    Encrypted = encrypted,
                    Immutable = null
                };
            }
            return dict;
        }

        /// <summary>
        /// Returns null for a null cache or job, and also when no key matches, since TryGetValue
        /// leaves info null on a miss.
        /// </summary>
        public static BackupSecurityInfo FindSecurityInfo(AzureBackupJobDto job, Dictionary<string, BackupSecurityInfo> securityCache, string vaultName)
        {
            if (securityCache == null || job == null) return null;
            BackupSecurityInfo info = null;
            if (job.IsWebAppJob())
            {
                // The account name is trimmed so surrounding whitespace does not cause a miss. A
                // null vaultName falls back to the empty string because Dictionary.TryGetValue
                // throws on a null key.
                if (!string.IsNullOrEmpty(job.AzureWebApp?.StorageAccountName)) securityCache.TryGetValue(job.AzureWebApp?.StorageAccountName.Trim(), out info);
                else securityCache.TryGetValue(vaultName ?? string.Empty, out info);
            }
            else securityCache.TryGetValue(vaultName ?? string.Empty, out info);
            return info;
        }
    }
}
