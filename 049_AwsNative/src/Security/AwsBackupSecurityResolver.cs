using System;
using System.Collections.Generic;
using Amazon.Backup;
using Amazon.Backup.Model;
using AwsNative.Utils;

namespace AwsNative.Security
{
    public static class AwsBackupSecurityResolver
    {
        /// <summary>
        /// Resolve encrypted do CopyJob (operação já concluída com sucesso).
        /// <para>
        /// Estratégia: o encrypted vem do recovery point destination, buscado no cache
        /// de recovery points.
        /// </para>
        /// <para>
        /// <see cref="CopyJobState.COMPLETED"/> é precondição obrigatória — caso contrário,
        /// retornamos <c>false</c>.
        /// </para>
        /// </summary>
        public static bool TryResolveEncryptedFromCopyJob(
            CopyJob copyJob,
            IDictionary<string, RecoveryPointByBackupVault> recoveryPointsByArn,
            IDictionary<string, BackupVaultListMember> vaultsByArn,
            AmazonBackupClient backupClient,
            out bool isEncrypted)
        {
            // Every early exit leaves isEncrypted false, so callers must check the return value
            // before using it.
            isEncrypted = false;

            if (copyJob == null)
                return false;

            // Jobs that are not completed have no usable destination recovery point, so they are
            // reported as unresolved rather than unencrypted.
            if (!string.Equals((string)copyJob.State, (string)CopyJobState.COMPLETED, StringComparison.OrdinalIgnoreCase))
                return false;

            // O resultado vem do recovery point de destino da cópia, não do source.
            if (TryResolveEncryptedFromRecoveryPointCache(copyJob.DestinationRecoveryPointArn, recoveryPointsByArn, out isEncrypted))
                return true;
            
            // A completed copy whose destination is not in the cache stays unresolved; vaultsByArn
            // and backupClient are not used on this path.
            return false;
        }

        /// <summary>
        /// Resolve immutable do CopyJob concluído a partir do lock do vault de destino.
        /// </summary>
        public static bool TryResolveImmutableFromCopyJob(
            CopyJob copyJob,
            IDictionary<string, BackupVaultListMember> vaultsByArn,
            out bool isImmutable)
        {
            isImmutable = false;

            if (copyJob == null)
                return false;

            if (!string.Equals((string)copyJob.State, (string)CopyJobState.COMPLETED, StringComparison.OrdinalIgnoreCase))
                return false;

            // Immutability follows the destination vault's lock, not the source vault's.
            var vault = AWSUtils.GetVault(copyJob.DestinationBackupVaultArn, vaultsByArn);

            if (vault == null)
                return false;

            // A vault that is found but unlocked resolves to false with a true return, which
            // differs from "vault unknown".
            isImmutable = vault.Locked;

            return true;
        }

        /// <summary>
        /// Resolve encrypted do BackupJob (operação já concluída com sucesso).
        /// <para>
        /// Estratégia: o encrypted vem do recovery point resultante, buscado no cache
        /// de recovery points.
        /// </para>
        /// <para>
        /// <see cref="BackupJobState.COMPLETED"/> é precondição obrigatória — caso contrário,
        /// retornamos <c>false</c>.
        /// </para>
        /// </summary>
        public static bool TryResolveEncryptedFromBackupJob(
            BackupJob backupJob,
            IDictionary<string, RecoveryPointByBackupVault> recoveryPointsByArn,
            IDictionary<string, BackupVaultListMember> vaultsByArn,
            AmazonBackupClient backupClient,
            out bool isEncrypted)
        {
            isEncrypted = false;

            if (backupJob == null)
                return false;

            // Completion is required for encryption but not for immutability, which checks only
            // the vault.
            if (!string.Equals((string)backupJob.State, (string)BackupJobState.COMPLETED, StringComparison.OrdinalIgnoreCase))
                return false;

            // O resultado vem do recovery point gerado pelo job.
            if (TryResolveEncryptedFromRecoveryPointCache(backupJob.RecoveryPointArn, recoveryPointsByArn, out isEncrypted))
                return true;

            return false;
        }

        /// <summary>
        /// Resolve immutable do BackupJob a partir do lock do vault do job.
        /// </summary>
        public static bool TryResolveImmutableFromBackupJob(
            BackupJob backupJob,
            IDictionary<string, BackupVaultListMember> vaultsByArn,
            out bool isImmutable)
        {
            isImmutable = false;

            if (backupJob == null)
                return false;

            // The vault lookup is guarded here, while the copy-job variant passes the map straight
            // to GetVault.
            if (vaultsByArn == null)
                return false;

            if (String.IsNullOrEmpty(backupJob.BackupVaultArn))
                return false;

            var vault = AWSUtils.GetVault(backupJob.BackupVaultArn, vaultsByArn);

            if (vault == null)
                return false;

            isImmutable = vault.Locked;   

            return true;
        }



        /// <summary>
        /// Resolve encrypted a partir do cache de recovery points (fonte da verdade para AWS Backup).
        /// Retorna false quando o ARN não está no cache ou o valor não pôde ser determinado.
        /// </summary>
        public static bool TryResolveEncryptedFromRecoveryPointCache(
            string recoveryPointArn,
            IDictionary<string, RecoveryPointByBackupVault> recoveryPointsByArn,
            out bool isEncrypted)
        {
            isEncrypted = false;

            if (string.IsNullOrEmpty(recoveryPointArn))
                return false;

            if (recoveryPointsByArn == null)
                return false;

            // The lookup uses the map's own comparer, so ARN case must match the way the cache was
            // built.
            if (!recoveryPointsByArn.TryGetValue(recoveryPointArn, out var recoveryPoint))
                return false;

            isEncrypted = recoveryPoint.IsEncrypted;
            return true;
        }
    }
}
