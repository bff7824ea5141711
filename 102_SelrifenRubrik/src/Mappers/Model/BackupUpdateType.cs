namespace Selrifen.Rubrik.Mappers.Model
{
    /// <summary>
    /// Change corresponding to the execution of each task
    /// </summary>
    internal enum BackupUpdateType
    {
        /// <summary>
        /// Set when a run writes finished backup records.
        /// </summary>
        BackupLog,
        /// <summary>
        /// Set when a run records jobs that are still running.
        /// </summary>
        InProgressJobs,
        /// <summary>
        /// Set when a run refreshes media inventory.
        /// </summary>
        MediaInventory,
    }
}
