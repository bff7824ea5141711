/*
 * Chooses whether a collection run queries completed or in-progress backup jobs.
 */
namespace OracleRman
{
    public enum JobQueryType
    {
        Completed,
        InProgress
    }
}
