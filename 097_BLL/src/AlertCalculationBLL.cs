/*
 * Turns saved-report data into backup, data-collection and storage alerts for every active alert
 * configuration, then hands each fired alert to ticket processing, email and incident creation.
 * CalculateAlerts loads the active configurations and can refresh incident status on the linked
 * ticketing instance first; CalculateAlertForConfiguration then sends each configuration to one
 * calculator. The two backup calculators share one pattern: load stored alert states and their
 * backups, read report rows from a binary stream, fold each row into an AlertAssetState per key,
 * fire an alert when that state is unsignaled, save the states, swap temporary negative state ids
 * for stored ids, and then raise tickets, emails and incidents. A single alert-id counter, passed
 * by ref, hands out decreasing negative alert ids across all configurations in one run.
 */
using BLL.Reports;
using Common;
using DAL;
using DAL.AlertCalculationDAL;
using DAL.TicketingAPIDAL;
using Entities;
using Entities.Reports;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using static Entities.TicketingInstanceApiConnection;

namespace BLL
{
    /// <summary>
    /// Holds only static members; the one shared value is the config flag name below, so calls for
    /// different configurations exchange data only through their arguments and the ref alert-id
    /// counter.
    /// </summary>
    public class AlertCalculationBLL
    {
        /// <summary>
        /// Name of the cached config flag. When it is set, a failed incident creation is also
        /// queued through AddTicketErrorQueue, and at the end of each backup calculation the queue
        /// for that configuration is replayed through CreateIncidentsFromErrorQueue.
        /// </summary>
        const string UseQueueInTicketingIntegration = "UseQueueInTicketingIntegration";

        /// <summary>
        /// Writes to the general log with a class prefix, so these lines can be found by that tag;
        /// it does not write to the activity log, which is why most steps below call both TraceLog
        /// and ActivityLog.AddActivityLog.
        /// </summary>
        private static void TraceLog(string logMessage)
        {
            Log.Info("[AlertCalculationBLL]" + logMessage);
        }

        /// <summary>
        /// Looks the saved report up by the configuration's SavedReportId; both backup calculators
        /// treat a null result as a missing report, log it and stop.
        /// </summary>
        private static SavedReport GetReportDataForConfig(AlertConfig config)
        {
            SavedReport savedReport = SavedReportBLL.GetSavedReportById(config.SavedReportId);
            return savedReport;
        }

        /// <summary>
        /// An existing criterion only has its first value replaced, and any further values stay as
        /// they were, so an existing item must already hold at least one value or the indexer
        /// throws; a new name gets a fresh item with exactly one value.
        /// </summary>
        protected static void SetCriteria(Dictionary<string, QueryCriteriaItem> criteria, string name, object value)
        {
            if (criteria.ContainsKey(name))
                criteria[name].Values[0] = value;
            else
            {
                QueryCriteriaItem criteriaItem = new QueryCriteriaItem();
                criteriaItem.Values.Add(value);
                criteria.Add(name, criteriaItem);
            }
        }

        /// <summary>
        /// Builds an in-memory backup link for one alert state; AasbId is set to -1 rather than a
        /// stored id, and the status string is kept exactly as given, for example "F", "P" or "S".
        /// </summary>
        public static AlertAssetStateBackup CreateNewBackup(long backupId, int alertStateId, string status)
        {
            AlertAssetStateBackup alertBackup = new AlertAssetStateBackup();
            alertBackup.BackupId = backupId;
            alertBackup.AlertStateId = alertStateId;
            alertBackup.AasbId = -1;
            alertBackup.BackupStatus = status;

            return alertBackup;
        }

        /// <summary>
        /// Creates the per-state group the first time a state id is seen, then adds the backup
        /// keyed by its BackupId. A backup id already present for that state is ignored, so the
        /// first status recorded wins: adding backup 7 as "F" and then backup 7 as "S" leaves it as
        /// "F". The dictionary is only changed in place, never replaced.
        /// </summary>
        public static void AddBackupToAlertBackupDictionary(ref Dictionary<long, AlertStateBackups> backups, int alertstate_id, long backup_id, string status)
        {
            if (!backups.ContainsKey(alertstate_id))
            {
                AlertStateBackups alertStateBackups = new AlertStateBackups();
                alertStateBackups.AlertStateId = alertstate_id;
                alertStateBackups.Backups = new Dictionary<long, AlertAssetStateBackup>();
                backups.Add(alertstate_id, alertStateBackups);
            }

            AlertAssetStateBackup alertBackup = CreateNewBackup(backup_id, alertstate_id, status);

            if (!backups[alertstate_id].Backups.ContainsKey(alertBackup.BackupId))
            {
                backups[alertstate_id].Backups.Add(alertBackup.BackupId, alertBackup);
            }
        }

        /// <summary>
        /// Empties the state's backup list but keeps the state's entry, so a later ContainsKey on
        /// that state still succeeds and the next AddBackupToAlertBackupDictionary reuses the same
        /// group; an unknown state id does nothing.
        /// </summary>
        public static void RemoveBackupsFromBackupDictionary(ref Dictionary<long, AlertStateBackups> backups, int alertstate_id)
        {
            if (backups.ContainsKey(alertstate_id))
            {
                backups[alertstate_id].Backups.Clear();
            }
        }
        /// <summary>
        /// Passes the ticketing-failure flag and message through, so the same email path serves
        /// both a plain fired alert and an alert whose incident could not be opened.
        /// </summary>
        public static void EmailAlert(FiredAlert alert, AlertConfig alertConfig, AlertConfigType alertConfigType, bool ticketingFailed, string messageTicketingFailed = null)
        {
            AlertGenerationBLL.EmailAlertForBackupFailureAlert(alertConfig, alertConfigType, alert, ticketingFailed, messageTicketingFailed);
        }

        /// <summary>
        /// Builds the alert in memory only; it is saved later through SetFiredAlerts. ResultCount
        /// is the state's ConsecutiveFailures at this moment, and callers overwrite it if the same
        /// state fires again in the same pass. Asset and client alerts put both names in the title,
        /// so server "srv1", client "c1" and alert "Nightly" give "Alert (srv1, c1): Nightly";
        /// otherwise the client is left out. The serverBased flag does not change the result.
        /// </summary>
        public static FiredAlert CreateNewAlert(AlertAssetState state, AlertConfig alertConfig, string serverName, string clientName, int alert_id, bool serverBased, bool clientBased, bool assetBased)
        {
            FiredAlert alert = new FiredAlert();

            alert.AlertConfigId = alertConfig.AlertConfigId;
            alert.AlertDate = DateTime.Now;
            alert.ResultCount = state.ConsecutiveFailures;
            alert.AlertId = alert_id;
            alert.AlertStateId = state.AlertStateId;

            if (assetBased || clientBased)
            {
                alert.Title = "Alert (" + serverName + ", " + clientName + "): " + alertConfig.AlertName;
            }
            else
            {
                alert.Title = "Alert (" + serverName + "): " + alertConfig.AlertName;
            }

            TraceLog(alert.Title);

            return alert;
        }

        /// <summary>
        /// Picks one calculator per configuration; newAlertId is passed by ref only to the two
        /// backup calculators, which decrement it for each alert they create.
        /// </summary>
        public static void CalculateAlertForConfiguration(int requestId, int backupDayHour, AlertConfig alertConfig, string commandtype, ref int newAlertId)
        {
            var alertConfigType = AlertConfigTypeDAL.Instance.GetAlertConfigTypeById(alertConfig.AlertConfigTypeId, null);

            // Any non-empty command type sends the configuration to the consecutive-failures
            // calculator before the factory runs, whatever the configuration's type is.
            if (!string.IsNullOrEmpty(commandtype))
            {
                CalculateAlertsForConsecutiveFailuresConfiguration(requestId, backupDayHour, alertConfig, alertConfigType, ref newAlertId);
                return;
            }
            // The factory builds a typed configuration object; the type checks below run in order,
            // and anything that is not a data-collection or storage type falls through to the
            // backup-failures calculator.
            var alertConfigToProcess = Alerting.AlertConfigFactory.CreateAlertConfig(alertConfigType.AlertConfigTypeId, alertConfig, requestId);
            if (alertConfigToProcess is Alerting.DataCollectionFailuresAlertConfig)
            {
                string logMessage = "Starting data collection alert calculation for: " + alertConfigToProcess.AlertName;
                ActivityLog.AddActivityLog(logMessage, requestId, ActivityLog.LevelCode.Informational, "AD00");
                CalculateAlertsForDataCollectionFailures(alertConfigType, alertConfigToProcess, requestId);

                logMessage = "Completed data collection alert calculation for: " + alertConfigToProcess.AlertName;
                ActivityLog.AddActivityLog(logMessage, requestId, ActivityLog.LevelCode.Informational, "AD11");
            }
            else if (alertConfigToProcess is Alerting.StorageAlertConfig)
            {
                string logMessage = "Starting storage alert calculation for: " + alertConfigToProcess.AlertName;
                ActivityLog.AddActivityLog(logMessage, requestId, ActivityLog.LevelCode.Informational, "AD00");
                // Only the calculation type "storage_threshold_gb_used" uses the used-space
                // calculation; every other storage calculation type goes to the general storage
                // calculation.
                if (alertConfigToProcess.CalculationType == "storage_threshold_gb_used") BLL.Alerting.StorageAlertsCalcBLL.CalculateAlertsForStorageUsed(alertConfigType, alertConfigToProcess, requestId);
                else BLL.Alerting.StorageAlertsCalcBLL.CalculateAlertsForStorage(alertConfigType, alertConfigToProcess, requestId);
                logMessage = "Completed data storage alert calculation for: " + alertConfigToProcess.AlertName;
                ActivityLog.AddActivityLog(logMessage, requestId, ActivityLog.LevelCode.Informational, "AD11");
            }
            else if (alertConfigToProcess is Alerting.StorageUGAlertConfig)
            {
                // Storage utilization growth is calculated without the start and completion
                // activity-log entries that the two branches above write.
                Alerting.StorageAlertsCalcBLL.CalculateAlertsForStorageUtilizationGrowth(alertConfigType, alertConfigToProcess, requestId);
            }
            else
            {
                // The fallback passes the original alertConfig, not the factory-built object, so
                // the backup calculator reads the configuration exactly as it was loaded.
                CalculateAlertsForBackupFailuresConfiguration(requestId, backupDayHour, alertConfig, alertConfigType, ref newAlertId);
            }
        }


        /// <summary>
        /// Runs only when CalculateAlert returns true; after that the optional email, the ticket
        /// for GetAlert() and the alert-log write follow in that order, and each step's
        /// activity-log code marks its progress.
        /// </summary>
        public static void CalculateAlertsForDataCollectionFailures(AlertConfigType alertConfigType, AlertConfig alertConfigToProcess, int requestId)
        {
            if (alertConfigToProcess.CalculateAlert() == false)
            {
                return;
            }
            if (alertConfigToProcess.GenerateEmail()) AlertGenerationBLL.EmailAlertForDataCollectionFailure(alertConfigType, alertConfigToProcess, requestId, Common.Enums.EReportDataActionType.NightlyAlertProcessor);
            ActivityLog.AddActivityLog("Processing Ticket for \"" + alertConfigToProcess.AlertName + "\"...", requestId, ActivityLog.LevelCode.Informational, "AD08");
            TicketCalculationBLL.ProcessTicket(alertConfigToProcess.GetAlert(), alertConfigToProcess);
            ActivityLog.AddActivityLog("Logging \"" + alertConfigToProcess.AlertName + "\"...", requestId, ActivityLog.LevelCode.Informational, "AD10");
            AlertGenerationBLL.WriteAlertToLog(alertConfigType, alertConfigToProcess);
        }

        /// <summary>
        /// Raises client-level alerts from a single report type. TimeOrdinal is the first column
        /// whose alias reads as a yyyyMMdd date; that column's numeric cell becomes the state's
        /// ConsecutiveFailures. Unlike the backup-failures path, no threshold is applied: any
        /// unsignaled state fires. For example, a cell of 3 fires with ResultCount 3, a cell of 0.5
        /// is skipped, and a null or non-numeric cell gives -1 and still fires.
        /// </summary>
        public static void CalculateAlertsForConsecutiveFailuresConfiguration(int requestId, int backupDayHour, AlertConfig alertConfig, AlertConfigType alertConfigType, ref int newAlertId)
        {
            string logMessage = "";
            Dictionary<int, FiredAlert> alerts = new Dictionary<int, FiredAlert>();
            Dictionary<string, Dictionary<string, string>> alertAssetDictionary = new Dictionary<string, Dictionary<string, string>>();

            // The offset is applied with AddHours further down, so it is an hour count used to
            // shift timestamps before their calendar days are compared, making a backup day start
            // at the configured boundary hour.
            int daysToSubtractFromBackup = GeneralSettingsBLL.GetBackupDayOffset(backupDayHour);

            TraceLog("\n");

            SavedReport savedReport = GetReportDataForConfig(alertConfig);

            // GetUser is called only to check that the configuration's user can be resolved; its
            // result is discarded, and any exception skips the whole configuration before any
            // report data is read.
            try
            {
                AppServer.Security.SecurityManager.Instance.GetUser(alertConfig.UserName, alertConfig.RunAsUser);
            }
            catch (Exception ex)
            {
                logMessage = "Skipping " + alertConfig.AlertName + "\nUnable to authenticate username " + alertConfig.UserName + " associated with this alert.";
                TraceLog(logMessage);
                ActivityLog.AddActivityLog(logMessage, requestId, ActivityLog.LevelCode.Serious, "AL03");
                Log.Error("Error to GetUser", ex);
                return;
            }

            //skip if null
            if (savedReport == null)
            {
                logMessage = "ERROR: no saved report found for alert configuration: " + alertConfig.AlertName + " alertconfig_id=" + alertConfig.AlertConfigId;
                TraceLog(logMessage);
                ActivityLog.AddActivityLog(logMessage, requestId, ActivityLog.LevelCode.Critical, "AL03");
                return;
            }

            // Only the one report id below is handled; any other report returns here without an
            // activity-log entry.
            Entities.Reports.Report report = ReportBLL.GetReportById(savedReport.reportderivedtype_id);
            Guid backupCenterReportGuid = new Guid("E1C8C66D-3047-4f94-B298-7F7D0013220C");

            //skip some reports
            if (report.GUID != backupCenterReportGuid)
            {
                return;
            }
            logMessage = "Report type is: " + report.Name;
            TraceLog(logMessage);
            ActivityLog.AddActivityLog(logMessage, requestId, ActivityLog.LevelCode.Informational, "AL05");
            // Only a null calculation type stops the run here; any non-null value, including an
            // empty string, passes, because this path does not branch on the calculation type.
            if (alertConfig.CalculationType == null)
            {
                logMessage = "Skipping \"" + alertConfig.AlertName + "\" since calculation type is not specified";
                TraceLog(logMessage);
                ActivityLog.AddActivityLog(logMessage, requestId, ActivityLog.LevelCode.Serious, "AL06");
                return;
            }
            logMessage = "Starting alert calculation for: " + alertConfig.AlertName;
            TraceLog(logMessage);
            ActivityLog.AddActivityLog(logMessage, requestId, ActivityLog.LevelCode.Informational, "AL09");
            logMessage = "Calculation type = " + alertConfig.CalculationType;
            TraceLog(logMessage);
            ActivityLog.AddActivityLog(logMessage, requestId, ActivityLog.LevelCode.Informational, "AL10");
            
            // Stored states and backups for this configuration are the starting point; rows read
            // below update them or add new states next to them.
            List<AlertAssetState> states = AlertStateDAL.Instance.GetAlertAssetStatesForConfig(alertConfig.AlertConfigId);
            Dictionary<long, AlertStateBackups> backups = new Dictionary<long, AlertStateBackups>();
            List<AlertAssetStateBackup> alertBackups = AlertStateBackupDAL.Instance.GetAlertAssetStateBackupsForConfig(alertConfig.AlertConfigId);

            // Groups the stored backups by state id and drops repeated backup ids within a state,
            // keeping the loaded objects with their stored ids and statuses rather than building
            // new ones.
            foreach (AlertAssetStateBackup alertBackup in alertBackups)
            {
                if (!backups.ContainsKey(alertBackup.AlertStateId))
                {
                    AlertStateBackups alertStateBackups = new AlertStateBackups();
                    alertStateBackups.AlertStateId = alertBackup.AlertStateId;
                    alertStateBackups.Backups = new Dictionary<long, AlertAssetStateBackup>();
                    backups.Add(alertBackup.AlertStateId, alertStateBackups);
                }

                if (!backups[alertBackup.AlertStateId].Backups.ContainsKey(alertBackup.BackupId))
                {
                    backups[alertBackup.AlertStateId].Backups.Add(alertBackup.BackupId, alertBackup);
                }
            }

            //Check for multiple client based records in states
            Dictionary<int, AlertStateBackups> removeFromBackupAlertBackupBackups = new Dictionary<int, AlertStateBackups>();
            // Stored states are keyed by client id text, and when several share a client id only
            // the first in list order is kept. removeFromBackupAlertBackupBackups, declared above,
            // receives each state's backup group once an alert fires for that state, so those
            // backups go to SetFiredAlerts and the error lookup instead of being saved with the
            // states.
            Dictionary<string, AlertAssetState> alert_assets = new Dictionary<string, AlertAssetState>();
            foreach (AlertAssetState state in states)
            {
                if (!alert_assets.ContainsKey(state.ClientId.ToString())) alert_assets.Add(state.ClientId.ToString(), state);
            }


            logMessage = String.Format("Found {0} alert states", states.Count);
            TraceLog(logMessage);
            ActivityLog.AddActivityLog(logMessage, requestId, ActivityLog.LevelCode.Informational, "AL11");
            Dictionary<string, QueryCriteriaItem> criteria = savedReport.criteria;

            // The extra alert criteria for this configuration are merged in, and the returned
            // dictionary is used both for the report query and for the backup and error lookups
            // after the rows are read.
            criteria = Alerting.AlertConfigImpl.SetAdditionalAlertCriteria(criteria, alertConfig.AlertConfigId);

            logMessage = "Getting report data for: " + alertConfig.AlertName;
            TraceLog(logMessage);
            ActivityLog.AddActivityLog(logMessage, requestId, ActivityLog.LevelCode.Informational, "AL12");

            // Blocks on the async report call with GetAwaiter().GetResult(), so a failure surfaces
            // as the original exception rather than an AggregateException; each request gets a new
            // Guid.
            Stream reportDataStream = ReportBLL.GetReportDataStreamAsync(report.GUID, criteria, Guid.NewGuid(), AlertGenerationBLL.UnzonedClientsVisible(alertConfig), AlertGenerationBLL.GetReportSecurityContext(alertConfig), null, default(Common.Enums.EReportDataActionType), new string[] { "0", "" }).GetAwaiter().GetResult();


            // States created in this run get temporary ids -1, -2, and so on; SetAlertAssetStates
            // later returns AlertStateIdNeg to AlertStateIdPos pairs, which replace them with
            // stored ids.
            int alert_state_id = -1;

            // The stream holds an Int32 column count, one metadata byte per column, one
            // length-prefixed alias string per column, and then records until the end. Disposing
            // the BinaryReader also closes the report stream.
            using (BinaryReader br = new BinaryReader(reportDataStream))
            {
                //get column metadata
                int colCount = br.ReadInt32();

                // A count of zero or less throws; CalculateAlerts has no handler around this call,
                // so the exception ends the run for any configurations still waiting.
                if (colCount <= 0)
                    throw new ApplicationException("colCount is zero");
                byte[] metadata = br.ReadBytes(colCount);

                //get indices
                int ClientIdOrdinal = -1;
                // Each ordinal stays -1 until its column is found. dummytime is overwritten by
                // every TryParseExact attempt, with DateTime.MinValue on failure, until the first
                // success; the TimeOrdinal < 0 test then stops further attempts, so after the
                // header loop it holds the date parsed from the time column's alias.
                int TimeOrdinal = -1;
                int ClientOrdinal = -1;
                int ServerDetailsOrdinal = -1;
                int ServerIdOrdinal = -1;
                int ServerOrdinal = -1;
                DateTime dummytime = DateTime.UtcNow;

                // Maps raw column names to display labels from the report's shared metadata,
                // case-insensitively; worknote columns are matched on the label, while custom
                // incident fields are matched on the lowercased raw alias.
                var columnNameToLabelMatches = GetColumnToLabelMatches(report.SharedMetadataXml);

                #region - Create list of columns to be matched with alert additional print fields from jsonb column
                // When alert is of type Add Column to ticket, and not configured correctly then it should populate error message in ticket telling us what column failed to properly add to worknotes
                var detailsForWorknotes = alertConfig.DetailsForWorknotes;
                // Configured worknote columns, name to display text, matched case-insensitively.
                // Each match is removed during the header loop, so whatever is left afterwards is
                // the set of configured columns the report lacks.
                var worknotesColumnNames = GetColumnsFromWorkNotesDetails(detailsForWorknotes);
                var customColumnMap = new Dictionary<string, int>();  //store worknote column name and ordinal number

                // Custom incident fields, keyed by column alias, with the custom field name as
                // value; when the configuration has no custom ticketing integration this is empty
                // and the lookup below is skipped.
                var jsonColumnMap = GetCustomIncidentFields(alertConfig); // stores setting on dropdown
                var customJsonColumnDict = new Dictionary<string, int>();  //store column name and ordinal number

                #endregion

                for (var i = 0; i < colCount; i++)
                {
                    var colAlias = br.ReadString();
                    // A blank alias becomes a 1-based placeholder, so a blank third column is
                    // named "Column 3" and can still be matched or reported.
                    if (colAlias == "") colAlias = "Column " + (i + 1);
                    var colAliasLower = colAlias.ToLowerInvariant();
                    var columnLabel = columnNameToLabelMatches.ContainsKey(colAlias) ? columnNameToLabelMatches[colAlias] : colAlias;
                    // The worknote key is the label, plus the display text in parentheses when one
                    // is set: label "Size" with text "GB" gives "Size(GB)". Removing the label
                    // after its first match means a second column with the same label is not
                    // mapped.
                    if (worknotesColumnNames.ContainsKey(columnLabel))
                    {
                        var worknoteColumn = columnLabel;
                        worknoteColumn += string.IsNullOrEmpty(worknotesColumnNames[columnLabel]) ? string.Empty : "(" + worknotesColumnNames[columnLabel] + ")";
                        customColumnMap.Add(worknoteColumn, i);
                        worknotesColumnNames.Remove(columnLabel);
                    }
                    if (jsonColumnMap?.Count > 0 && jsonColumnMap.ContainsKey(colAliasLower))
                    {
                        customJsonColumnDict.Add(colAliasLower, i);   // Store custom fields to add to incident
                    }
                    // Only an alias that is itself a valid yyyyMMdd date qualifies, and only the
                    // first such column is used; later date-named columns are ignored.
                    if (TimeOrdinal < 0 && DateTime.TryParseExact(colAliasLower, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dummytime))
                        TimeOrdinal = i;
                    // Both "preferredassetname" and "target" fill ServerDetailsOrdinal, so when a
                    // report has both, the one further right is used.
                    switch (colAliasLower)
                    {
                        case "client_id": ClientIdOrdinal = i; break;
                        case "clientfqname": ClientOrdinal = i; break;
                        case "preferredassetname":
                        case "target": ServerDetailsOrdinal = i; break;
                        case "server_id": ServerIdOrdinal = i; break;
                        case "serverfqname": ServerOrdinal = i; break;
                    }
                }

                // All six columns must be present; otherwise the method returns before any state
                // is saved or any alert is created for this configuration.
                if (ClientIdOrdinal == -1 || ClientOrdinal == -1 || ServerIdOrdinal == -1
                    || ServerOrdinal == -1 || TimeOrdinal == -1 || ServerDetailsOrdinal == -1)
                {
                    logMessage = "Invalid data set, some column(s) are missing from data set";
                    TraceLog(logMessage);
                    ActivityLog.AddActivityLog(logMessage, requestId, ActivityLog.LevelCode.Serious, "AL13");
                    return;
                }

                object[] rowData;

                // The end of the data is signalled only by EndOfStreamException from ReadRecord;
                // any other read error leaves the loop and the method.
                while (true)
                {
                    try
                    {
                        rowData = ReportStream.ReadRecord(br, metadata);
                    }
                    catch (EndOfStreamException)
                    {
                        break;
                    }

                    //extract the data portions that are used below
                    int clientId = (int)rowData[ClientIdOrdinal];
                    // These direct casts require the cells to hold boxed int values; a null cell
                    // or a different numeric type throws instead of being converted.
                    int serverId = (int)rowData[ServerIdOrdinal];
                    double billable = 0; //default to none billable targets;
                    double daysToLookAt = -1;
                    // billable is only the parse target; daysToLookAt stays -1 when the cell is
                    // null or does not parse under the current culture, so "2" gives 2 and "n/a"
                    // gives -1.
                    if (rowData[TimeOrdinal] != null && double.TryParse(rowData[TimeOrdinal].ToString(), out billable)) daysToLookAt = billable;
                    // Values strictly between 0 and 1, such as 0.5, skip the row completely; 0, 1
                    // and the -1 default are all processed.
                    if (daysToLookAt > 0 && daysToLookAt < 1)
                    {
                        continue;
                    }

                    string clientName = (string)rowData[ClientOrdinal];
                    string targetName = (string)rowData[ServerDetailsOrdinal];
                    string serverName = (string)rowData[ServerOrdinal];

                    // The key is the client id text, the same form used when stored states were
                    // loaded above, so a row for a stored client updates that state.
                    string primaryKey = clientId.ToString();

                    #region - Create list of worknote details to add to alert worknotes
                    // Builds one "key:value" line per mapped worknote column for this row; null
                    // cells become empty strings, and backupData holds the same pairs for the job
                    // detail.
                    string worknotes = "";
                    var backupData = new Dictionary<string, string>();
                    var jsonCustomFields = new Dictionary<string, string>();
                    foreach (var col in customColumnMap)
                    {
                        var value = rowData[col.Value] == null ? string.Empty : rowData[col.Value].ToString();
                        worknotes = worknotes + col.Key + ":" + value + Environment.NewLine;
                        backupData.Add(col.Key, value);
                    }
                    // Only non-empty cells that map to a custom field are kept; the value may be
                    // reformatted and labelled by GetCustomFieldValue, and a null result is stored
                    // as "".
                    foreach (var col in customJsonColumnDict)
                    {
                        var value = rowData[col.Value] == null ? string.Empty : rowData[col.Value].ToString();
                        if (!string.IsNullOrEmpty(value) && jsonColumnMap.TryGetValue(col.Key, out var customKeyColumn))
                        {
                            value = GetCustomFieldValue(alertConfig, customKeyColumn, value);
                            jsonCustomFields.Add(customKeyColumn, value ?? "");
                        }
                    }
                    // Every configured worknote column that the report lacks adds an error line to
                    // this row's worknotes and logs an error, so the error is repeated once per
                    // row.
                    foreach (var missingcol in worknotesColumnNames)
                    {
                        var col = missingcol.Key;
                        col += string.IsNullOrEmpty(missingcol.Value) ? string.Empty : "(" + missingcol.Value + ")";
                        var errorMessage = string.Format("Column: {0} is not in report associated with Selrifen Alert: {1}. Add this column to report to see value in Incident", col, alertConfig.AlertName);
                        worknotes = worknotes + col + ":" + errorMessage + Environment.NewLine;
                        Log.Error(errorMessage);
                    }
                    #endregion

                    #region - Append new record
                    // For a known client, the last job time and the current local time are both
                    // shifted back by the offset and their days of the month compared; a different
                    // day unsignals the state so it can fire again. With a 6-hour offset, a last
                    // job at 03:00 shifts to the previous day and now at 10:00 stays on the
                    // current day, so the state is reset.
                    if (alert_assets.ContainsKey(primaryKey))
                    {
                        // Calculate days elapsed since latest insertion of backup in backup list
                        DateTime jobDate31 = alert_assets[primaryKey].LastJobDateTimeLocal.AddHours(-daysToSubtractFromBackup);
                        DateTime now = DateTime.Now;
                        DateTime yestDate = now.AddHours(-daysToSubtractFromBackup);

                        if (yestDate.Day != jobDate31.Day)
                        {
                            logMessage = "Rolling to next backup day for: " + alertConfig.AlertName;
                            TraceLog(logMessage);
                            ActivityLog.AddActivityLog(logMessage, requestId, ActivityLog.LevelCode.Informational, "AL02");
                            alert_assets[primaryKey].Signaled = false;
                        }

                        // An existing client state takes the current time as both its insertion
                        // and last job time, collects this row's worknotes, and records a job
                        // detail with BackupId 0, because this report provides no backup id
                        // column.
                        alert_assets[primaryKey].LatestInsertionTime = now;
                        alert_assets[primaryKey].LastJobDateTimeLocal = now;
                        alert_assets[primaryKey].Worknotes += worknotes + "\n";
                        if (alert_assets[primaryKey].BackupJob == null) alert_assets[primaryKey].BackupJob = new List<AlertAssetStateBackupDetail>();
                        alert_assets[primaryKey].BackupJob.Add(new AlertAssetStateBackupDetail { BackupId = 0, ServerName = serverName, ClientName = clientName, TargetName = targetName, JobDateTime = now.ToString(), BackupData = backupData, JsonCustomFields = jsonCustomFields });
                    }
                    else //New entry
                    {
                        // A new client state gets the next temporary negative id. Its
                        // ConsecutiveFailures is the day value truncated by the int cast, so 3.7
                        // becomes 3 and -1 stays -1, and its job time is the date taken from the
                        // time column's alias.
                        AlertAssetState state = new AlertAssetState();
                        state.AlertStateId = alert_state_id--;
                        state.AlertConfigId = alertConfig.AlertConfigId;
                        state.ClientId = clientId;
                        state.ServerId = serverId;
                        state.Signaled = false;
                        state.LatestInsertionTime = DateTime.UtcNow;
                        state.LastJobDateTimeLocal = dummytime;
                        state.ConsecutiveFailures = (int)daysToLookAt;
                        state.Worknotes = worknotes;
                        state.BackupJob = new List<AlertAssetStateBackupDetail>();
                        state.BackupJob.Add(new AlertAssetStateBackupDetail { BackupId = 0, ServerName = serverName, ClientName = clientName, TargetName = targetName, JobDateTime = dummytime.ToString(), BackupData = backupData, JsonCustomFields = jsonCustomFields });
                        alert_assets.Add(primaryKey, state);
                    }

                    // Only the Signaled flag gates firing on this path. A second row for a state
                    // that already fired in this run updates that alert's date and count instead
                    // of creating another.
                    if (alert_assets[primaryKey].Signaled == false)
                    {
                        //create alert or update existing alert
                        if (alerts.ContainsKey(alert_assets[primaryKey].AlertStateId))
                        {
                            alerts[alert_assets[primaryKey].AlertStateId].AlertDate = DateTime.Now;
                            alerts[alert_assets[primaryKey].AlertStateId].ResultCount = alert_assets[primaryKey].ConsecutiveFailures;
                        }
                        else
                        {
                            // clientBased is true, so the title names both server and client;
                            // newAlertId is decremented across every configuration in the run, so
                            // alert ids such as -1, -2 and -3 stay distinct.
                            alerts.Add(alert_assets[primaryKey].AlertStateId, CreateNewAlert(alert_assets[primaryKey], alertConfig, serverName, clientName, newAlertId--, false, true, false));
                            // Keyed by the state id as text at creation time, which is negative
                            // for new states; the incident step looks the entity up here, and
                            // "alertstateid" is added once the state is saved.
                            alertAssetDictionary.Add(alert_assets[primaryKey].AlertStateId.ToString(), new Dictionary<string, string> { { "entityid", primaryKey.ToString() }, { "entityname", clientName } });
                        }
                    }

                    //correct the backups associated with the new alert
                    if (backups.ContainsKey(alert_assets[primaryKey].AlertStateId))
                    {
                        removeFromBackupAlertBackupBackups.Remove(alert_assets[primaryKey].AlertStateId);
                        var tmpBackup = backups[alert_assets[primaryKey].AlertStateId];
                        tmpBackup.AlertId = alerts[alert_assets[primaryKey].AlertStateId].AlertId;
                        removeFromBackupAlertBackupBackups.Add(alert_assets[primaryKey].AlertStateId, tmpBackup);
                        backups.Remove(alert_assets[primaryKey].AlertStateId);
                    }

                    alert_assets[primaryKey].Signaled = true;   //ensure we will not recalculate this collection grouping past signaled
                    #endregion
                }
            }
            // The criteria and the whole state map are passed by ref before the states are saved;
            // this step runs only on the consecutive-failures path.
            BackupErrorMessageAndCodeDAL.GetBackupIdsForBackups(criteria, ref alert_assets);
            // Saves states and the backup groups that remain in backups, and returns one pair per
            // new state linking its temporary negative id to its stored id.
            List<NewAlertState> newAlertStates = NewAlertStateDAL.Instance.SetAlertAssetStates(alert_assets, backups);

            // Only the alerts' AlertStateId values change; the alerts dictionary stays keyed by
            // the temporary ids. For example, state -2 saved as 815 gives alerts[-2].AlertStateId
            // = 815 and alertAssetDictionary["-2"]["alertstateid"] = "815".
            foreach (var newAlertState in newAlertStates)
            {
                if (alerts.ContainsKey(newAlertState.AlertStateIdNeg))
                {
                    alerts[newAlertState.AlertStateIdNeg].AlertStateId = newAlertState.AlertStateIdPos;
                }
                if (alertAssetDictionary.ContainsKey(newAlertState.AlertStateIdNeg.ToString()))
                {
                    alertAssetDictionary[newAlertState.AlertStateIdNeg.ToString()].Add("alertstateid", newAlertState.AlertStateIdPos.ToString());
                }
            }

            // Error codes and messages for backups in the fired-alert groups, keyed by the same
            // state ids as the alerts dictionary, so they can be looked up with item.Key below.
            Dictionary<int, List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo>> removeFromBackupIdMessageAndCodeDictionary = BackupErrorMessageAndCodeDAL.GetErrorMessagesAndCodesForBackups(criteria, removeFromBackupAlertBackupBackups);

            // Runs after the remapping above, so the fired alerts carry stored state ids while
            // their backup groups still use the keys from the row loop.
            AlertGenerationBLL.SetFiredAlerts(alerts, removeFromBackupAlertBackupBackups);

            TicketingIncidentBLL createIncidents = new TicketingIncidentBLL();
            bool generateIncidentFailure = false;
            FiredAlert failedAlert = null;
            Dictionary<string, List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo>> alert_assets_backup_error_messagecodes = new Dictionary<string, List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo>>();
            // Create ticket for just now created alert
            if (alerts?.Count > 0)
                alert_assets_backup_error_messagecodes = BackupErrorMessageAndCodeDAL.GetErrorMessagesAndCodesForBackups(criteria, alert_assets);

            // For each alert, ticket processing runs first and without a guard, so its exception
            // ends the method; the email and incident steps are wrapped, so their failures are
            // only logged and the loop goes on.
            foreach (KeyValuePair<int, FiredAlert> item in alerts)
            {
                int lookUpAlertStateId = item.Key;
                FiredAlert alert = item.Value;

                TicketCalculationBLL.ProcessTicket(alert, alertConfig);

                if (alertConfig.GenerateEmail())
                {
                    TryAction(() => EmailAlert(alert, alertConfig, alertConfigType, false), $"Unable to EmailAlert for alert config {alertConfig.AlertName}");
                }

                if (alertConfig.GenerateIncidents())
                {
                    // Every alert on this path got an alertAssetDictionary entry when it was
                    // created, so these lookups find entity id and name; the entity id is the
                    // client id key into alert_assets.
                    var alertEntityId = alertAssetDictionary[lookUpAlertStateId.ToString()]["entityid"];
                    var entityName = alertAssetDictionary[lookUpAlertStateId.ToString()]["entityname"];
                    // Preserve 'new' alert id post update in alertState
                    int lookUpAlert_State_Id = alert_assets[alertEntityId].AlertStateId;
                    if (lookUpAlert_State_Id < 0 && alertAssetDictionary.ContainsKey(lookUpAlertStateId.ToString()) && alertAssetDictionary[lookUpAlertStateId.ToString()].ContainsKey("alertstateid"))
                    {
                        //Use new alert id
                        lookUpAlert_State_Id = int.Parse(alertAssetDictionary[lookUpAlertStateId.ToString()]["alertstateid"]);
                    }
                    // On this path the all-status error list for the entity is added whether or
                    // not failed-backup errors were found for the state, and Distinct then drops
                    // repeats according to BackupJobErrorInfo's equality.
                    List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo> alertBackupErrorMessageCodes = new List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo>();
                    if (removeFromBackupIdMessageAndCodeDictionary.ContainsKey(lookUpAlertStateId))
                        alertBackupErrorMessageCodes = removeFromBackupIdMessageAndCodeDictionary[lookUpAlertStateId];
                    // Adding the job error code/message from the dictionary 'alert_assets_backup_error_messagecodes'(includes all status). This make sure that latest job status error code is included.
                    if (alert_assets_backup_error_messagecodes.ContainsKey(alertEntityId)) alertBackupErrorMessageCodes.AddRange(alert_assets_backup_error_messagecodes[alertEntityId]);
                    alertBackupErrorMessageCodes = alertBackupErrorMessageCodes.Distinct().ToList();
                    Exception exception = null;
                    AlertAssetState alertState = alert_assets[alertEntityId];
                    // With the queue flag set, a failed incident creation is also put on the
                    // ticket error queue before it is logged; either way a non-null exception
                    // means the incident was not created.
                    if (ConfigParamBLL.GetConfigFlagViaCache(UseQueueInTicketingIntegration))
                    {
                        exception = TryActionWitExceptionAction(() => createIncidents.CreateOrUpdateIncidents(alertState, entityName, alertConfig, lookUpAlert_State_Id, alertBackupErrorMessageCodes), () => TicketingIncidentBLL.AddTicketErrorQueue(lookUpAlert_State_Id, entityName, alertConfig.AlertConfigId, alertBackupErrorMessageCodes), $"Unable to generate incident for alert on {entityName}. Failed with error");
                    }
                    else
                    {
                        exception = TryAction(() => createIncidents.CreateOrUpdateIncidents(alertState, entityName, alertConfig, lookUpAlert_State_Id, alertBackupErrorMessageCodes), $"Unable to generate incident for alert on {entityName}. Failed with error");
                    }
                    // On failure, the detached backup ids are copied into the state's job list
                    // only when that list is empty, and then the failure is recorded; failedAlert
                    // keeps the last alert that failed.
                    if (exception != null)
                    {
                        if (alertState.BackupJob == null) alertState.BackupJob = new List<AlertAssetStateBackupDetail>();
                        if(removeFromBackupAlertBackupBackups.ContainsKey(lookUpAlertStateId) && alertState.BackupJob.Count() == 0)
                        {
                            foreach (KeyValuePair<long, AlertAssetStateBackup> backupitem in removeFromBackupAlertBackupBackups[lookUpAlertStateId].Backups)
                                alertState.BackupJob.Add(new AlertAssetStateBackupDetail { BackupId = backupitem.Value.BackupId });
                        }
                        createIncidents.AddIncidentFailed(alertState, exception);
                        generateIncidentFailure = true;
                        failedAlert = item.Value; 
                    }
                }
            }
            // A single summary message is logged per configuration, and the optional email is
            // built from the last failed alert, however many incidents failed.
            if (generateIncidentFailure && alertConfig.GenerateIncidents())
            {
                int instance_id = (int)alertConfig.SnowInstanceId;
                string emailMessage = GetEmailMessageForFailedOpeningTicketing(instance_id);
                TraceLog(emailMessage);
                ActivityLog.AddActivityLog(emailMessage, requestId, ActivityLog.LevelCode.Serious, "AL15");
                if (alertConfig.EmailWhenOpenTicketFails)
                    EmailAlert(failedAlert,  alertConfig, alertConfigType, generateIncidentFailure, emailMessage);
            }

            // Replays the queued incident failures for this configuration after all alerts are
            // handled; a failure here is only logged.
            if (ConfigParamBLL.GetConfigFlagViaCache(UseQueueInTicketingIntegration))
            {
                string msg = string.Format("Unable to generate incident from queue alert {0}. Failed with error", alertConfig.AlertConfigId);
                TryAction(() => TicketingIncidentBLL.CreateIncidentsFromErrorQueue(alertConfig), msg);
            }
        }

        /// <summary>
        /// Counts failed ("F" or "P") backup jobs per server, asset, client or asset-and-level key,
        /// either as a consecutive streak or as a total within one backup day, and fires an alert
        /// once the count reaches SignalIfMoreThanCount on an unsignaled state. Stored states and
        /// backups are loaded first, report rows are folded in, the states are saved, and then
        /// tickets, emails and incidents are raised as on the consecutive-failures path.
        /// </summary>
        public static void CalculateAlertsForBackupFailuresConfiguration(int request_id, int backupDayHour, AlertConfig alertConfig, AlertConfigType alertConfigType, ref int new_alert_id)
        {
            string logMessage = "";
            Dictionary<int, FiredAlert> alerts = new Dictionary<int, FiredAlert>();
            Dictionary<string, Dictionary<string, string>> alertAssetDictionary = new Dictionary<string, Dictionary<string, string>>();

            int daysToSubtractFromBackup = GeneralSettingsBLL.GetBackupDayOffset(backupDayHour);

            TraceLog("\n");

            SavedReport savedReport = GetReportDataForConfig(alertConfig);

            try
            {
                AppServer.Security.SecurityManager.Instance.GetUser(alertConfig.UserName, alertConfig.RunAsUser);
            }
            catch (Exception ex)
            {
                logMessage = "Skipping " + alertConfig.AlertName + "\nUnable to authenticate username " + alertConfig.UserName + " associated with this alert.";
                TraceLog(logMessage);
                ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Serious, "AL03");
                Log.Error("Error to GetUser", ex);
                return;
            }

            //skip if null
            if (savedReport == null)
            {
                logMessage = "ERROR: no saved report found for alert configuration: " + alertConfig.AlertName + " alertconfig_id=" + alertConfig.AlertConfigId;
                TraceLog(logMessage);
                ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Critical, "AL03");
                return;
            }

            Entities.Reports.Report report = ReportBLL.GetReportById(savedReport.reportderivedtype_id);


            // Only these five report ids are accepted; any other report is logged with AL04 and
            // the configuration is skipped.
            Guid successBackupsReportGuid = new Guid("BB3B1BD7-1FD0-4f70-AF40-EBC3128687E2");
            Guid failedBackupsReportGuid = new Guid("A05F2AB2-34BF-477E-B772-64BC31001A2E");
            Guid backupServersReportGuid = new Guid("900149B2-D52A-48b3-A648-9A7010105044");
            Guid backupClientsReportGuid = new Guid("0FE83501-9F41-4113-9DB2-A473B7A332FB");
            Guid backupCenterReportGuid = new Guid("463FAF18-39D9-409B-A223-16F18B813FF9");

            //skip some reports
            if (report.GUID != failedBackupsReportGuid && report.GUID != successBackupsReportGuid && report.GUID != backupServersReportGuid && report.GUID != backupClientsReportGuid && report.GUID != backupCenterReportGuid)
            {
                logMessage = "Skipping unsupported report type: " + report.Name;
                TraceLog(logMessage);
                ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Serious, "AL04");
                return;
            }

            logMessage = "Report type is: " + report.Name;
            TraceLog(logMessage);
            ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Informational, "AL05");

            if (alertConfig.CalculationType == null)
            {
                logMessage = "Skipping \"" + alertConfig.AlertName + "\" since calculation type is not specified";
                TraceLog(logMessage);
                ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Serious, "AL06");
                return;
            }

            // Each supported calculation type sets exactly one of these flags: the two per-client
            // types, the asset-and-level type, the two per-asset types, and "total" for
            // per-server.
            bool is_client_calc = alertConfig.CalculationType == "consecutive_per_client" || alertConfig.CalculationType == "total_per_client";
            bool is_client_level_calc = alertConfig.CalculationType == "total_per_asset_per_level";
            bool is_asset_calc = alertConfig.CalculationType == "consecutive_per_asset" || alertConfig.CalculationType == "total_per_asset";
            bool is_server_calc = alertConfig.CalculationType == "total";

            //skip unsupported calcs
            if (alertConfig.CalculationType == null || !(is_client_calc || is_client_level_calc || is_asset_calc || is_server_calc))
            {
                // Any calculation type outside the six recognised names stops here with AL07
                // before any state is loaded.
                logMessage = "Skipping alert calculation for: " + alertConfig.AlertName + ".  " + alertConfig.CalculationType + " is not yet implemetned";
                TraceLog(logMessage);
                ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Serious, "AL07");
                return;
            }

            // Only 0 and -1 count as unset. The threshold is compared with >= further down, so a
            // count of 3 fires on the third failure, not the fourth.
            if (alertConfig.SignalIfMoreThanCount == 0 || alertConfig.SignalIfMoreThanCount == -1)
            {
                logMessage = "Skipping alert calculation for \"" + alertConfig.AlertName + "\" since a signal if more than count is not specified";
                TraceLog(logMessage);
                ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Serious, "AL08");
                return;
            }
            logMessage = "Starting alert calculation for: " + alertConfig.AlertName;
            TraceLog(logMessage);
            ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Informational, "AL09");

            logMessage = "Calculation type = " + alertConfig.CalculationType;
            TraceLog(logMessage);
            ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Informational, "AL10");

            List<AlertAssetState> states = AlertStateDAL.Instance.GetAlertAssetStatesForConfig(alertConfig.AlertConfigId);
            Dictionary<long, AlertStateBackups> backups = new Dictionary<long, AlertStateBackups>();
            List<AlertAssetStateBackup> alertBackups = AlertStateBackupDAL.Instance.GetAlertAssetStateBackupsForConfig(alertConfig.AlertConfigId);

            foreach (AlertAssetStateBackup alertBackup in alertBackups)
            {
                if (!backups.ContainsKey(alertBackup.AlertStateId))
                {
                    AlertStateBackups alertStateBackups = new AlertStateBackups();
                    alertStateBackups.AlertStateId = alertBackup.AlertStateId;
                    alertStateBackups.Backups = new Dictionary<long, AlertAssetStateBackup>();
                    backups.Add(alertBackup.AlertStateId, alertStateBackups);
                }

                if (!backups[alertBackup.AlertStateId].Backups.ContainsKey(alertBackup.BackupId))
                {
                    backups[alertBackup.AlertStateId].Backups.Add(alertBackup.BackupId, alertBackup);
                }
            }

            //Check for multiple asset/server/client based records in states
            Dictionary<int, AlertStateBackups> remove_from_backup__alert_backup_backups = new Dictionary<int, AlertStateBackups>();
            Dictionary<string, AlertAssetState> alert_assets = new Dictionary<string, AlertAssetState>();
            foreach (AlertAssetState state in states)
            {
                // Stored states are keyed the same way rows are keyed below: asset id, asset id
                // and level id joined by "_" (asset 12 and level 3 give "12_3"), client id, or
                // server id. Only the first stored state per key is kept.
                if (is_asset_calc)
                {
                    //only add 1 asset for consec asset based alerts since we actually filter query on this condition
                    if (!alert_assets.ContainsKey(state.AssetId.ToString()))
                        alert_assets.Add(state.AssetId.ToString(), state);
                }
                else if (is_client_level_calc)
                {
                    if (!alert_assets.ContainsKey(state.AssetId.ToString() + "_" + state.LevelId.ToString()))
                    {
                        alert_assets.Add(state.AssetId.ToString() + "_" + state.LevelId.ToString(), state);
                    }
                }
                else if (is_client_calc)
                {
                    //only add 1 client for consec client based alerts since we actually filter query on this condition
                    if (!alert_assets.ContainsKey(state.ClientId.ToString()))
                    {
                        alert_assets.Add(state.ClientId.ToString(), state);
                    }
                }
                else if (is_server_calc)
                {
                    logMessage = "Adding state for existing state: " + state.ServerId;
                    TraceLog(logMessage);
                    if (!alert_assets.ContainsKey(state.ServerId.ToString()))
                    {
                        alert_assets.Add(state.ServerId.ToString(), state);
                    }
                }
            }

            logMessage = String.Format("Found {0} alert states", states.Count);
            TraceLog(logMessage);
            ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Informational, "AL11");
            Dictionary<string, QueryCriteriaItem> criteria = savedReport.criteria;

            // Merges this configuration's extra alert criteria into the saved report's criteria
            // before they are logged and used for the query.
            criteria = Alerting.AlertConfigImpl.SetAdditionalAlertCriteria(criteria, alertConfig.AlertConfigId);
            #region - add criteria information to log in audit log
            // Logs each criterion as "Criteria: name - Values: " followed by every non-null value
            // and a dash, so ["A", null, "B"] logs "A-B-"; any error here is logged and the
            // calculation continues.
            try
            {
                logMessage = "Getting criteria values: " + alertConfig.AlertName;
                TraceLog(logMessage);
                ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Informational, "AL12");

                foreach (var criteria_item in criteria)
                {
                    logMessage = "Criteria: " + criteria_item.Key + " - Values: ";
                    for (int i = 0; i < criteria_item.Value.Values.Count; i++)
                    {
                        if (criteria_item.Value.Values[i] == null)
                            continue;
                        logMessage = logMessage + criteria_item.Value.Values[i].ToString() + "-";
                    }
                    TraceLog(logMessage);
                    ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Informational, "AL12");
                }
            }
            catch (Exception ex)
            {
                logMessage = "Error Getting criteria values for logging: " + alertConfig.AlertName;
                TraceLog(logMessage);
                ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Informational, "AL12");
                TraceLog(ex.ToString());
            }
            // Five or fewer criteria entries are treated as a failed criteria load and the
            // configuration is skipped; a null criteria dictionary does not stop here.
            if (criteria != null && criteria.Count() <= 5)
            {
                logMessage = "There was an error getting the report criteria: " + alertConfig.AlertName;
                TraceLog(logMessage);
                ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Informational, "AL12");
                return;
            }
            #endregion - add criteria information to log in audit log
            logMessage = "Getting report data for: " + alertConfig.AlertName;
            TraceLog(logMessage);
            ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Informational, "AL12");

            // Same blocking report call as on the consecutive-failures path; the stream layout
            // below is also the same.
            Stream reportDataStream = ReportBLL.GetReportDataStreamAsync(report.GUID, criteria, Guid.NewGuid(), AlertGenerationBLL.UnzonedClientsVisible(alertConfig), AlertGenerationBLL.GetReportSecurityContext(alertConfig), null, default(Common.Enums.EReportDataActionType), new string[] { "0", "" }).GetAwaiter().GetResult();

            int alert_state_id = -1;

            using (BinaryReader br = new BinaryReader(reportDataStream))
            {
                //get column metadata
                int colCount = br.ReadInt32();

                if (colCount <= 0)
                    throw new ApplicationException("colCount is zero");
                // One metadata byte per column is kept for ReadRecord, which decodes each row's
                // cells with it.
                byte[] metadata = br.ReadBytes(colCount);

                //get indices
                int ClientIdOrdinal = -1;
                int AssetIdOrdinal = -1;
                int StatusOrdinal = -1;
                int TimeOrdinal = -1;
                int ClientOrdinal = -1;
                int ServerDetailsOrdinal = -1;
                int JobDateTimeOrdinal = -1;
                int BackupIdOrdinal = -1;
                int ServerIdOrdinal = -1;
                int ServerOrdinal = -1;
                int LevelIdOrdinal = -1;
                int LevelOrdinal = -1;

                // Column names map to labels for worknote matching, while the switch below matches
                // only exact lowercased aliases.
                var columnNameToLabelMatches = GetColumnToLabelMatches(report.SharedMetadataXml);

                #region - Create list of columns to be matched with alert additional print fields from jsonb column
                // When alert is of type Add Column to ticket, and not configured correctly then it should populate error message in ticket telling us what column failed to properly add to worknotes
                var detailsForWorknotes = alertConfig.DetailsForWorknotes;
                var worknotesColumnNames = GetColumnsFromWorkNotesDetails(detailsForWorknotes);

                var jsonColumnMap = GetCustomIncidentFields(alertConfig); // stores setting on dropdown
                var customJsonColumnDict = new Dictionary<string, int>();  //store column name and ordinal number for processing
                var customColumnMap = new Dictionary<string, int>();  //store worknote column name and ordinal number

                #endregion

                // Unlike the consecutive-failures path, the time column here is the one named
                // "insertiontime", and job times come from each row's cells, not from a column
                // alias.
                for (int i = 0; i < colCount; i++)
                {
                    string colAlias = br.ReadString();
                    if (colAlias == "") colAlias = "Column " + (i + 1);
                    string colAliasLower = colAlias.ToLowerInvariant();
                    string columnLabel = columnNameToLabelMatches.ContainsKey(colAlias) ? columnNameToLabelMatches[colAlias] : colAlias;
                    if (worknotesColumnNames.ContainsKey(columnLabel))
                    {
                        string worknoteColumn = columnLabel;
                        worknoteColumn += string.IsNullOrEmpty(worknotesColumnNames[columnLabel]) ? string.Empty : "(" + worknotesColumnNames[columnLabel] + ")";
                        customColumnMap.Add(worknoteColumn, i);
                        worknotesColumnNames.Remove(columnLabel);
                    }
                    if (jsonColumnMap?.Count > 0 && jsonColumnMap.ContainsKey(colAliasLower))
                    {
                        customJsonColumnDict.Add(colAliasLower, i);   // Store custom fields to add to incident
                    }
                    switch (colAliasLower)
                    {
                        case "client_id": ClientIdOrdinal = i; break;
                        case "asset_id": AssetIdOrdinal = i; break;
                        case "status": StatusOrdinal = i; break;
                        case "insertiontime": TimeOrdinal = i; break;
                        case "client": ClientOrdinal = i; break;
                        case "target": ServerDetailsOrdinal = i; break;
                        case "jobdatetimelocal": JobDateTimeOrdinal = i; break;
                        case "backup_id": BackupIdOrdinal = i; break;
                        case "server_id": ServerIdOrdinal = i; break;
                        case "server": ServerOrdinal = i; break;
                        case "level_id": LevelIdOrdinal = i; break;
                        case "level": LevelOrdinal = i; break;
                    }
                }

                // Every column in this check must be present, or the configuration is logged with
                // AL13 and left without any state changes.
                if (ClientIdOrdinal == -1 || AssetIdOrdinal == -1 || StatusOrdinal == -1
                    || TimeOrdinal == -1 || ClientOrdinal == -1
                    || JobDateTimeOrdinal == -1 || BackupIdOrdinal == -1 || ServerIdOrdinal == -1
                    || ServerOrdinal == -1 || LevelOrdinal == -1)
                {
                    logMessage = "Invalid data set, some column(s) are missing from data set";
                    TraceLog(logMessage);
                    ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Serious, "AL13");
                    return;
                }

                object[] rowData;
                while (true)
                {
                    try
                    {
                        // Reads until EndOfStreamException; any other exception leaves the method
                        // before the states are saved.
                        rowData = ReportStream.ReadRecord(br, metadata);
                    }
                    catch (EndOfStreamException)
                    {
                        break;
                    }

                    //extract the data portions that are used below
                    int clientId = (int)rowData[ClientIdOrdinal];
                    int assetId = (int)rowData[AssetIdOrdinal];
                    // Each cast expects the exact boxed type: int ids, long backup_id, DateTime
                    // for insertion and job time, strings for names and status; a mismatch throws
                    // and ends the calculation.
                    int serverId = (int)rowData[ServerIdOrdinal];
                    string status = (string)rowData[StatusOrdinal];
                    DateTime insertion = (DateTime)rowData[TimeOrdinal];
                    string client_name = (string)rowData[ClientOrdinal];
                    string serverDetails = (string)rowData[ServerDetailsOrdinal];
                    DateTime jobDateTimeLocal = (DateTime)rowData[JobDateTimeOrdinal];
                    long backupId = (long)rowData[BackupIdOrdinal];
                    string serverName = (string)rowData[ServerOrdinal];
                    int levelId = (int)rowData[LevelIdOrdinal];
                    string levelName = (string)rowData[LevelOrdinal];

                    //here we calculate the consecutive alerts.
                    bool is_consecutive = alertConfig.CalculationType == "consecutive_per_asset" || alertConfig.CalculationType == "consecutive_per_client";
                    bool is_total = alertConfig.CalculationType == "total_per_asset" || alertConfig.CalculationType == "total_per_asset_per_level" || alertConfig.CalculationType == "total_per_client" || is_server_calc;

                    //ignore skipped records.
                    if ((status == "S" || string.IsNullOrEmpty(status)) && is_total)
                    {
                        continue;
                    }

                    // Exactly one flag is set, so one assignment replaces the "-1" default; the
                    // key must match the form used when stored states were loaded.
                    string primaryKey = "-1";
                    if (is_server_calc)
                        primaryKey = serverId.ToString();
                    if (is_asset_calc)
                        primaryKey = assetId.ToString();
                    if (is_client_level_calc)
                        primaryKey = assetId.ToString() + "_" + levelId.ToString();
                    if (is_client_calc)
                        primaryKey = clientId.ToString();

                    // Totals restart when a row falls on a new backup day. With a 6-hour offset, a
                    // last job at 23:00 shifts to 17:00 the same day and a row at 04:00 the next
                    // day shifts to 22:00 the earlier day, so there is no roll; a row at 07:00
                    // shifts to 01:00 and rolls.
                    bool backup_period_elapsed = false;

                    if (is_total && alert_assets.ContainsKey(primaryKey))
                    {
                        //calculate days elapsed since latest job in backup list
                        DateTime jobDate31 = alert_assets[primaryKey].LastJobDateTimeLocal.AddHours(-daysToSubtractFromBackup);

                        DateTime yestDate = jobDateTimeLocal.AddHours(-daysToSubtractFromBackup);
                        if (yestDate.Day != jobDate31.Day)
                        {
                            logMessage = "Rolling to next backup day for: " + alertConfig.AlertName;
                            TraceLog(logMessage);
                            ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Serious, "AL14");
                            backup_period_elapsed = true;
                        }
                    }
                    #region - Create list of worknote details to add to alert worknotes
                    // Builds this row's worknotes and custom fields the same way as the
                    // consecutive-failures path; here a missing column is written as its name,
                    // then " (display text)" if one is set, then the error message, with no colon
                    // between them.
                    string worknotes = "";
                    var backupData = new Dictionary<string, string>();
                    var jsonCustomFields = new Dictionary<string, string>();
                    foreach (var col in customColumnMap)
                    {
                        var value = rowData[col.Value] == null ? string.Empty : rowData[col.Value].ToString();
                        worknotes = worknotes + col.Key + ":" + value + Environment.NewLine;
                        backupData.Add(col.Key, value);
                    }
                    foreach (var col in customJsonColumnDict)
                    {
                        var value = rowData[col.Value] == null ? string.Empty : rowData[col.Value].ToString();
                        if (!string.IsNullOrEmpty(value) && jsonColumnMap.TryGetValue(col.Key, out var customKeyColumn))
                        {
                            value = GetCustomFieldValue(alertConfig, customKeyColumn, value);
                            jsonCustomFields.Add(customKeyColumn, value ?? "");
                        }
                    }
                    foreach (var missingcol in worknotesColumnNames)
                    {
                        var col = missingcol.Key;
                        col += string.IsNullOrEmpty(missingcol.Value) ? string.Empty : $" ({missingcol.Value})";
                        var errorMessage = string.Format("Column: {0} is not in report associated with Selrifen Alert: {1}. Add this column to report to see value in Incident", col, alertConfig.AlertName);
                        worknotes = worknotes + col +errorMessage + Environment.NewLine;
                        Log.Error(errorMessage);
                    }
                    #endregion
                    #region - Append new record
                    if (alert_assets.ContainsKey(primaryKey))
                    {
                        #region - Update record

                        //record history of consecutive failures, number of successes since last fail,  and type of failure
                        if (status == "S" && is_consecutive)
                        {
                            alert_assets[primaryKey].ConsecutiveFailures = 0;
                            alert_assets[primaryKey].ConsecutiveSuccesses++;

                            if (alert_assets[primaryKey].ConsecutiveSuccesses < 2)
                            {
                                AddBackupToAlertBackupDictionary(ref backups, alert_assets[primaryKey].AlertStateId, backupId, status);
                            }

                        }
                        else if (is_total && backup_period_elapsed)
                        {
                            alert_assets[primaryKey].Signaled = false;

                            alert_assets[primaryKey].ConsecutiveFailures = (status == "F" || status == "P") ? 1 : 0;
                            alert_assets[primaryKey].ConsecutiveSuccesses = (status == "S") ? 1 : 0;
                            RemoveBackupsFromBackupDictionary(ref backups, alert_assets[primaryKey].AlertStateId);

                            if (status == "F" || status == "P")
                            {
                                AddBackupToAlertBackupDictionary(ref backups, alert_assets[primaryKey].AlertStateId, backupId, status);
                            }
                        }
                        else if (status == "F" || status == "P")
                        {
                            if (alert_assets[primaryKey].ConsecutiveSuccesses > 0 && is_consecutive)
                            {
                                RemoveBackupsFromBackupDictionary(ref backups, alert_assets[primaryKey].AlertStateId);
                                alert_assets[primaryKey].Signaled = false;
                            }
                            alert_assets[primaryKey].ConsecutiveFailures++;
                            alert_assets[primaryKey].ConsecutiveSuccesses = 0; // Reset successes       
                            AddBackupToAlertBackupDictionary(ref backups, alert_assets[primaryKey].AlertStateId, backupId, status);
                        }

                        // A row inserted at or after the state's latest insertion time unsignals
                        // the state, so newer data can fire again once the threshold is met; an
                        // older row leaves Signaled as it is.
                        if (insertion >= alert_assets[primaryKey].LatestInsertionTime)
                        {
                            alert_assets[primaryKey].LatestInsertionTime = insertion;
                            alert_assets[primaryKey].Signaled = false;
                        }
                        // The last job time is taken from every row, whether or not the row is
                        // newer, and it is the base for the next row's backup-day comparison.
                        alert_assets[primaryKey].LastJobDateTimeLocal = jobDateTimeLocal;
                        alert_assets[primaryKey].Worknotes += worknotes + "\n";

                        if (alert_assets[primaryKey].BackupJob == null) alert_assets[primaryKey].BackupJob = new List<AlertAssetStateBackupDetail>();
                        alert_assets[primaryKey].BackupJob.Add(new AlertAssetStateBackupDetail { BackupId = backupId, ServerName = serverName, ClientName = client_name, TargetName = serverDetails, LevelName = levelName, JobDateTime = jobDateTimeLocal.ToString(), BackupData = backupData, JsonCustomFields = jsonCustomFields });

                        #endregion
                    }
                    else
                    {
                        //New entry, add values

                        AlertAssetState state = new AlertAssetState();
                        // A new state keeps only the ids that form its key, and sets the others to
                        // 0; ServerId is kept in every case. Its counters start from the first
                        // row's status, and the first row's backup is always added, whatever its
                        // status.
                        state.AlertStateId = alert_state_id--;
                        state.AlertConfigId = alertConfig.AlertConfigId;
                        if (is_asset_calc || is_client_level_calc) state.AssetId = assetId; else state.AssetId = 0;
                        if (is_asset_calc || is_client_calc || is_client_level_calc) state.ClientId = clientId; else state.ClientId = 0;
                        if (is_client_level_calc) state.LevelId = levelId; else state.LevelId = 0;
                        state.ServerId = serverId;
                        state.Signaled = false;
                        state.LatestInsertionTime = insertion;
                        state.LastJobDateTimeLocal = jobDateTimeLocal;
                        state.ConsecutiveFailures = (status == "F" || status == "P") ? 1 : 0;
                        state.ConsecutiveSuccesses = (status == "S") ? 1 : 0;
                        state.Worknotes = worknotes;
                        state.BackupJob = new List<AlertAssetStateBackupDetail>();
                        state.BackupJob.Add(new AlertAssetStateBackupDetail { BackupId = backupId, ServerName = serverName, ClientName = client_name, TargetName = serverDetails, LevelName = levelName, JobDateTime = jobDateTimeLocal.ToString(), BackupData = backupData, JsonCustomFields = jsonCustomFields });

                        alert_assets.Add(primaryKey, state);
                        AddBackupToAlertBackupDictionary(ref backups, state.AlertStateId, backupId, status);
                    }

                    // Example: with SignalIfMoreThanCount 3, an unsignaled state fires when its
                    // ConsecutiveFailures reaches 3; a second firing for the same state in this
                    // pass updates the existing alert instead of creating another.
                    if (alert_assets[primaryKey].Signaled == false && alert_assets[primaryKey].ConsecutiveFailures >= alertConfig.SignalIfMoreThanCount)
                    {
                        //create alert or update existing alert
                        if (alerts.ContainsKey(alert_assets[primaryKey].AlertStateId))
                        {
                            alerts[alert_assets[primaryKey].AlertStateId].AlertDate = DateTime.Now;
                            alerts[alert_assets[primaryKey].AlertStateId].ResultCount = alert_assets[primaryKey].ConsecutiveFailures;
                        }
                        else
                        {
                            // The client-level calculation passes no matching flag, so its title
                            // names only the server, as the server calculation's does; asset and
                            // client calculations name the client too.
                            alerts.Add(alert_assets[primaryKey].AlertStateId, CreateNewAlert(alert_assets[primaryKey], alertConfig, serverName, client_name, new_alert_id--, is_server_calc, is_client_calc, is_asset_calc));

                            // The entity name shown in the incident depends on the key: client
                            // name, the target column, the target followed by a space and the
                            // level name, or the server name.
                            if (is_client_calc)
                            {
                                alertAssetDictionary.Add(alert_assets[primaryKey].AlertStateId.ToString(), new Dictionary<string, string> { { "entityid", primaryKey.ToString() }, { "entityname", client_name } });
                            }
                            else if (is_asset_calc)
                            {
                                alertAssetDictionary.Add(alert_assets[primaryKey].AlertStateId.ToString(), new Dictionary<string, string> { { "entityid", primaryKey.ToString() }, { "entityname", serverDetails } });
                            }
                            else if (is_client_level_calc)
                            {
                                alertAssetDictionary.Add(alert_assets[primaryKey].AlertStateId.ToString(), new Dictionary<string, string> { { "entityid", primaryKey.ToString() }, { "entityname", serverDetails + (" " + levelName) } });
                            }
                            else
                            {
                                alertAssetDictionary.Add(alert_assets[primaryKey].AlertStateId.ToString(), new Dictionary<string, string> { { "entityid", primaryKey.ToString() }, { "entityname", serverName } });

                            }
                        }

                        //correct the backups associated with the new alert

                        if (backups.ContainsKey(alert_assets[primaryKey].AlertStateId))
                        {
                            // Moves the state's backup group into the fired-alert set and stamps
                            // it with the alert id; removing first keeps the Add from failing when
                            // the state fires again in this pass.
                            remove_from_backup__alert_backup_backups.Remove(alert_assets[primaryKey].AlertStateId);
                            var tmp_backup = backups[alert_assets[primaryKey].AlertStateId];
                            tmp_backup.AlertId = alerts[alert_assets[primaryKey].AlertStateId].AlertId;
                            remove_from_backup__alert_backup_backups.Add(alert_assets[primaryKey].AlertStateId, tmp_backup);
                            backups.Remove(alert_assets[primaryKey].AlertStateId);

                        }

                        alert_assets[primaryKey].Signaled = true;   //ensure we will not recalculate this collection grouping past signaled
                    }
                    #endregion
                }
            }
            // Save results to DB
            List<NewAlertState> newAlertStates = NewAlertStateDAL.Instance.SetAlertAssetStates(alert_assets, backups);

            // Swaps temporary ids for stored ids exactly as on the consecutive-failures path; the
            // alerts dictionary keeps the temporary keys used by the lookups below.
            foreach (var newAlertState in newAlertStates)
            {
                if (alerts.ContainsKey(newAlertState.AlertStateIdNeg))
                {
                    alerts[newAlertState.AlertStateIdNeg].AlertStateId = newAlertState.AlertStateIdPos;
                }
                if (alertAssetDictionary.ContainsKey(newAlertState.AlertStateIdNeg.ToString()))
                {
                    alertAssetDictionary[newAlertState.AlertStateIdNeg.ToString()].Add("alertstateid", newAlertState.AlertStateIdPos.ToString());
                }
            }

            // Errors for backups in the fired-alert groups only, keyed by state id; the all-status
            // lookup fetched below is merged into this per state.
            Dictionary<int, List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo>> removeFromBackupIdMessageAndCodeDictionary = BackupErrorMessageAndCodeDAL.GetErrorMessagesAndCodesForBackups(criteria, remove_from_backup__alert_backup_backups);

            AlertGenerationBLL.SetFiredAlerts(alerts, remove_from_backup__alert_backup_backups);

            TicketingIncidentBLL createIncidents = new TicketingIncidentBLL();
            bool generateIncidentFailure = false;
            FiredAlert failedAlert = null;
            Dictionary<string, List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo>> alert_assets_backup_error_messagecodes = new Dictionary<string, List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo>>();
            // Create ticket for just now created alert
            if(alerts?.Count > 0)
                alert_assets_backup_error_messagecodes = BackupErrorMessageAndCodeDAL.GetErrorMessagesAndCodesForBackups(criteria, alert_assets);

            // Ticket processing runs unguarded for each alert, while the email and incident steps
            // are wrapped, so their failures are only logged and recorded.
            foreach (KeyValuePair<int, FiredAlert> item in alerts)
            {
                int lookUpAlertStateId = item.Key;
                FiredAlert alert = item.Value;

                TicketCalculationBLL.ProcessTicket(alert, alertConfig);

                if (alertConfig.GenerateEmail())
                {
                    TryAction(() => EmailAlert(alert, alertConfig, alertConfigType, false), $"Unable to EmailAlert for alert config {alertConfig.AlertName}");
                }

                if (alertConfig.GenerateIncidents())
                {
                    // Match incident back to backup failure alert by entity id, since entity names may repeat.
                    var alertEntityId = alertAssetDictionary[lookUpAlertStateId.ToString()]["entityid"];
                    var entityName = alertAssetDictionary[lookUpAlertStateId.ToString()]["entityname"];
                    // Preserve 'new' alert id post update in alertState
                    int lookUpAlert_State_Id = alert_assets[alertEntityId].AlertStateId;
                    // The state in alert_assets still has its temporary id, so when it is negative
                    // the stored id saved under "alertstateid" is used instead.
                    if (lookUpAlert_State_Id <0 && alertAssetDictionary.ContainsKey(lookUpAlertStateId.ToString()) && alertAssetDictionary[lookUpAlertStateId.ToString()].ContainsKey("alertstateid"))
                    {
                        //Use new alert id
                        lookUpAlert_State_Id = int.Parse(alertAssetDictionary[lookUpAlertStateId.ToString()]["alertstateid"]);
                    }
                    // Here, unlike the consecutive-failures path, the all-status errors are merged
                    // only when the state has a fired-backup error list; otherwise the incident
                    // gets an empty list.
                    List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo> alertBackupErrorMessageCodes = new List<BackupErrorMessageAndCodeDAL.BackupJobErrorInfo>();
                    // The Key in "removeFromBackupIdMessageAndCodeDictionary" dictionary is a "baseInfo.AlertStateId" (a_state_id) this make sure that job error code/message are only including Failed/Missed jobs.
                    if (removeFromBackupIdMessageAndCodeDictionary.ContainsKey(lookUpAlertStateId))
                    {
                        alertBackupErrorMessageCodes = removeFromBackupIdMessageAndCodeDictionary[lookUpAlertStateId];
                        // Adding the job error code/message from the dictionary 'alert_assets_backup_error_messagecodes'(includes all status). This make sure that latest job status error code is included.
                        if (alert_assets_backup_error_messagecodes.ContainsKey(alertEntityId)) alertBackupErrorMessageCodes.AddRange(alert_assets_backup_error_messagecodes[alertEntityId]);
                        alertBackupErrorMessageCodes = alertBackupErrorMessageCodes.Distinct().ToList();
                    }
                    Exception exception = null;
                    AlertAssetState alertState = alert_assets[alertEntityId];
                    // With the queue flag set, a failed creation is also queued before it is
                    // logged, and the queue is replayed at the end of this method.
                    if (ConfigParamBLL.GetConfigFlagViaCache(UseQueueInTicketingIntegration))
                    {
                        exception = TryActionWitExceptionAction(() => createIncidents.CreateOrUpdateIncidents(alertState, entityName, alertConfig, lookUpAlert_State_Id, alertBackupErrorMessageCodes), () => TicketingIncidentBLL.AddTicketErrorQueue(lookUpAlert_State_Id, entityName, alertConfig.AlertConfigId, alertBackupErrorMessageCodes), $"Unable to generate incident for alert on {entityName}. Failed with error");
                    }
                    else
                    {
                        exception = TryAction(() => createIncidents.CreateOrUpdateIncidents(alertState, entityName, alertConfig, lookUpAlert_State_Id, alertBackupErrorMessageCodes), $"Unable to generate incident for alert on {entityName}. Failed with error");
                    }
                    // On failure every detached backup id for this state is appended to its job
                    // list, and the failure is then recorded against the state; failedAlert keeps
                    // the last alert that failed.
                    if (exception != null)
                    {
                        if (alertState.BackupJob == null) alertState.BackupJob = new List<AlertAssetStateBackupDetail>();
                        foreach (KeyValuePair<long, AlertAssetStateBackup> backupitem in remove_from_backup__alert_backup_backups[lookUpAlertStateId].Backups)
                        {
                            alertState.BackupJob.Add(new AlertAssetStateBackupDetail { BackupId = backupitem.Value.BackupId });
                        }
                        createIncidents.AddIncidentFailed(alertState, exception);
                        generateIncidentFailure = true;
                        failedAlert = item.Value;
                    }
                }
            }
            // A single summary message is logged per configuration, and the optional email uses
            // the last failed alert and the message built from the ticketing instance.
            if (generateIncidentFailure && alertConfig.GenerateIncidents())
            {
                int instance_id = (int)alertConfig.SnowInstanceId;
                string emailMessage = GetEmailMessageForFailedOpeningTicketing(instance_id);
                TraceLog(emailMessage);
                ActivityLog.AddActivityLog(emailMessage, request_id, ActivityLog.LevelCode.Serious, "AL15");
                if (alertConfig.EmailWhenOpenTicketFails)
                    EmailAlert(failedAlert,  alertConfig, alertConfigType, generateIncidentFailure, emailMessage);
            }

            if (ConfigParamBLL.GetConfigFlagViaCache(UseQueueInTicketingIntegration))
            {
                string msg = string.Format("Unable to generate incident from queue alert {0}. Failed with error", alertConfig.AlertConfigId);
                TryAction(() => TicketingIncidentBLL.CreateIncidentsFromErrorQueue(alertConfig), msg);
            }
        }

        /// <summary>
        /// Only custom-integration instances change the value. A "timestamp" format (any letter
        /// case) rewrites a value that parses under the current culture as yyyy-MM-ddTHH:mm:ss, and
        /// a non-blank label wraps it as label, space, value, space: label "Due" and value "5" give
        /// "Due 5 ". Otherwise the value comes back as given.
        /// </summary>
        private static string GetCustomFieldValue(AlertConfig alertConfig, string jsonColumnName, string columnValue)
        {
            var customField = GetCustomFieldByFieldName(alertConfig, jsonColumnName);
            if (customField != null)
            {
                if (!string.IsNullOrEmpty(customField.JsonDateFormat) && DateTime.TryParse(columnValue, out var dateTimeValue) && customField.JsonDateFormat.Equals("timestamp", StringComparison.InvariantCultureIgnoreCase))
                {
                    columnValue = dateTimeValue.ToString("yyyy-MM-ddTHH:mm:ss");
                }
                if (!string.IsNullOrWhiteSpace(customField.FieldLabel))
                {
                    columnValue = customField.FieldLabel + " " + columnValue + " ";
                }
            }

            return columnValue;
        }

        /// <summary>
        /// Any failure in the lookup, including a null instance, swaps the message for a generic
        /// one, so this method does not throw.
        /// </summary>
        public static string GetEmailMessageForFailedOpeningTicketing(int instanceId)
        {
            string ret_val = "There was an error opening an incident in the ";
            try
            {
                var instance = TicketingInstanceApiDAL.Instance.GetTicketingInstanceById(instanceId);
                ret_val += "ticketing instance: " + instance.InstanceName + " - Instance name: " + instance.DisplayName;
            }
            catch
            {
                ret_val = "There was an error opening an incident in the ticketing system.";
            }
            return ret_val;
        }

        /// <summary>
        /// Alert TryAction  
        /// </summary>
        private static Exception TryAction(Action method, string errorMessage)
        {
            // Returns null on success and the caught exception otherwise; the exception is logged
            // and not rethrown, so callers test the result for null to record a failure.
            try
            {
                method();
                return null;
            }
            catch (Exception ex)
            {
                Log.Error(errorMessage, ex);
                return ex;
            }
        }
        /// <summary>
        /// Alert TryAction with Exception action
        /// </summary>
        private static Exception TryActionWitExceptionAction(Action method, Action exceptionAction, string errorMessage)
        {
            // exceptionAction runs inside the catch before logging; if it throws, that exception
            // leaves the method and the original one is not logged.
            try
            {
                method();
                return null;
            }
            catch (Exception ex)
            {
                exceptionAction();
                Log.Error(errorMessage, ex);
                return ex;
            }
        }
        /// <summary>
        /// Entry point for one run: reads the backup-day boundary hour once, then calculates every
        /// active configuration in list order with one shared alert-id counter.
        /// </summary>
        public static void CalculateAlerts(int request_id, string commandtype)
        {
            int backupDayHour = GeneralSettingsBLL.GetBackupDateBoundaryHour();
            List<AlertConfig> alertConfigs = AlertConfigDAL.Instance.GetAllActiveAlertConfigs();
            string logMessage = "";
            // Starts at -1 and is only decremented by the calculators, so in-memory alert ids stay
            // distinct across all configurations in a run.
            int newAlertId = -1;

            if (alertConfigs.Count == 0)
            {
                logMessage = "Alert calculation found no alert configurations.";
                TraceLog(logMessage);
                ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Serious, "AL01");
                return;
            }

            logMessage = "Alert calculation found " + alertConfigs.Count.ToString() + " alert configurations.";
            TraceLog(logMessage);
            ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Informational, "AL02");

            //foreach alertconfig
            foreach (AlertConfig alertConfig1 in alertConfigs)
            {
                // Incident status is refreshed before the configuration is calculated, for
                // instances that allow closing incidents; a refresh failure is logged and the
                // calculation still runs.
                if (alertConfig1.GenerateIncidents() && alertConfig1.SnowInstanceId != null)
                {
                    int instanceId = alertConfig1.SnowInstanceId.Value;
                    TicketingInstanceApiConnection instance = TicketingInstanceApiDAL.Instance.GetTicketingInstanceById(instanceId);
                    if (instance.AllowCloseIncident)
                    {
                        try
                        {
                            logMessage = "Updating Incident Status and autoclosing incidents for instance associated with this alert.";
                            TraceLog(logMessage);
                            ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Informational, "AL02");
                            TicketingIncidentBLL.PullAllIncidentUpdateInfo(instanceId);
                        }
                        catch (Exception e)
                        {
                            logMessage = "Skipping " + alertConfig1.AlertName + "\nUnable to update incident status for instance associated with this alert.";
                            TraceLog(logMessage);
                            ActivityLog.AddActivityLog(logMessage, request_id, ActivityLog.LevelCode.Serious, "AL02");
                            Log.Error(logMessage, e);
                        }
                    }
                }
                CalculateAlertForConfiguration(request_id, backupDayHour, alertConfig1, commandtype, ref newAlertId);
            }
        }

        /// <summary>
        /// Returns the instance's custom field map only for a custom-integration ticketing
        /// instance; otherwise it returns an empty, case-insensitive map, so callers can test
        /// Count.
        /// </summary>
        private static Dictionary<string, string> GetCustomIncidentFields(AlertConfig alert)
        {
            var res = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            if (alert.SnowInstanceId != null)
            {
                var instanceSettings = TicketingIncidentBLL.GetTicketingInstanceById(alert.SnowInstanceId.Value);
                if (instanceSettings.IsCustomIntegration())
                {
                    return instanceSettings.GetCustomFields();
                }
            }
            return res;
        }

        /// <summary>
        /// Returns null when the configuration has no ticketing instance or the instance is not a
        /// custom integration, and GetCustomFieldValue then leaves the value unchanged.
        /// </summary>
        private static TicketingInstance_CustomField GetCustomFieldByFieldName(AlertConfig alert, string fieldName)
        {
            if (alert.SnowInstanceId != null)
            {
                var instanceSettings = TicketingIncidentBLL.GetTicketingInstanceById(alert.SnowInstanceId.Value);
                if (instanceSettings.IsCustomIntegration())
                {
                    return instanceSettings.GetCustomFieldByFieldName(fieldName);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads worknote columns from XML whose "doc" root may sit in the "DetailsForWorknotes"
        /// namespace or in none; each child supplies a selrifenName element as key and an optional
        /// displayText element as value. Text that is empty or does not start with "&lt;" yields an
        /// empty map, a repeated key keeps its first value, and a missing displayText gives a null
        /// value.
        /// </summary>
        private static Dictionary<string, string> GetColumnsFromWorkNotesDetails(string detailsForWorknotes)
        {
            var res = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

            if (string.IsNullOrEmpty(detailsForWorknotes) || !detailsForWorknotes.TrimStart().StartsWith("<"))
            {
                return res;
            }
            try
            {
                var doc = XDocument.Parse(detailsForWorknotes);// Is xml
                XNamespace ns = "DetailsForWorknotes";

                // A document without a "doc" root leaves container null; the exception that
                // follows is caught and an empty map is returned.
                var container = doc.Element(ns + "doc") ?? doc.Element("doc");
                var lst = container.Elements();
                foreach (var item in lst)
                {
                    var keyElement = item.Element(ns + "selrifenName") ?? item.Element("selrifenName");
                    var valueElement = item.Element(ns + "displayText") ?? item.Element("displayText");
                    var value = valueElement?.Value.Trim();
                    // An item without a selrifenName element throws here; the catch then returns
                    // only the columns read so far.
                    var key = keyElement.Value.Trim();

                    if (!res.ContainsKey(key))
                    {
                        res.Add(key, value);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Parsing worknotes detail error: " + ex);
            }

            return res;
        }


        /// <summary>
        /// Finds the first AdditionalSettings/ColumnsSettings node anywhere in the metadata and
        /// maps each Column's name attribute to its label attribute, or to the name when no label
        /// is set. A missing node or a repeated name throws, and the catch returns the pairs read
        /// so far.
        /// </summary>
        private static Dictionary<string, string> GetColumnToLabelMatches(string columnMetadataXml)
        {
            var res = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

            if (string.IsNullOrEmpty(columnMetadataXml))
                return res;

            try
            {
                XElement columnMetadataDoc = XElement.Parse(columnMetadataXml);
                var columnSettingsNode = columnMetadataDoc.XPathSelectElement("//AdditionalSettings/ColumnsSettings");

                foreach (var column in columnSettingsNode.XPathSelectElements("Column"))
                {
                    string name = Utils.GetAttrValue(column, "name");
                    string val = Utils.GetAttrValue(column, "label") ?? name;
                    res.Add(name, val);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Parsing column settings metadata error: " + ex);
            }

            return res;
        }
    }
}
