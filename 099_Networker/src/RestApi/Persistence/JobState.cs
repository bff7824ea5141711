namespace Networker.RestApi.Persistence
{
    /// <summary>
    /// The state of a job in the job cache (stored as its number).
    /// </summary>
    public enum JobState
    {
        /// <summary>
        /// The job has not finished yet; later runs look at it again.
        /// </summary>
        Incomplete = 2,

        /// <summary>
        /// The job was collected by a run that has not committed yet.
        /// </summary>
        Uncommitted = 3,

        /// <summary>
        /// The job was collected and committed.
        /// </summary>
        Committed = 4,

        /// <summary>
        /// The run that collected the job never committed.
        /// </summary>
        Failed = 5
    }
}
