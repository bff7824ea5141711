/*
 * Message kinds with question variants; Info is 0, Error is 4.
 */
namespace DPM.Errors
{
    public enum DpmErrorType
    {
        Info, InfoQuestion, Warning, WarningQuestion, Error
    }
}
