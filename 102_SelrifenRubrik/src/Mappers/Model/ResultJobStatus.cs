/*
 * Lists the status strings that event and event-series responses report, with sets that class a
 * status as a final result or a failure.
 */
using System.Collections.Generic;

namespace Selrifen.Rubrik.Mappers.Model
{
    /// <summary>
    /// https://build.rubrik.com/api/#section/Object-Identifiers
    /// Both EventSeriesStatus & EventStatus
    /// </summary>
    internal static class ResultJobStatus
    {
        public const string Info = "Info";
        public const string Failure = "Failure";
        public const string Warning = "Warning";
        public const string Canceled = "Canceled";
        public const string Success = "Success";
        public const string TaskSuccess = "TaskSuccess";
        public const string Running = "Running";
        public const string Error = "Error";


        public const string RUBRIK_NOERRORMSGCODE = "BOCRUBRIK_00";
        public const string RUBRIK_ERRORMSGCODE = "BOCRUBRIK_01";


        /// <summary>
        /// Only these five count as results; Info, TaskSuccess and Running are left out, so
        /// HasResultStatus is false for them.
        /// </summary>
        public static readonly List<string> AllResults = new()
        {
            Failure,
            Warning,
            Canceled,
            Error,
            Success,
        };

        /// <summary>
        /// Warning and Success are results but not failures.
        /// </summary>
        public static readonly List<string> AllFailed = new()
        {
            Failure,
            Canceled,
            Error,
        };

        /// <summary>
        /// Matching is exact and case-sensitive; null or different casing returns false.
        /// </summary>
        public static bool HasResultStatus(string status) => AllResults.Contains(status);

        public static bool HasFailed(string status) => AllFailed.Contains(status);
    }
}
