namespace UpdateBackuplogSummary
{
    // The program's exit codes: the Windows error codes their names give, as the other tools end (87 a bad argument,
    // 3 no application server).
    public enum ExitCodes
    {
        SUCCESS = 0,
        ConnectionFailed = 3,
        InvalidArg = 87,
        AlreadyExists = 183,
        TimeoutError = 1460,
    }
}
