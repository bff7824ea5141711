/*
 * Kinds of data collection, whose members take default values 0 through 4.
 */
namespace NetbackupREST
{
    public enum CollectionType
    {
        BackupLog,
        InProgressJobs,
        MediaInventory,
        Policy,
        SystemEvents
    }
}
