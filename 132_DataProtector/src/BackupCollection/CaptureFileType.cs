/*
 * Numbers the eight kinds of capture file, from sessions and their messages through media devices
 * and data-list types.
 */
namespace DataProtector.BackupCollection
{
    public enum CaptureFileType
    {
        Sessions = 0,
        SessionBackupJobs = 1,
        SessionMessages = 2,
        ServerVersion = 3,
        ScheduledBackupSpecifications = 4,
        DataLists = 5,
        MediaDevices = 6,
        DataListTypes = 7,
    }
}
