/*
 * Runs SQL text against a REST service over HTTP and uploads SQLite repository files to it with a
 * tus client. The static constructor creates the working folders and the log file, then builds
 * both clients with retries. GetSqlQueryResult posts a query and retries under a lock until text
 * comes back. SendSqliteRepositoryFile resolves a snapshot directory through queries, copies and
 * uploads the file, then runs UmpRunServerUpdate with ids fetched by more queries. RunWithTryCatch
 * turns failures into a default result, rebuilds the clients on "Unauthorized" errors, and
 * LogMessage appends to a log file shared between processes through a named mutex.
 */
using BirdMessenger;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Selrifen.RestSql.Common;

namespace Selrifen.RestSqlProvider
{
    public static class InteropUtils
    {
        /// <summary>
        /// Upper bound on attempts for both retry loops; the constructor pauses one second between
        /// failed attempts and GetSqlQueryResult pauses five seconds.
        /// </summary>
        private const int MaxTryCount = 604800;
        private const int MsInSec = 1000;
        /// <summary>
        /// Size in bytes (10 MiB) above which CreateAndStampOldLogFile renames the log and starts a
        /// new one.
        /// </summary>
        private const long MAX_LOG_FILE_SIZE = 10 * 1024 * 1024;
        /// <summary>
        /// Suffix appended directly to the log file name on rotation; underscores keep the
        /// timestamp valid in a file name.
        /// </summary>
        private const string DATETIME_LONG_PATTERN = "yyyy_MM_ddTHH_mm_ss_fff";

        private static readonly string RepositoryFolder;
        private static readonly string LogFileName;
        /// <summary>
        /// Not readonly because RunWithTryCatch replaces both clients after an "Unauthorized"
        /// failure.
        /// </summary>
        private static ITusClient TusClient;
        private static HttpClient HttpClient;

        /// <summary>
        /// Maps the updateType argument to the update name passed to UmpRunServerUpdate; a key not
        /// listed throws KeyNotFoundException when the statement is built, after the upload has
        /// already happened.
        /// </summary>
        private static readonly Dictionary<string, string> UpdateTypeMapping = new Dictionary<string, string>
        {
            { "backup", "BackupActivity" },
            { "inprogressjobs", "InProgressJobs" },
            { "mediainventory", "MediaInventory" },
            { "policy", "PolicyUpdate" },
            { "mediaop", "MediaActivity" },
            { "custom", "CustomUpdate" },
            { "disasterrecovery", "DisasterRecovery" },
            { "systemevents", "SystemEvents" },
            { "storage", "Storage" }
        };

        /// <summary>
        /// Serializes queries within this process; the lock is held across all retries and delays,
        /// so other callers wait until a result arrives or the attempts run out.
        /// </summary>
        private static readonly object SqlLock = new object();
        /// <summary>
        /// Serializes tus uploads within this process.
        /// </summary>
        private static readonly object RepositoryLock = new object();

        static InteropUtils()
        {
            RepositoryFolder = Path.Combine(DataMoverUtils.GetDataCollectionFolderPath(), "RDC_Temp", "repositories");
            LogFileName = GetLogFileName();
            Console.WriteLine("Creating queries folder..");
            DataMoverUtils.CreateDirectoryIfNotExists(DataMoverUtils.QueryFolder);
            Console.WriteLine("Creating repositories folder..");
            DataMoverUtils.CreateDirectoryIfNotExists(RepositoryFolder);
            CreateAndStampOldLogFile(LogFileName);

            // An exception costs one attempt and a one-second pause; if all attempts fail, the
            // constructor ends without throwing and the clients keep whatever value they last
            // held.
            var tryCount = MaxTryCount;
            while (tryCount > 0)
            {
                try
                {
                    // Set before the clients are built so their connections can negotiate TLS 1.2,
                    // 1.1 or 1.0.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
                    Console.WriteLine("Building Tus Client..");
                    TusClient = DataMoverUtils.BuildTusClient();
                    Console.WriteLine("Building Http Client..");
                    HttpClient = DataMoverUtils.GetHttpClient();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    Thread.Sleep(MsInSec);
                    tryCount--;
                    continue;
                }

                if (TusClient != null && HttpClient != null)
                    break;
            }
        }

        /// <summary>
        /// Three outcomes: a missing file is created with a start line; a file over
        /// MAX_LOG_FILE_SIZE is moved to its name plus a timestamp and recreated; otherwise nothing
        /// changes. LogMessage calls this before every append, so rotation also happens mid-run.
        /// </summary>
        public static void CreateAndStampOldLogFile(string logFileName)
        {
            if (!File.Exists(logFileName))
            {
                File.WriteAllText(logFileName, GetDetailedMessage("Starting logging..."));
                return;
            }

            var fi = new FileInfo(logFileName);
            if (fi.Length > MAX_LOG_FILE_SIZE)
            {
                fi.MoveTo(logFileName + DateTime.Now.ToString(DATETIME_LONG_PATTERN));
                File.WriteAllText(logFileName, GetDetailedMessage("Starting logging..."));
            }
        }

        /// <summary>
        /// A null from RunWithTryCatch marks a failed attempt, including a non-success status
        /// rejected by EnsureSuccessStatusCode. The raw response text is returned on the first
        /// success, and ApplicationException is thrown after MaxTryCount failures.
        /// </summary>
        public static string GetSqlQueryResult(string sqlQuery)
        {
            lock (SqlLock)
            {
                var tryCount = MaxTryCount;
                do
                {
                    Console.WriteLine("----- Sending SQL query -----");
                    Console.WriteLine(sqlQuery);
                    var result = RunWithTryCatch(() =>
                    {
                        var response = HttpClient.PostAsync($"{DataMoverUtils.BaseUri}api/v1/query", new StringContent(sqlQuery)).GetAwaiter().GetResult();
                        response.EnsureSuccessStatusCode();
                        return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    }, "Could not get SQL Query result");

                    if (result != null)
                    {
                        Console.WriteLine("----- SQL Query result -----");
                        Console.WriteLine(result);
                        return result;
                    }

                    Console.WriteLine("----- Could not get SQL Query result -----");

                    Task.Delay(TimeSpan.FromSeconds(5)).Wait();
                    tryCount--;
                }
                while (tryCount > 0);

                throw new ApplicationException("Could not get query result: " + sqlQuery);
            }
        }

        public static void SendSqliteRepositoryFile(string repositoryPath, string server, string engine, string updateType, int requestId)
        {
            var repositoryFile = Path.GetFileName(repositoryPath);
            var destinationPath = Path.Combine(RepositoryFolder, repositoryFile);
            Console.WriteLine("RSPI: destinationPath: " + destinationPath);

            var sqlServer = EscapeSqlLiteral(server);
            // The server name is quote-escaped before being concatenated into the literal.
            var sqlQuery = "SELECT paramvalue FROM dbo.zparams WITH (NOLOCK) WHERE paramname = 'SnapshotDirectory' and hostnode_id =(SELECT central_hostnode_id FROM dbo.zinstallations WITH (NOLOCK) WHERE hostnode_id =(SELECT hostnode_id FROM servers WITH (NOLOCK) WHERE serverfqname = '" + sqlServer + "'))";
            // Takes the second line of the response text; a response with fewer than two lines
            // throws IndexOutOfRangeException.
            var shapshotDirectory = GetSqlQueryResult(sqlQuery).Split('\n')[1];
            // For example, snapshot directory D:\snap, engine e1, server s1 and type backup give
            // D:\snap\e1\s1\backup.
            shapshotDirectory = GetSnapshotFolder(shapshotDirectory, server, engine, updateType);
            Console.WriteLine("RSPI: snapshotDirectory on CDC: " + shapshotDirectory);

            // File.Copy does not overwrite here, so an existing file of the same name in the
            // repositories folder makes this throw.
            File.Copy(repositoryPath, destinationPath);
            // RunWithTryCatch swallows most exceptions, so this flag, set only after UploadFile
            // returns, is the only sign the upload succeeded.
            var uploaded = false;
            lock (RepositoryLock)
            {
                RunWithTryCatch(() =>
                {
                    var uploadResult = DataMoverUtils.UploadFile(TusClient, destinationPath, shapshotDirectory);
                    uploaded = true;
                    return uploadResult;
                }, $"Failed to upload {destinationPath} to REST API");
            }

            if (!uploaded)
                throw new ApplicationException($"Failed to upload {destinationPath} to REST API");

            sqlQuery = "SELECT server_id FROM servers WITH (NOLOCK) WHERE serverfqname = '" + sqlServer + "'";
            var serverId = GetSqlQueryResult(sqlQuery).Split('\n')[1];
            Console.WriteLine("RSPI: server_id: " + serverId);

            sqlQuery = "SELECT central_hostnode_id FROM dbo.zinstallations WITH (NOLOCK) WHERE hostnode_id =(SELECT hostnode_id FROM servers WITH (NOLOCK) WHERE serverfqname = '" + sqlServer + "')";
            var hostnodeId = GetSqlQueryResult(sqlQuery).Split('\n')[1];
            Console.WriteLine("RSPI: CDC hostnodeId: " + hostnodeId);

            // A requestId of 0 is sent as SQL NULL instead of a number.
            var requestIdToPrint = requestId == 0 ? "NULL": requestId.ToString();
            Console.WriteLine("RSPI: requestId: " + requestIdToPrint);

            // Builds one T-SQL batch that declares the output variables and executes the procedure
            // with the uploaded file's full path on the remote side.
            sqlQuery = $"DECLARE @request_id INT DECLARE @errorcode INT " +
                $"EXEC UmpRunServerUpdate {serverId}, 'RDC', '{UpdateTypeMapping[updateType]}', NULL, NULL, NULL, {hostnodeId}, " +
                $"'{EscapeSqlLiteral(Path.Combine(shapshotDirectory, repositoryFile))}', {requestIdToPrint},  @request_id, @errorcode";

            GetSqlQueryResult(sqlQuery);
        }

        /// <summary>
        /// Doubles single quotes for use inside a T-SQL string literal; null stays null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        private static string GetSnapshotFolder(string shapshotDirectory, string server, string engine, string updateType)
        {
            return Path.Combine(shapshotDirectory, engine, server, updateType);
        }

        /// <summary>
        /// Returns the delegate's result, or default(TResult) after logging any exception. An
        /// "Unauthorized" message rebuilds both clients so the caller's next retry uses fresh ones.
        /// A "RequestEntityTooLarge" message is rethrown as ApplicationException, which escapes the
        /// retry loops at once.
        /// </summary>
        private static TResult RunWithTryCatch<TResult>(Func<TResult> func, string errorMessage)
        {
            try
            {
                return func();
            }
            catch (Exception ex)
            {
                LogMessage($"----------------------  Could not run action {errorMessage}: {ex} ");
                if (ex.Message.Contains("Unauthorized"))
                {
                    try
                    {
                        LogMessage("----------------------  Recreating TusClient and HttpClient");
                        TusClient = DataMoverUtils.BuildTusClient();
                        HttpClient = DataMoverUtils.GetHttpClient();
                    }
                    catch (Exception e)
                    {
                        LogMessage("----------------------  Could not recreate TusClient and HttpClient");
                        LogMessage(e.ToString());
                    }
                }

                if (ex.Message.Contains("RequestEntityTooLarge"))
                {
                    var message = $"sqlite file sent to CDC is too large. Exception message: {ex}";
                    LogMessage(message);
                    throw new ApplicationException(message);
                }
            }

            return default(TResult);
        }

        /// <summary>
        /// Creates the log folder if needed and returns the fixed log file path inside it.
        /// </summary>
        private static string GetLogFileName()
        {
            var logFolder = Path.Combine(DataMoverUtils.GetDataCollectionFolderPath(), "log");
            DataMoverUtils.CreateDirectoryIfNotExists(logFolder);
            Console.WriteLine("----- Log folder path: " + logFolder);
            return Path.Combine(logFolder, "RestSqlProvider.log");
        }

        /// <summary>
        /// The named mutex is machine-wide, so separate processes share one log file. The wait is
        /// capped at one second and the append still runs if the mutex was not acquired. File
        /// errors are ignored, and the message is always echoed to the console.
        /// </summary>
        private static void LogMessage(string message)
        {
            var detailedMessage = GetDetailedMessage(message);
            using (var mutex = new Mutex(false, "RestSqlProviderLog"))
            {
                var acquired = false;
                try
                {
                    acquired = mutex.WaitOne(MsInSec);
                    CreateAndStampOldLogFile(LogFileName);
                    File.AppendAllText(LogFileName, detailedMessage);
                }
                catch { }
                finally
                {
                    if (acquired)
                        mutex.ReleaseMutex();
                }
            }

            Console.WriteLine(detailedMessage);
        }

        private static string GetDetailedMessage(string message)
        {
            // The process name distinguishes entries written to the shared log by different
            // processes.
            var pName = Process.GetCurrentProcess().ProcessName;
            return DateTime.Now.ToString() + ": " + pName + ": " + message + Environment.NewLine;
        }
    }
}
