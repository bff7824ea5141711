namespace UpdateBackuplogSummary
{
    // The program's exit codes, as the other tools end: 87 a bad argument, 3 no application server, 32 already running,
    // 6 the job failed.
    public enum ExitCodes
    {
        SUCCESS = 0,
        ConnectionFailed = 3,
        InvalidArg = 87,
        AlreadyExists = 32,
        TimeoutError = 6,
    }
}
