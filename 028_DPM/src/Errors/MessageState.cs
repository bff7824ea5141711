namespace DPM.Errors
{
    /// <summary>
    /// tbl_TE_TaskTrail.ExecutionState of a finished task: the queries keep states 2 and 3 only, and the tape query
    /// takes the highest state over a task's rows, so a failure outweighs a success.
    /// </summary>
    public enum MessageState
    {
        Failure = 3
    }
}
