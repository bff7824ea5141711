namespace GalveDex
{
    /// <summary>
    /// The elements of a job's /JobOptionsRoot/GfsPolicy node, one a tier of long-term (GFS) retention.
    /// </summary>
    public static class LongTermRetentionPolicyTypes
    {
        public const string Weekly = "Weekly";
        public const string Monthly = "Monthly";
        public const string Yearly = "Yearly";
    }

    /// <summary>
    /// The attribute of each GFS tier element that holds how many of its backups are kept.
    /// </summary>
    public static class KeepBackupsForNumberOf
    {
        public const string Weeks = "KeepBackupsForNumberOfWeeks";
        public const string Months = "KeepBackupsForNumberOfMonths";
        public const string Years = "KeepBackupsForNumberOfYears";
    }
}
