/*
 * Turns failed data-collection requests found in a saved report into a stored alert and, when the
 * alert's configuration asks for it, into ticketing incidents. CalculateAlert fixes a time window
 * and writes it into the saved report's criteria. It then reads the returned binary report stream
 * through ProcessSavedReportData, which collects failed request ids into the alert object made in
 * the constructor, and it stops unless enough ids were found. Otherwise it persists the window end
 * as the next run's start, saves the alert as XML, and hands the matching incident rows to
 * CreateIncident, which updates a server's active incident or opens a new one. Email is sent only
 * when processing an incident row throws and the config asks for it.
 */
using System;
using BLL.Config;
using BLL.Mailing;
using BLL.TicketingApi;
using Selrifen.Ticketing;
using Common;
using Common.AsyncCallbackProcessor;
using DAL;
using DAL.TicketingAPIDAL;
using Entities;
using Entities.TicketingSystem;
using TimeZone = Entities.TimeZone;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.LicenseTypes;

namespace BLL.Alerting
{
    /// <summary>
    /// Alert configuration for data collection failures
    /// </summary>
    public class DataCollectionFailuresAlertConfig : AlertConfigImpl
    {
        /// <summary>
        /// Used only to tag the activity-log entries written while creating incidents or reporting
        /// email failures.
        /// </summary>
        private readonly int _requestId;

        #region Constructors


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="originalAlertConfig">original alert config</param>
        /// <param name="requestId">request id</param>
        public DataCollectionFailuresAlertConfig(AlertConfig originalAlertConfig, int requestId)
          : base(originalAlertConfig)
        {
            this._requestId = requestId;
            // Each key is later used to index every report record, so its -1 must be replaced by a
            // real column position before records are read; a leftover -1 would make rec[-1]
            // throw.
            ColumnIndexes = new Dictionary<string, int>
                                    {
                                        {"requestid", - 1},
                                        {"serverid", - 1}, 
                                        {"operation type", -1},
                                        {"status", -1},
                                        {"last error", - 1},
                                        {"finished", - 1},
                                        {"commandtype", -1},
                                        {"starttimeutc", -1},
                                        {"server name", -1}
                                    };

            // This one object collects the failed request ids; GetAlert returns it and
            // CalculateAlert casts it back to AlertDataCollectionImpl.
            currentAlert = new AlertDataCollectionImpl(this);
        }

        #endregion



        /// <summary>
        /// Update criteria set:
        /// AlertConfigId, DateRangeType, FromDatetime, ToDatetime,
        /// DataCollectionAlerting (1) and TimeZone
        /// </summary>
        /// <returns>updated criteria</returns>
        private Dictionary<string, QueryCriteriaItem> UpdateCriteriaSet()
        {
            Dictionary<string, QueryCriteriaItem> criteria;
            DateTime fromLocal;
            DateTime toLocal;

            criteria = getSavedReport().criteria;
            fromLocal = AlertStartUtc;
            // Both bounds are read from fields that FindAlertStartDateUtc and FindAlertEndDateUtc
            // set, so those must run first, as CalculateAlert does.
            toLocal = AlertEndUtc;

            AlertConfigImpl.SetCriteria(criteria, "AlertConfigId", AlertConfigId);
            AlertConfigImpl.SetCriteria(criteria, "DateRangeType", "Custom");
            AlertConfigImpl.SetCriteria(criteria, "FromDatetime", fromLocal);
            //-1 tick so to not include date of the latest event found
            AlertConfigImpl.SetCriteria(criteria, "ToDatetime", toLocal.AddTicks(-1));
            AlertConfigImpl.SetCriteria(criteria, "AlertConfigId", AlertConfigId);
            AlertConfigImpl.SetCriteria(criteria, "DataCollectionAlerting", 1);
            AlertConfigImpl.SetCriteria(criteria, "TimeZone", 76);

            return criteria;
        }

        #region AlertConfig abstract stuff

        /// <summary>
        /// Calculate is complete alert
        /// </summary>
        /// <returns>complete or not</returns>
        public override bool CalculateAlert()
        {
            Stream _savedReportData;
            AlertDataCollectionImpl _currentAlert;

            Log.Info("Starting alert data collection calculation for: " + AlertName);
            Log.Info("Calculation type = " + CalculationType);

            // The window must be fixed here, before UpdateCriteriaSet reads AlertStartUtc and
            // AlertEndUtc into the report criteria.
            FindAlertStartDateUtc();
            FindAlertEndDateUtc();

            //load saved report got from general settings
            //with available alert criteria class
            _savedReportData = getSavedReportData(UpdateCriteriaSet());

            // The using block inside disposes its BinaryReader, which by default closes this
            // stream as well, so the stream is spent after this call.
            ProcessSavedReportData(_savedReportData);

            // The alert fires once the collected id count is at least SignalIfMoreThanCount: with
            // a setting of 3, three ids go on and two return false. The early return also leaves
            // LatestCompletiondateUtc as it was, so the next run scans again from the same start.
            _currentAlert = (AlertDataCollectionImpl)currentAlert;

             //if number of failed requests is less than signals number then
               //exit
            if (_currentAlert.RequestIds.Count < SignalIfMoreThanCount)
                return false;

            //update alert config with latest completion date
            SetLatestCompletionDate();

            // This is set before buildXMLPresentation runs, so that call sees the window end on
            // the alert.
            _currentAlert.InsertionTimeUtc = AlertEndUtc;
            string alertPresentation = _currentAlert.buildXMLPresentation();

            Log.Info("Alert XML presentation: " + alertPresentation);

            // The returned id is stored in both fields, and incident creation below is gated on it
            // being positive.
            _currentAlert.AlertId = _currentAlert.AlertDataCollectionId = AlertsDAL.Instance.AddDataCollectionAlert(alertPresentation);

            Log.Info("AlertId: " + _currentAlert.AlertId);

            AlertConfig alert = _currentAlert.GetAlertConfig();

            // Incident work happens only when the alert was saved with a positive id, its config
            // is found and GenerateIncidents() is true; the rows are then fetched by the new alert
            // id.
            if (_currentAlert != null && _currentAlert.AlertDataCollectionId > 0 && alert != null && alert.GenerateIncidents())
            {
                var incidentsData = IncidentDataCollectionAlertDAL.Instance.GetIncidentDataCollectionAlertByAlertDCId(_currentAlert.AlertDataCollectionId);

                // A null list and an empty list both fail the ?.Count > 0 test, so either one only
                // logs a warning.
                if (incidentsData?.Count > 0)
                    CreateIncident(alert, incidentsData);
                else
                    Log.Warn(string.Format("No data found for AlertId: {0}", _currentAlert.AlertId));
            }


            return true;
        }


        private void CreateIncident(AlertConfig alert, List<IncidentDataCollectionAlert> incidentsData)
        {
            // The ticketing instance is looked up by the alert's SnowInstanceId, so that value
            // must be set whenever GenerateIncidents() is true.
            var dbInstanceIOD = TicketingInstanceApiDAL.Instance.GetTicketingInstanceById(alert.SnowInstanceId.Value);
            var incidents = 0;
            ActivityLog.AddActivityLog("Creating Incidents for Data Collection Failures", _requestId, ActivityLog.LevelCode.Verbose, "AL14");
            var incidentsByServerList = TicketingIncidentDAL.Instance.GetActiveIncidentsForDataCollectionAlerts(alert.AlertConfigId, dbInstanceIOD.InstanceId.Value);
            var incidentEntityList = IncidentEntityDAL.Instance.GetIncidentEntitiesForDataCollection(alert.AlertConfigId, dbInstanceIOD.InstanceId.Value);
            // Maps each server id to that server's currently active incident, so a server with an
            // open incident gets an update rather than a second incident.
            var incidentDictionary = new Dictionary<int, TicketingIncident>();
            if (incidentsByServerList != null && incidentsByServerList.Count() > 0)
            {
                foreach (var entity in incidentEntityList)
                {
                    // The first entity found for a server wins, but only if its incident is in the
                    // active list. For example, with two entities for server 5 pointing to
                    // incidents 10 and 11, incident 10 is kept if it is active, else 11 if that
                    // one is.
                    if (!incidentDictionary.ContainsKey(entity.ServerId.Value) && incidentsByServerList.Exists(x => x.Id == entity.IncidentId))
                    {
                        incidentDictionary.Add(entity.ServerId.Value, incidentsByServerList.Where(x => x.Id == entity.IncidentId).FirstOrDefault());
                    }
                }
            }
            foreach (var incidentData in incidentsData)
            {
                var desc = string.Empty;
                // This is true when an active incident is already mapped for this server, and it
                // is what selects the update path below.
                var shouldOpenIncident = incidentDictionary.ContainsKey(incidentData.ServerId);
                try
                {
                    var duration = "0";
                    var finished = incidentData.DataCollectionFinished;
                    var started = incidentData.DataCollectionStarted;
                    // The duration is taken before the start time alone is converted below, so
                    // both operands are still in the same zone. Over one minute it is shown in
                    // minutes, else in seconds: 90 seconds gives "1.5 minutes.", and exactly 60
                    // gives "60 seconds.".
                    var timeDiff = incidentData.DataCollectionFinished - incidentData.DataCollectionStarted;
                    if (timeDiff.TotalMinutes > 1)
                        duration = string.Format("{0} minutes.", timeDiff.TotalMinutes);
                    else
                        duration = string.Format("{0} seconds.", timeDiff.TotalSeconds);

                    TimeZone tz = TimeZoneBLL.GetTimeZoneByServerId(incidentData.ServerId);
                    TimeZoneInfo tzInfo = TimeZoneBLL.GetTimeZoneInfoById(tz.Id);
                    // This overwrites the row's start time with the server-local time. The
                    // description reads it, and the same row is later saved with its incident id.
                    incidentData.DataCollectionStarted = TimeZoneInfo.ConvertTimeFromUtc(incidentData.DataCollectionStarted, tzInfo);

                    var serverName = incidentData.ServerName;
                    desc = "Alert Name: " + alert.AlertName + "\nBackup Server Name: " + serverName + "\n" +
                        string.Format("Data Collection Start Time: {0}\n", incidentData?.DataCollectionStarted)
                           + "Data Collection update type: " + incidentData.CommandType + "\nDuration of data collection: " + duration + " \nReason for failure: " +
                           incidentData.ErrorMessage + "\n";

                    Log.Info(string.Format("Generating Incident for AlertId: {0} - Backup Server Name: {1} ", alert.AlertConfigId, serverName));
                    TicketingIncident newIncident = null;
                    incidentDictionary.TryGetValue(incidentData.ServerId, out newIncident);
                    // An existing incident is updated only when this server has one mapped and the
                    // instance's CreateIncident() returns true. In every other case a new incident
                    // is opened and linked to the server through an incident entity.
                    if (shouldOpenIncident && newIncident != null && dbInstanceIOD.CreateIncident())
                    {
                        desc = "\n" + desc;
                        newIncident = Selrifen.Ticketing.TicketingApiClient.UpdateIncidentDescription(newIncident, desc, dbInstanceIOD, ConfigParamBLL.AllowNonPrefixedDecryption(), null);
                        newIncident.InstanceId = dbInstanceIOD.InstanceId.Value;
                        TicketingIncidentDAL.Instance.UpdateTicketIncidentBySysId(newIncident);
                    }
                    else
                    {
                        newIncident = TicketingIncidentBLL.CreateIncident(dbInstanceIOD, "datacollection", null, serverName, alert, 0, null, desc);
                        // The entity links the new incident to this server, which is how
                        // incidentEntityList in a later run can pair the two.
                        TicketingIncidentEntity entity = new TicketingIncidentEntity(newIncident.Id, "datacollection", incidentData.ServerId, 0, 0, 0, incidentData.AlertDatetime);
                        IncidentEntityDAL.Instance.AddTicketIncidentEntity(entity);
                    }

                    // Recording the incident here means a later row for the same server in this
                    // batch can take the update path instead of opening another incident.
                    if (newIncident != null)
                    {
                        if (incidentDictionary.ContainsKey(incidentData.ServerId))
                            incidentDictionary[incidentData.ServerId] = newIncident;
                        else
                            incidentDictionary.Add(incidentData.ServerId, newIncident);

                        // Created and updated incidents are counted alike.
                        incidents++;
                        incidentData.IncidentId = newIncident.Id;
                        IncidentDataCollectionAlertDAL.Instance.AddTicketIncidentDataCollectionAlert(incidentData);

                        ActivityLog.AddActivityLog("Incident " + newIncident.Number + " created or updated for Data Collection Failures", _requestId, ActivityLog.LevelCode.Verbose, "AL14");
                    }
                }
                catch (Exception e)
                {
                    // A failure on one row is caught so the remaining rows still get processed.
                    // When EmailWhenOpenTicketFails is false, the row is dropped with nothing
                    // logged.
                    if (alert.EmailWhenOpenTicketFails)
                    {
                        var emailMsg = AlertCalculationBLL.GetEmailMessageForFailedOpeningTicketing(alert.SnowInstanceId.Value);
                        var emailSubject = "DataCollection Failure Alert: " + emailMsg;
                        Log.Error(emailSubject);
                        ActivityLog.AddActivityLog(emailSubject, _requestId, ActivityLog.LevelCode.Verbose, "AL14");
                        var msg = e.Message;
                        // The description is appended only if it was built before the failure.
                        emailMsg = string.IsNullOrEmpty(desc) ? emailMsg : (emailMsg + "\n" + desc);
                        EmailForFailOpeningIncident(alert, emailMsg, msg);
                    }
                }
            }
            if (incidents > 0)
            {
                var message = string.Format("{0} Incident(s) generate for alert data collection calculation {1}", incidents, AlertName);
                Log.Warn(message);
                ActivityLog.AddActivityLog(message, _requestId, ActivityLog.LevelCode.Verbose, "AL14");
            }
        }

        private void EmailForFailOpeningIncident(AlertConfig alertConfig, string incidentDescription, string errorMessage)
        {
            try
            {
                Guid emailGuid = Guid.NewGuid(); // This is done like this because the email should be sent in an async way 
                var emails = Utils.SplitEmailString(alertConfig.AlertEmails);
                var emailSubject = "Fail opening incident for Alert:" + alertConfig.AlertName;
                var emailMessage = "Fail opening incident for Data Collection Alert\n " + incidentDescription + ".\n Error:" + errorMessage;
                // The mail is queued through the async processor under a fresh GUID rather than
                // sent inline. Any exception while preparing or queuing it is logged as a warning
                // and not rethrown.
                AsyncCallbackProcessor.Instance.ExecMethod(new StorageAlertGenerateBLL.MailStorageAlertAsyncDelegate(MailingBLL.MailMessage), emailGuid, emailSubject, emailMessage, emails);
            }
            catch (Exception e)
            {
                var message = "DataCollectionFailureAlert: <EmailForFailOpeningIncident> Fail sending email " + e.Message;
                Log.Warn(message);
                ActivityLog.AddActivityLog(message, _requestId, ActivityLog.LevelCode.Verbose, "AL14");
            }
        }

        public void ProcessSavedReportData(Stream savedReportData)
        {
            // The expected layout is an Int32 column count followed by one type-code byte per
            // column. FindColumnIndexes is then called with the same reader, and records follow
            // until the stream ends.
            using (var br = new BinaryReader(savedReportData))
            {
                // get record info
                var colCount = br.ReadInt32();
                // A negative count takes this branch too.
                if (colCount <= 0)
                    throw new ApplicationException("colCount is zero");
                var colTypeCodes = br.ReadBytes(colCount);

                FindColumnIndexes(savedReportData, br, colCount);

                if (!CheckColumnIndexes())
                {
                    throw new ApplicationException("Some columns are missing from the report");
                }

                // Reaching the end of the stream raises EndOfStreamException, which is the loop's
                // only exit; any other read error propagates to CalculateAlert.
                while (true)
                {
                    object[] rec;
                    try
                    {
                        rec = ReportStream.ReadRecord(br, colTypeCodes);
                    }
                    catch (EndOfStreamException)
                    {
                        break;
                    }
                    var status = (int)rec[ColumnIndexes["status"]];
                    //if status is not fail then proceed to next record
                    if (status != 2)
                        continue;
                    //check if there is any backup for the same backup server after that failed update
                    var commandType = (string)rec[ColumnIndexes["commandtype"]];
                    // With OnlyAlertNoData set, a failed BackupActivity update is skipped if any
                    // backup for the same server was inserted at or after its start. A start of
                    // 10:00 with a latest insertion of 10:05 raises no alert, while a latest
                    // insertion of 09:55 does.
                    if (OnlyAlertNoData && commandType == "BackupActivity")
                    {
                        var serverId = (int)rec[ColumnIndexes["serverid"]];
                        // A null start time skips the backup check, so such a failure is still
                        // counted.
                        var startTimeUtc = rec[ColumnIndexes["starttimeutc"]] != null ? (DateTime?)rec[ColumnIndexes["starttimeutc"]] : null;
                        var serverName = (string)rec[ColumnIndexes["server name"]];
                        if (startTimeUtc.HasValue)
                        {
                            var maxInsertionUtc = AlertsDAL.Instance.GetMaxBackupInsertionUtc(serverId);
                            if (maxInsertionUtc.HasValue)
                                if (maxInsertionUtc >= startTimeUtc)
                                {
                                    Log.Info("Backups were inserted so not firing alert for Server " + serverName);
                                    continue;
                                }
                        }
                    }

                    int? requestId = (int)rec[ColumnIndexes["requestid"]];
                    if (requestId == null)
                        continue;
                    ((AlertDataCollectionImpl)currentAlert).RequestIds.Add((int)requestId);
                }
            }
        }

        /// <summary>
        /// Find Start Date of the server availability check
        /// Start day should be the day of Getting Latest Completion Date
        /// </summary>
        public override void FindAlertStartDateUtc()
        {
            //latest start date hasn't been stored, use 2 days behind from now
            if (DateTime.Compare(LatestCompletiondateUtc, DateTime.MinValue) == 0 ||
                DateTime.Compare(LatestCompletiondateUtc, (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue) == 0)
            {
                // Both the .NET DateTime minimum and the SQL datetime minimum are treated as
                // meaning that no completion date was saved.
                AlertStartUtc = DateTime.UtcNow.AddDays(-2);
            }
            //latest start date has been stored, retrieve and reuse for this session
            else
                AlertStartUtc = LatestCompletiondateUtc;
        }

        /// <summary>
        /// Get current alert
        /// </summary>
        /// <returns>alert - success</returns>
        public override IAlert GetAlert()
        {
            return currentAlert;
        }

        /// <summary>
        /// Set latest completion date
        /// </summary>
        public void SetLatestCompletionDate()
        {
            //new latest completion date is wrote into xml and will be read next time calculation is run
            LatestCompletiondateUtc = AlertEndUtc;

            // This persists the whole config, so the next FindAlertStartDateUtc starts where this
            // window ended. With ToDatetime one tick short of AlertEndUtc, a window ending at
            // 09:00 stops just before it and the next run starts at exactly 09:00, so no instant
            // is queried twice or missed.
            AlertConfigBLL.UpdateAlertConfig(this, null, null);
        }

        #endregion
    }
}
