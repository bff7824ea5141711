namespace DataProtector.BackupCollection
{
    /// <summary>
    /// Every member except InProgress is 0, so these members cannot tell the other states apart
    /// from each other.
    /// </summary>
    public static class RestApiSessionDataStatus
    {
        public const int Failed = 0;
        public const int Completed = 0;
        public const int CompletedFailures = 0;
        public const int CompletedErrors = 0;
        public const int InProgress = 5;
        public const int MountRequest = 0;
        public const int Unknown = 0;
    }
}
