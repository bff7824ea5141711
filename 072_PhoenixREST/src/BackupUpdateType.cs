/*
 * Names two kinds of backup update, which take the values 0 and 1 by declaration order.
 */
namespace PhoenixREST
{
    public enum BackupUpdateType
    {
        BackupLog,
        InProgressJobs
    }
}
