using SessionStatus = DataProtector.RestPlugin.Models.BackupSession.SessionStatus;

namespace DataProtector.BackupCollection
{
    /// <summary>
    /// The numeric session status codes the REST API sends (BackupSession.Status), one for each of
    /// the session states in SessionDataStatus; an in-progress session is reported as Running.
    /// </summary>
    public static class RestApiSessionDataStatus
    {
        public const int Failed = (int)SessionStatus.Failed;
        public const int Completed = (int)SessionStatus.Completed;
        public const int CompletedFailures = (int)SessionStatus.CompletedWithFailures;
        public const int CompletedErrors = (int)SessionStatus.CompletedWithErrors;
        public const int InProgress = (int)SessionStatus.Running;
        public const int MountRequest = (int)SessionStatus.Mounted;
        public const int Unknown = (int)SessionStatus.SessionStatusNo;
    }
}
