/*
 * Supplies fixed text and numbers for building and reading job log file names and lines, and SQL
 * templates for querying the backup database. In the SQL templates, {0} and {1} take the exclusive
 * lower and inclusive upper bounds of an end-time window, so back-to-back windows neither overlap
 * nor skip a row. The task-based backup query keeps only tasks whose state is named Complete. It
 * left-joins savepoints on equal start time and VM UUID, so a task without a savepoint still
 * appears, with NULL host, target, size and level.
 */
namespace vRanger
{
    public static class vRangerConstants
    {
        /// <summary>
        /// After C# escaping, the text starts with two backslashes, giving a UNC path of the form
        /// \\{0}\{1}\Jobs\{2}\{3}_{4}_{5}.log; String.Format needs all six arguments.
        /// </summary>
        public const string FormatForJobLogFileName = "\\\\{0}\\{1}\\Jobs\\{2}\\{3}_{4}_{5}.log";
        /// <summary>
        /// The separators are quoted literals, so the output does not depend on culture, and the
        /// pattern always yields text 23 characters wide.
        /// </summary>
        public const string FormatToConvertToDateTimeFromJobLogFile = "yyyy'-'MM'-'dd' 'HH':'mm':'ss'.'fff";
        public const int SubstringLengthForJobLogFileName = 29;

        /// <summary>
        /// Produces 15 characters: eight date digits, a literal T, then six time digits with no
        /// separators, so strings in this format compare in time order.
        /// </summary>
        public const string DateTimeFormatForJobLogFileName = "yyyyMMdd'T'HHmmss";

        /// <summary>
        /// The sum evaluates to 27, so the dependent length below is 25; changing any term moves
        /// both values.
        /// </summary>
        public const int JobLogEventFieldSeparatorIndex = 2 + 1 + 2 + 1 + 4 + 1 + 2 + 1 + 2 + 1 + 2 + 1 + 3 + 4;

        public const int JobLogEventField1Length = JobLogEventFieldSeparatorIndex - 2;
        
        //#Note: This command is dependent on using the GreaterThan and LessThanOrEqual type constraints and cannot accept LessThan and LessThanOrEqual as is is likely to exclude entries with time intervals from the end of the normal interval to the beginning of the "actual end/start time".
        public const string sqlBackupCommandFormat = "SELECT \n"
                                                   + "sp.inventorysourceconnectionhostaddress AS 'Host', \n"
                                                   + "tt.name AS 'Type', \n"
                                                   + "CASE WHEN sst.SpaceSavingTypeId=0 THEN 'Full' ELSE sst.Name END AS ProprietaryLevel, \n"
                                                   + "t.VmName AS 'Client', \n"
                                                   + "sp.vmpath AS 'Target', \n"
                                                   + "ts.name AS 'Status', \n"
                                                   + "sp.SizeInMbStored AS 'Megabytes', \n"
                                                   + "t.starttime, \n"
                                                   + "t.endtime, \n"
                                                   + "t.VmUuid, \n"
                                                   + "t.error, \n"
                                                   + "t.TaskId AS 'Description', \n"
                                                   + "j.StartTime AS 'GroupDateTime', \n"
                                                   + "j.EndTime AS 'GroupEndDateTime', \n"
                                                   + "j.JobId AS 'GroupId', \n"
                                                   + "tv.Name as 'JobName' \n"
                                                   + "FROM task t \n"
                                                   + "JOIN tasktype tt ON t.tasktypeid = tt.tasktypeid \n"
                                                   + "JOIN taskstatus ts ON t.TaskStatusId = ts.TaskStatusId \n"
                                                   + "JOIN taskstate tst ON t.TaskStateId = tst.TaskStateId \n"
                                                   + "JOIN job j ON t.JobId = j.JobId \n"
                                                   + "JOIN templateVersion tv ON tv.TemplateVersionID = j.TemplateVersionID \n"
                                                 + "LEFT JOIN savepoint sp ON sp.starttime = t.starttime AND sp.vmuuid = t.vmuuid \n"
                                                   
                                                   + "LEFT JOIN spacesavingtype sst ON sst.spacesavingtypeid = sp.spacesavingtypeid \n"
                                                   + "WHERE t.endtime > '{0}' AND t.endtime <= '{1}' \n"
                                                   + "AND tst.name = 'Complete' \n"
                                                   + "ORDER BY t.starttime \n";

        /// <summary>
        /// Covers jobs that have no task rows. The left join plus t.TaskID IS NULL keeps only such
        /// jobs, task-only columns come back NULL, and Type is fixed to 'Backup'. It returns the
        /// same column names in the same order as the task query and filters on the job's end time
        /// with the same bounds. The inner join to backupTemplateTask yields one row per matching
        /// template task, so a job can appear more than once.
        /// </summary>
        public const string sqlBackupCommandFormatWithOutTask = "SELECT \n"
                                                   + "NULL AS 'Host', \n"
                                                   + "'Backup' AS 'Type', \n"
                                                   + "NULL AS 'ProprietaryLevel', \n"
                                                   + "btt.InventoryNodeName AS 'Client', \n"
                                                   + "NULL AS 'Target', \n"
                                                   + "js.name AS 'Status', \n"
                                                   + "NULL AS 'Megabytes', \n"
                                                   + "j.StartTime AS 'starttime', \n"
                                                   + "j.EndTime AS 'endtime', \n"
                                                   + "NULL AS 'VmUuid', \n"
                                                   + "NULL AS 'error', \n"
                                                   + "j.JobId AS 'Description', \n"
                                                   + "j.StartTime AS 'GroupDateTime', \n"
                                                   + "j.EndTime AS 'GroupEndDateTime', \n"
                                                   + "j.JobId AS 'GroupId', \n"
                                                   + "tv.Name as 'JobName' \n"
                                                   + "FROM job j \n"
                                                   + "JOIN templateVersion tv ON tv.TemplateVersionID = j.TemplateVersionID \n"
                                                   + "JOIN backupTemplateTask btt ON btt.TemplateVersionId = tv.TemplateVersionID \n"
                                                   + "LEFT JOIN task t ON t.JobId = j.JobId \n"
                                                   + "JOIN JobStatus js ON js.JobStatusId = j.JobStatusId \n"
                                                   + "WHERE j.endtime > '{0}' AND j.endtime <= '{1}' \n"
                                                   + "AND t.TaskID IS NULL \n"
                                                   + "ORDER BY j.starttime \n";

        /// <summary>
        /// For each VmName, keeps the task rows that no task with the same name beats with a later
        /// EndTime. Ties return several rows, and a row with NULL EndTime is also kept, because its
        /// comparison is never true. Rows whose VmUuid is NULL or equals the literal in the filter
        /// are dropped.
        /// </summary>
        public const string sqlClientsCommandFormat = "SELECT t1.VmName, t1.VmUuid FROM Task AS t1 LEFT JOIN Task AS t2 ON t2.VmName = t1.VmName AND t2.EndTime > t1.EndTime WHERE t2.VmName IS NULL AND t1.VmUuid <> '00000000-0000-0000-0000-000000000000'";

        /// <summary>
        /// Reads one configuration value as text of up to 64 characters. WITH(NOLOCK) avoids
        /// waiting on locks but may read uncommitted data, and with no ORDER BY, TOP 1 picks an
        /// unspecified row if the name repeats.
        /// </summary>
        public const string sqlVersionCommandFormat = "SELECT TOP 1 CAST(Value AS varchar(64)) AS Version FROM ConfigurationOption WITH(NOLOCK) WHERE Name = 'LastUpgradedVersion'";
    }
}
