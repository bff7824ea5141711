namespace SpectrumProtectPlus
{
    // A temporally structure to store finished data information
    class ChildJob
    {
        /// <summary>
        /// Null when the child job has not finished.
        /// </summary>
        public long? EndDate { get; set; }
        public Selrifen.ManagedAPI.BackupJob Job { get; set; }
    }
}
