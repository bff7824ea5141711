/*
 * Error codes start at 100, and the later members count up to 104.
 */
namespace Selrifen.ManagedAPI
{
    public enum ErrorCodes
    {
        LogonFailure = 100,
        FailedConnection,
        PermissionDenied,
        TimeoutExpired,
        OtherQueryErrors
    }
}
