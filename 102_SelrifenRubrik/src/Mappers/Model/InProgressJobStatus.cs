/*
 * Names the status strings that mean a job is still underway and checks a status against them.
 */
using System.Collections.Generic;

namespace Selrifen.Rubrik.Mappers.Model
{
    /// <summary>
    /// https://build.rubrik.com/api/#section/Object-Identifiers
    /// Both EventSeriesStatus & EventStatus
    /// </summary>
    internal static class InProgressJobStatus
    {
        public const string Canceling = "Canceling";
        public const string Running = "Running";
        public const string Queued = "Queued";


        public static List<string> AllProgress = new()
        {
            Canceling,
            Running,
            Queued
        };

        /// <summary>
        /// Exact, case-sensitive match, so null gives false; Running also appears in
        /// ResultJobStatus but is not one of its results.
        /// </summary>
        public static bool HasProgressStatus(string status) => AllProgress.Contains(status);
    }
}
