using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Security;
using System.Security.Principal;
using System.Text;
using Selrifen.ManagedAPI;
using System.IO;
using System.Diagnostics;


namespace PellaRaSql
{
    public class AsDumper
    {
        private string SQLServerName { get; set; }
        private string SQLInstance { get; set; }
        private string Server { get; set; }
        private TimeZoneInfo TimeZone { get; set; }

        public string PellaRaInstance
        {
            get
            {
                if (!String.IsNullOrEmpty(SQLInstance))
                {
                    // When the instance begins with a comma it is a port, giving "server,port"
                    // instead of "server\instance".
                    if (!SQLInstance.StartsWith(","))
                        return SQLServerName + "\\" + SQLInstance;
                    else
                        return SQLServerName + SQLInstance;
                }
                else
                    return SQLServerName;
            }
        }

        internal string ASDB = "ASDB";
        internal string ASLOGDB = "ASLOG";
        internal string AsLogTable = "ASLOGW";

        private SQLUtils Sql;
        private string User;
        private string Pwd;

        public AsDumper(string server, string sqlServer, string sqlInstance, string user, string pwd, TimeZoneInfo timeZone)
        {
            TimeZone = timeZone;
            
            Server = server;
            SQLInstance = sqlInstance;
            SQLServerName = sqlServer;
            
            User = user;
            Pwd = pwd;
            
            DetectDbTables();
        }

        public PellaRa.AsRepository Dump(DateTime startDate, DateTime endDate, string outputFileName)
        {
            // Bug #42238.  The snapshot may be run in the past (in which case we will be passed either UTC or local time).
            //              Convert to local time in either case.
            // That said, the jobs are queried using UTC timestamps and stored as UTC timestamps.  
            // Converting the passed-in dates to local time is only used for dumping the session data.
            startDate = TimeZoneInfo.ConvertTimeFromUtc(startDate, TimeZone);
            endDate = TimeZoneInfo.ConvertTimeFromUtc(endDate, TimeZone);
            // The output always starts as a fresh copy of the template asdb.db3, overwriting any
            // existing file, so the repository opens an empty schema.
            File.Copy("asdb.db3", outputFileName, true);
            var repo = new PellaRa.AsRepository(outputFileName);
            
            // Order matters: DumpJobs fills the session-scoped temp table #jobids, and DumpJobMap,
            // DumpSessions and DumpLog all read from it. The jobs must therefore be enumerated and
            // inserted before any of those three run. Moving the job insert later would make the
            // other queries fail on a missing #jobids.
            repo.AsVersion.BulkInsert(DumpVersion());
            // DumpJobs is an iterator, so its query, including the CREATE TABLE #jobids, runs only
            // when BulkInsert enumerates it. A second enumeration would try to create #jobids
            // again on the same connection.
            repo.AsJob.BulkInsert(DumpJobs(startDate, endDate));
            repo.AsJobMap.BulkInsert(DumpJobMap());
            repo.AsSession.BulkInsert(DumpSessions());
            repo.AsLog.BulkInsert(DumpLog(startDate, endDate));
            return repo;
        }

        private string DateTimeToUTCString(DateTime dateTime)
        {
            return dateTime.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
        }

        private string DateTimeToSqlString(DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss");
        }

        private IEnumerable<PellaRa.AsJob> DumpJobs(DateTime startDate, DateTime endDate)
        {
            Int32 count = 0;
            
            TraceLog("PellaRa: Dumping jobs...");

            // #jobids lives only as long as the SQL session, so every later query that joins it
            // must use a command from the same Sql connection.
            using (SqlCommand cmdDrop = Sql.CreateCommand())
            {
                cmdDrop.CommandText = "CREATE TABLE #jobids ( id INT NOT NULL, PRIMARY KEY (id) )";
                cmdDrop.ExecuteNonQuery();
            }
            
            using (SqlCommand cmd = Sql.CreateCommand())
            {
                // These bounds were converted from UTC to TimeZone in Dump. They are therefore
                // compared in the same local wall-clock time as the catalog's starttime and
                // endtime columns.
                cmd.Parameters.AddWithValue("@StartDate", startDate);
                cmd.Parameters.AddWithValue("@EndDate", endDate);
            
                // BUG # 17263
                // Aggregated/linked jobs have the following behaviour: parent jobs mark themselves as complete immediately after startup 
                // and are therefore incomplete for as long as some of the child jobs are still running. Queries which restrict the data to jobs 
                // whose start and end dates lie within the specified time interval ignore these parent jobs while they're still active. 
                // This is remedied by selecting all child jobs whose start
                // date is within the interval and whose end date is either within the interval or still running. Restricting child jobs in this way 
                // also causes the aggregated "parent" jobs to be selected (we also restrict by whether the parent job ends outside the interval
                // but starts before the interval ends -- AUC task 5336).
                cmd.CommandText = @"
                    WITH jobids (id) AS
                    (
                        SELECT  aj.id
                        FROM    asdb.dbo.asjob      aj  WITH(NOLOCK)
                        WHERE   aj.starttime IS NOT NULL
                        AND     aj.endtime IS NOT NULL
                        AND     (   ((aj.endtime >= @StartDate) AND (aj.endtime < @EndDate))
                                 OR ((aj.starttime < @EndDate) AND (aj.status = 0))
                                )
                    )
                    INSERT INTO #jobids (id)
                    SELECT  aj.id
                    FROM    asdb.dbo.asjob      aj  WITH(NOLOCK)
                    WHERE   aj.starttime IS NOT NULL
                    AND     aj.endtime IS NOT NULL
                    AND     (   aj.id IN (SELECT id FROM jobids)
                             OR aj.id IN (SELECT jm.masterslaveflag
                                          FROM   jobids            jid  WITH(NOLOCK)
                                          JOIN   asdb.dbo.asjobmap jm   WITH(NOLOCK) ON jm.jobid = jid.id)
                            )
                    ;
                    SELECT  aj.id, aj.no, aj.type, aj.status, aj.starttime, aj.endtime, aj.comment, aj.owner, aj.jhostname 
                    FROM    #jobids             jid  WITH(NOLOCK)
                    JOIN    asdb.dbo.asjob      aj   WITH(NOLOCK) ON aj.id = jid.id
                    ORDER BY jid.id
                    ;";

                TraceLog("PellaRa executing query:{0}", cmd.CommandText);

                var reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    var job = new PellaRa.AsJob(reader);
                    // Need jobs in UTC, but timestamps stored in DB may be local, so localize, then set local time and timezone to UTC
                    job.StartTime = new DateTime(TimeZoneInfo.ConvertTimeToUtc(job.StartTime, TimeZone).Ticks, DateTimeKind.Unspecified);
                    job.EndTime = new DateTime(TimeZoneInfo.ConvertTimeToUtc(job.EndTime, TimeZone).Ticks, DateTimeKind.Unspecified);
                    yield return job;
                    count++;
                }
                reader.Close();
            }

            TraceLog("PellaRa: {0} jobs dumped.", count);
        }

        private IEnumerable<PellaRa.AsJobMap> DumpJobMap()
        {
            Int32 count = 0;
            
            TraceLog("PellaRa: Dumping job child-parent mappings...");

            using (var cmd = Sql.CreateCommand())
            {
                cmd.CommandText = @"
                    SELECT jm.jobid, jm.masterslaveflag
                    FROM   #jobids            jid  WITH(NOLOCK)
                    JOIN   asdb.dbo.asjobmap  jm   WITH(NOLOCK) ON jm.jobid = jid.id
                    ;";

                TraceLog("PellaRa: " + cmd.CommandText);

                var reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    var jobmap = new PellaRa.AsJobMap(reader);
                    yield return jobmap;
                    count++;
                }
                reader.Close();
            }

            TraceLog("PellaRa: {0} mappings dumped.", count);
        }

        private IEnumerable<PellaRa.AsLog> DumpLog(DateTime startDate, DateTime endDate)
        {
            Int32 count = 0;

            TraceLog("PellaRa: Dumping logs...");
            
            using (var cmd = Sql.CreateCommand())
            {
                // The log window includes endtime, unlike the job window, which excludes it.
                cmd.Parameters.AddWithValue("@StartDate", startDate);
                cmd.Parameters.AddWithValue("@EndDate", endDate);


                cmd.CommandText = 
                    String.Format(@"
                    SELECT lt.id, lt.jobid, lt.logtime, lt.sessid, lt.agenthost, lt.msgtextid, lt.msgtext, lt.msgtypeid, lt.severity
                    FROM   #jobids       jid  WITH(NOLOCK)
                    JOIN   {0}.dbo.{1}   lt   WITH(NOLOCK) ON lt.jobid = jid.id
                    WHERE ((logtime >= @StartDate) AND (logtime <= @EndDate))
                    ;",
                        ASLOGDB, AsLogTable);

                TraceLog("PellaRa: " + cmd.CommandText);

                var reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    var log = new PellaRa.AsLog(reader);
                    // Logs need to be in UTC, but timestamps stored in DB may be local, so localize, then set local time and timezone to UTC
                    log.LogTime = new DateTime(TimeZoneInfo.ConvertTimeToUtc(log.LogTime, TimeZone).Ticks, DateTimeKind.Unspecified);
                    yield return log;
                    count++;
                }
                reader.Close();

            }

            TraceLog("PellaRa: {0} log records dumped.", count);
        }

        private IEnumerable<PellaRa.AsVersion> DumpVersion()
        {
            Int32 count = 0;

            TraceLog("PellaRa: Dumping version...");

            using (var cmd = Sql.CreateCommand())
            {
                // Only the first tier-1 host row is read, so at most one version record is stored.
                // If there is no such row, no version is inserted.
                cmd.CommandText = @"
                    SELECT TOP 1
                    majorversion, minorversion, buildnumber
                    FROM ashost WITH(NOLOCK)
                    WHERE tier = 1";

                TraceLog("PellaRa: " + cmd.CommandText);

                var reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    var version = new PellaRa.AsVersion(reader);
                    yield return version;
                    count++;
                }
                reader.Close();
            }

            TraceLog("PellaRa: {0} version dumped.", count);
        }

        private IEnumerable<PellaRa.AsSession> DumpSessions()
        {
            Int32 count = 0;

            TraceLog("PellaRa: Dumping sessions...");

            string sql = @"SELECT a.id, a.jobid, a.tapeid, a.status, a.type, a.num, a.method, a.starttime, 
                a.endtime, a.totalkb, a.totalfiles, a.totalmissed, {0}, {1}, {2}, {3} FROM asdb.dbo.astpses a {4} WHERE
                a.jobid IN (SELECT id FROM #jobids)";

            // When the column is missing, a NULL placeholder keeps the same column name and
            // position, so the AsSession reader sees one shape across catalog layouts.
            string sizeOnTapeColumn = "a.sizeOnTapeKB";                    // DB file contains this in some instances
            if (!Sql.ColumnExists(ASDB, "astpses", "sizeOnTapeKB"))
            {
                TraceLog("PellaRa: asdb.dbo.astpses(sizeOnTapeKB) column does not exist. Media operations will be mined from log only.");
                sizeOnTapeColumn = "NULL AS sizeOnTapeKB";                 // if it does not exist set it to NULL
            }

            // Get targetName and clientName from aspathnameW
            string targetName = "NULL AS targetName";
            string clientName = "NULL AS clientName";
            string from = String.Empty;
            bool aspathnameExists = false;
            bool aspathnamewExists = false;

            // Each optional source adds a LEFT JOIN, so a session with no matching path or host
            // row is still returned, with a NULL name.
            if (Sql.TableExists("aspath", "aspathname"))
            {
                aspathnameExists = true;
                from = @"LEFT JOIN aspath.dbo.aspathname b ON a.srcpathid = b.id LEFT JOIN aspath.dbo.aspathname c ON a.srchostid = c.id ";
                targetName = "b.path AS targetName";
                clientName = "c.path AS clientName";
            }
            if (Sql.TableExists("aspath", "aspathnamew"))
            {
                aspathnamewExists = true;
                from += @"LEFT JOIN aspath.dbo.aspathnamew d ON a.srcpathid = d.id LEFT JOIN aspath.dbo.aspathnamew e ON a.srchostid = e.id ";
                // When both path tables exist, the older aspathname value wins and aspathnamew is
                // used only when it is NULL.
                targetName = aspathnameExists ? "ISNULL(b.path, d.path) AS targetName" : "d.path AS targetName";
                clientName = aspathnameExists ? "ISNULL(c.path, e.path) AS clientName" : "e.path AS clientName";
            }
            
            // As of PellaRa 16, the Client machine name is no longer in the aspath tables. Fetch it from tbl_wcf_node
            if (Sql.TableExists("asdb", "tbl_wcf_node"))
            {
                from += @"LEFT JOIN asdb.dbo.tbl_wcf_node cl ON a.srchostid = cl.id ";
                // The node table is the last fallback for the client name after any aspath tables
                // present. Each combination of available tables gets its own ISNULL chain.
                clientName = (aspathnameExists && aspathnamewExists) ? "ISNULL(ISNULL(c.path, e.path), cl.Name) AS clientName" : ((aspathnameExists) ? "ISNULL(c.path, cl.Name) AS clientName" : (aspathnamewExists) ? "ISNULL(e.path, cl.Name) AS clientName" : "cl.Name AS clientName");
            }
            
            // As of PellaRa 16, the backup source is no longer in the aspath tables. Fetch it from aspathnameW_1
            if (Sql.TableExists("asdb", "aspathnamew_1"))
            {
                from += @"LEFT JOIN asdb.dbo.aspathnamew_1 tn ON a.srcpathid = tn.id ";
                // aspathnamew_1 is the last fallback for the target name, chained the same way as
                // the client name.
                targetName = (aspathnameExists && aspathnamewExists) ? "ISNULL(ISNULL(b.path, d.path), tn.path) AS targetName" : ((aspathnameExists) ? "ISNULL(b.path, tn.path) AS targetName" : (aspathnamewExists) ? "ISNULL(d.path, tn.path) AS targetName" : "tn.path AS targetName");
            }

            // An empty from here means none of the path or node tables exist, so targetName and
            // clientName stay as NULL columns.
            if (String.IsNullOrEmpty(from))
            {
                TraceLog("PellaRa: aspath.dbo.aspathname and/or aspath.dbo.aspathnamew tables either do not exist or not accessible. Client and Target names will only be mined from log");
            }

            string tapeName = "NULL as tapeName";
            if (Sql.TableExists("asdb", "astape"))
            {
                from += @"LEFT JOIN asdb.dbo.astape f ON a.tapeid = f.id ";
                tapeName = "f.tapename";
            }

            // Placeholders {0}-{3} fill the select list in the order the AsSession reader expects.
            // {4} supplies the joins.
            sql = String.Format(sql, sizeOnTapeColumn, targetName, clientName, tapeName, from);

            using (var cmd = Sql.CreateCommand())
            {
                cmd.CommandText = sql;
                TraceLog("PellaRa: " + cmd.CommandText);
                
                var reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    var session = new PellaRa.AsSession(reader);
                    // Sessions need to be UTC, but timestamps stored in DB may be local, so localize, then set local time and timezone to UTC
                    session.StartTime = new DateTime(TimeZoneInfo.ConvertTimeToUtc(session.StartTime, TimeZone).Ticks, DateTimeKind.Unspecified);
                    session.EndTime = new DateTime(TimeZoneInfo.ConvertTimeToUtc(session.EndTime, TimeZone).Ticks, DateTimeKind.Unspecified);
                    yield return session;
                    count++;
                }
                reader.Close();
            }

            TraceLog("PellaRa: {0} sessions dumped.", count);
        }



        private void DetectSqlServerName()
        {
            // An empty name or "default" (in any case) means the SQL Server runs on the backup
            // server itself.
            if (String.IsNullOrEmpty(SQLServerName) || SQLServerName.ToLowerInvariant() == "default")
            {
                SQLServerName = Server;
            }
        }

        private void DetectSqlInstanceName()
        {
            // null is normalised to empty so the string comparisons below cannot throw. Empty then
            // means the default instance.
            if (SQLInstance == null)
            {
                SQLInstance = "";
            }
            // [[[ Bug # 12568 ]]]
            // changed "auto detection" to "auto detect" because they're in the online help
            if (SQLInstance.ToLowerInvariant() == "auto detect" || SQLInstance.ToLowerInvariant() == "default")
            {
                SQLInstance = "PELLARA_DB";
            }
        }

        private void DetectDbTables()
        {
            DetectSqlServerName();
            DetectSqlInstanceName();

            string authC = "Windows"; // need this twice
            if (!String.IsNullOrEmpty(User))
                authC = "User '" + User + "' and SQL";
            TraceLog("PellaRa: Connecting to SQL Server " + PellaRaInstance + " using " + authC + " authentication");

            // The connection opens against ASDB. Other databases are addressed by three-part names
            // in the queries.
            Sql = new SQLUtils(PellaRaInstance, ASDB, User, Pwd);
            TraceLog("PellaRa: Connected to database {0}", PellaRaInstance);

            #region // First, validate the database
            // Check for asdb and asdblog (attempt to determine PellaRa version)
            // Start with the log DB as this may be specified in the log selection
            if (!Sql.DatabaseExists(ASLOGDB))
            {
                // Database does not exist, revert back to asdb
                ASLOGDB = ASDB;
            }
            // If the asdb does not exist, exit as we cannot determine anything
            if (!Sql.DatabaseExists(ASDB))
            {
                throw new ArgumentException("PellaRa: database does not exist");
            }
            #endregion // Validation

            #region  // Determine table to use for logs
            // Check if the status is taken from ASLOGDB.ASLOGW (Pellara 15.0 and newer) or ASLOGDB.ASLOG (Pellara 12.0 and older)
            // Sometimes the ASLOGW does not exist in the LOG database even in Pellara 16.5, so fall back to the similar logic used to detect the table
            // to see if the tables in either the ASLOG database or ASDB database could be found
            AsLogTable = DetectTableWithFallBack(ref ASLOGDB, AsLogTable);
            TraceLog("PellaRa: Using {0}.dbo.{1} as a log table", ASLOGDB, AsLogTable);
            #endregion
        }

        /// <summary>
        /// Returns the table name found, first in database and then in ASDB. When the table is
        /// found only in ASDB, database is updated to ASDB. Throws if neither database has it.
        /// </summary>
        private string DetectTableWithFallBack(ref string database, string table)
        {
            string detectedTable = DetectTable(database, table);
            // database shows we found the table
            if (!String.IsNullOrEmpty(detectedTable))
            {
                return detectedTable;
            }
            // else If we did not find the table in the hinted database look in the ASDB database
            if (database != ASDB)
            {
                detectedTable = DetectTable(ASDB, table);
                if (!String.IsNullOrEmpty(detectedTable))
                {
                    database = ASDB;
                }
            }
            // throw Exception if not found
            if (String.IsNullOrEmpty(detectedTable))
            {
                throw new ArgumentException("Failed to detect table " + table + " in either " + database + " or " + ASDB);
            }

            return detectedTable;
           
        }

        private string DetectTable(string database, string table)
        {
            // The name is upper-cased and a trailing "W" is tried first, then the name without it.
            // For example, "ASLOG" and "ASLOGW" both check ASLOGW, then ASLOG. An empty result
            // means neither exists.
            table = table.ToUpperInvariant();
            if (!table.EndsWith("W"))
            {
                table += "W";
            }
            if (Sql.TableExists(database, table))
            {
                return table;
            }
            table = table.Substring(0, table.Length - 1);
            if (Sql.TableExists(database, table))
            {
                return table;
            }
            return "";
        }

        #region Logging
        private static void TraceLog(string message)
        {
            var trace = PellaRaSqlTrace.TraceSource;
            // Format: "<local time>: <message>" followed by a newline.
            string msg = String.Format("{1}: {2}{0}", Environment.NewLine, DateTime.Now, message);
            trace.TraceInformation(msg);
        }

        private static void TraceLog(string message, params object[] values)
        {
            TraceLog(String.Format(message, values));
        }
        #endregion

    }

    class Program
    {

        /// <summary>
        /// The command line has 13 positional arguments, or 14 with the trailing encrypted-password
        /// flag.
        /// </summary>
        static int argLengthWithoutEncrypted = 13;
        static int argLengthWithEncrypted = 14;
        
        static void Main(string[] args)
        {
           
            // A wrong argument count or "/?" prints usage and exits with BadParameter before any
            // argument is parsed.
            if (args == null || (args.Length != argLengthWithoutEncrypted && args.Length != argLengthWithEncrypted)
                || args[0] == "/?") // help
            {
                Console.WriteLine("Usage: PellaRaSql.exe ...\n");
                Environment.ExitCode = (int)SQLUtils.ExitPoint.BadParameter;
                return;
            }

            int i = 0;

            #region Read command line arguments
            string Server = args[i];
            string SQLServerName = args[++i];
            string SQLInstance = args[++i];
            string UserName = args[++i];
            string Password = args[++i];
            string TimeZoneName = args[++i];
            int TimeZoneBias = Convert.ToInt32(args[++i]);

            string TimeZoneStandardName = args[++i];
            // unlike other servicesm, PELLARA_DB has a name an offset only and must be manually converted
            TimeZoneInfo TimeZone = SelrifenUtils.ConvertTimeZone(TimeZoneName, TimeZoneStandardName, TimeZoneBias);
            
            // Both dates arrive as DateTime tick counts. Dump treats them as UTC.
            DateTime startDate = new DateTime(Convert.ToInt64(args[++i]));
            DateTime endDate = new DateTime(Convert.ToInt64(args[++i]));

            Authentication Authentication = (Authentication)Convert.ToInt32(args[++i]);
            string PlaybackPath = args[++i];
            int playbackLevel = Convert.ToInt32(args[++i]);
            bool arePasswordsEncrypted = false;
            if (args.Length == argLengthWithEncrypted)
            {
                arePasswordsEncrypted = Convert.ToBoolean(args[++i]);
            }
            if (arePasswordsEncrypted)
            {
                // The password is decrypted only when the optional 14th argument parses as true.
                Password = AESEncryption.Decrypt(Password, InteropUtils.GetEncryptionKey("unknown"));
            }

            #endregion

            #region Initialize Logs and Log Source
            Trace.AutoFlush = true;
            var trace = PellaRaSqlTrace.TraceSource;
            trace.Switch = new SourceSwitch("SourceSwitch", "Verbose");
            // Removing the default listener leaves only the file listener and the console
            // listener.
            trace.Listeners.Remove("Default");

            if (playbackLevel > 0)
            {
                // The log file path is derived from the snapshot path. "asdb-" becomes
                // "PellaRaSql", "snapshot" becomes "log\beupdate", and "db3" becomes "log".
                StringBuilder sb = new System.Text.StringBuilder(PlaybackPath.Replace("asdb-", "PellaRaSql"));
                // #11492
                TextWriterTraceListener logListener = new TextWriterTraceListener(sb.Replace("snapshot", @"log\beupdate").Replace("db3", "log").ToString());
                trace.Listeners.Add(logListener);
            }

            // If BEUpdate requires a trace (stdout), then we need to emit it to stdout, and not a file (Lync #311)
            var consoleListener = new ConsoleTraceListener(false);
            consoleListener.Name = "console";
            trace.Listeners.Add(consoleListener);
            #endregion

            // SQL Username & Password are ignored unless authentication is set to SQL
            string SQLUsername = Authentication == Authentication.SQL ? UserName : null;
            string SQLPassword = Authentication == Authentication.SQL ? Password : null;

            #region Dump Pellara Data
            //**********************************
            // Dump pellara Data            
            try
            {
                // The whole dump runs inside the Impersonation callback. The flag tells it whether
                // the Windows credentials apply.
                new Impersonation(UserName, Password, Authentication == Authentication.Windows,
                        () =>
                        {
                            var dumper = new AsDumper(Server, SQLServerName, SQLInstance, SQLUsername, SQLPassword, TimeZone);
                            dumper.Dump(startDate, endDate, PlaybackPath);
                        });
            }
            catch (Exception ex)
            {
                string message = ex.ToString();
                trace.TraceInformation(message);

                // Exit codes are chosen by matching text in the full exception string, checked in
                // this order. The first match wins, and anything else is UnknownFailure.
                if (message.IndexOf("Logon failure") > -1)
                    Environment.ExitCode = (int)SQLUtils.ExitPoint.AuthenticationFailed;
                else if (message.IndexOf("Failed to open connection to SQL engine") > -1)
                    Environment.ExitCode = (int)SQLUtils.ExitPoint.FailedToConnect;
                else if (message.IndexOf("EXECUTE permission was denied") > -1)
                    Environment.ExitCode = (int)SQLUtils.ExitPoint.ExecutePermissionDenied;
                else if (message.IndexOf("The timeout period elapsed") > -1)
                    Environment.ExitCode = (int)SQLUtils.ExitPoint.QueryTimeout;
                else
                    Environment.ExitCode = (int)SQLUtils.ExitPoint.UnknownFailure;
            }
            #endregion

        }
    }
    public sealed class PellaRaSqlTrace
    {
        /// <summary>Provides thread safe access to the logging object.</summary>
        public static TraceSource TraceSource
        {
            get
            {
                // The lock makes sure the shared TraceSource is created only once, even if several
                // threads reach it first together.
                lock (_createLock)
                {
                    // _ts is null the first time (only) this executes
                    if (_ts == null)
                    {
                        _ts = new TraceSource("PellaRaSql", SourceLevels.All);
                    }
                    return _ts;
                }
            }
        }

        private static TraceSource _ts = null;
        private static readonly object _createLock = new object();
    }
}
