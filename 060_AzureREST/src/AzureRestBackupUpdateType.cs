/*
 * Lists five kinds of backup data update, plus a connection test.
 */
namespace AzureREST;

public enum AzureRestBackupUpdateType
{
    BackupLog,
    InProgressJobs,
    MediaInventory,
    Policy,
    TestConnection
}
