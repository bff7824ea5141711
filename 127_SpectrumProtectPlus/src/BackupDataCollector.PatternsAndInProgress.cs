/*
 * Holds the text patterns, filter templates and level and error lookup tables for the backup
 * collector, and gathers the sessions of currently running jobs from the REST API.
 * CollectInProgressData asks the server for the job list, keeps jobs whose status is RUNNING,
 * fetches each one's sessions with a start-time filter and passes them to
 * CollectInProgressSessions, which fills the shared _inProgressBackupJobs dictionary that is
 * returned. WriteIpCapture sends the same requests but saves the raw JSON replies, one per line,
 * to job.txt and session.txt in a folder. PlaybackIpCapture replays those files through the same
 * parsing path without a server. The live paths share _client, _sessionId, _serializer and
 * StartTime with the rest of the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using Selrifen.ManagedAPI;
using DbLinq.Data.Linq;
using DbLinq.Linq;
using DbLinq.Logging;
using System.Security.Principal;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.IO;

namespace SpectrumProtectPlus
{
    partial class BackupDataCollector
    {
        /// <summary>
        /// Each media-size pattern captures an amount of digits, dots and commas in group mediasize
        /// and, where present, a two-letter unit in group measure; "total transferred 1,024.5 MB"
        /// gives mediasize "1,024.5" and measure "MB". All patterns here are compiled and
        /// case-insensitive.
        /// </summary>
        public static Regex mediaSize = new Regex(@"total transferred (?<mediasize>[0-9\.,]+) (?<measure>[A-Za-z]{2})", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        public static Regex mediaSize1 = new Regex(@"Total bytes transferred (?<mediasize>[0-9\.,]+) (?<measure>[A-Za-z]{2})", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        public static Regex mediaSizeSql = new Regex(@"Total data transferred is \[(?<mediasize>[0-9\.,]+)\](?<measure>[A-Za-z]{2})", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// No measure group here, so a match yields only the number.
        /// </summary>
        public static Regex mediaSizeOracle = new Regex(@"total output bytes = (?<mediasize>[0-9\.,]+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        public static Regex mediaSizeReplication = new Regex(@"Replication done for snapshot .* Size (?<mediasize>[0-9\.,]+) (?<measure>[A-Za-z]{2})", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// Level patterns capture one word of letters in group level, so "will do incremental"
        /// gives "incremental", a key of BackupLevelNameMap.
        /// </summary>
        public static Regex backupLevel = new Regex(@"will do (?<level>[A-Za-z]+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        public static Regex backupLevel1 = new Regex(@"A new destination volume will be created and a (?<level>[A-Za-z]+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        public static Regex backupLevel2 = new Regex(@"(?<level>[A-Za-z]+) backups will be attempted for database", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// The greedy ".*" runs the capture to the last ") from" on the line, while the "[^ ]*"
        /// forms below stop at the first space.
        /// </summary>
        public static Regex backupVM = new Regex(@"Backing up VM \((?<client>.*)\) from", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        public static Regex backupVM1 = new Regex(@"vm (?<client>[^ ]*) failed", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        public static Regex backupVM2 = new Regex(@"Unable to find Vm (?<client>[^ ]*)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// Stops at the first comma or space, so "from source [server: host1, port" gives "host1".
        /// </summary>
        public static Regex replicationSource = new Regex(@"from source \[server: (?<client>[^, ]*)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        public static Regex replicationSource1 = new Regex(@"(?<client>[^ ]*) ==> ", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        public static Regex sqlServer = new Regex(@"\[(?<client>[^ ]*)\] ", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        public static Regex sqlServer1 = new Regex(@" server (?<client>[^ ]*)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// Captures the bracketed database list in target and everything after "application server"
        /// to the end of the line in client.
        /// </summary>
        public static Regex backupClientTarget = new Regex(@"Performing backup of databases \[(?<target>.*)\] on application server (?<client>.*)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        public static Regex backupClient = new Regex(@"instance (?<client>[^ ]*) ", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        public static Regex restoreClient = new Regex(@"name \((?<client>.*)\) uri", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        public static Regex catalogClient = new Regex(@"server (?<client>.*) for protection", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// Captures the rest of the line after "version", since "." does not cross a newline.
        /// </summary>
        public static Regex SPPlusVersion = new Regex(@"IBM Storage Protect Plus version (?<version>.*)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// Doubled braces are escapes for string.Format, so literal JSON braces come out; with
        /// StartTime 123, filterWithStart gives ,{"property":"start","op":"&gt;=","value":"123"}]
        /// with a leading comma and a closing "]", ready to be appended after an existing array
        /// element.
        /// </summary>
        public static string filter = ",{{\"property\":\"start\",\"op\":\">=\",\"value\":\"{0}\"}},{{\"property\":\"end\",\"op\":\"<=\",\"value\":\"{1}\"}}]";
        public static string filterWithStart = ",{{\"property\":\"start\",\"op\":\">=\",\"value\":\"{0}\"}}]";
        /// <summary>
        /// Fixed file names inside the capture folder; capture and playback must use the same
        /// names.
        /// </summary>
        public static string jobFileName = "job.txt";
        public static string sessionFileName = "session.txt";
        public static string logFileName = "log.txt";
        public static string findValue = "for the backup of virtual machine";
        public static string replication = "replication";
        public static string noClient = "not_available";
        /// <summary>
        /// Every level carries LevelCode -1, and several raw names collapse onto one canonical
        /// name: "full" and "base" both become "Full".
        /// </summary>
        private static readonly List<Level> BackupLevels =
            new List<Level> 
                {
                    new Level {LevelCode = -1, LevelName = "full", CanonicalName = "Full"}
                    , new Level {LevelCode = -1, LevelName = "base", CanonicalName = "Full"}
                    , new Level {LevelCode = -1, LevelName = "incremental", CanonicalName = "Incremental"}
                    , new Level {LevelCode = -1, LevelName = "replication", CanonicalName = "Replication Read"}
                    , new Level {LevelCode = -1, LevelName = "differential", CanonicalName = "Differential"}
                    , new Level {LevelCode = -1, LevelName = "Unknown", CanonicalName = "Unknown"}
                    , new Level {LevelCode = -1, LevelName = "restore", CanonicalName = "Restore"}
                };

        /// <summary>
        /// Uses the default case-sensitive comparer, so "Unknown" needs its capital U while the
        /// other keys are lowercase; entries point into BackupLevels by index, so reordering that
        /// list changes these mappings.
        /// </summary>
        public static readonly Dictionary<string, Level> BackupLevelNameMap =
            new Dictionary<string, Level>
                {
                    {"Unknown", BackupLevels[5]},
                    {"full", BackupLevels[0]},
                    {"base", BackupLevels[1]},
                    {"differential", BackupLevels[4]},
                    {"incremental", BackupLevels[2]},
                    {"replication", BackupLevels[3]},
                    {"restore", BackupLevels[6]},
                };


        /// <summary>
        /// Maps a server message code to an ErrorSet value; one code is mapped.
        /// </summary>
        public static readonly Dictionary<string, ErrorSet> errorMappings =
            new Dictionary<string, ErrorSet>
                {
                    {"CTGGF0078", ErrorSet.BACKUP_UNKNOWN_ERROR}
                };

        /// <summary>
        /// Blocks on each HTTP call in turn: one request for all jobs, then one session request per
        /// running job, and returns the dictionary that CollectInProgressSessions fills.
        /// </summary>
        public Dictionary<String, InProgressBackupJob> CollectInProgressData()
        {
            List<ProtectionJob> jobs = new List<ProtectionJob>();

            // Clearing first matters because the shared client keeps default headers between
            // calls, and Add would otherwise append a second session id value.
            this._client.DefaultRequestHeaders.Clear();
            this._client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            this._client.DefaultRequestHeaders.Add("x-endeavour-sessionid", this._sessionId);
            // Jobs Sessions nested resource
            string resource = "/api/endeavour/job";
            // The start filter goes only onto the per-job session links, not onto this job-list
            // request.
            string parameters = string.Format(filterWithStart, StartTime);
            using (Task<HttpResponseMessage> task = this._client.GetAsync(resource))
            {
                // Wait blocks the calling thread; a failed request throws an AggregateException
                // here, outside any try, so it reaches the caller.
                task.Wait();
                using (Task<string> resultTask = task.Result.Content.ReadAsStringAsync())
                {
                    resultTask.Wait();
                    string response = resultTask.Result;
                    // When the status is not a success, jobs stays empty and the method returns
                    // without any session requests.
                    if (task.Result.IsSuccessStatusCode)
                    {
                        dynamic parsedResponse = _serializer.DeserializeObject(response);
                        CollectJobs(parsedResponse, ref jobs);
                    }
                }
            }

            var sessions = new List<Session>();
            foreach(ProtectionJob job in jobs)
            {
                // Case-insensitive, so "running" and "Running" also count.
                if (string.Compare(job.status, "RUNNING", true) == 0)
                {
                    // Drops the last three characters of the job's jobsessions link and appends
                    // the start filter; a link shorter than three characters throws
                    // ArgumentOutOfRangeException here, before the try.
                    resource = job.jobsessions.Remove(job.jobsessions.Length - 3) + parameters;

                    try
                    {
                        using (Task<HttpResponseMessage> task = this._client.GetAsync(resource))
                        {
                            task.Wait();
                            using (Task<string> resultTask = task.Result.Content.ReadAsStringAsync())
                            {
                                resultTask.Wait();
                                string response = resultTask.Result;
                                if (task.Result.IsSuccessStatusCode)
                                {
                                    dynamic parsedResponse = _serializer.DeserializeObject(response);
                                    // Runs once per running job, adding to sessions. The usable
                                    // output is what CollectInProgressSessions adds to
                                    // _inProgressBackupJobs.
                                    CollectInProgressSessions(parsedResponse, job, ref sessions);
                                }
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        // Logging and continuing lets one job's failed session request leave the
                        // remaining running jobs still processed.
                        Selrifen.ManagedAPI.Logger.LogWarn("jobsessions: " + e.Message);
                    }
                }
            }

            // Returns the class field, not a fresh dictionary.
            return _inProgressBackupJobs;
        }

        /// <summary>
        /// Saves the raw server replies under path so PlaybackIpCapture can rebuild the same
        /// in-progress data offline.
        /// </summary>
        public void WriteIpCapture(String path)
        {
            List<ProtectionJob> jobs = new List<ProtectionJob>();

            this._client.DefaultRequestHeaders.Clear();
            this._client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            this._client.DefaultRequestHeaders.Add("x-endeavour-sessionid", this._sessionId);
            // Jobs Sessions nested resource
            string resource = "/api/endeavour/job";
            string parameters = string.Format(filterWithStart, StartTime);
            // append is false, so job.txt is overwritten; it is still created, empty, when the
            // request fails.
            using (StreamWriter file = new StreamWriter(Path.Combine(path, jobFileName), false))
            {
                using (Task<HttpResponseMessage> task = this._client.GetAsync(resource))
                {
                    task.Wait();
                    using (Task<string> resultTask = task.Result.Content.ReadAsStringAsync())
                    {
                        resultTask.Wait();
                        string response = resultTask.Result;
                        if (task.Result.IsSuccessStatusCode)
                        {
                            // The raw reply is written before parsing so playback reads exactly
                            // what the server sent.
                            file.WriteLine(response);
                            dynamic parsedResponse = _serializer.DeserializeObject(response);
                            CollectJobs(parsedResponse, ref jobs);
                        }
                    }
                }
            }

            string filename = Path.Combine(path, sessionFileName);
            var sessions = new List<Session>();
            // One line per running job whose reply succeeded; a failed reply writes nothing, and
            // with no try here any exception ends the capture.
            using (StreamWriter file = new StreamWriter(filename, false))
            {
                foreach (ProtectionJob job in jobs)
                {
                    if (string.Compare(job.status, "RUNNING", true) == 0)
                    {
                        resource = job.jobsessions.Remove(job.jobsessions.Length - 3) + parameters;
                        using (Task<HttpResponseMessage> task = this._client.GetAsync(resource))
                        {
                            task.Wait();
                            using (Task<string> resultTask = task.Result.Content.ReadAsStringAsync())
                            {
                                resultTask.Wait();
                                string response = resultTask.Result;
                                if (task.Result.IsSuccessStatusCode)
                                {
                                    file.WriteLine(response);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Feeds saved replies through CollectJobs and CollectInProgressSessions in the same order
        /// as CollectInProgressData, with no HTTP calls.
        /// </summary>
        public Dictionary<String, InProgressBackupJob> PlaybackIpCapture(String path)
        {
            string filename = Path.Combine(path, jobFileName);
            List<ProtectionJob> jobs = new List<ProtectionJob>();
            using (StreamReader file = new StreamReader(filename))
            {
                // Only the first line is read, so the whole job JSON must sit on one line, as
                // WriteIpCapture writes it.
                string response = file.ReadLine();
                dynamic parsedResponse = _serializer.DeserializeObject(response);
                CollectJobs(parsedResponse, ref jobs);
            }

            filename = Path.Combine(path, sessionFileName);
            var sessions = new List<Session>();
            using (StreamReader file = new StreamReader(filename))
            {
                // Session lines are paired with running jobs by position, in the job order from
                // job.txt.
                foreach(ProtectionJob job in jobs)
                {
                    if (string.Compare(job.status, "RUNNING", true) == 0)
                    {
                        string response = file.ReadLine();
                        // ReadLine gives null once the file has fewer lines than running jobs, and
                        // those remaining jobs are skipped.
                        if(response != null)
                        {
                            dynamic parsedResponse = _serializer.DeserializeObject(response);
                            CollectInProgressSessions(parsedResponse, job, ref sessions);
                        }
                    }
                }
            }
            // Holds whatever CollectInProgressSessions added while replaying the saved lines.
            return _inProgressBackupJobs;
        }
    }
}
