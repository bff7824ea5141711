using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using Selrifen.Capture;
using System.Diagnostics;
using Veeam;
using Selrifen.ManagedAPI;
using Veeam.MessageHandler;
namespace Veeam.VeeamFetch
{
    internal partial class BackupDataCollector
    {
        /// <summary>
        ///   Consolidate a given client list with all clients collected from various tables.
        /// </summary>
        /// <param name="tempClients">
        ///   A list of Clients from tables that do not supply a client UID.
        /// </param>
        public void  AddClientsCollectedToClientList( Dictionary<string, Client> tempClients)
        {
            // Load all clients, excluding duplicates
            // First, load clients that don't share names with clients that have a value in the uid field
            List<Client> eligibleClients = tempClients.Values.Where(a => !Clients.Any(b => b.ClientName.ToLower() == a.ClientName) ).ToList();

            // Add the remaining clients to the clients list
            Clients.AddRange(eligibleClients);

        }

        /// <summary>
        /// Builds an in-progress job from one backup row, numbers its message events by date and,
        /// when enabled, appends a reason event with error set, code and count.
        /// </summary>
        private void AddInProgressJob(VeeamBackupData backupData)
        {
            InProgressBackupJob inProgressJob = new InProgressBackupJob
            {
                ProprietaryLevel = backupData.Level,
                LevelCode = BackupLevelNameMap[backupData.Level].LevelCode,
                CanonicalLevel = backupData.BackupJobCanonicalName(_considerSyntheticFullBackupsAsIncremental),
                ClientName = backupData.Client,
                TargetName = backupData.Target,
                StartDateTime = SelrifenUtils.ToSelrifenDate(backupData.StartDatetime),
                QueuedDateTime = SelrifenUtils.ToSelrifenDate(backupData.StartDatetime),
                Description = backupData.Description,
                Key = (!VeeamCollectionUtility.ProductVersionPriorTo95(productVersion) && backupData.Level == "Copy") ? backupData.SessionID.ToString() : backupData.ID.ToString(),
                ByteCount = backupData.ByteCount,
                FileCount = backupData.FileCount,
                GroupDuration = backupData.GroupDuration,
                ProprietaryType = backupData.ProprietaryType,
                CanonicalType = backupData.CanonicalType,
                Status = ConvertStatus(backupData.Status, backupData.Progress),
                GroupName = backupData.GetJobGroup(),
                PolicyName = backupData.PolicyName
            };

            string webServiceErrorReasonMessage = backupData.Error;
            var backupEvents = new List<BackupEvent>();
            // Events are keyed by the job's final Key, so for Copy jobs on 9.5 and later they
            // attach to the session ID and not the row ID.
            AnnotateWithJobMessages(inProgressJob.Key, backupData, backupEvents);

            // Ordinals follow event date, not the order in which the job messages were added;
            // events with equal dates keep their added order because OrderBy is a stable sort.
            var orderedEvents = backupEvents
                .OrderBy(be => be.EventDate)
                .ToList();
            
            // Order events by eventDate and reset order count
            long orderCount = 0;
            foreach (var evt in orderedEvents)
            {
                evt.Ordinal = ++orderCount;
            }
            
            // If we have a reason message, we attempt to add an event for that particular reason
            if (appendErrorReasonMessage)
            {
                BackupEvent reasonEvent = new BackupEvent();
                
                // Check for specific handling
                if (VeeamJobMessage.TryGetMessageTemplate(webServiceErrorReasonMessage, out VeeamJobMessageTemplate template))
                {
                    // Handle warning situations where message is still a warning from Veeam but does not handle as warning
                    if (backupData.ErrorCount > 0 && !template.HandleAsError)
                    {
                        // Only the hash of the job's error set is stored here, so two events from
                        // jobs with equal error sets share the same ErrorSet value.
                        reasonEvent.ErrorSet = backupData.ErrorSet.GetHashCode();
                        reasonEvent.ProprietaryErrorCode = template.GetProprietaryCode();
                        reasonEvent.ErrorCount = backupData.ErrorCount;
                    }
                    // Handle error situations where backup completed successfully with specific warning message handling
                    else if (backupData.ErrorCount == 0 && template.HandleAsError)
                    {
                        if (backupData.Status == "3")
                        {
                            reasonEvent.ErrorSet = VeeamJobMessage.GenericMessageHandler.GetWarningErrorSet(_warningMessagesHandling).GetHashCode();
                            reasonEvent.ProprietaryErrorCode = VeeamJobMessage.GenericMessageHandler.GetErrorCode("EWarning");
                            reasonEvent.ErrorCount = VeeamJobMessage.GenericMessageHandler.GetWarningErrorCount(_warningMessagesHandling);
                        }
                        else
                        {
                            // Warning message but does not handle as warning, job finished successfully but had warnings
                            reasonEvent.ErrorSet = backupData.ErrorSet.GetHashCode();
                            // The "_JG" suffix makes a separate proprietary code from the
                            // template's own code, so these cases map apart from the plain
                            // template result.
                            reasonEvent.ProprietaryErrorCode = template.GetProprietaryCode() + "_JG"; // "JG" stands for "Job Group" (warnings within job group)
                            reasonEvent.ErrorCount = backupData.ErrorCount;
                        }
                    }
                    else
                    {
                        // Template with proper mapping and proprietary code
                        reasonEvent.ErrorSet = template.GetErrorSet(_warningMessagesHandling).GetHashCode();
                        reasonEvent.ProprietaryErrorCode = template.GetProprietaryCode();
                        reasonEvent.ErrorCount = backupData.ErrorCount;
                    }
                }
                else if (backupData.Status == "3" && backupData.ErrorSet == 0)
                {
                    // Unmapped message and completed successfully but with warnings
                    reasonEvent.ErrorSet = VeeamJobMessage.GenericMessageHandler.GetWarningErrorSet(_warningMessagesHandling).GetHashCode();
                    reasonEvent.ProprietaryErrorCode = VeeamJobMessage.GenericMessageHandler.GetErrorCode("EWarning");
                    reasonEvent.ErrorCount = VeeamJobMessage.GenericMessageHandler.GetWarningErrorCount(_warningMessagesHandling);
                }
                else
                {
                    // Added to ensure that the reason event is properly set as an error
                    // for any instance in which we did not explicitly add a message handling template, but the event 
                    // was considered an error or warning code within the backup job 
                    reasonEvent.ErrorSet = backupData.ErrorSet.GetHashCode();
                    reasonEvent.ProprietaryErrorCode = backupData.ProprietaryError;
                    reasonEvent.ErrorCount = backupData.ErrorCount;
                }

                // If the error was not captured in any way, set the reason to be the in-progress status code
                if (string.IsNullOrWhiteSpace(webServiceErrorReasonMessage))
                {
                    // The fallback text uses the raw status code, not the converted one, for
                    // example "In-progress job with status code 5".
                    webServiceErrorReasonMessage = $"In-progress job with status code {backupData.Status}";
                }
                
                // Add the proprietary reason code
                reasonEvent.ProprietaryErrorCode = VeeamJobMessage.GenericMessageHandler.GetReasonCode(reasonEvent.ProprietaryErrorCode);
                // The reason event is dated at the job's end time, not its start, even though it
                // is sorted after the job-message events by ordinal rather than by date.
                reasonEvent.EventDate = SelrifenUtils.ToSelrifenDate(backupData.EndDatetime);
                reasonEvent.JobKey = inProgressJob.Key;
                reasonEvent.MessageText = webServiceErrorReasonMessage;
                
                // Add this event as the last event
                reasonEvent.Ordinal = ++orderCount;
                Logger.LogDebug($"Adding reason event to in progress job - ordinal: {reasonEvent.Ordinal} - event text: {reasonEvent.MessageText}");
                backupEvents.Add(reasonEvent);
            }

            // Jobs whose status converts to "Unknown" never reach InProgressBackupJobs; any status
            // other than "0", "2", "3", "5" or "6" lands here.
            if (inProgressJob.Status != "Unknown")
            {
                Selrifen.ManagedAPI.Logger.LogInfo($"Adding in progress job for status:{backupData.Status} ({inProgressJob.Status}), Client:{backupData.Client}, Startdatetime:{backupData.StartDatetime.ToString()} {backupData.Description} ");
                // Assigning by key means a later row with the same Key replaces the earlier job
                // instead of throwing.
                InProgressBackupJobs[inProgressJob.Key] = inProgressJob;
            }
            else
            {
                Selrifen.ManagedAPI.Logger.LogInfo($"Skipping adding in progress job for status:{backupData.Status},{inProgressJob.Status} client:{backupData.Client} startdatetime:{backupData.StartDatetime.ToString()} {backupData.Description} ");
            }
            
        }

        /// <summary>
        ///   Modify some statuses for in progress jobs
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        private string ConvertStatus(string status, int progress)
        {
            var convertedStatus = "";
            //failed if thourgh parser we have 0% and end date completed and error count > 0, otherwise depending on parser we get 100% and still in progress. or parser has not been run yet for this dataset and it's still in progress.
            if (progress < 100)
            {
                // Below 100% progress, "5" and "6" still count as running or pending; at 100% they
                // fall to "Unknown" and the job is skipped by the caller.
                switch (status)
                {
                    case "0":
                    // A status of "3" (completed with warnings) is treated the same as "0" here,
                    // so warning detail comes only from the reason event.
                    case "3": convertedStatus = "SuccessIP"; break; //IP = In Process
                    case "2": convertedStatus = "FailedIP"; break;
                    case "5": convertedStatus = "Running"; break;
                    case "6": convertedStatus = "Pending"; break;
                    default: convertedStatus = "Unknown"; break;
                }
            }
            else
            {
                //this will cover and complete jobs 
                if (status == "0" || status == "3")
                {
                    convertedStatus = "SuccessIP";
                }
                else if (status == "2") //failed
                {
                    convertedStatus = "FailedIP";
                }
                else
                {
                    convertedStatus = "Unknown";
                }
            }
            return convertedStatus;
        }

        public DateTime GetLatestCompletionDate()
        {
            return LatestCompletionDate;
        }

        public void SetIncrementalSubmitRepository(Selrifen.ManagedAPI.Repository repository)
        {
            _incrementalSubmitRepository = repository;
        }

        public int GetSubmittedBackupJobCount()
        {
            return _incrementalSubmittedJobCount;
        }

        public List<VMachine> GetVMachines()
        {
            return vMachines;
        }

        public List<Client> GetClients()
        {
            return Clients;
        }

        /// <summary>
        /// Returns only those known clients whose lowercased name appears among restore points,
        /// protected names, finished jobs or in-progress jobs; matching ignores case on the Clients
        /// side.
        /// </summary>
        public List<Client> GetProtectedClients()
        {
            var uniqueClientNameSet = new HashSet<string>();

            foreach (var prp in FileRestorePoints.Where(x => x.ClientName != null))
            {
                uniqueClientNameSet.Add(prp.ClientName.ToLower());
            }

            foreach (var protectedClientName in _protectedClientNames)
            {
                // These names are added as they are, without lowercasing, so they match only if
                // they are already stored in lower case.
                uniqueClientNameSet.Add(protectedClientName);
            }

            foreach (var job in BackupJobs.Values.Where(x => x.ClientName!=null))
            {
                uniqueClientNameSet.Add(job.ClientName.ToLower());
            }

            foreach (var job in InProgressBackupJobs.Values.Where(x => x.ClientName!=null))
            {
                uniqueClientNameSet.Add(job.ClientName.ToLower());
            }

            // A client in Clients with a null name throws here, because ToLower is called on it
            // without a null check.
            return Clients.Where(x => uniqueClientNameSet.Contains(x.ClientName.ToLower())).ToList();
        }

        public List<RestorePoint> GetRestorePoints()
        {
            return FileRestorePoints;
        }

        public string GetVeeamProductVersion(DbConnection connection, GalveDex.CollectionMethod dbType, string serverName)
        {
            string vpvExistsQuery_SS = "IF OBJECT_ID (N'VeeamProductVersion', N'U') IS NOT NULL SELECT 1 AS res ELSE SELECT 0 AS res; ";
            string vpvExistsQuery_PG = "select case when exists(select 1 from information_schema.tables where table_name = 'veeamproductversion') then 1 else 0 end as res; ";
            string vpvColumnExistsQuery_SS = "IF COL_LENGTH('dbo.VeeamProductVersion', 'VeeamProductVersion') IS NOT NULL SELECT 1 AS res ELSE SELECT 0 AS res; ";
            string vpvColumnExistsQuery_PG = "select case when exists (select 1 from information_schema.columns where table_name = 'veeamproductversion' and column_name = 'veeamproductversion') then 1 else 0 end as res; ";
            string vpvQuery_SS = "SELECT * FROM VeeamProductVersion";
            string vpvQuery_PG = "select * from veeamproductversion ";

            DbCommand cmd = null;
            bool tableExists = false;
            bool columnExists = false;
            string veeamVersion = "0.0.0.0";

            if (_captureMode == Selrifen.Capture.Capture.Playback)
            {
                DbDataReader reader = null;

                // Execute the playback as the original identity 
                ImpersonationUtils.RunAsOriginalIdentity(() =>
                {
                    reader = _dbCaptureUtil.GetCaptureFromDb(VeeamCollectionUtility.VersionCaptureTableName, true);
                });
                // Each captured row may name the column either as the current product-version
                // column or as "version"; the first one found in the row is used.
                while (reader.Read())
                {
                    var productVersionColumnName = VeeamCollectionUtility.VeeamProductVersionColumn;
                    for (int i = 0; i < reader.FieldCount; i++)
                    {

                        if (reader.GetName(i) == productVersionColumnName)
                        {
                            break;
                        }
                        else if (reader.GetName(i) == "version") {
                            productVersionColumnName = "version";
                            break;
                        }
                    }
                    // If neither column name is present, GetOrdinal throws for this row.
                    veeamVersion = VeeamCollectionUtility.GetHigherProductVersion(veeamVersion, reader[reader.GetOrdinal(productVersionColumnName)].ToString());
                }
                reader.Dispose();
                return veeamVersion;
            }

            // Check if the table VeeamProductVersion exists - If it does, we can query from this table
            cmd = connection.CreateCommand();
            cmd.CommandText = dbType == GalveDex.CollectionMethod.SQLServer ? vpvExistsQuery_SS : vpvExistsQuery_PG;

            Logger.LogInfo($"veeam: Checking if VeeamProductVersion table is present...\n");

            using (DbDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    // The cast assumes the provider returns the 1/0 literal as a 32-bit int; a
                    // different numeric type would make the cast fail.
                    tableExists = ((int)reader["res"]) == 1;
                }
            }
            Logger.LogInfo($"veeam: VeeamProductVersion table is {(tableExists ? "present" : "absent" )}");

            // Check if the column VeeamProductVersion.VeeamProductVersion exists - If it does, we can query from this column

            Logger.LogInfo($"veeam: Checking if VeeamProductVersion.VeeamProductVersion column is present...\n");

            cmd = connection.CreateCommand();
            cmd.CommandText = dbType == GalveDex.CollectionMethod.SQLServer ? vpvColumnExistsQuery_SS : vpvColumnExistsQuery_PG;

            using (DbDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    columnExists = ((int)reader["res"]) == 1;
                }
            }
            Logger.LogInfo($"veeam: VeeamProductVersion.VeeamProductVersion column is {(columnExists ? "present" : "absent")}");

            // Both a VeeamProductVersion table and column must be present to query the VeeamProductVersion from database
            if (tableExists && columnExists)
            {
                Logger.LogInfo($"veeam: Querying Veeam database for version string...\n");
                cmd = connection.CreateCommand();
                cmd.CommandText = dbType == GalveDex.CollectionMethod.SQLServer ? vpvQuery_SS : vpvQuery_PG;
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var productVersion = reader[reader.GetOrdinal(VeeamCollectionUtility.VeeamProductVersionColumn)].ToString();

                        // Save this for possible playback use
                        if (!veeamVersions.Contains(productVersion))
                        {
                            veeamVersions.Add(productVersion);
                            if (_captureMode == Selrifen.Capture.Capture.Capture)
                            {
                                try
                                {
                                    // Execute the capture as the original identity 
                                    ImpersonationUtils.RunAsOriginalIdentity(() =>
                                    {
                                        // The live reader is passed while it is positioned on the
                                        // current row, so the capture has to happen before the
                                        // next Read.
                                        _dbCaptureUtil.SaveCaptureToDb(VeeamCollectionUtility.VersionCaptureTableName, reader, false);
                                    });
                                }
                                catch (Exception ex)
                                {
                                    VeeamCollectionUtility.LogCaptureError(ex);
                                }
                            }
                        }
                        // Every row is compared, so with several version rows the highest one
                        // wins.
                        veeamVersion = VeeamCollectionUtility.GetHigherProductVersion(veeamVersion, productVersion);
                    }                    
                }
            }
            else
            {
                // Without the table or column, the version comes from a different lookup, which
                // also receives the capture flag so recording still happens.
                veeamVersion = VeeamCollectionUtility.GetVersionAfterVersion8(connection, dbType, serverName, veeamVersions, _dbCaptureUtil, _captureMode == Selrifen.Capture.Capture.Capture);
            }
            return veeamVersion;
        }
    }
}
