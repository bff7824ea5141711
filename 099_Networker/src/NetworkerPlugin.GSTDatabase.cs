/*
 * Reads NetWorker job history from the GST database and runs mminfo for media data, as part of the
 * NetworkerPlugin partial class. DumpGSTActionView gets a connection from GetServerGSTDatabase and
 * makes up to three attempts to open it. It then picks SQL by connection kind (PostgreSQL server
 * or SQLite playback file) and by CollectionType, and streams GSTActionView rows with their times
 * converted to UTC. LaunchMMInfo either opens a playback file or runs mminfo.exe, saves the output
 * to a capture file and returns a reader over it in a LaunchResult, using IsMMInfoError to judge
 * stderr text. ServerPathCombine joins path pieces using the separator style of the base path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;


using DbLinq;
using DbLinq.Factory;
using DbLinq.Data.Linq;
using DbLinq.Schema;

using Npgsql;
using NpgsqlTypes;


using Networker;
using Networker.PolicyDataMining;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System.Threading;

namespace Networker
{

    public partial class NetworkerPlugin:
        SelrifenPlugin,
        IBackupCollector,
        IPolicyCollector,
        ITestConnection,
        IPolicyProperties,
        IMediaInventoryCollector
    {
        /// <summary>
        /// Iterator method: nothing below runs until the caller starts enumerating. Connection
        /// errors, retry sleeps and the NotImplementedException for other collection types
        /// therefore surface on the first MoveNext, not at the call. The finally block disposes the
        /// command and connection when enumeration finishes or the enumerator is disposed early.
        /// Both dates are in the server's time zone, and the returned rows carry UTC times.
        /// </summary>
        public IEnumerable<GSTActionView> DumpGSTActionView(DateTime startDateServer, DateTime endDateServer)
        {
            // Shared by the retry loop and the query section below; the finally block disposes
            // both.
            DbConnection db = null;
            DbCommand cmd = null;
            // Holds the error from the latest failed attempt, for the retry log line and the final
            // failure message.
            Exception lastException = null;

            TimeLogger.LogInfo("-------------------------------------------------------------------------------------------- {0}", "Loading GST Database begin");

            // attempt connection three times in case DB is off
            for (int i = 1; i <= 3; i++)
            {
                // Reached only after a failed attempt. Each catch below either throws or sets
                // lastException, so its Message is available here.
                if (i > 1)
                {
                    TimeLogger.LogDomInfo("   failed to open GST Database, \"{0}\", waiting 10 seconds before retry.", lastException.Message);
                    // Three attempts with a 10 second pause between them means the caller can wait
                    // about 20 seconds plus connect time before the dump fails.
                    System.Threading.Thread.Sleep(10000);
                }

                try
                {
                    TimeLogger.LogDomInfo("Opening NetWorker GST Database (attempt {0}).", i);
                    // Returns a PostgreSQL or SQLite connection depending on the capture and
                    // playback settings. The connection is opened here, not inside that method.
                    db = GetServerGSTDatabase();
                    db.Open();
                    // Breaking out with a command from this point is what the null check after the
                    // loop treats as success.
                    cmd = db.CreateCommand();
                    //no error, break retry look, cmd is not null
                    break;
                }
                catch (IOException supressException)
                {
                    // Disposes whatever this attempt created, so a half-opened connection is not
                    // carried into the next try.
                    cmd = cmd.DisposeObject();
                    db = db.DisposeObject();
                    // A transport read failure is treated as a configuration problem rather than a
                    // transient one. It ends the retries at once with a message that names the
                    // server and user.
                    if (supressException.Message.StartsWith("Unable to read data from the transport connection"))
                    {
                        // Improve the exception message
                        throw new Exception($"Cannot connect to NetWorker GST Database on server \"{Server}\" as user \"{GSTDatabaseUserName}\", make sure GST Database access is configured according to plugin configuration guide. Connection error: {supressException.Message}", supressException);
                    }
                    lastException = supressException;
                }
                catch (NpgsqlException supressException)
                {
                    cmd = cmd.DisposeObject();
                    db = db.DisposeObject();
                    // A missing pg_hba.conf entry means PostgreSQL refuses this host outright, so
                    // retrying cannot help and the error is raised immediately.
                    if (supressException.Message.Contains("no pg_hba.conf entry for host"))
                    {
                        // Improve the exception message
                        throw new Exception($"Cannot connect to NetWorker GST Database on server \"{Server}\" as user \"{GSTDatabaseUserName}\", make sure GST Database access is configured according to plugin configuration guide. Connection error: {supressException.Message}", supressException);
                    }
                    lastException = supressException;
                }
                catch (Exception supressException)
                {
                    cmd = cmd.DisposeObject();
                    db = db.DisposeObject();
                    // Any other error is kept, and the loop tries again until the third attempt.
                    lastException = supressException;
                }
            }
            // Fails with the last caught message when the attempts left no command to run.
            if (null == cmd)
            {
                throw new ApplicationException(String.Format("Failed to open GST Database, last message: {0}", lastException.Message));
            }
            try
            {
                // Source zone for converting row times to UTC. The SQLite branch replaces it with
                // UTC because the playback copy already stores UTC.
                TimeZoneInfo fromTimeZone = this.TimeZone;

                cmd.CommandType = System.Data.CommandType.Text;
                // The playback connection string built by GetServerGSTDatabase contains
                // DbLinqProvider=SQLite, and that is what selects this branch. A PostgreSQL
                // connection string takes the else branch.
                if (db.ConnectionString.Contains("SQLite"))
                {
                    // Playback only: a local SQLite copy of the GST database, with times stored in UTC.

                    NsrRepository.UpgradeNsrRepositoryDatabase(db);
                    fromTimeZone = TimeZoneInfo.Utc;

                    // The playback file stores UTC, so the server-time window is converted with
                    // the plugin time zone before it is bound.
                    var startDateUtc = ConvertTimeToUtc(startDateServer, this.TimeZone);
                    var endDateUtc   = ConvertTimeToUtc(endDateServer, this.TimeZone);

                    cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@startDate", startDateUtc));
                    cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@endDate", endDateUtc));

                    if (CollectionType == PluginCollectionTypes.CollectBackupLog)
                    {
                        // Finds every gst_id with an action ending inside the inclusive window,
                        // then returns all gst_action_view rows that share those ids. Rows of the
                        // same job that ended outside the window are therefore included too.
                        cmd.CommandText = @"
                            WITH xact AS (
                                SELECT DISTINCT gst_id FROM gst_action_view
                                WHERE  action_end_time >= @startDate
                                AND    action_end_time <= @endDate
                            )
                            SELECT  act.*
                            FROM    xact                 xact
                            JOIN    gst_action_view      act    ON act.gst_id = xact.gst_id
                        ";

                        TimeLogger.LogInfo("Loading NetWorker playback GST Database records from {0:yyyy-MM-ddTHH:mm:ss} to {1:yyyy-MM-ddTHH:mm:ss} in TZ UTC.", startDateUtc, endDateUtc);
                    }
                    else if (CollectionType == PluginCollectionTypes.CollectInProgressJobs)
                    {
                        // In-progress mode has no upper bound: it takes gst_ids with an action
                        // that ended after the start or has not ended yet. Only @startDate is
                        // used.
                        cmd.CommandText = @"
                            WITH xact AS (
                                SELECT DISTINCT gst_id FROM gst_action_view
                                WHERE  ((action_end_time > @startDate) OR (action_end_time IS NULL))
                            )
                            SELECT  act.*
                            FROM    xact                 xact
                            JOIN    gst_action_view      act    ON act.gst_id = xact.gst_id
                        ";

                        TimeLogger.LogInfo("Loading NetWorker playback GST Database records from {0:yyyy-MM-ddTHH:mm:ss} in TZ UTC.", startDateUtc, endDateUtc);
                    }
                    else
                    {
                        throw new NotImplementedException(String.Format("GST Dump not supported for collection type {0}.", CollectionType.ToString()));
                    }
                }
                else
                {
                    // This first query only lists the distinct server names found in the GST
                    // action and recover job tables. It is used to resolve the configured server
                    // name before CommandText is replaced with the real query.
                    cmd.CommandText = @"
                        SELECT  act.server_name
                        FROM    gst_action          act
                        GROUP BY act.server_name
                        UNION
                        SELECT  rj.server_name
                        FROM    gst_recover_job     rj
                        GROUP BY rj.server_name
";

                    var selectedServer = GSTSelectServer;
                    // A blank value, or exactly "default" (case-sensitive here), falls back to the
                    // plugin's Server.
                    if (String.IsNullOrWhiteSpace(selectedServer) || selectedServer == "default")
                        selectedServer = this.Server;

                    selectedServer = selectedServer.ToLower();
                    // A name without a dot is treated as a short host name and may match a GST
                    // name through its BeforeFirst(".") part. A dotted name must match the whole
                    // GST name, ignoring case.
                    bool hasDomainName = selectedServer.Contains(".");

                    // Example: for a selected name nw01, the GST names NW01 and nw01.example both
                    // match. For nw01.example, only nw01.example matches. Both sides of each
                    // comparison are lowercased.
                    var serverNames = cmd.ExecuteTranslateColumn<string>("server_name")
                                         .Where(sn => sn.ToLower() == selectedServer
                                                      || (!hasDomainName && (sn.ToLower().BeforeFirst(".") == selectedServer))
                                               ).ToList();

                    if (serverNames.Count == 1)
                    {
                        // Exactly one match: its original casing from the database is bound as the
                        // query parameter.
                        selectedServer = serverNames.First();
                    }
                    else if (serverNames.Count == 0)
                    {
                        // No match is not an error. The lowercased name is still bound, and the
                        // log states that no records will be processed.
                        TimeLogger.LogDomWarn("Selected server name '{0}' was not found in GST database, no records will be processed.", selectedServer);
                    }
                    else
                    {
                        string serversList = serverNames.ToSeries(",");
                        // Several matches, such as nw01.a and nw01.b for nw01, are ambiguous and
                        // abort the dump.
                        throw new Exception(string.Format("Multiple server names match GST select server '{0}', servers found {1}. Specify a more specific select server name.", selectedServer, serversList));
                    }

                    // Parameters are bound once and shared by whichever query text is chosen
                    // below. PostgreSQL receives server-time values, and the SQL compares them
                    // directly against the stored times.
                    cmd.Parameters.Add(new NpgsqlParameter("@selectedServer", selectedServer));
                    cmd.Parameters.Add(new NpgsqlParameter("@startDate", startDateServer));
                    // Only the in-progress query uses this value. A start of 10:00 on day N gives
                    // 10:00 on day N-3, so actions that ended up to three days before the start
                    // still reach the outer filter.
                    cmd.Parameters.Add(new NpgsqlParameter("@startDateMinusDays", startDateServer.AddDays(-3)));
                    cmd.Parameters.Add(new NpgsqlParameter("@endDate", endDateServer));

                    // Backup log mode selects only finished work, with @startDate and @endDate
                    // both inclusive.
                    if (CollectionType == PluginCollectionTypes.CollectBackupLog)
                    {
                        // Three UNION ALL branches return the same columns in the same order:
                        // scheduled actions, manual savesets and restore jobs. A column added to
                        // one branch must be added at the same position in the other two. The
                        // scheduled branch keeps actions without savesets through the left joins,
                        // with job_id 0 and the action's status. The text passes through
                        // string.Format without arguments, so any brace in the SQL would be read
                        // as a format item.
                        cmd.CommandText = string.Format(@"
                            -- Get any scheduled jobs.
                            WITH xact AS (
                                SELECT DISTINCT xact.server_name, xact.action_job_id, xact.action_end_time
                                FROM   gst_action xact
                                WHERE  xact.server_name = @selectedServer
                                AND    xact.action_end_time IS NOT NULL
                                AND    xact.action_end_time >= @startDate
                                AND    xact.action_end_time <= @endDate
                                ORDER BY xact.action_job_id, xact.action_end_time
                            )
                            SELECT  act.server_name, act.policy_name, act.group_name, act.workflow
                            ,       act.workflow_start_time, act.workflow_job_id, act.action_name
                            ,       act.action_start_time, act.action_end_time, act.action_job_id
                            ,       act.action_status, act.action_type
                            ,       CASE WHEN ss.job_id ISNULL THEN 0 ELSE ss.job_id END AS job_id
                            ,       COALESCE(ss.status, act.action_status) AS status
                            ,       ss.client_name, ss.save_set_name, ss.save_set_id
                            ,       ss.start_time, ss.save_time, ss.level, ss.saveset_type, ss.save_set_size
                            ,       ss.target_size, ss.save_set_flags, ss.number_files, ss.job_type, ss.clone_id
                            ,       COALESCE(ss.media_type, da.media_type) AS media_type
                            ,       da.device, da.volume_name, da.pool, da.session_size
                            FROM    xact                xact
                            JOIN    gst_action          act  ON  act.server_name   = xact.server_name
                                                            AND act.action_job_id = xact.action_job_id
                            LEFT
                            JOIN    gst_action_saveset  ss   ON ss.server_name::text   = act.server_name::text
                                                            AND ss.workflow_start_time = act.workflow_start_time
                                                            AND ss.action_job_id       = act.action_job_id
                            LEFT
                            JOIN    gst_device_activity da   ON da.server_name::text   = ss.server_name::text
                                                            AND da.save_set_id         = ss.save_set_id
                            UNION ALL
                            -- Get any manual backup jobs.
                            SELECT  mss.server_name
                            ,       CAST('[manual_policy]' AS varchar(80)) AS policy_name
                            ,       CAST('[manual_group]' AS varchar(80)) AS group_name
                            ,       '[manual_workgroup]' AS workflow
                            ,       mss.start_time AS workflow_start_time
                            ,       CAST(0 AS integer) AS workflow_job_id
                            ,       CAST('[manual_action]' AS varchar(80)) AS action_name
                            ,       mss.start_time AS action_start_time
                            ,       mss.save_time AS action_end_time
                            ,       CAST(0 AS integer) AS action_job_id
                            ,       CAST(mss.status AS varchar(20)) AS action_status
                            ,       CAST('manual' AS varchar(80)) AS action_type
                            ,       mss.job_id
                            ,       mss.status
                            ,       mss.client_name
                            ,       mss.save_set_name
                            ,       mss.save_set_id
                            ,       mss.start_time
                            ,       mss.save_time
                            ,       mss.level
                            ,       mss.saveset_type
                            ,       mss.save_set_size
                            ,       mss.target_size
                            ,       mss.save_set_flags
                            ,       mss.number_files
                            ,       mss.job_type
                            ,       mss.clone_id
                            ,       COALESCE(mss.media_type, da.media_type) AS media_type
                            ,       da.device, da.volume_name, da.pool, da.session_size
                            FROM    gst_manual_saveset         mss
                            LEFT
                            JOIN    gst_device_activity da   ON da.server_name::text   = mss.server_name::text
                                                            AND da.save_set_id         = mss.save_set_id
                            WHERE   mss.server_name = @selectedServer
                            AND     mss.save_time >= @startDate
                            AND     mss.save_time <= @endDate
                            UNION ALL
                            -- Get any restore jobs.
                            SELECT  rj.server_name
                            ,       CAST('[restore_policy]' AS varchar(80)) AS policy_name
                            ,       CAST('[restore_group]' AS varchar(80)) AS group_name
                            ,       COALESCE(rj.name, '[restore_workgroup]') AS workflow
                            ,       rj.start_time AS workflow_start_time
                            ,       CAST(0 AS integer) AS workflow_job_id
                            ,       CAST(COALESCE(rj.recover_comment, '[restore_action]') AS varchar(80)) AS action_name
                            ,       rj.start_time AS action_start_time
                            ,       rj.end_time AS action_end_time
                            ,       CAST(0 AS integer) AS action_job_id
                            ,       CAST(rj.status AS varchar(20)) AS action_status
                            ,       CAST('restore' AS varchar(80)) AS action_type
                            ,       rj.job_id
                            ,       rj.status
                            ,       rj.target_client AS client_name
                            ,       CAST(rj.common_recover_path AS varchar(255)) AS save_set_name
                            ,       CAST(NULL AS varchar(55)) AS save_set_id
                            ,       rj.start_time
                            ,       rj.end_time AS save_time
                            ,       CAST('restore' AS varchar(15)) AS level
                            ,       CAST('restore' AS varchar(80)) AS saveset_type
                            ,       CAST(NULL AS bigint) AS save_set_size
                            ,       rj.size AS target_size
                            ,       CAST(NULL AS bigint) AS save_set_flags
                            ,       rj.number_files
                            ,       CAST('restore' AS varchar(80)) AS job_type
                            ,       CAST(NULL AS bigint) AS clone_id
                            ,       rj.type AS media_type
                            ,       CAST(NULL AS varchar(255)) AS device
                            ,       CAST(NULL AS varchar(80)) AS volume_name
                            ,       CAST(NULL AS varchar(80)) AS pool
                            ,       CAST(NULL AS bigint) AS session_size
                            FROM    gst_recover_job         rj
                            WHERE   rj.server_name = @selectedServer
                            AND     rj.end_time IS NOT NULL
                            AND     rj.end_time >= @startDate
                            AND     rj.end_time <= @endDate
                        ");

                        // Logs the window in server time, matching the bound parameters.
                        TimeLogger.LogInfo("Loading NetWorker GST Database records from {0:yyyy-MM-ddTHH:mm:ss} to {1:yyyy-MM-ddTHH:mm:ss} in TZ {2}.", startDateServer, endDateServer, this.TimeZone.DisplayName);
                    }
                    else if (CollectionType == PluginCollectionTypes.CollectInProgressJobs)
                    {
                        // The CTE takes action job ids that ended after the start minus three days
                        // or are still open. The outer WHERE then keeps rows whose job ended after
                        // the start or whose status is Running or running. Restore jobs are
                        // included when they ended after the start or have no end time. Manual
                        // savesets are not queried in this mode. Both branches must keep the same
                        // column order.
                        cmd.CommandText = @"
                            -- Get any scheduled jobs.
                            WITH xact AS (
                                SELECT DISTINCT xact.server_name, xact.action_job_id, xact.action_end_time
                                FROM   gst_action xact
                                WHERE  xact.server_name = @selectedServer
                                AND    ((xact.action_end_time > @startDateMinusDays) OR (xact.action_end_time IS NULL))
                                ORDER BY xact.action_job_id, xact.action_end_time
                            )
                            SELECT  act.server_name, act.policy_name, act.group_name, act.workflow
                            ,       act.workflow_start_time, act.workflow_job_id, act.action_name
                            ,       act.action_start_time, act.action_end_time, act.action_job_id
                            ,       act.action_status, act.action_type
                            ,       CASE WHEN ss.job_id ISNULL THEN 0 ELSE ss.job_id END AS job_id
                            ,       COALESCE(ss.status, act.action_status) AS status
                            ,       ss.client_name, ss.save_set_name, ss.save_set_id
                            ,       ss.start_time, ss.save_time, ss.level, ss.saveset_type, ss.save_set_size
                            ,       ss.target_size, ss.save_set_flags, ss.number_files, ss.job_type, ss.clone_id
                            ,       COALESCE(ss.media_type, da.media_type) AS media_type
                            ,       da.device, da.volume_name, da.pool, da.session_size
                            FROM    xact                xact
                            JOIN    gst_action          act  ON  act.server_name   = xact.server_name
                                                            AND act.action_job_id = xact.action_job_id
                            LEFT
                            JOIN    gst_action_saveset  ss   ON ss.server_name::text   = act.server_name::text
                                                            AND ss.workflow_start_time = act.workflow_start_time
                                                            AND ss.action_job_id       = act.action_job_id
                            LEFT
                            JOIN    gst_device_activity da   ON da.server_name::text   = ss.server_name::text
                                                            AND da.save_set_id         = ss.save_set_id
                            WHERE ((xact.action_end_time > @startDate) OR status in ('Running','running'))
                            UNION ALL
                            -- Get any restore jobs.
                            SELECT  rj.server_name
                            ,       CAST('[restore_policy]' AS varchar(80)) AS policy_name
                            ,       CAST('[restore_group]' AS varchar(80)) AS group_name
                            ,       COALESCE(rj.name, '[restore_workgroup]') AS workflow
                            ,       rj.start_time AS workflow_start_time
                            ,       CAST(0 AS integer) AS workflow_job_id
                            ,       CAST(COALESCE(rj.recover_comment, '[restore_action]') AS varchar(80)) AS action_name
                            ,       rj.start_time AS action_start_time
                            ,       rj.end_time AS action_end_time
                            ,       CAST(0 AS integer) AS action_job_id
                            ,       CAST(rj.status AS varchar(20)) AS action_status
                            ,       CAST('restore' AS varchar(80)) AS action_type
                            ,       rj.job_id
                            ,       rj.status
                            ,       rj.target_client AS client_name
                            ,       CAST(rj.common_recover_path AS varchar(255)) AS save_set_name
                            ,       CAST(NULL AS varchar(55)) AS save_set_id
                            ,       rj.start_time
                            ,       rj.end_time AS save_time
                            ,       CAST('restore' AS varchar(15)) AS level
                            ,       CAST('restore' AS varchar(80)) AS saveset_type
                            ,       CAST(NULL AS bigint) AS save_set_size
                            ,       rj.size AS target_size
                            ,       CAST(NULL AS bigint) AS save_set_flags
                            ,       rj.number_files
                            ,       CAST('restore' AS varchar(80)) AS job_type
                            ,       CAST(NULL AS bigint) AS clone_id
                            ,       rj.type AS media_type
                            ,       CAST(NULL AS varchar(255)) AS device
                            ,       CAST(NULL AS varchar(80)) AS volume_name
                            ,       CAST(NULL AS varchar(80)) AS pool
                            ,       CAST(NULL AS bigint) AS session_size
                            FROM    gst_recover_job         rj
                            WHERE   rj.server_name = @selectedServer
                            AND     ((rj.end_time > @startDate) OR (rj.end_time IS NULL))
                        ";

                        TimeLogger.LogInfo($"Loading NetWorker GST Database records from {startDateServer:yyyy-MM-ddTHH:mm:ss} in TZ {TimeZone.DisplayName}.\\n");
                    }
                    else
                    {
                        throw new NotImplementedException(String.Format("GST Dump not supported for collection type {0}.", CollectionType.ToString()));
                    }
                }

                // Backup log mode keeps only rows that have an action end time. Rows that are
                // still open are counted as skipped and never returned.
                if (CollectionType == PluginCollectionTypes.CollectBackupLog)
                {
                    int numRecords = 0;
                    int numSkipped = 0;
                    foreach (var e in cmd.ExecuteTranslate<GSTActionView>())
                    {
                        if (e.ActionEndTime.HasValue)
                        {
                            // A saveset still shown as running under an ended action takes the
                            // action's status. The comparison ignores case.
                            if (e.Status?.ToLowerInvariant() == "running")
                                e.Status = e.ActionStatus;

                            if (!String.IsNullOrEmpty(e.SaveSetID))
                            {
                                // Trailing spaces are removed from saveset IDs; null and empty IDs
                                // are left as they are.
                                e.SaveSetID = e.SaveSetID.TrimEnd();
                            }

                            // Each time field is converted from fromTimeZone to UTC: the plugin
                            // zone for PostgreSQL, and UTC for playback.
                            e.WorkFlowStartTime = ConvertTimeToUtc(e.WorkFlowStartTime, fromTimeZone);
                            e.ActionStartTime = ConvertTimeToUtc(e.ActionStartTime, fromTimeZone);
                            e.ActionEndTime = ConvertTimeToUtc(e.ActionEndTime, fromTimeZone);
                            e.StartTime = ConvertTimeToUtc(e.StartTime, fromTimeZone);
                            e.SaveTime  = ConvertTimeToUtc(e.SaveTime, fromTimeZone);

                            numRecords++;
                            // Rows stream one at a time while the reader and connection stay open.
                            // The counters and the summary log are only complete if the caller
                            // enumerates to the end.
                            yield return e;
                        }
                        else
                            numSkipped++;
                    }
                    TimeLogger.LogDomInfo("Loaded {0} job records and skipped {1} active records.", numRecords, numSkipped);
                }
                else if (CollectionType == PluginCollectionTypes.CollectInProgressJobs)
                {
                    // In-progress mode returns every row, whether or not it has ended.
                    int i = 0;
                    foreach (var e in cmd.ExecuteTranslate<GSTActionView>())
                    {
                        if (e.ActionEndTime.HasValue)
                        {
                            if (e.Status?.ToLowerInvariant() == "running")
                            {
                                // Only an ended action whose status is exactly succeeded or
                                // failed, in lowercase, replaces a running saveset status. Any
                                // other action status leaves the saveset running.
                                if (e.ActionStatus == "succeeded" || e.ActionStatus == "failed")
                                    e.Status = e.ActionStatus;
                            }
                        }

                        if (!String.IsNullOrEmpty(e.SaveSetID))
                            e.SaveSetID = e.SaveSetID.TrimEnd();

                        // Same UTC conversion as in the backup log path, also applied to rows that
                        // have no end time.
                        e.WorkFlowStartTime = ConvertTimeToUtc(e.WorkFlowStartTime, fromTimeZone);
                        e.ActionStartTime   = ConvertTimeToUtc(e.ActionStartTime, fromTimeZone);
                        e.ActionEndTime     = ConvertTimeToUtc(e.ActionEndTime, fromTimeZone);
                        e.StartTime         = ConvertTimeToUtc(e.StartTime, fromTimeZone);
                        e.SaveTime          = ConvertTimeToUtc(e.SaveTime, fromTimeZone);
                        i++;
                        yield return e;
                    }
                    TimeLogger.LogDomInfo("Loaded {0} in progress job records.", i);
                }
                else
                {
                    throw new NotImplementedException(String.Format("GST Dump not supported for collection type {0}.", CollectionType.ToString()));
                }
            }
            finally
            {
                // Runs when enumeration completes, throws, or is disposed early. The end log line
                // after this block is only written when enumeration runs to completion.
                cmd = cmd.DisposeObject();
                db = db.DisposeObject();
            }
            TimeLogger.LogInfo("-------------------------------------------------------------------------------------------- {0}", "Loading GST Database end");
        }

        /// <summary>
        /// Uses the live PostgreSQL GST database when capturing or when no playback path is set;
        /// otherwise it uses the playback SQLite file. The connection is returned unopened, and
        /// DumpGSTActionView opens it.
        /// </summary>
        private DbConnection GetServerGSTDatabase()
        {
            DbConnection result = null;
            if (this.CaptureGSTDatabase || (string.IsNullOrWhiteSpace(PlaybackGSTDatabasePath)))
            {
                String gstDatabaseServerName = GSTDatabaseServer;
                // A blank value, or "default" in any casing, falls back to the plugin's Server.
                if (string.IsNullOrWhiteSpace(gstDatabaseServerName) || gstDatabaseServerName.ToLower() == "default")
                    gstDatabaseServerName = this.Server;

                // An empty or non-numeric port setting falls back to 5432.
                if (!int.TryParse(this.GSTDatabasePort, out int tcpport))
                    tcpport = 5432;

                String gstDatabaseName = GSTDatabaseName;
                // A blank value, or "default" in any casing, uses lgto_gst.
                if (String.IsNullOrWhiteSpace(gstDatabaseName) || gstDatabaseName.ToLower() == "default")
                    gstDatabaseName = "lgto_gst";

                TimeLogger.LogDomInfo("Connecting to NetWorker GST Database on database \"{0}:{1}/{2}\" as user \"{3}\".",
                gstDatabaseServerName, tcpport, gstDatabaseName, this.GSTDatabaseUserName);

                result = new NpgsqlConnection(
                    $"Server={gstDatabaseServerName};Port={tcpport};Database={gstDatabaseName};User ID={this.GSTDatabaseUserName};Password={this.GSTDatabaseUserPassword};");
            }
            else
            {
                // Only for playback!
                TimeLogger.LogDomInfo("Connecting to NetWorker playback GST Database in file \"{0}\".", PlaybackGSTDatabasePath);
                // The DbLinqProvider=SQLite prefix is what DumpGSTActionView checks to choose the
                // playback queries. Pooling is on and journaling is off for this file.
                result = new System.Data.SQLite.SQLiteConnection(
                @"DbLinqProvider=SQLite;Data Source=" + PlaybackGSTDatabasePath +
                    @";Pooling=True;JournalMode=Off");
            }
            return result;
        }

        /// <summary>
        /// Joins a base and a relative path using the separator style of the base path, so the
        /// result stays a backslash or a forward-slash path to match the base.
        /// </summary>
        private static string ServerPathCombine(string basePath, string relativePath)
        {
            string result = basePath;

            // Whitespace-only values are rejected along with null and empty ones.
            if (String.IsNullOrWhiteSpace(basePath))
            {
                throw new ArgumentNullException("basePath", "Cannot combine null or empty base path name with relative path.");
            }
            if (String.IsNullOrWhiteSpace(relativePath))
            {
                throw new ArgumentNullException("basePath", "Cannot combine null or empty relative path name with base path.");
            }

            // Determine the separator style from the first separator in the base path
            // (backslash when there is none).
            string rootPath, otherPath;
            // Example: base C:\nsr\ and relative logs/daemon.raw select backslash, trim the base
            // to C:\nsr, turn the relative part into logs\daemon.raw, and return
            // C:\nsr\logs\daemon.raw. Base /nsr with relative \logs gives /nsr/logs.
            int separatorIndex = result.IndexOfAny(new char[] { '\\', '/' });
            // A base with no separator at all, such as a bare name, selects backslash.
            if (separatorIndex < 0 || result[separatorIndex] == '\\')
            {
                rootPath = "\\";
                otherPath = "/";
            }
            else
            {
                rootPath = "/";
                otherPath = "\\";
            }

            // All trailing separators of the chosen style are removed. A base made only of
            // separators, such as /, becomes empty, so the result then starts with the separator.
            while (result.EndsWith(rootPath))
                result = result.Substring(0, result.Length - 1);

            // Separators of the other style in the relative part are converted, and its leading
            // separators are dropped, so exactly one separator joins the two parts.
            string subPath = relativePath.Replace(otherPath, rootPath);

            while (subPath.StartsWith(rootPath))
                subPath = subPath.Substring(1);

            result = result + rootPath + subPath;
            return result;
        }

        /// <summary>
        /// Treats stderr text as an error unless it contains one of the entries in
        /// mmInfoWarningMessages. Null or empty text is never an error. IndexOf here is
        /// case-sensitive and uses the current culture's comparison.
        /// </summary>
        private bool IsMMInfoError(string message)
        {
            if (string.IsNullOrEmpty(message))
                return false;
            foreach (var warnMessage in mmInfoWarningMessages)
            {
                if (message.IndexOf(warnMessage) > -1)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a LaunchResult whose Reader reads mminfo output, taken either from a playback
        /// file or from a capture file written by running mminfo.exe. The returned StreamReader
        /// keeps its file open until it is disposed.
        /// </summary>
        private LaunchResult LaunchMMInfo(DateTime startDate, DateTime endDate)
        {
            var dateFormatter = new DateTimeFormat(MminfoDateFormat);
            var dateFormat = dateFormatter.Format;

            // Number of minutes by which the save time window is widened on both sides.
            var mediaDataFetchBeforeStartMinutes = this.MediaDataFetchBeforeStartMinutes;

            var launchResult = new LaunchResult();
            if (PlaybackCapture)
            {
                string playbackFileName = GetPlaybackFileName("MMInfoUpdate.out");
                TimeLogger.LogDomInfo("Reading playback MMINFO file {0}", playbackFileName);
                // A missing playback file is created empty, so playback still succeeds and yields
                // no media records.
                if (!File.Exists(playbackFileName))
                {
                    File.WriteAllText(playbackFileName, "");
                }
                // Playback always reports success, whatever the file holds.
                launchResult.Reader     = new StreamReader(playbackFileName);
                launchResult.Status     = LaunchResult.Statuses.success;
            }
            else
            {
                var mmInfoOutputFileName = GetCaptureFileName("MMInfoUpdate.out");
                var mmInfoExePath = System.IO.Path.Combine(ConstantsExtension.GetNetworkerBinDir(), "mminfo.exe");

                // Widen the save time window, since the job start is not the saveset select time.
                String startQuery = startDate.AddMinutes(-1 * mediaDataFetchBeforeStartMinutes).ToString(dateFormat);
                String endQuery = endDate.AddMinutes(mediaDataFetchBeforeStartMinutes).ToString(dateFormat);

                //query by save time for all media
                string queryFormat = "savetime>={0},savetime<{1},sscomp>={2},sscomp<{3}";
                // Example with MediaDataFetchBeforeStartMinutes 30, start 10:00 and end 12:00:
                // savetime runs from 09:30 to before 12:30, and sscomp from 09:00 to before 13:00.
                // This four-term query is kept for in-progress collection; backup log collection
                // replaces it below.
                var query = string.Format(queryFormat, startQuery, endQuery, startDate.AddHours(-1).ToString(dateFormat), endDate.AddHours(1).ToString(dateFormat));

                if (CollectionType == PluginCollectionTypes.CollectBackupLog)
                {
                    if (UseDateRangeInJobQuery)
                    {
                        // Example with 24 look-back hours and 30 fetch minutes: a start of 10:00
                        // on day N gives 09:30 on day N-1. The end is extended by one hour, and
                        // the sscomp terms are dropped.
                        DateTime lookBackStart = startDate.AddHours(-1 * GetActivityLookBackHours()).AddMinutes(-1 * mediaDataFetchBeforeStartMinutes);
                        query = string.Format("savetime>={0},savetime<{1}", lookBackStart.ToString(dateFormat), endDate.AddHours(1).ToString(dateFormat));
                    }
                    else
                    {
                        // Without a date range, the query covers every saveset saved within
                        // MinMediaDataRetentionDays, expressed as an "N days ago" value,
                        // regardless of the requested window.
                        string retentionStart = string.Format("{0} days ago", MinMediaDataRetentionDays);
                        query = string.Format("savetime>={0}", retentionStart);
                    }
                }

                // The query and the field specs are each wrapped in double quotes, so their commas
                // and spaces stay inside one argument. Server is inserted unquoted.
                string mmInfoCommandArguments = $@"-s {Server} -q ""{query}"" -v -r ""{ MMInfoFieldSpecs }""";
                TimeLogger.LogDebug("Executing command: \"{0}\" {1} > \"{2}\"", mmInfoExePath, mmInfoCommandArguments, mmInfoOutputFileName);

                var startInfo = new System.Diagnostics.ProcessStartInfo
                {
                    FileName = mmInfoExePath,
                    Arguments = mmInfoCommandArguments,
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };
                var mmInfoProcess = new System.Diagnostics.Process { StartInfo = startInfo };
                mmInfoProcess.Start();
                // Standard error is drained asynchronously while standard output is copied, so
                // neither pipe can fill and stall mminfo.
                var errorOutput = mmInfoProcess.StandardError.ReadToEndAsync();
                using (var outputFile = File.Create(mmInfoOutputFileName))
                {
                    // Raw output is copied byte for byte to the capture file; the reader is opened
                    // on that file afterwards.
                    mmInfoProcess.StandardOutput.BaseStream.CopyTo(outputFile);
                }
                // Waits for the process to exit so that ExitCode is valid below.
                mmInfoProcess.WaitForExit();

                launchResult.Status = LaunchResult.Statuses.success;
                // Blocks until stderr has been fully read.
                launchResult.ErrorMessage = errorOutput.Result;
                if (!string.IsNullOrEmpty(launchResult.ErrorMessage))
                {
                    // A no-matches message counts as success and returns at once. It skips the
                    // exit code check and leaves Reader unassigned.
                    if (launchResult.ErrorMessage.Contains("mminfo: no matches found for the query"))
                    {
                        TimeLogger.LogDomWarn(launchResult.ErrorMessage);
                        launchResult.Status = LaunchResult.Statuses.success;
                        return launchResult; // No work to do, skip without error;
                    }
                    else
                    {
                        // Known warnings keep the success status and unknown messages mark
                        // failure; both are logged at error level.
                        if (this.IsMMInfoError(launchResult.ErrorMessage))
                        {
                            launchResult.Status = LaunchResult.Statuses.failure;
                            TimeLogger.LogDomError(launchResult.ErrorMessage);
                        }
                        else
                        {
                            launchResult.Status = LaunchResult.Statuses.success;
                            TimeLogger.LogDomError(launchResult.ErrorMessage);
                        }
                    }
                }
                // A non-zero exit code marks failure even when stderr was empty or held only
                // warnings.
                if (mmInfoProcess.ExitCode != 0)
                {
                    launchResult.Status = LaunchResult.Statuses.failure;
                    TimeLogger.LogError($"mminfo.exe exit code:{mmInfoProcess.ExitCode}");
                }

                // The capture file is reopened for reading only on success, so a failure result
                // carries no Reader from this method.
                if (launchResult.Status == LaunchResult.Statuses.success)
                    launchResult.Reader = new StreamReader(mmInfoOutputFileName);
            }
            return launchResult;
        }


    }
}
