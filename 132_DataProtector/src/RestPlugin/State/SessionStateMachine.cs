using Selrifen.ManagedAPI;
using System;

namespace DataProtector.RestPlugin.State
{
    /// <summary>
    /// 
    /// If we set a session as Committed it means:
    /// 
    /// 1.If we catch the SessionStatus.Finished event with Committed status, , BackupRecords should be retrieved successfully.
    /// 2.If we catch the SessionStatus.Finished event but not Committed status, BackupRecords are not persisted but we have cached the event.
    /// 
    /// Dealing with SessionStatus.Incomplete events:
    ///  a) Sessions with Incomplete status MUST NOT be cached but re-checked always.
    ///  b) We have to store only incomplete events, sessions with Incomplete status from the latest run, in order to recheck (SessionsStateManager.cs).
    ///  c) Session information (BackupRecords) for incomplete sessions are not persisted.
    ///  d) Incomplete sessions from latest run should be persisted or should it be supressed from SessionCacheService as well.
    ///  e) It means: Persistence should be executed only after of the full re-run.
    ///     Persistence should be executed after of the first execution and after of the second execution. 
    ///     Persistence should be executed directly into the DB because of the playback test (testplugin.cs)
    ///     
    /// </summary>
    class SessionStateMachine
    {
        /// <summary>
        /// Statuses are compared exactly, by case and spelling, so "InProgress" would not count as
        /// incomplete.
        /// </summary>
        private static readonly string[] AllIncompleteStatus = new string[] { "inprogress", "unprocessed", "uncommitted", "incomplete" };

        /// <summary>
        /// True only when the status exactly matches one of the listed values; null never matches.
        /// </summary>
        public static bool IsIncomplete(string status)
        {
            foreach(var incompleteStatus in AllIncompleteStatus)
            {
                if(incompleteStatus.CompareTo(status) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Anything not listed as incomplete, including null and unknown statuses, is treated as
        /// finished.
        /// </summary>
        public static bool IsFinished(string status) => !IsIncomplete(status);
    }
}
