/*
 * Shared keys and selectors: capture-set names and data tags for recording or replaying repository
 * results, the completed versus in-progress query switch, and an error-source enum.
 */
namespace OEM
{
    public static class CaptureData
    {
        public const string CompletedJobsCapture = "CompletedJobsCapture";
        public const string InProgressJobsCapture = "InProgressJobsCapture";
        public const string JobDataTag = "JobsTag";
        public const string MessageDataTag = "MessagesTag";
    }
    public enum JobQueryType
    {
        Completed,
        InProgress
    }
    public enum ErrorMessageSource
    {
        /// <summary>The Rman</summary>
        Rman,
        /// <summary>The Oracle</summary>
        Oracle
    }
}
