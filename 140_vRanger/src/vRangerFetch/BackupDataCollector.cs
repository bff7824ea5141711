/*
 * Reads backup tasks and jobs that completed in a time window from a SQL database, and turns each
 * row into a BackupJob. Each job gets one summary event, optional events parsed from a job log
 * file on a network share, and the media operations whose task id matches. CollectBackupDataSql
 * drives the work: it loads media operations first, runs two row queries through FetchBackupData
 * (which passes each row to AddBackupJob), and then loads the latest VM per name into the VM and
 * client lists. Jobs, the latest completion date, VMs and clients live in instance fields, and the
 * getters hand these out by reference. Caller times are UTC, while the database and the log
 * timestamps are read in the configured zone; a separate WCF path only logs what it finds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;

using Selrifen.ManagedAPI;

using vRanger.vRangerTransport;

namespace vRanger.vRangerFetch
{
    /// <summary>
    /// Gathers completed jobs, their events and media operations, and the VM and client inventory
    /// for one server. Results build up in instance fields across calls, so a second
    /// CollectBackupDataSql on the same instance adds to the earlier results; a job key already
    /// held gets the client name appended, as a further template node's does, and a repeat of
    /// that makes the dictionary add throw.
    /// </summary>
    class BackupDataCollector
    {
        /// <summary>
        /// Keeps the server and share used to build job log paths, the zone in which log timestamps
        /// are read, and the plugin whose CollectEventLogEntry flag turns log parsing on.
        /// </summary>
        public BackupDataCollector(string aServer, string aLogShare, TimeZoneInfo aTimeZone, vRangerEntry.vRangerPlugin plugin)
        {
            this.Server = aServer;
            this.LogShare = aLogShare;
            this.TimeZone = aTimeZone;
            this.Plugin = plugin;
        }

        private string Server { get; set; }

        private string LogShare { get; set; }

        private TimeZoneInfo TimeZone { get; set; }

        private vRangerEntry.vRangerPlugin Plugin { get; set; }

        /// <summary>
        /// Largest row end time seen by AddBackupJob. It stays MinValue until a row arrives, so a
        /// fetch that returns no rows leaves GetLatestCompletionDate at MinValue.
        /// </summary>
        private DateTime LatestCompletionDate = DateTime.MinValue;
        /// <summary>
        /// Keyed by the job key that AddBackupJob builds; CollectBackupDataSql returns this same
        /// dictionary object.
        /// </summary>
        private Dictionary<string, BackupJob> BackupJobs = new Dictionary<string, BackupJob>();
        /// <summary>
        /// Replaced, not extended, at the start of each CollectBackupDataSql. AddBackupJob reads it
        /// to attach media operations, so it must be loaded before any row is fetched.
        /// </summary>
        private List<VRangerMediaOperation> vrangerMediaOperations = new List<VRangerMediaOperation>();
        private List<Client> Clients = new List<Client>();
        private List<Selrifen.ManagedAPI.VMachine> vMachines = new List<Selrifen.ManagedAPI.VMachine>();

        /// <summary>
        /// These are indices into BackupLevels, not level codes: Unknown, Restore and Replication
        /// sit at indices 3 to 5, but all three carry code -1.
        /// </summary>
        const int LevelFull = 0;
        const int LevelIncremental = 1;
        const int LevelDifferential = 2;
        const int LevelUnknown = 3;
        const int LevelRestore = 4;
        const int LevelReplication = 5;

        /// <summary>
        /// The order must match the Level* constants, because BackupLevelNameMap picks its entries
        /// by those indices.
        /// </summary>
        private static readonly List<Selrifen.ManagedAPI.Level> BackupLevels = new List<Selrifen.ManagedAPI.Level>
        {
                new Selrifen.ManagedAPI.Level{ LevelCode = LevelFull, LevelName = "Full", CanonicalName = "Full" },
                new Selrifen.ManagedAPI.Level{ LevelCode = LevelIncremental, LevelName = "Incremental", CanonicalName = "Incremental" },
                new Selrifen.ManagedAPI.Level{ LevelCode = LevelDifferential, LevelName = "Differential", CanonicalName = "Differential" },
                new Selrifen.ManagedAPI.Level{ LevelCode = -1, LevelName = "Unknown", CanonicalName = "Unknown" },
                new Selrifen.ManagedAPI.Level{ LevelCode = -1, LevelName = "Restore", CanonicalName = "Restore" },
                new Selrifen.ManagedAPI.Level{ LevelCode = -1, LevelName = "Replication", CanonicalName = "Replication Write" },
        };

        /// <summary>
        /// Maps the level text in a row to its Level; for example, "Replication" gives code -1 and
        /// canonical name "Replication Write". A name outside these six keys makes the lookup in
        /// AddBackupJob throw KeyNotFoundException, which is not caught there.
        /// </summary>
        public static readonly Dictionary<string, Selrifen.ManagedAPI.Level> BackupLevelNameMap = new Dictionary<string, Selrifen.ManagedAPI.Level>
        {
                { "Unknown" ,BackupLevels[LevelUnknown] },
                { "Full" ,BackupLevels[LevelFull] },
                { "Differential" ,BackupLevels[LevelDifferential] },
                { "Incremental" ,BackupLevels[LevelIncremental] },
                { "Restore" ,BackupLevels[LevelRestore] },
                { "Replication" ,BackupLevels[LevelReplication] }
        };

        /// <summary>
        /// Builds one BackupJob from a row and adds optional log-file events, a summary event and
        /// any matching media operations. It then stores the job and raises LatestCompletionDate if
        /// this row ended later than any before it.
        /// </summary>
        private void AddBackupJob(vRangerBackupData backupData)
        {
            Logger.LogInfo("Adding a job to the backups dictionary...");

            BackupJob job = new BackupJob();
            job.LevelCode = BackupLevelNameMap[backupData.level].LevelCode;
            job.LevelName = backupData.level;
            job.CanonicalLevel = BackupLevelNameMap[backupData.level].CanonicalName;
            job.ClientName = backupData.client;
            job.TargetName = backupData.client;
            job.StartDate = backupData.startdatetime.ToSelrifenDate();
            job.JobDuration = backupData.jobduration;
            job.Description = backupData.description;
            // The key is the description, which both queries fill with a task or job id. The second
            // query gives a row per template node under the same job id, so a later node's job is
            // keyed by the job id and its node name.
            job.Key = BackupJobs.ContainsKey(backupData.description) ? backupData.description + ":" + backupData.client : backupData.description;
            job.ByteCount = backupData.bytecount;
            job.FileCount = backupData.filecount;
            job.GroupDate = backupData.groupdatetime.ToSelrifenDate();
            job.GroupDuration = backupData.groupduration;
            job.GroupName = backupData.jobname;

            // Any failure while reading or parsing the log file, such as a missing file, is logged
            // and swallowed, so the job is still added, just without log events.
            try
            {
                if (!String.IsNullOrEmpty(this.LogShare) && this.Plugin.CollectEventLogEntry)
                {
                    AddBackupEventFromJobLogFile(job, backupData);
                }
            }
            catch (Exception ex)
            {
                Logger.LogInfo("Failure during adding backup events from job log files: {0}, {1} ", ex.GetType().Name, ex.Message);
                Logger.LogDomInfo("Failure during adding backup events from job log files.");
            }

            // Exactly one summary event is built per row: the row's error text when errorcount is
            // above zero, otherwise a success message with a fixed code. Either way it is dated at
            // the row's end time and linked to the job through BackupJob and JobKey.
            if (backupData.errorcount > 0)
            {
                /* at least one error */
                var bkup_event = new BackupEvent();
                bkup_event.ErrorCount = backupData.errorcount;
                // ErrorSet holds the hash code of the row's error set value, not the value itself.
                bkup_event.ErrorSet = backupData.errorset.GetHashCode();
                bkup_event.EventDate = backupData.enddatetime.ToSelrifenDate();
                bkup_event.JobKey = job.Key;
                bkup_event.MessageText = backupData.error;
                bkup_event.Ordinal = 0;
                bkup_event.ProprietaryErrorCode = backupData.proprietaryerror;
                Logger.LogDebug("Added an event to job, event text is: " + bkup_event.MessageText);
                bkup_event.BackupJob = job;
            }
            else
            {
                /* success!? */
                var bkup_event = new BackupEvent();
                bkup_event.ErrorCount = 0;
                bkup_event.ErrorSet = 0;
                bkup_event.EventDate = backupData.enddatetime.ToSelrifenDate();
                bkup_event.JobKey = job.Key;
                bkup_event.MessageText = "Successfully backed up <" + backupData.target + ">";
                bkup_event.Ordinal = 0;
                bkup_event.ProprietaryErrorCode = "QBOC0000";
                Logger.LogDebug("Added an event to job, event text is: " + bkup_event.MessageText);
                bkup_event.BackupJob = job;
            }

            Logger.LogInfo("Adding a job to the job dictionary...");
            BackupJobs.Add(job.Key, job);
            // The comparison uses the row's end time as read, not its ToSelrifenDate form.
            if (backupData.enddatetime > LatestCompletionDate)
            {
                Logger.LogInfo("Updating LCD (latestcompletiondate) to: {0}", backupData.enddatetime);
                LatestCompletionDate = backupData.enddatetime;
            }
            // Media operations are matched by exact string equality between the job description
            // and the task id. Each match gets the next key "0", "1" and so on, taken from the
            // current MediaOps count.
            foreach (var vrangermediaop in vrangerMediaOperations)
            {
                if (job.Description == vrangermediaop.taskid)
                {
                    Logger.LogDebug("Adding a media operation to a job, media operation id is: " + vrangermediaop.taskid);
                    job.MediaOps.Add(job.MediaOps.Count.ToString(), vrangermediaop.mediaOperation);
                }
            }
        }

        public DateTime GetLatestCompletionDate()
        {
            return LatestCompletionDate;
        }

        /// <summary>
        /// This getter and GetClients return the instance's own lists, so changes the caller makes
        /// show up in later calls.
        /// </summary>
        public List<Selrifen.ManagedAPI.VMachine> GetVMachines()
        {
            return vMachines;
        }

        public List<Client> GetClients()
        {
            return Clients;
        }

        /// <summary>
        /// Expects fromDateTime and toDateTime in UTC; they are converted to the database's zone
        /// before being compared with stored times. The window is (from, to]: a row ending exactly
        /// at from is excluded and one ending at to is included, so back-to-back windows don't
        /// overlap. Returns the dictionary held by the instance.
        /// </summary>
        public Dictionary<string, BackupJob> CollectBackupDataSql(SqlTransportParameters parameters, DateTime fromDateTime, DateTime toDateTime, TimeZoneInfo timeZone)
        {
            var mediaOperationDataCollector = new BackupMediaOperationDataCollector();

            // Must run before the fetches below, because AddBackupJob attaches media operations
            // from this list as each row is added.
            vrangerMediaOperations = mediaOperationDataCollector.CollectBackupMediaOperationDataSql(parameters, fromDateTime, toDateTime, timeZone);

            var host = new SqlTransport(parameters).GetDatabaseConnection();
            SqlCommand sqlcmdtask = host.CreateCommand();

            // ConvertTimeFromUtc throws ArgumentException when a value's Kind is Local.
            var fetchStartDateTime = TimeZoneInfo.ConvertTimeFromUtc(fromDateTime, timeZone);
            var fetchEndDateTime = TimeZoneInfo.ConvertTimeFromUtc(toDateTime, timeZone);

            // Selects completed tasks in the window with their type, status, error and job. The
            // savepoint join on start time and VM UUID supplies target, size and space-saving
            // level, with SpaceSavingTypeId 0 reported as Full. Tasks without a matching savepoint
            // still appear, with NULL in those columns.
            var queryWithOnlyClients = @"SELECT 
sp.inventorysourceconnectionhostaddress AS 'Host',
tt.name AS 'Type',
CASE WHEN sst.SpaceSavingTypeId=0 THEN 'Full' ELSE sst.Name END AS ProprietaryLevel,
t.VmName AS 'Client',
sp.vmpath AS 'Target',
ts.name AS 'Status',
sp.SizeInMbStored AS 'Megabytes',
t.starttime,
t.endtime,
t.VmUuid,
t.error,
t.TaskId AS 'Description',
j.StartTime AS 'GroupDateTime',
j.EndTime AS 'GroupEndDateTime',
j.JobId AS 'GroupId',
tv.Name as 'JobName'
FROM task t
JOIN tasktype tt ON t.tasktypeid = tt.tasktypeid
JOIN taskstatus ts ON t.TaskStatusId = ts.TaskStatusId
JOIN taskstate tst ON t.TaskStateId = tst.TaskStateId
JOIN job j ON t.JobId = j.JobId
JOIN templateVersion tv ON tv.TemplateVersionID = j.TemplateVersionID
LEFT JOIN savepoint sp ON sp.starttime = t.starttime AND sp.vmuuid = t.vmuuid
LEFT JOIN spacesavingtype sst ON sst.spacesavingtypeid = sp.spacesavingtypeid
WHERE t.endtime > @fetchStartDateTime AND t.endtime <= @fetchEndDateTime
AND tst.name = 'Complete'
ORDER BY t.starttime
";

            int rowCount = FetchBackupData(sqlcmdtask, queryWithOnlyClients, fetchStartDateTime, fetchEndDateTime, timeZone);
            Logger.LogInfo("vRanger: Task count from first query = {0}", rowCount);

            // Selects jobs in the window that have no task rows at all, one row per template node
            // of the job's template. The job id is the description and the node name is the
            // client; these rows carry no level, size or error.
            var queryWithientNameWithAgentNameClients = @"SELECT NULL AS 'Host', 'Backup' AS 'Type', NULL AS 'ProprietaryLevel', btt.InventoryNodeName AS 'Client', NULL AS 'Target', js.name AS 'Status', NULL AS 'Megabytes', j.StartTime AS 'starttime', j.EndTime AS 'endtime', NULL AS 'VmUuid', NULL AS 'error', j.JobId AS 'Description', j.StartTime AS 'GroupDateTime', j.EndTime AS 'GroupEndDateTime', j.JobId AS 'GroupId', tv.Name as 'JobName' FROM job j JOIN templateVersion tv ON tv.TemplateVersionID = j.TemplateVersionID JOIN backupTemplateTask btt ON btt.TemplateVersionId = tv.TemplateVersionID LEFT JOIN task t ON t.JobId = j.JobId JOIN JobStatus js ON js.JobStatusId = j.JobStatusId WHERE j.endtime > @fetchStartDateTime AND j.endtime <= @fetchEndDateTime AND t.TaskID IS NULL ORDER BY j.starttime";
            rowCount = FetchBackupData(sqlcmdtask, queryWithientNameWithAgentNameClients, fetchStartDateTime, fetchEndDateTime, timeZone);
            Logger.LogInfo("vRanger: Task count from second query = {0}", rowCount);

            //Load Clients Tables
            sqlcmdtask.CommandText = @"SELECT t1.VmName, t1.VmUuid FROM Task AS t1 LEFT JOIN Task AS t2 ON t2.VmName = t1.VmName AND t2.EndTime > t1.EndTime WHERE t2.VmName IS NULL AND t1.VmUuid <> '00000000-0000-0000-0000-000000000000'";
            Logger.LogInfo("\nvRanger: Fetching clients...\n");
            Logger.LogInfo(sqlcmdtask.CommandText + "\n");
            // Runs on the same command object. This works because FetchBackupData has already
            // closed the previous reader, which a connection without multiple active result sets
            // requires before it opens another.
            SqlDataReader queryResultReaderClient = sqlcmdtask.ExecuteReader();
            Logger.LogInfo("Reading clients result set...");

            while (queryResultReaderClient.Read())
            {
                var vmachine = new Selrifen.ManagedAPI.VMachine();
                var client = new Selrifen.ManagedAPI.Client();

                // GetOrdinal resolves the column by name on every row; a NULL converts to an empty
                // string.
                vmachine.UUID = queryResultReaderClient[queryResultReaderClient.GetOrdinal("VmUuid")].ToString();
                vmachine.VMName = queryResultReaderClient[queryResultReaderClient.GetOrdinal("VmName")].ToString();
                // VMKey is the UUID followed directly by the name, with no separator.
                vmachine.VMKey = vmachine.UUID + vmachine.VMName;

                client.ClientName = vmachine.VMName;
                client.ClientDescription = vmachine.UUID;
                client.Vm_Uuid = vmachine.UUID;
                // A VM whose UUID is already in the list, from this call or an earlier one, is not
                // added again. Its client entry is still added below, so Clients can hold more
                // entries than vMachines.
                if (vMachines.Exists(m => m.UUID == vmachine.UUID))
                {
                    Logger.LogInfo("vRanger: Drop VM with dup UUID {0}, {1}", vmachine.VMName, vmachine.UUID);
                }
                else
                {
                    Logger.LogDebug("Adding a VMachine, VM name is: " + vmachine.VMName);
                    vMachines.Add(vmachine);
                }
                Clients.Add(client);
            }
            Logger.LogInfo("Finished reading clients result set.");
            queryResultReaderClient.Close();

            return BackupJobs;
        }

        int FetchBackupData(SqlCommand sqlCommand, string SQLFormat, DateTime fetchStartDateTime, DateTime fetchEndDateTime, TimeZoneInfo timeZone)
        {
            sqlCommand.CommandText = SQLFormat;
            sqlCommand.Parameters.Clear();
            sqlCommand.Parameters.AddWithValue("@fetchStartDateTime", fetchStartDateTime);
            sqlCommand.Parameters.AddWithValue("@fetchEndDateTime", fetchEndDateTime);
            Logger.LogInfo("vRanger: Fetching job tasks...\n");
            Logger.LogInfo(sqlCommand.CommandText);
            int rowCount = 0;
            Logger.LogInfo("-------------------------------------------------------------");
            SqlDataReader queryResultReaderTask = sqlCommand.ExecuteReader();
            Logger.LogInfo("Reading backup data result set...");
            while (queryResultReaderTask.Read())
            {
                vRangerBackupData data = new vRangerBackupData();
                data.Populate(queryResultReaderTask, timeZone);
                data.Dump();
                AddBackupJob(data);

                rowCount += 1;
            } // while
            Logger.LogInfo("Finished reading backup data result set.");
            // Closing here frees the connection for the next query run on the same command.
            queryResultReaderTask.Close();
            return rowCount;
        }

        /// <summary>
        /// Reads the job's log file line by line and adds each line that parses to the job's event
        /// list, with the job's key and zero error counts. Lines that don't parse are skipped. A
        /// missing or unreadable file throws, and AddBackupJob catches that.
        /// </summary>
        private void AddBackupEventFromJobLogFile(BackupJob job, vRangerBackupData backupData)
        {
            string logFilePath = createPathToJobFile(this.Server, this.LogShare, backupData.jobname, backupData.jobtype, backupData.groupdatetimeLocalTime, backupData.groupid);
            Logger.LogInfo("vRanger: Collecting job events from " + logFilePath);
            using (StreamReader streamReader = new StreamReader(logFilePath))
            {
                while (!streamReader.EndOfStream)
                {
                    String line = streamReader.ReadLine();
                    BackupEvent evt = parseLineFromJobLogFile(line);
                    if (evt != null)
                    {
                        evt.JobKey = job.Key;
                        evt.ErrorCount = 0;
                        evt.ErrorSet = 0;
                        Logger.LogDebug("Added an event to job, event text is: " + evt.MessageText);
                        job.BackupEvent.Add(evt);
                    }
                }
            }

        }

        /// <summary>
        /// Expects a line whose characters 1 to 23 hold a yyyy-MM-dd HH:mm:ss.fff timestamp in the
        /// configured zone, with the message starting at index 27; the first character and the two
        /// after the timestamp are skipped. Returns null for a null or short line or a bad
        /// timestamp. A 26-character line passes the first length check but fails the second, and a
        /// 27-character line gives an empty message.
        /// </summary>
        public BackupEvent parseLineFromJobLogFile(string line)
        {
            if (line == null || line.Length <= 25)
            {
                Logger.LogInfo("vRanger: invalid parameter line in Job LogEvent file");
                return null;
            }
            string dateTimeOfEventFromLogLocalTimeZone = line.Substring(1, 23);
            DateTime logDateTimeUTC;
            if (!convertToDateTimeUTC(dateTimeOfEventFromLogLocalTimeZone, out logDateTimeUTC))
            {
                Logger.LogInfo("vRanger: could not convert to datetime: " + dateTimeOfEventFromLogLocalTimeZone);
                return null;
            }

            if (line.Length < 27)
            {
                Logger.LogInfo("vRanger: invalid parameter line in Job LogEvent file: " + line);
                return null;
            }
            string messageText = line.Substring(27);

            return new BackupEvent()
            {
                EventDate = logDateTimeUTC.ToSelrifenDate(),
                MessageText = messageText
            };
        }

        /// <summary>
        /// Parses the exact timestamp form with en-US culture, then treats the result as wall-clock
        /// time in the configured zone when converting it to UTC. ConvertTimeToUtc throws
        /// ArgumentException for a time that does not exist in that zone, such as one inside a
        /// daylight-saving gap.
        /// </summary>
        bool convertToDateTimeUTC(string dateTimeOfEventFromLogLocalTimeZone, out DateTime logDateTimeUTC)
        {
            if (!DateTime.TryParseExact(dateTimeOfEventFromLogLocalTimeZone, "yyyy'-'MM'-'dd' 'HH':'mm':'ss'.'fff", CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AdjustToUniversal, out logDateTimeUTC))
            {
                Logger.LogInfo("vRanger: invalid parameter for datetime in the event log: " + dateTimeOfEventFromLogLocalTimeZone);
                return false;
            }
            logDateTimeUTC = TimeZoneInfo.ConvertTimeToUtc(logDateTimeUTC, this.TimeZone);
            return true;
        }

        /// <summary>
        /// Builds \\server\share\Jobs\type\name_time_id.log, with the job name cut to its first 29
        /// characters and the group start time formatted as yyyyMMddTHHmmss. For example, server S,
        /// share L, type Backup, name Nightly and id 42 give
        /// \\S\L\Jobs\Backup\Nightly_&lt;time&gt;_42.log, and a 35-character name keeps only 29
        /// characters. A null job name throws NullReferenceException.
        /// </summary>
        public string createPathToJobFile(string server, string logShare, string jobname, string jobtype, DateTime groupdatetimeLocalTime, string groupid)
        {
            string jobname_sub;
            if (29 < jobname.Length)
            {
                jobname_sub = jobname.Substring(0, 29);
            }
            else
            {
                jobname_sub = jobname;
            }
            string time = groupdatetimeLocalTime.ToString("yyyyMMdd'T'HHmmss");

            string jobid_sub = groupid;
            string jobFilePath = string.Format(@"\\{0}\{1}\Jobs\{2}\{3}_{4}_{5}.log", server, logShare, jobtype, jobname_sub, time, jobid_sub);
            return jobFilePath;
        }

        /// <summary>
        /// Walks completed jobs from the WCF service for the window and, for each non-replication
        /// task, logs the VM, summed savepoint size, levels, times and status. Nothing is stored in
        /// the instance.
        /// </summary>
        void CollectBackupDataWcf(DateTime fromDateTime, DateTime toDateTime)
        {
            Logger.LogInfo("vRanger: CollectBackupDataWcf {0} to {1}", fromDateTime, toDateTime);
            var transport = new WcfTransport();
            var channel = transport.GetHost("http://vapi-host.example:2480/VAPIHost.svc");
            var jobs = channel.GetJobs(fromDateTime, toDateTime, vRangerWCF.JobStateType.Completed);
            Logger.LogInfo("-------------------------------------------------------------");
            int count = jobs.Count();
            foreach (var job in jobs)
            {
                // Repositories are fetched again for every job.
                var request = channel.GetRepositories(vRangerWCF.RepositoryType.ALL);
                foreach (vRangerWCF.Task task in job.JobTasks)
                {
                    if (task.TaskType == vRangerWCF.TaskType.Replication) continue;
                    TimeSpan js = task.FinishedOn - task.StartedOn;
                    long size_bytes = 0;

                    Logger.LogInfo("Client: {0}", task.VmName);
                    Logger.LogInfo("Type: {0}", task.TaskType);
                    Logger.LogInfo("VmUUID: {0}", task.VmUUID);


                    // For each repository, scans the savepoints within the job's
                    // start-to-completion span. Each one whose VM UUID equals the task's adds
                    // SizeInMbStored times 1024 to size_bytes and logs its path and level. "Level:
                    // Unknown" is logged once for each repository with no savepoints in the span.
                    foreach (vRangerWCF.Repository repo in request)
                    {
                        var savepoints_repo = channel.GetRepositorySavePointsByTimeSpan(new Guid(repo.Id), job.StartedOn, job.CompletedOn);
                        if (savepoints_repo.GetLength(0) == 0) Logger.LogInfo("Level: Unknown");
                        foreach (vRangerWCF.SavePoint savepoint in savepoints_repo)
                        {

                            if (savepoint.VMUUID == task.VmUUID)
                            {

                                size_bytes += savepoint.SizeInMbStored * 1024;
                                Logger.LogInfo("Target: {0}", savepoint.VMPath);
                                if ((int)savepoint.SpaceSavingTechTypeID == 0)
                                {
                                    Logger.LogInfo("Level: Full");
                                }
                                else
                                {
                                    //Logging any potentially un-required Level information
                                    Logger.LogInfo("Level: {0}", savepoint.SpaceSavingTechTypeID);
                                }
                            }
                        }
                    }
                    Logger.LogInfo("Bytes: {0}", size_bytes);
                    Logger.LogInfo("Start: {0}       Complete: {1}", task.StartedOn, task.FinishedOn);
                    Logger.LogInfo("JobDuration: {0}", js);
                    // Canceled, Aborted and Failed log the status with its error text, Success
                    // logs a fixed line, and any other status logs nothing.
                    switch (task.Status.Status)
                    {
                        case vRangerWCF.TaskStatusType.Canceled:
                        case vRangerWCF.TaskStatusType.Aborted:
                        case vRangerWCF.TaskStatusType.Failed:
                            Logger.LogInfo("{0}. {1}", task.Status.Status, task.Status.Error);
                            break;
                        case vRangerWCF.TaskStatusType.Success:
                            Logger.LogInfo("Success, no errors");
                            break;
                        default:
                            break;
                    }
                    Logger.LogInfo("-------------------------------------------------------------");
                }
            }
            Logger.LogInfo("vRanger: Job Count = {0}", count);
        }
    }
}
