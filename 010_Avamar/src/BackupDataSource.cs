/*
 * Reads completed backup activities and registered clients from the backup server's reporting
 * database and turns each result row into a job or client object. GetInstance builds a source only
 * when server, port, database and user name are all set, and returns null if construction throws.
 * GetBackupJobs takes the major server version from ProductVersion and picks one of two SQL
 * builders. It runs the SQL through the inherited GetResult and converts each row with
 * GetBackupJob, keeping only the non-null results. GetBackupClients follows the same
 * query-then-map path for clients. Settings on Properties choose the client name column and
 * whether replication client names are shortened.
 */
namespace Avamar
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using Selrifen.ManagedAPI;
  
    internal class BackupDataSource : AvamarDataSource
    {
        /// <summary>
        /// Stored in ScheduleName and PolicyName when the query gives a null or empty value for
        /// them.
        /// </summary>
        private static string Unavailable = "Unavailable";

        public static BackupDataSource GetInstance(AvamarProperties properties)
        {
            BackupDataSource instance = null;

            if (properties != null &&
                !String.IsNullOrEmpty(properties.Server) &&
                !String.IsNullOrEmpty(properties.Port) &&
                !String.IsNullOrEmpty(properties.Database) &&
                !String.IsNullOrEmpty(properties.UserName))
            {
                // A null password is replaced with an empty string, so only the four settings
                // above are required. This changes the caller's properties object.
                if (properties.Password == null)
                {
                    properties.Password = String.Empty;
                }

                // Any exception from the base constructor is logged rather than thrown, so callers
                // must expect a null instance.
                try
                {
                    instance = new BackupDataSource(properties);

                }
                catch (Exception e)
                {
                    instance = null;
                    Logger.LogDomError("Error while connecting to Avamar data base:'{0}'", e.Message);

                }
            }
            return instance;
        }

        private BackupDataSource(AvamarProperties properties) : base(properties) { }

        /// <summary>
        /// Builds the job query for server major version 6 and above. Both dates go through
        /// DateTimeToUTCString and are embedded as quoted literals. BETWEEN includes both ends of
        /// the range.
        /// </summary>
        private string GetBackupJobSql(DateTime startDate, DateTime endDate)
        {
            DateTime SDate = startDate;
            DateTime EDate = endDate;
            String StartDate = DateTimeToUTCString(SDate);
            String EndDate = DateTimeToUTCString(EDate);

            // The first branch reads regular activities and the second reads replication
            // activities. UNION ALL needs the same column count and compatible types in each
            // branch, so the replication branch uses -1 for file count and NULL for expiration and
            // extended backup type. It also sums sent and not-sent bytes to get bytes modified.
            // Rows are sorted by completed time in text form. Because the format is YYYY-MM-DD
            // HH24:MI:SS, text order matches time order.
            String sql = " SELECT s1.* FROM ( " +
                                  
                                  " SELECT  v_activities_2.session_id AS av_session_id, " +
                                  "             to_char(v_activities_2.started_ts, 'YYYY-MM-DD HH24:MI:SS') AS av_started_ts, " +
                                  "             to_char(v_activities_2.scheduled_start_ts, 'YYYY-MM-DD HH24:MI:SS') AS av_scheduled_start_ts, " +

                                  "             v_activities_2.bytes_modified_sent AS av_bytes_modified_sent, " +
                                  "             v_activities_2.num_of_files AS av_num_of_files, " +

                                  "             v_activities_2.status_code AS av_status_code, " +
                                  "             v_activities_2.error_code AS av_error_code, " +

                                  "             v_activities_2." + GetClientColumnName() + " AS av_client_name, " +
                                  "             v_activities_2.effective_path AS av_effective_path, " +
                                  "             v_activities_2.group_name AS av_group_name, " +
                                  "             to_char(v_activities_2.completed_ts, 'YYYY-MM-DD HH24:MI:SS') AS av_completed_ts, " +
                                  "             v_activities_2.type AS av_type, " +

                                  "             v_activities_2.bytes_modified_not_sent AS av_bytes_modified_not_sent, " +
                                  "             v_activities_2.bytes_scanned AS av_bytes_scanned, " +
                                  "             v_activities_2.bytes_new AS av_bytes_new, " +
                                  "             v_activities_2.bytes_modified AS av_bytes_modified, " +

                                  "             CASE " +
                                  "               WHEN g.schedule_domain = '/' THEN g.schedule_domain || g.schedule_name " +
                                  "               ELSE g.schedule_domain || '/' || g.schedule_name " +
                                  "               END AS av_schedule, " +


                                  "            v_activities_2.server AS av_backup_type, " +


                                  "             CASE " +
                                  "               WHEN g.domain = '/' THEN g.domain || g.name " +
                                  "               ELSE g.domain || '/' || g.name " +
                                  "             END AS policyName, " +

                                  "             v_activities_2.effective_expiration_ts AS av_effective_expiration_ts, " +


                                    "COALESCE(c.value, 'Full') AS av_ext_backup_type" +
                                  "     FROM v_activities_2 " +


                                  "LEFT JOIN v_groups g ON v_activities_2.wid LIKE g.schedule_name || '-' || g.name || '-' || '%' " +
                                  "LEFT JOIN v_ds_commands c\r\n" +
                                        "             ON (COALESCE(NULLIF(substring(v_activities_2.dataset FROM '(.+)/[^/]+$'), ''), '/') = c.domain\r\n" +
                            "                            AND substring(v_activities_2.dataset FROM '[^/]+$') = c.dataset_name\r\n " +
                                        "                            AND v_activities_2.plugin_name = c.plugin_name \r\n" +
                                        "                            AND c.command_name = 'brtype')" +
                                  " WHERE v_activities_2.completed_ts BETWEEN '" + StartDate + "' AND '" + EndDate + "' "
 +
                                  "UNION ALL " +

                                  "   SELECT  ac.session_id AS av_session_id, " +
                                  "               to_char(ac.started_ts, 'YYYY-MM-DD HH24:MI:SS') AS av_started_ts, " +
                                  "               to_char(ac.scheduled_start_ts, 'YYYY-MM-DD HH24:MI:SS') AS av_scheduled_start_ts, " +

                                  "               ac.bytes_modified_sent AS av_bytes_modified_sent, " +
                                  "             -1 AS av_num_of_files, " +

                                  "               ac.status_code AS av_status_code, " +
                                  "             ac.error_code AS av_error_code, " +

                                  "             " + GetClientColumnName2() + " AS av_client_name, " +
                                  "             ac.type || ' ' || ac.domain  AS av_effective_path, " +
                                  "             ac.type AS av_group_name, " +
                                  "             to_char(ac.completed_ts, 'YYYY-MM-DD HH24:MI:SS') AS av_completed_ts, " +
                                  "             ac.type AS av_type, " +

                                  "             ac.bytes_modified_not_sent AS av_bytes_modified_not_sent, " +
                                  "             ac.bytes_scanned AS av_bytes_scanned, " +
                                  "             ac.bytes_new AS av_bytes_new, " +
                                  "             ac.bytes_modified_sent + ac.bytes_modified_not_sent AS av_bytes_modified, " +

                                  "             CASE " +
                                  "               WHEN g.schedule_domain = '/' THEN g.schedule_domain || g.schedule_name " +
                                  "               ELSE g.schedule_domain || '/' || g.schedule_name " +
                                  "               END AS av_schedule, " +


                                  "             ac.server AS av_backup_type, " +


                                  "             CASE " +
                                  "               WHEN g.domain = '/' THEN g.domain || g.name " +
                                  "               ELSE g.domain || '/' || g.name " +
                                  "             END AS policyName,  " +

                                  "             NULL AS av_effective_expiration_ts, " +

                                    "NULL AS av_ext_backup_type" +

                                  "   FROM v_repl_activities ac  " +


                                  "   LEFT JOIN v_groups g ON ac.wid LIKE g.schedule_name || '-' || g.name || '-' || '%'  " +
                                  "    LEFT JOIN v_clients_2 cl ON cl.client_name = ac.client_name" +
                                  " WHERE ac.completed_ts BETWEEN '" + StartDate + "' AND '" + EndDate + "' " +

                               ") AS s1 " +
                               " ORDER BY s1.av_completed_ts DESC ";
            return sql;
        }

        private string GetBackupJobSql2(DateTime startDate, DateTime endDate)
        {
            DateTime SDate = startDate;
            DateTime EDate = endDate;
            string StartDate = DateTimeToUTCString(SDate);
            string EndDate = DateTimeToUTCString(EDate);

            // Builds the query for server versions below 6. It keeps the same union shape but sets
            // backup type to a fixed literal and has no extended backup type column or dataset
            // command join. In GetBackupJob, BackupType is therefore set only if
            // TryGetDBStringValue reports success for a column this query does not produce. The
            // CASE expressions avoid a doubled slash: domain "/" with name "Gold" gives "/Gold",
            // and domain "/clients" gives "/clients/Gold". A group joins when the activity wid
            // starts with "schedule-group-", for example "Daily-Gold-1001".
            string sql = " SELECT s1.* FROM ( " +

                                  "     SELECT  v_activities_2.session_id AS av_session_id, " +
                                  "             to_char(v_activities_2.started_ts, 'YYYY-MM-DD HH24:MI:SS') AS av_started_ts, " +
                                  "             to_char(v_activities_2.scheduled_start_ts, 'YYYY-MM-DD HH24:MI:SS') AS av_scheduled_start_ts, " +

                                  "             v_activities_2.bytes_modified_sent AS av_bytes_modified_sent, " +
                                  "             v_activities_2.num_of_files AS av_num_of_files, " +

                                  "             v_activities_2.status_code AS av_status_code, " +
                                  "             v_activities_2.error_code AS av_error_code, " +

                                  "             v_activities_2." + GetClientColumnName() + " AS av_client_name, " +
                                  "             v_activities_2.effective_path AS av_effective_path, " +
                                  "             v_activities_2.group_name AS av_group_name, " +
                                  "             to_char(v_activities_2.completed_ts, 'YYYY-MM-DD HH24:MI:SS') AS av_completed_ts, " +
                                  "             v_activities_2.type AS av_type, " +

                                  "             v_activities_2.bytes_modified_not_sent AS av_bytes_modified_not_sent, " +
                                  "             v_activities_2.bytes_scanned AS av_bytes_scanned, " +
                                  "             v_activities_2.bytes_new AS av_bytes_new, " +
                                  "             v_activities_2.bytes_modified AS av_bytes_modified, " +

                                  "             CASE " +
                                  "               WHEN g.schedule_domain = '/' THEN g.schedule_domain || g.schedule_name " +
                                  "               ELSE g.schedule_domain || '/' || g.schedule_name " +
                                  "               END AS av_schedule, " +


                                  "             'Avamar' AS av_backup_type, " +


                                  "             CASE " +
                                  "               WHEN g.domain = '/' THEN g.domain || g.name " +
                                  "               ELSE g.domain || '/' || g.name " +
                                  "             END AS policyName, " +

                                  "             v_activities_2.effective_expiration_ts AS av_effective_expiration_ts " +

                                  "      FROM v_activities_2 " +


                                  " LEFT JOIN v_groups g ON v_activities_2.wid LIKE g.schedule_name || '-' || g.name || '-' || '%' " +

                                  " WHERE v_activities_2.completed_ts BETWEEN '" + StartDate + "' AND '" + EndDate + "' " +


                                  "      UNION ALL " +

                                  "     SELECT  ac.session_id AS av_session_id, " +
                                  "               to_char(ac.started_ts, 'YYYY-MM-DD HH24:MI:SS') AS av_started_ts, " +
                                  "               to_char(ac.scheduled_start_ts, 'YYYY-MM-DD HH24:MI:SS') AS av_scheduled_start_ts, " +

                                  "               ac.bytes_modified_sent AS av_bytes_modified_sent, " +
                                  "             -1 AS av_num_of_files, " +

                                  "               ac.status_code AS av_status_code, " +
                                  "             ac.error_code AS av_error_code, " +

                                  "             " + GetClientColumnName2() + " AS av_client_name, " +
                                  "               ac.type || ' ' || ac.domain  AS av_effective_path, " +
                                  "             ac.type AS av_group_name, " +
                                  "             to_char(ac.completed_ts, 'YYYY-MM-DD HH24:MI:SS') AS av_completed_ts, " +
                                  "             ac.type AS av_type, " +

                                  "             ac.bytes_modified_not_sent AS av_bytes_modified_not_sent, " +
                                  "             ac.bytes_scanned AS av_bytes_scanned, " +
                                  "             ac.bytes_new AS av_bytes_new, " +
                                  "             ac.bytes_modified_sent + ac.bytes_modified_not_sent AS av_bytes_modified, " +

                                  "             CASE " +
                                  "               WHEN g.schedule_domain = '/' THEN g.schedule_domain || g.schedule_name " +
                                  "               ELSE g.schedule_domain || '/' || g.schedule_name " +
                                  "               END AS av_schedule, " +


                                  "             'Avamar' AS av_backup_type, " +


                                  "             CASE " +
                                  "               WHEN g.domain = '/' THEN g.domain || g.name " +
                                  "               ELSE g.domain || '/' || g.name " +
                                  "             END AS policyName,  " +

                                  "             NULL AS av_effective_expiration_ts " +

                                  "      FROM v_repl_activities ac  " +


                                  "       LEFT JOIN v_groups g ON ac.wid LIKE g.schedule_name || '-' || g.name || '-' || '%'  " +
                                  "    LEFT JOIN v_clients_2 cl ON cl.client_name = ac.client_name" +

                                  "        WHERE ac.completed_ts BETWEEN '" + StartDate + "' AND '" + EndDate + "' " +

                     ") AS s1 " +
                    " ORDER BY s1.av_completed_ts DESC ";

            return sql;
        }

        /// <summary>
        /// Returns null for a null row, for capacity report rows and for any row whose conversion
        /// throws. GetBackupJobs skips these nulls, so a bad row drops only that job.
        /// </summary>
        private AvamarBackupJob GetBackupJob(DataRow row)
        {
            if (row == null)
            {
                Logger.LogWarn("Unexpected null data row");
                return null;
            }

            string activityType = GetDBStringValue(row, "av_type");
            // This is an exact, case-sensitive comparison, so only rows typed exactly "Capacity
            // Report" are skipped.
            if (activityType == "Capacity Report")
            {
                return null;
            }
            

            try
            {
                // Numeric columns are read as double? and cast to long?. The cast drops any
                // fraction, so 12.9 becomes 12, and null stays null. Client name passes through
                // GetClientName together with the activity type before the empty check below.
                AvamarBackupJob job =
                new AvamarBackupJob
                {
                    JobSession = GetDBStringValue(row, "av_session_id"),
                    Started = GetDateTime(row, "av_started_ts"),
                    Scheduled = GetDateTime(row, "av_scheduled_start_ts"),
                    FileCount = (long?)GetDBValue<double?>(row, "av_num_of_files"),
                    StatusCode = GetDBStringValue(row, "av_status_code"),
                    ErrorCode = GetDBStringValue(row, "av_error_code"),
                    ClientName = GetClientName(GetDBStringValue(row, "av_client_name"), activityType),
                    TargetName = GetDBStringValue(row, "av_effective_path"),
                    Completed = GetDateTime(row, "av_completed_ts"),
                    LevelName = activityType,
                    BytesModifiedSent = (long?)GetDBValue<double?>(row, "av_bytes_modified_sent"),
                    BytesModifiedNotSent = (long?)GetDBValue<double?>(row, "av_bytes_modified_not_sent"),
                    BytesScanned = (long?)GetDBValue<double?>(row, "av_bytes_scanned"),
                    BytesNew = (long?)GetDBValue<double?>(row, "av_bytes_new"),
                    BytesModified = (long?)GetDBValue<double?>(row, "av_bytes_modified")
                };

                // Covers both an empty name from the database and one emptied by GetClientName.
                // For example, "_abc" is truncated to "".
                if (String.IsNullOrEmpty(job.ClientName))
                {
                    job.ClientName = "Unknown";
                }

                job.ProprietaryType = GetDBStringValue(row, "av_backup_type");

                // A blank backup type becomes UNDEFINED before the mapping lookup. Both blank
                // values and unmapped values end up with a defined canonical type: whatever
                // typeMappings holds for UNDEFINED, or UNKNOWN when the key is absent.
                if (String.IsNullOrWhiteSpace(job.ProprietaryType))
                {
                    job.ProprietaryType = AvamarConstants.UNDEFINED;
                }

                if (AvamarConstants.typeMappings.ContainsKey(job.ProprietaryType))
                {
                    job.CanonicalType = AvamarConstants.typeMappings[job.ProprietaryType];
                }
                else
                {
                    job.CanonicalType = AvamarConstants.UNKNOWN;
                }


                string scheduleName = GetDBStringValue(row, "av_schedule");
                // Single quotes are stripped only from non-empty names. Empty names get the
                // Unavailable text.
                job.ScheduleName = String.IsNullOrEmpty(scheduleName) ? Unavailable : AvamarUtility.StripSingleQuote(scheduleName);

                String policyName = GetDBStringValue(row, "policyName");
                // Quotes are stripped first, then the result goes through GetUniquePolicyName, so
                // the uniqueness step sees the cleaned name.
                job.PolicyName = String.IsNullOrEmpty(policyName) ? Unavailable : AvamarUtility.GetUniquePolicyName(AvamarUtility.StripSingleQuote(policyName));

                // Joins policy and group with a backslash. Policy "/Gold" and group "Daily" give
                // "/Gold\Daily", and a missing policy gives "Unavailable\Daily". In replication
                // rows the group part is the activity type.
                job.GroupName = job.PolicyName + "\\" + GetDBStringValue(row, "av_group_name");

                // The expiration column is read as a string and converted with ToLong. Replication
                // rows have NULL here.
                job.ExpirationDate = ToLong(GetDBStringValue(row, "av_effective_expiration_ts"));

                string extended_backup_type_code;
                // Only the version 6 and above query joins the dataset commands view. In that
                // query the value falls back to 'Full' when no matching 'brtype' command exists.
                if (TryGetDBStringValue(row, "av_ext_backup_type", out extended_backup_type_code))
                {
                    job.BackupType = extended_backup_type_code;
                }


                return job;
            }
            catch (Exception ex)
            {
                // The row is logged and skipped. Jobs collected from other rows are kept.
                Logger.LogError("Unexpected error while executing GetBackupJob: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Runs only when TruncateReplicationClientNames is on and the job type starts with
        /// "Replication" in any case. Names ending in "_BACKUPS" are kept whole. Other names are
        /// cut at the first underscore, so "host1_ab12" becomes "host1". Names with no underscore
        /// are returned unchanged.
        /// </summary>
        private string GetClientName(string clientName, string jobType)
        {
            if (Properties.TruncateReplicationClientNames && jobType.StartsWith("Replication", StringComparison.InvariantCultureIgnoreCase))
            {
                if (clientName.EndsWith("_BACKUPS", StringComparison.InvariantCultureIgnoreCase))
                    return clientName;

                int index = clientName.IndexOf("_");
                if (index >= 0)
                {
                    return clientName.Substring(0, index);
                }
            }
            return clientName;
        }
        private string GetBackupClientsSql()
        {
            // Either column is aliased to client_name, so GetBackupClients reads the same column
            // name whichever setting is used.
            string columnName = Properties.UseDisplayClientName ? "display_client_name" : "client_name";
            string tableName = "v_clients_2";

            string sql = string.Format("SELECT {0} AS client_name, contact_name, os_type, agent_version, client_type FROM {1}", columnName, tableName);

            return sql;
        }

        /// <summary>
        /// Returns an empty array when the query yields no table or no rows. Each field is read
        /// with ToString, so database nulls become empty strings.
        /// </summary>
        public Client[] GetBackupClients()
        {
            Logger.LogInfo("Getting Backup Clients");
            List<Client> clients = new List<Client>();
            DataSet clientList = GetResult(GetBackupClientsSql(), "BackupClientsTag", "CompletedJobsCapture");
            if (clientList.Tables != null && clientList.Tables.Count > 0 && clientList.Tables[0].Rows != null && clientList.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in clientList.Tables[0].Rows)
                {
                    var client_name = row["client_name"].ToString();
                    var contact_name = row["contact_name"].ToString();
                    var os_type = row["os_type"].ToString();
                    var client_type = row["client_type"].ToString();
                    var agent_version_string = row["agent_version"].ToString();

                    // The canonical type comes from the raw client type before any name cleanup.
                    var client_canonical_type = ClientTypeMap.GetClientCanonicalType(client_type);

                    // Avamar Client names can contain single-quotes (')
                    // while Selrifen does not allow it
                    if (!string.IsNullOrEmpty(client_name))
                    {
                        // Only quotes are removed, so "o'brien-pc" becomes "obrien-pc". The
                        // comparison below is case-insensitive.
                        client_name = client_name.Replace("'", string.Empty);
                    }

                    // use the client type as the client version if the version is Unknown.
                    if (agent_version_string.Equals(AvamarConstants.UNKNOWN, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Example: agent version "unknown" with client type "VMware Image Proxy"
                        // reports "VMware Image Proxy" as the version.
                        agent_version_string = client_type;
                    }

                    clients.Add(new Client
                    {
                        ClientName = client_name,
                        ClientDescription = string.Empty,
                        Contact = contact_name,
                        ClientOs = os_type,
                        ProprietaryClientType = client_type,
                        CanonicalClientType = client_canonical_type,
                        ClientVersion = agent_version_string
                    });
                }
            }

            return clients.ToArray();
        }

        /// <summary>
        /// Returns every converted job in completed-time descending order, as sorted by the query.
        /// </summary>
        public List<AvamarBackupJob> GetBackupJobs(DateTime startDate, DateTime endDate)
        {
            Logger.LogInfo("Getting Backup Jobs");
            List<AvamarBackupJob> jobList = new List<AvamarBackupJob>();
            
            int iSvrVer = 0;
                // Reads the text before the first dot: "7.5.1" gives 7 and selects the newer
                // query. A value with no dot, one starting with a dot, or an unparsable prefix
                // leaves 0 and selects the older query.
                if (!String.IsNullOrWhiteSpace(ProductVersion))
                {
                    int iDelimiter = ProductVersion.IndexOf(".");
                    if (iDelimiter > 0)
                    {
                        int.TryParse(ProductVersion.Substring(0, iDelimiter), out iSvrVer);
                    }
                }

            Logger.LogInfo("Avamar: Server version after parsing: {0}", iSvrVer);

            DataSet completedJobsList = null;
            if (iSvrVer >= 6)
            {
                completedJobsList = GetResult(GetBackupJobSql(startDate, endDate), "CompletedJobsTag", "CompletedJobsCapture");
            }
            else
            {
                completedJobsList = GetResult(GetBackupJobSql2(startDate, endDate), "CompletedJobsTag", "CompletedJobsCapture");
            }

            // Counts every returned row, including capacity reports and rows that failed
            // conversion. The logged figure can therefore exceed the number of jobs returned.
            int totalJobs = 0;
            if (completedJobsList.Tables != null && completedJobsList.Tables.Count > 0 && completedJobsList.Tables[0].Rows != null && completedJobsList.Tables[0].Rows.Count > 0)
            {
                totalJobs = completedJobsList.Tables[0].Rows.Count;

                foreach (DataRow row in completedJobsList.Tables[0].Rows)
                {
                    AvamarBackupJob job = GetBackupJob(row);

                    if (job != null)
                    {
                        jobList.Add(job);
                    }
                }
            }

            Logger.LogInfo("Number of backup jobs returned is: {0}", totalJobs);
            return jobList;
        }
    }
}
