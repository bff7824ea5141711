using Amazon.Backup;
using Amazon.Backup.Model;
using Amazon.CloudTrail.Model;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using Amazon.EC2.Model;
using Amazon.FSx.Model;
using Amazon.RDS.Model;
using Amazon.Redshift.Model;
using AwsNative.Security;
using Selrifen.ManagedAPI;
using System;
using System.Linq;


namespace AwsNative
{
    internal partial class BackupDataCollector
    {
        /// <summary>
        /// Resolves <c>Encrypted</c> and <c>Immutable</c> security flags for the supplied job and adds them as
        /// Selrifen extended attributes. Each flag is added independently as soon as it is resolved; failures or
        /// unsupported resource types simply leave the corresponding flag unset (and so it is not written to
        /// the Selrifen extended attributes).
        /// </summary>
        /// <param name="bJob">Destination Selrifen job to attach extended attributes to.</param>
        /// <param name="awsJob">AWS object to inspect (for example <c>BackupJob</c>, <c>CopyJob</c>, <c>Snapshot</c>, ...).</param>
        private void AddEncryptedAndImmutableValues(Selrifen.ManagedAPI.BackupJob bJob, object awsJob, object client = null, Amazon.Runtime.AWSCredentials credentials = null)
        {
            // A flag is written only when its evaluate flag is set, so a false isEncrypted alone
            // never produces "No"; it must be paired with a successful resolution.
            bool isEncrypted = false;
            bool evaluateEncryptedFlag = false;
            // Holds the nullable result of the DynamoDB lookup, where null means the backup's
            // encryption could not be determined and the flag stays unset.
            bool? reflectionEncryptedValue = null;

            // Immutability is tracked independently so a failure on one flag does not block the other.
            bool isImmutable = false;
            // Set only when the vault lock state was resolved; only the two Backup service job
            // types can set it.
            bool evaluateImmutableFlag = false;
            try
            {
                // A null awsJob skips resolution; both evaluate flags stay false and no attribute
                // is written.
                if (awsJob != null)
                {
                    switch (awsJob)
                    {
                        // --- AWS Backup service jobs ---------------------------------------------
                        case Amazon.Backup.Model.BackupJob backupJob:
                            // Only completed jobs are inspected; jobs in any other state get
                            // neither flag.
                            if (backupJob.State == BackupJobState.COMPLETED)
                            {
                                // Encryption is only resolved through the Backup client and when it was not already set to "Yes".
                                if (client is AmazonBackupClient clientAmazonBackupClient && !string.Equals(CommonPluginHelper.GetExtensionValue(bJob, "Encrypted"), "Yes", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    // A false return leaves evaluateEncryptedFlag unset even if
                                    // isEncrypted was assigned through the out parameter.
                                    if (AwsBackupSecurityResolver.TryResolveEncryptedFromBackupJob(backupJob, _recoveryPointsByArn, _vaultsByArn, clientAmazonBackupClient, out isEncrypted))
                                    {
                                        evaluateEncryptedFlag = true;
                                    }
                                }
                                // Resolve the immutability independently of the encrypted flag: vault lock state is
                                // orthogonal to KMS encryption support.
                                if (AwsBackupSecurityResolver.TryResolveImmutableFromBackupJob(backupJob, _vaultsByArn, out isImmutable))
                                {
                                    evaluateImmutableFlag = true;
                                }
                            }
                            break;

                        case CopyJob copyJob:
                            // As with backup jobs, only completed copy jobs get flags, and
                            // encryption needs an AmazonBackupClient while immutability does not.
                            if (copyJob.State == CopyJobState.COMPLETED)
                            {
                                if (client is AmazonBackupClient ambc)
                                {
                                    if (AwsBackupSecurityResolver.TryResolveEncryptedFromCopyJob(copyJob, _recoveryPointsByArn, _vaultsByArn, ambc, out isEncrypted))
                                    {
                                        evaluateEncryptedFlag = true;
                                    }
                                }
                                // Independent of encrypted resolution.
                                if (AwsBackupSecurityResolver.TryResolveImmutableFromCopyJob(copyJob, _vaultsByArn, out isImmutable))
                                {
                                    evaluateImmutableFlag = true;
                                }
                            }
                            break;

                        // --- EC2 -----------------------------------------------------------------
                        case Amazon.EC2.Model.Snapshot snapshot:
                            // A snapshot still pending or in error gets no Encrypted attribute
                            // rather than a possibly premature value.
                            if (snapshot.State == Amazon.EC2.SnapshotState.Completed)
                            {
                                isEncrypted = snapshot.Encrypted.GetValueOrDefault();
                                evaluateEncryptedFlag = true;
                            }
                            break;

                        case Image image:
                            // Only available images are evaluated; an image with no block device
                            // mappings counts as not encrypted, while an empty mapping list counts
                            // as encrypted because All on an empty sequence is true.
                            if (image.State == Amazon.EC2.ImageState.Available)
                            {
                                // For AMI backups the canonical "is encrypted?" answer is the encryption state
                                // of every attached EBS BlockDeviceMapping's snapshot. We require ALL block
                                // device mappings to be encrypted - matching how AWS treats partially unencrypted
                                // root volumes as not-encrypted images.
                                isEncrypted = (image.BlockDeviceMappings != null)
                                              && image.BlockDeviceMappings.All(bdm => bdm.Ebs?.Encrypted ?? false);
                                evaluateEncryptedFlag = true;
                            }
                            break;

                        // --- CloudTrail ----------------------------------------------------------
                        case Amazon.CloudTrail.Model.Event cloudTrailEvent:
                            // A null result means the event carries no usable encryption
                            // information, so the flag stays unset.
                            bool? cloudTrailEnc = CloudTrailEncryption.IsEncrypted(cloudTrailEvent);
                            if (cloudTrailEnc.HasValue)
                            {
                                isEncrypted = cloudTrailEnc.Value;
                                evaluateEncryptedFlag = true;
                            }
                            break;

                        // --- RDS events expose a bare ``SourceIdentifier`` (no ARNs), so we
                        //     look the source resource up in the harvested RDS dictionaries
                        //     and read its own ``StorageEncrypted`` / ``Encrypted`` flag.
                        case Amazon.RDS.Model.Event rdsEvent:
                            // Resolved only when the event's source id is in one of the three
                            // harvested RDS dictionaries; otherwise null and no attribute.
                            bool? rdsEventEnc = RDSEncryption.IsEventEncrypted(
                                rdsEvent,
                                idToRdsCluster,
                                idToInstance,
                                idToSnapshot);
                            if (rdsEventEnc.HasValue)
                            {
                                isEncrypted = rdsEventEnc.Value;
                                evaluateEncryptedFlag = true;
                            }
                            break;

                        // Unlike cluster snapshots, DB snapshots are evaluated whatever their
                        // status.
                        case DBSnapshot dbSnapshot:
                            isEncrypted = dbSnapshot.Encrypted;
                            evaluateEncryptedFlag = true;
                            break;

                        case DBClusterSnapshot dbClusterSnapshot:
                            // Cluster snapshots are evaluated only when their status is
                            // "available", compared without regard to case.
                            if (string.Equals(dbClusterSnapshot.Status, "available", StringComparison.OrdinalIgnoreCase))
                            {
                                isEncrypted = dbClusterSnapshot.StorageEncrypted;
                                evaluateEncryptedFlag = true;
                            }
                            break;

                        // --- DynamoDB backups ----------------------------------------------------
                        case Amazon.DynamoDBv2.Model.BackupSummary ddbBackup:
                            // Needs both an available backup and a DynamoDB client; any other
                            // client leaves the flag unset.
                            if (ddbBackup.BackupStatus == Amazon.DynamoDBv2.BackupStatus.AVAILABLE && client is AmazonDynamoDBClient awsClient)
                            {
                                reflectionEncryptedValue = DynamoDbBackupEncryption.IsBackupEncrypted(awsClient, ddbBackup.BackupArn);
                                if (reflectionEncryptedValue.HasValue)
                                {
                                    isEncrypted = reflectionEncryptedValue.Value;
                                    evaluateEncryptedFlag = true;
                                }
                            }
                            break;

                        // --- Redshift ------------------------------------------------------------
                        case Amazon.Redshift.Model.Snapshot redshiftSnapshot:
                            // Redshift snapshots and clusters both carry their own Encrypted flag
                            // and are evaluated whatever their state.
                            isEncrypted = redshiftSnapshot.Encrypted;
                            evaluateEncryptedFlag = true;
                            break;

                        case Amazon.Redshift.Model.Cluster redshiftSnapshot:
                            isEncrypted = redshiftSnapshot.Encrypted;
                            evaluateEncryptedFlag = true;
                            break;

                        // --- FSx -----------------------------------------------------------------
                        case Amazon.FSx.Model.Backup fsxBackup:
                            // A backup counts as encrypted whenever a KMS key id is present; an
                            // empty or null id gives "No".
                            isEncrypted = !string.IsNullOrEmpty(fsxBackup.KmsKeyId);
                            evaluateEncryptedFlag = true;
                            break;

                        case Amazon.FSx.Model.DataRepositoryTask fsxTask:
                            // The encryption state is taken from the task's file system in the harvested
                            // file system data; it stays unresolved when the file system is not known.
                            bool tryFsxEncFlag = FileSystemEncryption.TryIsEncrypted(FileSystemServiceType.Fsx, fsxTask.FileSystemId, null, idToFs, out bool encryptFlagFsx);
                            if (tryFsxEncFlag)
                            {
                                isEncrypted = encryptFlagFsx;
                                evaluateEncryptedFlag = true;

                            }
                            break;

                        // --- Recovery output -----------------------------------------------------
                        case RestoreJobsListMember restoreJob:
                            // Encryption is resolved from the already-harvested per-resource dictionaries.
                            if (restoreJob.Status == RestoreJobStatus.COMPLETED)
                            {
                                // Returns null when the restored resource cannot be matched in the
                                // harvested dictionaries, leaving the flag unset.
                                bool? restoreEnc = RestoreEncryption.TryResolve(
                                    restoreJob,
                                    idToRdsCluster,
                                    idToInstance,
                                    idToSnapshot,
                                    idToEFS,
                                    idToFs,
                                    credentials);
                                if (restoreEnc.HasValue)
                                {
                                    isEncrypted = restoreEnc.Value;
                                    evaluateEncryptedFlag = true;
                                }
                            }
                            break;

                        // Reached also by the Backup service job types above? No: only types not
                        // listed; they are logged at debug level and left without either
                        // attribute.
                        default:
                            // Unknown job type: we explicitly do NOT write the Encrypted/Immutable attributes.
                            evaluateEncryptedFlag = false;
                            Logger.LogDebug($"Encryption wasn't found for object type {awsJob.GetType()}");
                            break;
                    }
                }

                // -----------------------------------------------------------------
                // Write each flag independently.
                // -----------------------------------------------------------------
                if (evaluateEncryptedFlag)
                {
                    // Attribute values are always the strings "Yes" or "No"; the BackupJob case
                    // compares an existing "Encrypted" value against "Yes" to avoid re-resolving
                    // it.
                    CommonPluginHelper.AddJobExtension(ref bJob, "Encrypted", isEncrypted ? "Yes" : "No");
                }
                if (evaluateImmutableFlag)
                {
                    CommonPluginHelper.AddJobExtension(ref bJob, "Immutable", isImmutable ? "Yes" : "No");
                }
            }
            catch (Exception e)
            {
                // Any exception aborts both flags, including one already resolved but not yet
                // written; the job itself is still kept by the caller.
                Logger.LogDomWarn($"Error validating encrypted value for Job: {bJob.Description}. Skipping field.");
                Logger.LogDebug($"Error validating encrypted value for Job: {bJob.Description}. Error: {e.Message}.");
            }
        }
    }
}
