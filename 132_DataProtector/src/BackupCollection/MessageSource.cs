/*
 * Numbers the components a session message can come from: session managers for backup, restore,
 * database, media, copy and administration, then disk agents and media agents per operation, plus
 * a few services.
 */
namespace DataProtector.BackupCollection
{
    public enum MessageSource
    {
        BackupSessionManager = 0,
        RestoreSessionManager = 1,
        DataBaseSessionManager = 2,
        MediaSessionManager = 3,
        CopySessionManager = 4,
        AdministrativeSessionManager = 5,
        VolumeBackupDiskAgent = 6,
        RawBackupDiskAgent = 7,
        DataBaseBackupDiskAgent = 8,
        VolumeRestoreDiskAgent = 9,
        RawRestoreDiskAgent = 10,
        DataBaseRestoreDiskAgent = 11,
        Ob2 = 12,
        VepaLib = 13,
        BackupMediaAgent = 14,
        BackupMediaAgentNdmp = 15,
        RestoreMediaAgent = 16,
        RestoreMediaAgentNdmp = 17,
        CopyMediaAgent = 18,
        CopyMediaAgentNdmp = 19,
        UtilityMediaAgent = 20,
        ManagementMediaAgent = 21,
        DeviceBrowserAgent = 22,
        InetService = 23,
        /// <summary>
        /// Unknown is the last value here, 24, not 0 as in MessageSeverity.
        /// </summary>
        Unknown = 24,
    }
}
