/*
 * Holds shared static settings for the partial GalveDex class: a retry-session query in SQL Server
 * and PostgreSQL forms, and string lists of job type codes used to classify jobs. Both query texts
 * carry {0} and {1}, which bound the end time of the original session's tasks, and {2}, which is
 * placed after every table alias. Joining each retry to all tasks of its original session can
 * repeat a retry row once per task, and DISTINCT collapses those repeats. Only finished (progress
 * 100), non-full retries of listed job types with result 0 or 3 are kept, which VeeamStatusMap
 * names Success and Warning.
 */
using System.Collections.Generic;

using Selrifen.ManagedAPI;

namespace GalveDex
{
	public static partial class GalveDex
	{
        #region Custom Data Collection

        // V10 Job Behavior - new error tracking
        public static string sqlV10RetryCommandFormat_SqlServer = @"            
				-- Collecting backup jobs Retries
				SELECT DISTINCT
                       bts.session_id
                      ,bjs.session_algorithm AS [session_algorithm]
                      ,js.progress AS [session_progress]
                      ,js.creation_time AS [session_creation_time]
                      ,js.end_time AS [session_end_time]
					  ,CAST(bjs.is_retry AS INT) AS [is_retry]
					  ,CAST(bjs.will_be_retried AS INT) AS [will_be_retried]
					  ,js.orig_session_id AS [orig_session_id]                      
                  FROM [Backup.Model.BackupTaskSessions] bts {2}
				  -- retry session
				  JOIN [Backup.Model.JobSessions] js {2} ON js.id = bts.session_id  
				  -- original session
                  JOIN [Backup.Model.JobSessions] ojs {2} ON ojs.id = js.orig_session_id  
                  -- original tasks
                  JOIN [Backup.Model.BackupTaskSessions] obts {2} ON obts.session_id = ojs.id 
                  JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = bts.session_id 
                  LEFT JOIN BJobs j {2} ON j.id = js.job_id              
                  WHERE obts.end_time >= {0} AND obts.end_time <= {1}
				  -- only completed sessions
                  AND js.progress = 100
				  -- only backup jobs
				  AND js.job_type IN (0,24,28,54,12000,12001,12002,12003,13000)       
				  -- non active full jobs
				  AND bjs.is_full = 0
				  -- only retry sessions
				  AND bjs.is_retry = 1
                  -- only successful/warning sessions
                  AND js.result IN (0,3)
            ORDER BY js.end_time ASC
        ";

        // Postgres version
        public static string sqlV10RetryCommandFormat_PostgreSql = @"            
				-- Collecting backup jobs Retries
				select distinct
                       bts.session_id
                      ,bjs.session_algorithm as session_algorithm
                      ,js.progress as session_progress
                      ,js.creation_time as session_creation_time
                      ,js.end_time as session_end_time
					  ,cast(bjs.is_retry as int) as is_retry
					  ,cast(bjs.will_be_retried as int) as will_be_retried
					  ,js.orig_session_id as orig_session_id                      
                  from ""backup.model.backuptasksessions"" bts {2}
				  -- retry session
				  join ""backup.model.jobsessions"" js {2} on js.id = bts.session_id  
				  -- original session
                  join ""backup.model.jobsessions"" ojs {2} on ojs.id = js.orig_session_id  
                  -- original tasks
                  join ""backup.model.backuptasksessions"" obts {2} on obts.session_id = ojs.id 
                  join ""backup.model.backupjobsessions"" bjs {2} on bjs.id = bts.session_id 
                  left join bjobs j {2} on j.id = js.job_id              
                  where obts.end_time >= {0} and obts.end_time <= {1}
				  -- only completed sessions
                  and js.progress = 100
				  -- only backup jobs
				  and js.job_type in (0,24,28,54,12000,12001,12002,12003,13000)       
				  -- non active full jobs
				  and bjs.is_full = false
				  -- only retry sessions
				  and bjs.is_retry = true
                  -- only successful/warning sessions
                  and js.result in (0,3)
            order by js.end_time asc
        ";

        #endregion

        #region General Parameter Lists

        //jobtypes that use their ApproxByteCount value as opposed to UsedScopeCount
        public static List<string> JobTypeUsesApproxByteCount = new List<string> { "4000" };
        //jobtypes that will send a client + other assorted information to Selrifen to believe the job is pre/post
        public static List<string> JobTypeUsesHostName = new List<string> { "2", "28", "61", "63", "65", "70", "4038", "4045" };
        #endregion

        #region Enumerations

        //client type default if none is established
        public static string ClientTypeDefault = "Other";

        //Job Classifications
        public static List<string> NASJobTypes = new List<string> { "13000", "13001", "13003", "13004", "13005", "13006", "13006" };
        /// <summary>
        /// Job type codes are stored as strings, so a numeric type such as 18002 must be turned
        /// into "18002" before Contains can match it.
        /// </summary>
        public static List<string> ArchivalJobTypes = new List<string> { "18000", "18002", "18003", "18004", "18005" };
        /// <summary>
        /// Health-check jobs span two code ranges here: 76 and the 13000-series code 13007, which
        /// sits beside the NAS codes but is not in NASJobTypes.
        /// </summary>
        public static List<string> HealthCheckJobTypes = new List<string> { "76", "13007" };
        /// <summary>
        /// Each of these single-code lists is tested the same way as the longer lists, by whether
        /// the job type string is among its entries.
        /// </summary>
        public static List<string> RetentionJobs = new List<string> { "12006" };
        public static List<string> CheckpointRemovalJobs = new List<string> { "33200" };
        public static List<string> BackupUpgradeJobs = new List<string> { "28100" };
        /// <summary>
        /// Transaction log jobs also cover two unrelated codes, 52 and 4020, so a range check on
        /// the number would not find both.
        /// </summary>
        public static List<string> TransactionLogJobTypes = new List<string> { "52", "4020" };

        //response values
        public enum BkpConfigJobsYesNoSelection
        {
            /// <summary>
            /// No is declared first, so it has the value 0 and is what
            /// default(BkpConfigJobsYesNoSelection) yields, which agrees with its "Default: No"
            /// text.
            /// </summary>
            [StringValue("Default: No")]
            No,
            /// <summary>
            /// Yes takes the value 1, and its attached text is the plain word with no default
            /// marker.
            /// </summary>
            [StringValue("Yes")]
            Yes
        };

        #endregion

        #region Veeam Status Codes

        /// <summary>
        /// Keys are the string forms of result codes, and code 1 has no entry. Reading "1" through
        /// the indexer throws KeyNotFoundException, while TryGetValue returns false and lets the
        /// caller fall back.
        /// </summary>
        public static Dictionary<string, string> VeeamStatusMap = new Dictionary<string, string>
        {
            { "0", "Success" },
            { "2", "Failed" },
            { "3", "Warning" }
        };

        #endregion
    }
}
