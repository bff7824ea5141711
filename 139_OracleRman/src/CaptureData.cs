namespace OracleRman
{
    /// <summary>
    /// Keys to look up capture files
    /// </summary>
    public static class CaptureData
    {
        /// <summary>
        /// Completed and in-progress runs use separate capture files, so one replay does not read
        /// the other's records.
        /// </summary>
        public const string CompletedJobsCapture = "CompletedJobsCapture";
        public const string InProgressJobsCapture = "InProgressJobsCapture";
        public const string JobDataTag = "JobsTag";
        public const string MessageDataTag = "MessagesTag";
    }
}
