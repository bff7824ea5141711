namespace Common.AsyncCallbackProcessor
{
    /// <summary>
    /// State of an operation run by AsyncCallbackProcessor.
    /// </summary>
    public enum CallbackState
    {
        InProgress,
        Success,
        Error,
    }
}
