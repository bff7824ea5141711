/*
 * Collects Veeam schedule-policy rows and client records for BackupDataCollector from three
 * sources: live from the Veeam configuration database (SQL Server or PostgreSQL), from a saved
 * capture during playback, or from job data supplied by PowerShell. In Capture mode each row read
 * is also written to the capture store under the original identity before it is processed, so a
 * later Playback run can read the same rows back by capture table name. Schedule rows are loaded
 * into SchedulePolicyData and then handed to CollectSchedulePolicy, which fills the six policy
 * output lists. Client rows become Client objects that AddOrUpdateClient merges into Clients by
 * case-insensitive name. The constructor fixes the capture mode and opens the capture store that
 * these collectors rely on. The client query text depends on the productVersion property.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Xml.XPath;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System.IO;
using System.Collections.Concurrent;

namespace Veeam.VeeamFetch
{
    /// <summary>
    /// Processes backup data.
    /// </summary>
    internal partial class BackupDataCollector
    {        
        /// <summary>
        /// Reads schedule data for jobs that have a schedule, leaving out the job types in the
        /// excluded list, and builds one VeeamBackupData per row into SchedulePolicyData. It then
        /// hands off to CollectSchedulePolicy to split that data into policy, schedule, calendar,
        /// window, client and target lists. The server must pass the major-version check first;
        /// otherwise all six lists come back empty.
        /// </summary>
        public void CollectSchedulePolicyFromDatabase(DbConnection connection, GalveDex.CollectionMethod dbType, string serverName,
                                        out List<PolicyInfo> policyInfoList, out List<PolicySchedule> policyScheduleList,
                                        out List<PolicyCalendar> policyCalendarList, out List<PolicyWindow> policyWindowList,
                                        out List<PolicyClient> policyClientList, out List<PolicyTarget> policyTargetList)
        {
            // All out lists are created before any early return, so callers get empty lists when
            // the version check or the playback table check stops collection.
            policyInfoList = new List<PolicyInfo>();
            policyScheduleList = new List<PolicySchedule>();
            policyCalendarList = new List<PolicyCalendar>();
            policyWindowList = new List<PolicyWindow>();
            policyClientList = new List<PolicyClient>();
            policyTargetList = new List<PolicyTarget>();

            // Stored on the instance before collection so the later steps of this collector can
            // use it without it being passed along.
            _serverName = serverName;

            // Check server version first
            string productVersion = GetVeeamProductVersion(connection, dbType, serverName);
            Logger.LogDomInfo($"Veeam: Server version is {productVersion}");

            // The local productVersion hides the productVersion property, so this check uses the
            // freshly queried value and leaves the property unchanged. Only the text before the
            // first dot counts: "12.1.2" gives 12. Text that is not an integer leaves 0, which is
            // below LevelFullDatabase and so skips collection.
            int majorVersion = 0;
            int.TryParse(productVersion.Split('.')[0], out majorVersion);
            if (majorVersion < LevelFullDatabase)
            {
                Logger.LogDomWarn("Veeam: Schedule policy collection requires v11+, found v{0}. Skipping.", productVersion);
                return;
            }


            // In Playback mode no command is built and command stays null, so GetReader gets null
            // together with the capture table name. The SQL Server text adds NOLOCK hints and
            // casts to NVARCHAR(MAX), and the PostgreSQL text quotes the dotted tape table names
            // and uses LIMIT 1 where SQL Server uses TOP 1.
            DbCommand command = null;
            if (_captureMode != Selrifen.Capture.Capture.Playback)
            {
                // Query job-object-level schedule data from BJobs.
                string schedulePolicySql = dbType == GalveDex.CollectionMethod.SQLServer
                    ? @"
                SELECT j.id AS job_id
                      ,j.name AS job_name
                      ,CAST(j.schedule AS NVARCHAR(MAX)) AS schedule
                      ,j.schedule_enabled
                      ,j.backup_policy_tag
                      ,CAST(j.options AS NVARCHAR(MAX)) AS options
                      ,j.type AS job_type
                      ,vc.vendor_client AS vendor_client
                      ,COALESCE(br.name, mdpf.name) AS vendor_target
                FROM BJobs j WITH (NOLOCK)
                LEFT JOIN BackupRepositories br WITH (NOLOCK) ON br.id = j.repository_id
                LEFT JOIN [Tape.jobs] tpj WITH (NOLOCK) ON tpj.id = j.id
                LEFT JOIN [Tape.media_pools] mdpf WITH (NOLOCK) ON mdpf.id = tpj.full_mediapool_id
                OUTER APPLY
                ( SELECT TOP 1 COALESCE(NULLIF(vbosi.object_name, ''), vljsrc.name) AS vendor_client
                   FROM BJobs vj WITH (NOLOCK)
                   LEFT JOIN ObjectsInJobs voij WITH (NOLOCK) ON voij.job_id = vj.id
                   LEFT JOIN BObjects vbo WITH (NOLOCK) ON vbo.id = voij.object_id
                   LEFT JOIN BObjectsSensitiveInfo vbosi WITH (NOLOCK) ON vbo.id = vbosi.bObject_id
                   LEFT JOIN LinkedJobs vlj WITH (NOLOCK) ON vlj.job_id = vj.id
                   LEFT JOIN BJobs vljsrc WITH (NOLOCK) ON vljsrc.id = vlj.linked_job_id
                   WHERE vj.id = j.id OR vj.id = j.parent_job_id
                   ORDER BY CASE WHEN COALESCE(NULLIF(vbosi.object_name, ''), vljsrc.name) IS NULL THEN 1 ELSE 0 END,
                                      CASE WHEN vj.id = j.id THEN 0 ELSE 1 END,
                            COALESCE(NULLIF(vbosi.object_name, ''), vljsrc.name)
                ) vc
                WHERE j.schedule IS NOT NULL
                  AND j.type NOT IN (7002, 12005, 15000, 76)
            "
                    : @"
                select j.id as job_id
                      ,j.name as job_name
                      ,cast(j.schedule as varchar) as schedule
                      ,j.schedule_enabled
                      ,j.backup_policy_tag
                      ,cast(j.options as varchar) as options
                      ,j.type as job_type
                      ,vc.vendor_client as vendor_client
                      ,coalesce(br.name, mdpf.name) as vendor_target
                from bjobs j
                left join backuprepositories br on br.id = j.repository_id
                left join ""tape.jobs"" tpj on tpj.id = j.id
                left join ""tape.media_pools"" mdpf on mdpf.id = tpj.full_mediapool_id
                left join lateral
                (
                   select coalesce(nullif(vbosi.object_name, ''), vljsrc.name) as vendor_client
                   from bjobs vj
                   left join objectsinjobs voij on voij.job_id = vj.id
                   left join bobjects vbo on vbo.id = voij.object_id
                   left join bobjectssensitiveinfo vbosi on vbo.id = vbosi.bobject_id
                   left join linkedjobs vlj on vlj.job_id = vj.id
                   left join bjobs vljsrc on vljsrc.id = vlj.linked_job_id
                   where vj.id = j.id or vj.id = j.parent_job_id
                   order by case when coalesce(nullif(vbosi.object_name, ''), vljsrc.name) is null then 1 else 0 end,
                              case when vj.id = j.id then 0 else 1 end,
                            coalesce(nullif(vbosi.object_name, ''), vljsrc.name)
                   limit 1
                ) vc on true
                where j.schedule is not null
                  and j.type not in (7002, 12005, 15000, 76)
            ";
                // The query returns one row per scheduled job. vendor_target is the job's
                // repository name or, for tape jobs, the name of the full-backup media pool.
                // vendor_client comes from a one-row lookup over the job and its parent job:
                // non-null names sort first, names from the job itself come before the parent's,
                // and ties break alphabetically. An empty object name counts as missing, so a
                // linked job's name can stand in.
                command = connection.CreateCommand();
                command.CommandText = schedulePolicySql;
                // A value of -1 from GetCommandTimeOut leaves the provider's default timeout in
                // place.
                if (_commandTimeOut != -1)
                    command.CommandTimeout = _commandTimeOut;

                Logger.LogInfo($"veeam: Fetching schedule policy data from BJobs...");
                Logger.LogInfo(command.CommandText);
            }

            // Cleared only after the version check passes, so this run's rows replace any left
            // over from an earlier call on the same collector.
            SchedulePolicyData.Clear();

            // On playback-only runs, skip if no capture data is available
            if (_captureMode == Selrifen.Capture.Capture.Playback && !_dbCaptureUtil.IsTableExists(SchedulePolicyCaptureTableName))
            {
                // Without a captured schedule table there is nothing to replay, so returning here
                // leaves the out lists empty and skips CollectSchedulePolicy.
                Logger.LogWarn("veeam: Schedule policy capture table not found in playback file; skipping.");
                return;
            }

            try
            {
                // The using block disposes the reader even when a row throws. The outer catch then
                // logs and rethrows, so CollectSchedulePolicy is never reached after a query
                // failure.
                using (DbDataReader reader = GetReader(command, SchedulePolicyCaptureTableName))
                {
                    int rowCount = 0;
                    while (reader.Read())
                    {
                        // Each row is saved before any filtering. Rows later dropped for an empty
                        // schedule or an invalid job id are therefore still in the capture, and a
                        // Playback run sees the same input and applies the same filters.
                        if (_captureMode == Selrifen.Capture.Capture.Capture)
                        {
                            try
                            {
                                // The save runs under the original identity, as the constructor
                                // does when it opens the capture store. A failed save is only
                                // logged, and the row is still processed.
                                ImpersonationUtils.RunAsOriginalIdentity(() =>
                                {
                                    _dbCaptureUtil.SaveCaptureToDb(SchedulePolicyCaptureTableName, reader, false);
                                });
                            }
                            catch (Exception e)
                            {
                                VeeamCollectionUtility.LogCaptureError(e);
                            }
                        }

                        string scheduleXml = DataReaderHelper.GetColumn(reader, "schedule");
                        // A null or empty schedule XML leaves nothing to work from, so the row is
                        // dropped before any record is built.
                        if (string.IsNullOrEmpty(scheduleXml)) continue;

                        bool captureJobIdValid;
                        Guid captureJobIdRaw;
                        // BuildVendorJobRecord reports through captureJobIdValid whether job_id
                        // was usable. Rows that fail are logged with their raw job_id text and
                        // skipped, so every record added has a valid job id.
                        VeeamBackupData data = VeeamCollectionUtility.BuildVendorJobRecord(reader, out captureJobIdValid, out captureJobIdRaw);
                        if (!captureJobIdValid)
                        {
                            Logger.LogWarn("veeam: Schedule policy: skipping row with invalid job_id '{0}'",
                                DataReaderHelper.GetColumn(reader, "job_id"));
                            continue;
                        }
                        // The schedule XML, options XML, enabled flag and policy tag are copied as
                        // raw strings; this method does not interpret them.
                        data.ScheduleXml = scheduleXml;
                        data.ScheduleEnabled = DataReaderHelper.GetColumn(reader, "schedule_enabled");
                        data.OptionsXml = DataReaderHelper.GetColumn(reader, "options");
                        data.BackupPolicyTag = DataReaderHelper.GetColumn(reader, "backup_policy_tag");
                        SchedulePolicyData.Add(data);
                        // Counts only rows added to SchedulePolicyData, so skipped rows are left
                        // out of the logged total.
                        rowCount++;
                    }
                    Logger.LogInfo($"veeam: Read {rowCount} job-object rows from BJobs for schedule policy");
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("veeam: Schedule policy error: Failed to query BJobs - {0}", ex.Message);
                // The bare throw rethrows with the original stack trace after logging.
                throw;
            }

            // Runs only after reading finished without error. It works from SchedulePolicyData and
            // assigns all six out lists again.
            CollectSchedulePolicy(out policyInfoList, out policyScheduleList,
                out policyCalendarList, out policyWindowList,
                out policyClientList, out policyTargetList);
        }

        /// <summary>
        /// Collects schedule policy from PowerShell VBRJob data (alternative to database query)
        /// This method is used when collection method is PowerShell
        /// </summary>
        /// <param name="schedulePolicyData">Pre-populated schedule policy data from PowerShell job collection</param>
        /// <param name="serverName">Server name for client/target lookup</param>
        public void CollectSchedulePolicyFromPowerShell(IEnumerable<VeeamBackupData> schedulePolicyData,
                                                        string serverName,
                                                        out List<PolicyInfo> policyInfoList, out List<PolicySchedule> policyScheduleList,
                                                        out List<PolicyCalendar> policyCalendarList, out List<PolicyWindow> policyWindowList,
                                                        out List<PolicyClient> policyClientList, out List<PolicyTarget> policyTargetList)
        {
            // No version check or capture handling happens on this path; the supplied records are
            // used as they are.
            _serverName = serverName;

            // Set the schedule policy data from PowerShell
            SchedulePolicyData.Clear();
            // A null sequence leaves SchedulePolicyData empty, and CollectSchedulePolicy then runs
            // on no rows.
            if (schedulePolicyData != null)
            {
                SchedulePolicyData.AddRange(schedulePolicyData);
            }

            // Process the schedule policy data
            CollectSchedulePolicy(out policyInfoList, out policyScheduleList,
                out policyCalendarList, out policyWindowList,
                out policyClientList, out policyTargetList);
        }

        /// <summary>
        /// Builds one Client per distinct ClientID, in first-seen order; when a ClientID repeats,
        /// the first entry's ClientName is kept. Only ClientName and ClientKey come from the policy
        /// entry, and every other text field is set to an empty string. Find scans the growing list
        /// for each entry, so the work grows with the square of the number of distinct clients.
        /// </summary>
        public List<Client> GetClientsFromPolicy(List<PolicyClient> policyClientList)
        {
            List<Client> clientList = new List<Client>();

            foreach (PolicyClient pc in policyClientList)
            {
                if (clientList.Find(i => i.ClientKey == pc.ClientID) == null)
                {
                    Client client = new Client
                    {
                        ClientName = pc.ClientName,
                        ClientDescription = string.Empty,
                        Vm_Uuid = string.Empty,
                        Vm_Key = string.Empty,
                        ClientOs = string.Empty,
                        ClientVersion = string.Empty,
                        Contact = string.Empty,
                        CanonicalClientType = string.Empty,
                        ProprietaryClientType = string.Empty,
                        ClientKey = pc.ClientID,
                        Tag = string.Empty
                    };

                    clientList.Add(client);
                }
            }
            return clientList;
        }

        /// <summary>
        /// Loads client rows with the version-dependent SQL from GetSqlCommandText and saves them
        /// to the capture in Capture mode. Each row is converted to a Client and merged into
        /// Clients by name. Clients gathered from restore points are then added through
        /// AddClientsCollectedToClientList.
        /// </summary>
        private void CollectClients(DbConnection connection, GalveDex.CollectionMethod dbType)
        {
            DbCommand command = null;
            if (_captureMode != Selrifen.Capture.Capture.Playback)
            {
                command = connection.CreateCommand();
                command.CommandText = string.Format(GetSqlCommandText(dbType));

                Logger.LogInfo("\nVeeam: Fetching clients...\n");
                Logger.LogInfo(command.CommandText + "\n");
            }

            // -- Step 3 --
            //  Execute the command in case if this is SQL DataCollection.
            //  Regardless of DataCollection method, get the reader.

            DbDataReader reader = null;
            try
            {
                // A SqlException on the chosen query triggers one more try with the
                // VirtualMachine-only query. That is the same text GetSqlCommandText picks for SQL
                // Server from 9.5 up to 12, or for PostgreSQL below 12, so a failure of the richer
                // query can still yield virtual-machine clients.
                reader = GetReader(command, ClientCaptureTableName);
            }
            catch (SqlException)
            {
                command.CommandText = dbType == GalveDex.CollectionMethod.SQLServer ? @"
                        SELECT distinct objInfo.object_name, 
                        viobject_type, 
                        object_id,
                        COALESCE(obj.type,0) AS [proprietary_client_type]
                        FROM BObjects obj WITH (NOLOCK)
                        JOIN BObjectsSensitiveInfo objInfo WITH (NOLOCK) ON obj.id = objInfo.bObject_id
                        WHERE viobject_type = 'VirtualMachine'" : @"
                        SELECT objInfo.object_name, 
                        viobject_type, 
                        object_id,
                        COALESCE(obj.type, 0) AS proprietary_client_type
                        FROM BObjects obj
                        JOIN BObjectsSensitiveInfo objInfo ON obj.id = objInfo.bObject_id
                        WHERE viobject_type = 'VirtualMachine'";

                // If this second query also fails, the exception leaves the method, because the
                // catch that follows does not cover code inside this catch block.
                reader = GetReader(command, ClientCaptureTableName);                
            }
            catch(Exception )
            {
                // Any other error ends client collection silently in Playback mode, which also
                // skips AddClientsCollectedToClientList. In every other mode it is rethrown.
                if (_captureMode == Selrifen.Capture.Capture.Playback)
                {
                    return;
                }
                throw;
            }

            Logger.LogInfo("Reading clients result set...");
            //  Save clients to DB.
            if (reader != null)
            {
                while (reader.Read())
                {
                    // Each row is saved to the client capture table under the original identity
                    // before it is converted. A save failure is logged, and the row is still
                    // converted.
                    if (_captureMode == Selrifen.Capture.Capture.Capture)
                    {
                        try
                        {
                            ImpersonationUtils.RunAsOriginalIdentity(() =>
                            {
                                _dbCaptureUtil.SaveCaptureToDb(ClientCaptureTableName, reader, false);
                            });
                        }
                        catch (Exception e)
                        {
                            VeeamCollectionUtility.LogCaptureError(e);
                        }
                    }

                    // Conversion maps the numeric type column to both type strings, and
                    // ProcessClientData then merges the result by name.
                    ClientData clientData = GetClientDataFromSQLReader(reader);
                    ProcessClientData(ref clientData);
                }
                Logger.LogInfo("Finished reading clients result set.");

                reader.Dispose();
            }
            // Runs even when no reader was obtained, so the restore-point clients are still added.
            AddClientsCollectedToClientList(restorePointClients);
        }

        /// <summary>
        /// Copies the name, Vm_Key, both type strings and agent version into a new Client and
        /// merges it. A later row with the same name, compared case-insensitively, can update the
        /// version and types of the first one but keeps the first Vm_Key.
        /// </summary>
        private void ProcessClientData(ref ClientData clientData)
        {
            Client client = new Client
            {
                ClientName = clientData.objectName,
                Vm_Key = clientData.vm_key,
                CanonicalClientType = clientData.canonicalClientType,
                ProprietaryClientType = clientData.proprietaryClientType,
                ClientVersion = clientData.clientVersion
            };
            Logger.LogInfo("Added a Client, ClientName = {0}, Vm_Key = {1}", client.ClientName, client.Vm_Key);
            AddOrUpdateClient(client);
        }

        /// <summary>
        /// Adds a client directly from backup session data when the backup is in-progress.
        /// </summary>
        /// <param name="objectName">Client/VM name</param>
        /// <param name="canonicalType">Canonical client type</param>
        /// <param name="proprietaryType">Proprietary client type (e.g., VMWare, Hyper-V)</param>
        public void AddClient(string objectName, string canonicalType, string proprietaryType)
        {
            // Null or empty types fall back to ClientTypeDefault, so a client from an in-progress
            // backup never reaches AddOrUpdateClient with blank types. ClientVersion is not
            // assigned here.
            Client client = new Client
            {
                ClientName = objectName,
                CanonicalClientType = string.IsNullOrEmpty(canonicalType) ? GalveDex.GalveDex.ClientTypeDefault : canonicalType,
                ProprietaryClientType = string.IsNullOrEmpty(proprietaryType) ? GalveDex.GalveDex.ClientTypeDefault : proprietaryType
            };
            Logger.LogInfo("Added a Client from In-Progress Backup Collection, ClientName = {0}", client.ClientName);
            AddOrUpdateClient(client);
        }

        private string GetSqlCommandText(GalveDex.CollectionMethod dbType)
        {
            double productVersionInDouble = 0;
            if (String.IsNullOrWhiteSpace(productVersion))
            {
                // A blank productVersion stops client collection with an exception instead of
                // choosing a query blindly.
                throw new Exception("Veeam: Could not detect product version from backup server and product version is not set in server properties");
            }
            else
            {
                Logger.LogInfo($"Veeam: Server version before fetching clients is {productVersion}");

                int dotIndex = productVersion.IndexOf(".");
                if (dotIndex > 0)
                {
                    dotIndex = productVersion.IndexOf(".", dotIndex + 1);
                    if (dotIndex < 0)
                    {
                        dotIndex = productVersion.Length;
                    }
                }
                else
                {
                    dotIndex = productVersion.Length;
                }

                // double.TryParse uses the invariant culture, so "9.5" parses as 9.5 whatever the
                // machine's decimal separator is.
                double.TryParse(productVersion.Substring(0, dotIndex), NumberStyles.Float, CultureInfo.InvariantCulture, out productVersionInDouble);

                Logger.LogInfo($"Veeam: Server version after parsing: {productVersionInDouble}");
            }
            //  Construct the command to perform.
            string commandText = string.Empty;
            // Any database type other than PostgreSQL gets the SQL Server dialect, with NOLOCK
            // hints and bracketed aliases.
            if (dbType != GalveDex.CollectionMethod.PostgreSQL)
            {
                // From 12.0 the query goes beyond virtual machines to all objects except tag-like
                // types and the excluded object types. It left-joins agent versions from
                // EpHostsView, so objects without an agent still appear with an empty
                // agent_version. ROW_NUMBER per object name keeps one row per name, the one with
                // the highest agent_version. The leading semicolon ends any earlier statement, as
                // T-SQL requires before WITH.
                if (productVersionInDouble >= 12.0)
                {
                    commandText = @"
                        ;WITH VeeamObjects AS ( 
                        SELECT  objInfo.object_name             AS object_name
                                ,ISNULL(obj.viobject_type,'')   AS viobject_type
                                ,object_id                      AS object_id
                                ,COALESCE(obj.type,0)           AS [proprietary_client_type]
                                ,ISNULL(H.agent_version,'')     AS agent_version
                                ,ROW_NUMBER() OVER (PARTITION BY objInfo.object_name ORDER BY H.agent_version DESC) AS rn
                        FROM BObjects obj WITH (NOLOCK)
                        JOIN BObjectsSensitiveInfo objInfo WITH (NOLOCK) ON obj.id = objInfo.bObject_id
                        LEFT JOIN [EpHostsView] H ON H.bobject_id = obj.ID
                        WHERE ISNULL(viobject_type,'') NOT LIKE '%Tag%' AND obj.type NOT IN (9, 11) -- 9=NfcFile, 11=EpContainer (Protection Group containers)
                        )

                        SELECT  object_name,
                                viobject_type,
                                object_id,
                                proprietary_client_type,
                                agent_version
                        FROM VeeamObjects
                        WHERE rn = 1"; // Select the client with the highest agent version
                }
                else if(productVersionInDouble >= 9.5)
                {
                    // From 9.5 up to 12 the names come from BObjectsSensitiveInfo, and only
                    // virtual machines are returned. DISTINCT removes duplicate rows, and no
                    // agent_version column is selected.
                    commandText = @"
                        SELECT distinct objInfo.object_name, 
                        viobject_type, 
                        object_id,
                        COALESCE(obj.type,0) AS [proprietary_client_type]
                        FROM BObjects obj WITH (NOLOCK)
                        JOIN BObjectsSensitiveInfo objInfo WITH (NOLOCK) ON obj.id = objInfo.bObject_id
                        WHERE viobject_type = 'VirtualMachine'";
                }
                else
                {
                    // Below 9.5, which includes a version that did not parse, object_name and type
                    // are read straight from BObjects.
                    commandText = @"
                        SELECT distinct object_name,
                        viobject_type,
                        object_id,
                        COALESCE(type,0) AS [proprietary_client_type]
                        FROM BObjects
                        WHERE viobject_type = 'VirtualMachine'";
                }
            }
            else
            {
                //  POSTGRES
                if (productVersionInDouble >= 12.0)
                {
                    // Selects one row per object name the same way as the SQL Server 12.0 query,
                    // written with COALESCE and without NOLOCK or brackets.
                    commandText = @"
                        WITH VeeamObjects AS (
                        SELECT  objInfo.object_name             AS object_name
                                ,COALESCE(obj.viobject_type, '') AS viobject_type
                                ,object_id                      AS object_id
                                ,COALESCE(obj.type,0)           AS proprietary_client_type
                                ,COALESCE(H.agent_version, '')  AS agent_version
                                ,ROW_NUMBER() OVER (PARTITION BY objInfo.object_name ORDER BY H.agent_version DESC) AS rn
                        FROM BObjects obj
                        JOIN BObjectsSensitiveInfo objInfo ON obj.id = objInfo.bObject_id
                        LEFT JOIN EpHostsView H ON H.bobject_id = obj.ID
                        WHERE COALESCE(viobject_type, '') NOT LIKE '%Tag%' AND obj.type NOT IN (9, 11) -- 9=NfcFile, 11=EpContainer (Protection Group containers)
                        )

                        SELECT  object_name,
                                viobject_type,
                                object_id,
                                proprietary_client_type,
                                agent_version
                        FROM VeeamObjects
                        WHERE rn = 1;"; // Select the client with the highest agent version
                }
                else
                {
                    // PostgreSQL below 12.0 has no 9.5 split and no DISTINCT. Repeated rows for a
                    // name are all returned and then collapse into one client in
                    // AddOrUpdateClient.
                    commandText = @"
                        SELECT objInfo.object_name, 
                        viobject_type, 
                        object_id,
                        COALESCE(obj.type, 0) AS proprietary_client_type
                        FROM BObjects obj
                        JOIN BObjectsSensitiveInfo objInfo ON obj.id = objInfo.bObject_id
                        WHERE viobject_type = 'VirtualMachine'";
                }
            }            
            return commandText;
        }

        /// <summary>
        /// Reads one row by column name; only the 12.0 queries select agent_version.
        /// VeeamCanonicalInfo translates the integer type code twice, once into the proprietary
        /// type name and once into the canonical one, and object_id becomes vm_key.
        /// </summary>
        private ClientData GetClientDataFromSQLReader(DbDataReader reader)
        {
            string objectName = DataReaderHelper.GetColumn(reader, "object_name");
            string vm_type = DataReaderHelper.GetColumn(reader, "viobject_type");
            int tempClientType = DataReaderHelper.GetColumn<int>(reader, "proprietary_client_type");
            string proprietaryClientType = VeeamCanonicalInfo.GetProprietaryClientType(tempClientType);
            string canonicalClientType = VeeamCanonicalInfo.GetCanonicalClientType(tempClientType);
            string vm_key = DataReaderHelper.GetColumn(reader, "object_id");
            string clientVersion = DataReaderHelper.GetColumn(reader, "agent_version");
            return new ClientData(objectName, vm_type, vm_key, canonicalClientType, proprietaryClientType, clientVersion);
        }

        /// <summary>
        /// Clients is matched on ClientName, ignoring case. On a match only ClientVersion and the
        /// two type fields change, each only when the new value is non-empty. For example, an
        /// existing "VM01" with version "" merged with "vm01" at version "6.0" keeps the name
        /// "VM01" and its Vm_Key and takes version "6.0". With no match, the new object itself is
        /// added to Clients.
        /// </summary>
        public void AddOrUpdateClient(Selrifen.ManagedAPI.Client newClient)
        {
            Client client = Clients.Find(c => c.ClientName.Equals(newClient.ClientName, StringComparison.OrdinalIgnoreCase));

            if (client != null)
            {
                // Update the existing client instead of creating a new duplicate
                client.ClientVersion = string.IsNullOrEmpty(newClient.ClientVersion) ? client.ClientVersion : newClient.ClientVersion;
                client.ProprietaryClientType = string.IsNullOrEmpty(newClient.ProprietaryClientType) ?
                                              client.ProprietaryClientType : newClient.ProprietaryClientType;
                client.CanonicalClientType = string.IsNullOrEmpty(newClient.CanonicalClientType) ?
                                             client.CanonicalClientType : newClient.CanonicalClientType;
            }
            else
            {
                Clients.Add(newClient);
            }
        }

        /// <summary>
        /// GetSqlCommandText reads this to choose the client query and throws if it is blank. Only
        /// this class can set it, and CollectSchedulePolicyFromDatabase does not, because its local
        /// variable of the same name hides it.
        /// </summary>
        public string productVersion { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BackupDataCollector"/> class.
        /// </summary>
        public BackupDataCollector(Selrifen.Capture.Capture captureMode,
            string baseCaptureDirectory,
            DateTime fromDateTime,
            DateTime toDateTime,
            string dbName,
            GalveDex.WarningMessagesHandling warningMessagesHandling = GalveDex.WarningMessagesHandling.DefaultOff,
            GalveDex.RetainFullNasUNCPaths retainFullNasUNCPaths = GalveDex.RetainFullNasUNCPaths.DefaultOff,
            GalveDex.JobSessionTypes jobSessionTypes = GalveDex.JobSessionTypes.AllSessions,
            GalveDex.NoLockQueries noLockQueries = GalveDex.NoLockQueries.DefaultEnabled,
            bool isInProgressJobsDataCollection = false,
            string commandTimeout = "default",
            YesNoSelection collectRestorePointFiles = YesNoSelection.No,
            GalveDex.ActivityLookBackDays retFileActivityLookBackDays = GalveDex.ActivityLookBackDays.Days7,
            int restorePointChunkSize = 24,
            GalveDex.ActivityLookBackHours activityLookBackHours = GalveDex.ActivityLookBackHours.Hours48,
            GalveDex.ActivityLookBackHours sqlTLogsLookBackHoursValue = GalveDex.ActivityLookBackHours.Hours12,
            GalveDex.GalveDex.BkpConfigJobsYesNoSelection collectBackupConfigurationJobs = GalveDex.GalveDex.BkpConfigJobsYesNoSelection.No,
            bool collectBackupRetentionJobs = false,
            bool collectBackupCheckpointRemovalJobs = false,
            bool translateThisServerToDataCollectionAgentMachineName = false,
            YesNoSelection collectingLocalhostJobs = YesNoSelection.No,
            bool considerSyntheticFullBackupsAsIncremental = false,
            YesNoSelection enableDetailedErrorLog = YesNoSelection.Yes,
            string veeamLogPath = null)
        {
            // Stores the run options in fields that the collection methods read. The command
            // timeout text is turned into a number here, and the queries later keep the provider
            // default when it is -1.
            _captureMode = captureMode;
            _warningMessagesHandling = warningMessagesHandling;
            _retainFullNasUNCPaths = retainFullNasUNCPaths;
            _jobSessionTypes = jobSessionTypes;
            _noLockQueries = noLockQueries;
            _commandTimeOut = GetCommandTimeOut(commandTimeout);
            _collectRestorePointFiles = collectRestorePointFiles;
            _retFileActivityLookBackDays = retFileActivityLookBackDays;
            _restorePointChunkSize = restorePointChunkSize;
            _activityLookBackHours = activityLookBackHours;
            _sqlTLogsLookBackHoursValue = sqlTLogsLookBackHoursValue;
            _collectBackupConfigurationJobs = collectBackupConfigurationJobs;
            _collectBackupRetentionJobs = collectBackupRetentionJobs;
            _collectBackupCheckpointRemovalJobs = collectBackupCheckpointRemovalJobs;
            _translateThisServerToDataCollectionAgentMachineName = translateThisServerToDataCollectionAgentMachineName;
            _collectingLocalhostJobs = collectingLocalhostJobs;
            _considerSyntheticFullBackupsAsIncremental = considerSyntheticFullBackupsAsIncremental;
            _enableDetailedErrorLog = enableDetailedErrorLog;
            _veeamLogPath = veeamLogPath;

            // Only Playback and Capture open a capture store, both under the original identity.
            // Playback uses the base directory as given, while Capture first creates a new folder
            // under it for this run. In any other mode this constructor does not assign
            // _dbCaptureUtil.
            if (_captureMode == Selrifen.Capture.Capture.Playback)
            {
                ImpersonationUtils.RunAsOriginalIdentity(() =>
                {
                    _dbCaptureUtil = DbCaptureUtil.Get(baseCaptureDirectory, dbName, captureMode);
                });
            }
            else if (_captureMode == Selrifen.Capture.Capture.Capture)
            {
                ImpersonationUtils.RunAsOriginalIdentity(() =>
                {
                    string dbCaptureDir = GetUniqueCaptureDir(baseCaptureDirectory, fromDateTime, toDateTime, isInProgressJobsDataCollection);

                    _dbCaptureUtil = DbCaptureUtil.Get(dbCaptureDir, dbName, captureMode);
                });
            }
        }

        /// <summary>
        /// Generates a capture directory uniquely timed down to seconds with suffix attached if same seconds
        /// already exists.
        /// </summary>
        private string GetUniqueCaptureDir(string baseCaptureDirectory, DateTime fromDateTime, DateTime toDateTime, bool isInProgressJobsDataCollection)
        {
            // For in-progress collections only fromDateTime goes into the name, as capture_ then
            // yyyyMMdd and HHmmss. Other runs add toDateTime after it in the same form.
            string captureFolderName = isInProgressJobsDataCollection ?
                                           string.Format("capture_{0:yyyyMMdd}_{0:HHmmss}", fromDateTime) :
                                           string.Format("capture_{0:yyyyMMdd}_{0:HHmmss}_{1:yyyyMMdd}_{1:HHmmss}", fromDateTime, toDateTime);
            string captureDirBasePath = Path.Combine(baseCaptureDirectory, captureFolderName);

            int suffix = 0;
            string uniqueDir = captureDirBasePath;

            // If the directory already exists, add a suffix
            while (Directory.Exists(uniqueDir))
            {
                // Tries _1, _2 and so on in turn: when the base folder and _1 already exist, the
                // loop stops at _2.
                suffix++;
                uniqueDir = $"{captureDirBasePath}_{suffix}";
            }

            // The chosen folder is created at once, so a later call for the same second sees it
            // and moves on to the next suffix.
            Directory.CreateDirectory(uniqueDir);

            return uniqueDir;
        }
    }
}
