namespace Selrifen.Rubrik.Persistence
{
    /// <summary>
    /// Defines the execution state of a job task
    /// </summary>
    public enum JobState
    {
        /// <summary>
        /// The first update of the job is ignored
        /// </summary>
        FirstUpdateIgnored = 0,

        /// <summary>
        /// Job was processed but not saved
        /// </summary>
        Unprocessed = 1,

        /// <summary>
        /// Job might have sessions but it can not be committed
        /// </summary>
        Incomplete = 2,

        /// <summary>
        /// Job status is uncommitted
        /// </summary>
        Uncommitted = 3,

        /// <summary>
        /// Job is committed
        /// </summary>
        Committed = 4,

        /// <summary>
        /// Processing failed
        /// </summary>
        Failed = 5
    }
}
