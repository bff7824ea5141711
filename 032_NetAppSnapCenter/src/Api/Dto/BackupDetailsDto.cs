/*
 * Holds one backup record as settable properties, with the backed-up resources nested as a list of
 * BackupComponent, each wrapping one Componentobject. GetBackupDetailsRsp and GetBackupsListRsp
 * both reuse BackupDetailsDto for their Backups lists. None of these types has logic.
 */
using System.Collections.Generic;

namespace NetAppSnapCenter.Api.Dto
{
    public class BackupDetailsDto
    {
        public string BackupName { get; set; }
        public string Name { get; set; }
        public string BackupId { get; set; }
        public string Type { get; set; }
        public string BackupType { get; set; }
        public string Id { get; set; }
        public string BackupTime { get; set; }
        public string Host { get; set; }
        /// <summary>
        /// Null until it is set, so code that walks the components must check for null before
        /// iterating.
        /// </summary>
        public List<BackupComponent> BackupComponents { get; set; }
        public string UserName { get; set; }
        public int? JobId { get; set; }
        public string Passphrase { get; set; }
        public bool? Deleted { get; set; }
        public string ProtectionGroupName { get; set; }
        public string PolicyName { get; set; }
        public bool? IsClone { get; set; }
        /// <summary>
        /// Startime, Endtime and BackupTime stay raw strings, so any date comparison needs parsing
        /// by the caller.
        /// </summary>
        public string Startime { get; set; }
        public int? CloneLevel { get; set; }
        public string Endtime { get; set; }
        public int? VerifyResultSummary { get; set; }
        public string StorageName { get; set; }
        public string MountedPath { get; set; }
        public int? Key { get; set; }
        public int? NsmObjectID { get; set; }
        public string MountedHostName { get; set; }
        public int? CatalogBackupStatus { get; set; }
        /// <summary>
        /// ScheduleType is the only plain int among the numeric fields, so a missing value reads as
        /// 0 rather than null and can't be told apart from a real 0.
        /// </summary>
        public int ScheduleType { get; set; }
        /// <summary>
        /// Held as a string while the mirror and vault counts beside it are int?, so it can't be
        /// added to them without parsing.
        /// </summary>
        public string SecondaryBackupCount { get; set; }
        public int? MirrorBackupCount { get; set; }
        public int? VaultBackupCount { get; set; }
        public int? MirrorVaultBackupCount { get; set; }
        public int? BackupToObjectMapId { get; set; }
        public string Status { get; set; }
        public string SmJobError { get; set; }
    }

    public class BackupComponent
    {
        public Componentobject ComponentObject { get; set; }
        /// <summary>
        /// These flags are tri-state: null means not supplied, which is distinct from false.
        /// </summary>
        public bool? IsSecondary { get; set; }
        public bool? IsPrimaryDeleted { get; set; }
    }

    public class Componentobject
    {
        public string type { get; set; }
        public string PluginName { get; set; }
        public string Name { get; set; }
        public string Uid { get; set; }
        public string Type { get; set; }
        public string ParentUid { get; set; }
        public string Id { get; set; }
        public string Host { get; set; }
        public string UserName { get; set; }
        public string Passphrase { get; set; }
        public bool? Deleted { get; set; }
        public bool? AutoDiscovered { get; set; }
        public bool? IsClone { get; set; }
        public bool? IsSelectable { get; set; }
        public int? CloneLevel { get; set; }
        public bool? IsAuthenticated { get; set; }
        public bool? IsProtected { get; set; }
        public int? Key { get; set; }
        public int? NsmObjectID { get; set; }
    }
}
