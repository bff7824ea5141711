/*
 * Holds a file server backup set: where it lives, its storage and policy, whether backup is
 * enabled, and the job ID and status of its last backup through the shared LastBackupDetailsDto.
 */
using PhoenixREST.Api.Dto.PhoenixCommonJobObj;

namespace PhoenixREST.Api.Dto
{
    public class FileServerBackupSetDto
    {
        public string serverName { get; set; }
        public string organizationName { get; set; }
        public string storageName { get; set; }
        /// <summary>
        /// Nothing here creates this object, unlike the job shapes, so it and lastBackupDetails are
        /// null on a new instance.
        /// </summary>
        public FileServerBackupSetBackupcontent backupContent { get; set; }
        public string backupPolicyName { get; set; }
        public bool backupEnabled { get; set; }
        public LastBackupDetailsDto lastBackupDetails { get; set; }
        public long backupsetID { get; set; }
        public long organizationID { get; set; }
        public string backupsetName { get; set; }
    }

    public class FileServerBackupSetBackupcontent
    {
        public string ruleName { get; set; }
        public BackupSetBackupcontentInternal backupContent { get; set; }
    }

    /// <summary>
    /// Carries the same three folder and exclusion arrays as the job content types, declared as its
    /// own class.
    /// </summary>
    public class BackupSetBackupcontentInternal
    {
        public string[] backupFolders { get; set; }
        public string[] excludeSubfolders { get; set; }
        public string[] excludeBackupFiles { get; set; }
    }
}
