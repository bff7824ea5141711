/*
 * Logging outcomes; NonRecoverableError is -1, Ok is 0, and the others are positive.
 */
namespace DataProtector
{
    internal enum LoggingFlag
    {
        NonRecoverableError = -1,
        Ok = 0,
        Info = 1,
        Debug = 2,
        Warning = 3,
        RecoverableError = 4,
    }
}
