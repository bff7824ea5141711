/*
 * Builds and sends notifications for fired alerts. Each email path loads the alert's saved report
 * and adds an alert_id criterion. Some paths also switch the report type or add a client filter.
 * It then composes a subject and body, which may include a link from GetReportUri, and hands
 * everything to MailingBLL.MailAlertReport through the shared AsyncCallbackProcessor, so the
 * report is rendered and mailed after the call returns. The run-as user on the alert configuration
 * drives both the report security context and the unzoned-client visibility passed with the
 * report. WriteAlertToLog instead renders the report synchronously as CSV and writes it to the
 * error log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Security.Principal;
using System.Web;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

using Microsoft.Win32;

using AppServer.Security;
using AppServer.DataContracts;
using AppServer.FaultContracts;

using Entities;
using Entities.Reports;
using Common;
using Common.Enums;

using BLL.Reports;
using BLL.Alerting;
using BLL.Mailing;

namespace BLL
{
    public class AlertGenerationBLL
    {
        /// <summary>
        /// Pulls the client name out of an alert title: the text after ", " up to "): ". For a
        /// title such as "Failures (ServerA, ClientB): 4 days" the group is "ClientB". Because .*
        /// is greedy, a title with more than one "): " yields everything up to the last one.
        /// </summary>
        public static Regex client = new Regex(@", (?<client>.*)\): ", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        
        /// <summary>
        /// MailingBLL.MailAlertReport must match this signature. Callers pass its arguments as a
        /// positional object array, so the array at each call site has to follow this parameter
        /// order exactly, including the optional parameters.
        /// </summary>
        public delegate void MailAlertAsyncDelegate( SavedReport savedRep, EmailMessage Message, Entities.Reports.ReportSecurityContext rsc, System.Security.Principal.WindowsIdentity identity, bool unzonedClientsVisible, EReportDataActionType requestor, bool obladexCacheEnabled = false, int request_id = -1, AppServer.DataContracts.EZipEmailFileLimits zipFilesWhenSizeOver = EZipEmailFileLimits.Always );

        /// <summary>
        /// Returns true when the configuration has no run-as user. Otherwise it returns whether
        /// that user's GetUIXMLMetadata operation carries a scope on class Zone with value Unzoned.
        /// With a run-as user set, the user and that operation must exist, since both results are
        /// used directly.
        /// </summary>
        public static bool UnzonedClientsVisible(AlertConfig alertConfig)
        {
            User user = null;
            Operation op = null;
            bool unzonedClientsVisible = true;
         
            // the alerts are non-server category alerts and always have a run as user and
            // we need to check the scope for unzoned client visibility
            if (!String.IsNullOrEmpty(alertConfig.RunAsUser))
            {
                user = SecurityManager.Instance.GetUser(alertConfig.UserName, alertConfig.RunAsUser);
                op = user.GetOperation("GetUIXMLMetadata");
                unzonedClientsVisible = op.Scopes.Exists(item => item.ObjectClassName == "Zone" && item.AttributeValue == "Unzoned");
            }
            return unzonedClientsVisible;
        }

        /// <summary>
        /// Repeats the run-as lookup of UnzonedClientsVisible. It returns null when there is no
        /// run-as user or when that user is an admin. Only a non-admin run-as user gets a context,
        /// filled with the AD group SIDs looked up from its user SID and domain.
        /// </summary>
        public static ReportSecurityContext GetReportSecurityContext(AlertConfig alertConfig)
        {
            User user = null;
            Operation op = null;
            bool unzonedClientsVisible = true;

            if(!String.IsNullOrEmpty( alertConfig.RunAsUser ))
            {
                user = SecurityManager.Instance.GetUser(alertConfig.UserName, alertConfig.RunAsUser);
                op = user.GetOperation("GetUIXMLMetadata");
                unzonedClientsVisible = op.Scopes.Exists(item => item.ObjectClassName == "Zone" && item.AttributeValue == "Unzoned");
            }

            ReportSecurityContext runAsContext = null;
            if ( user != null && !user.IsAdmin )
            {
                runAsContext = new ReportSecurityContext( alertConfig.RunAsUser, alertConfig.UserName, false );
                runAsContext.Groups = BLL.Group.GroupBLL.GetADGroupSIDSByUserSID(runAsContext.UserSid, runAsContext.Domain);
            }
            return runAsContext;
        }

        /// <summary>
        /// Maps the saved report's underlying report, by GUID, to one of seven target view names.
        /// It appends that name, with the saved report GUID as Ticket, to the configured absolute
        /// URI. The result is an empty string when the saved report is missing, the GUID is not one
        /// of the seven, or AbsoluteURI is null or blank; callers put that empty string into the
        /// mail body as is.
        /// </summary>
        public static string GetReportUri(AlertConfig alertConfig)
        {
            SavedReport sr = BLL.Reports.SavedReportBLL.GetSavedReportById(alertConfig.SavedReportId);
            if ( sr == null )
            {
               BllTrace.TraceLog("ERROR: GetReportUri no saved report found for alert configuration: " + alertConfig.AlertName + " alertconfig_id=" + alertConfig.AlertConfigId);
               return "";
            }

            Report report = BLL.Reports.ReportBLL.GetReportById(sr.reportderivedtype_id);
            
            System.Guid vCenterBackupGuid = new Guid("BB3B1BD7-1FD0-4f70-AF40-EBC3128687E2");                // Report "vCenterVMBackupActivity"
            System.Guid hcBackupGuid = new Guid("A05F2AB2-34BF-477E-B772-64BC31001A2E");                    // Report "HealthCheckBAckupActivity"
            System.Guid vCenterFailureGuid = new Guid("8458D221-A3CD-4bf1-98A4-486C65117E09");              // Report "vCenterVMBackupFailures"
            System.Guid hcFailureGuid = new Guid("900149B2-D52A-48b3-A648-9A7010105044");                   // Report "HealthCheckBackupFailures"
            System.Guid hcRestoreGuid = new Guid("0FE83501-9F41-4113-9DB2-A473B7A332FB");                   // Report "HealthCheckRestoreActivity"
            System.Guid hcRestoreFailureGuid = new Guid("463FAF18-39D9-409B-A223-16F18B813FF9");            // Report "HealthCheckRestoreFailures"
            System.Guid hcConsecFailureGuid = new Guid("E1C8C66D-3047-4f94-B298-7F7D0013220C");             // Report "HealthCheckConsecutiveFailures"
            string viewName; // supplied to reporting URL wizard to indicate the target view, equipment, backups, restores, etc.
            if ( report.GUID == hcBackupGuid )
                viewName = "HealthCheckBackupActivity";
            else if ( report.GUID == vCenterBackupGuid )
                viewName = "vCenterVMBackupActivity";
            else if ( report.GUID == hcFailureGuid )
                viewName = "HealthCheckBackupFailures";
            else if ( report.GUID == hcConsecFailureGuid )
                viewName = "HealthCheckConsecutiveFailures";
            else if ( report.GUID == vCenterFailureGuid )
                viewName = "vCenterVMBackupFailures";
            else if ( report.GUID == hcRestoreGuid )
                viewName = "HealthCheckRestoreActivity";
            else if ( report.GUID == hcRestoreFailureGuid )
                viewName = "HealthCheckRestoreFailures";
            else
            {
               BllTrace.TraceLog( "GetReportUri: Skipping unsupported report type: " + report.Name );
               return ""; // skip unknown/unsupported reports
            }
            string sUri = "";
            // Example: AbsoluteURI "<base> " with the restore-activity GUID gives
            // "<base>#&&TargetView=HealthCheckRestoreActivity&Ticket=" followed by the saved
            // report's savedreport_guid.
            if ( alertConfig.AbsoluteURI != null && alertConfig.AbsoluteURI.Trim().Length > 0 )
            {
               // URI for Biolux is of the form http://hostname:port/#&&TargetView=HealthCheckServerActivity&Ticket=industrial_strength_guid                
               sUri = alertConfig.AbsoluteURI.Trim() + "#&&TargetView=" + viewName;      
               sUri += "&Ticket=" + sr.savedreport_guid;
            }
            BllTrace.TraceLog( "GetReportUri returning: "  + sUri );
            return sUri;
        }

        /// <summary>
        /// Sends the mail for a backup failure alert. The recipient list is parsed first, so an
        /// empty list ends the call before any report is loaded. The criteria are adjusted before
        /// the URI and text are built. When ticketingFailed is true, the ticketing failure text
        /// becomes the subject, with the alert name in parentheses, and is also prepended to the
        /// body.
        /// </summary>
        public static void EmailAlertForBackupFailureAlert(AlertConfig alertConfig, AlertConfigType alertConfigType, FiredAlert alert, bool ticketingFailed, string messageTicketingFailed = null)
        {
            string[] emailAddresses;
            try
            {
                emailAddresses = Utils.SplitEmailString(alertConfig.AlertEmails);
            }
            catch (Utils.EmptyEmailException)
            {
                // An empty address list is not an error here: it is traced and nothing is sent.
                // Any other parsing exception is traced and rethrown.
                BllTrace.TraceLog(("E-mail address list is empty, not sending e-mail"));
                return;
            }
            catch (Exception ex)
            {
                BllTrace.TraceLog(("Exception parsing e-mails: " + ex.Message));
                throw ex;
            }

            SavedReport savedReport = SavedReportBLL.GetSavedReportById(alertConfig.SavedReportId);
            // for the consecutive days of failure alert we add the ClientFilter based on the alert (otherwise it will
            // pull all clients where there are any consecutive failures, that is possibly overkill);
            // all other alerts use the consecutive failures report
            Report consecutiveFailuresReport = ReportBLL.GetReportByGUID( new Guid( "CE46C7E6-1EE1-4BFA-A419-521EAB5160FA"));
            // Only the consecutive-days alert keeps its own report type; it is narrowed to the
            // client named in the alert title, and no filter is added if the title does not match.
            // Every other calculation type is redirected to the consecutive failures report looked
            // up above.
            if (alertConfig.CalculationType == "consecutive_days_of_failure")
            {
                Match m = client.Match(alert.Title);
                string clientName = String.Empty;
                if (m != null && m.Success)
                {
                    clientName = m.Groups["client"].Value;
                    QueryCriteriaItem qci = new QueryCriteriaItem()
                    {
                        Name = "ClientFilter",
                        Values = new List<Object>() { clientName }
                    };
                    // AddOrUpdate replaces any ClientFilter already stored in the saved report
                    // instead of adding a second one.
                    Utils.AddOrUpdate<string, QueryCriteriaItem>(savedReport.criteria, "ClientFilter", qci);
                }
            }
            else
                savedReport.reportderivedtype_id = consecutiveFailuresReport.Id;                
            // Ties the report rows to this fired alert by its AlertId, which requires the alert to
            // be an Entities.Alert.
            QueryCriteriaItem qci2 = new QueryCriteriaItem();
            qci2.Name = "alert_id";
            qci2.Values = new List<Object>() { ((Entities.Alert)alert).AlertId };
            savedReport.criteria.Add("alert_id", qci2);

            // alert message, probably not too interesting in this case, since we only alert for failures

            // add alert message (includes report Uri)
            string sUri = GetReportUri( alertConfig );
            string sMessage = sUri + "\n\n" + alertConfig.AlertEmailMessage;

            // add a little more context to the email, the alert itself is not "descriptive" enough
            string sBackupTargetAlertDesc = ""; // description of alert based on the calculation that fired it
            // Example: CalculationType "total" with SignalIfMoreThanCount 3 gives "At least 3
            // total failures per server per backup day.". An unrecognised type leaves the
            // description empty, so the body then starts with two newlines.
            int minFailCount = alertConfig.SignalIfMoreThanCount;
            if (alertConfig.CalculationType == "total")
                sBackupTargetAlertDesc = String.Format("At least {0} total failures per server per backup day.", minFailCount);
            else if (alertConfig.CalculationType == "total_per_asset")
                sBackupTargetAlertDesc = String.Format("At least {0} total failures per asset per server per backup day.", minFailCount);
            else if (alertConfig.CalculationType == "total_per_client")
                sBackupTargetAlertDesc = String.Format("At least {0} total failures per asset per client per backup day.", minFailCount);
            else if (alertConfig.CalculationType == "consecutive_per_asset")
                sBackupTargetAlertDesc = String.Format("At least {0} consecutive failures per asset.", minFailCount);
            else if (alertConfig.CalculationType == "consecutive_per_client")
                sBackupTargetAlertDesc = String.Format("At least {0} consecutive failures per client.", minFailCount);
            else if (alertConfig.CalculationType == "consecutive_days_of_failure")
            {
                string key = "ConsecutiveCount";
                // This case uses the ConsecutiveCount criterion rather than SignalIfMoreThanCount.
                // Each value is cast to Int32, so the stored values must be boxed ints, and the
                // last one wins. Without that criterion the description stays empty.
                if (savedReport.criteria.ContainsKey(key))
                {
                    int count = 0;
                    foreach (object o in (List<Object>)savedReport.criteria[key].Values)
                        count = (Int32)o;
                    sBackupTargetAlertDesc = String.Format("At least {0} consecutive days failed for backup targets on this client.", count);
                }
            }
            // Final body layout: description, blank line, report URI, blank line, configured alert
            // message.
            sMessage = sBackupTargetAlertDesc + "\n\n" + sMessage;

            // mail alert asynchronously
            System.Guid asyncMailId = System.Guid.NewGuid();
            // The array matches MailAlertAsyncDelegate by position: saved report, message,
            // security context, null identity, unzoned flag, NightlyAlertProcessor, cache flag
            // false, request id -1, and never zip. The security context and unzoned flag are
            // computed here, before queueing, each with its own user lookup.
            Common.AsyncCallbackProcessor.AsyncCallbackProcessor.Instance.ExecMethod(new MailAlertAsyncDelegate(BLL.Mailing.MailingBLL.MailAlertReport), asyncMailId, new object[]
			{
                savedReport,
				new EmailMessage(
                            "",
                            (ticketingFailed ? messageTicketingFailed + " (" + alertConfig.AlertName + ")" : alert.Title), // the ticket failure message becomes the "title", and the email message becomes the content
                            (ticketingFailed ? (messageTicketingFailed + "\n\n" + sMessage + "\n") : sMessage ),
                            alertConfig.FileTypes,
                            true,
                            emailAddresses),
				GetReportSecurityContext( alertConfig ),
				null,
				UnzonedClientsVisible( alertConfig ),
                EReportDataActionType.NightlyAlertProcessor,
                false,
                -1,
                EZipEmailFileLimits.Never
			});
        }

        public static void SetFiredAlerts(Dictionary<int, FiredAlert> firedAlerts, Dictionary<int, AlertStateBackups> firedAlertBackups)
        {
            DAL.AlertsDAL.Instance.SetFiredAlerts(firedAlerts, firedAlertBackups);
        }

        /// <summary>
        /// Sends the mail for a data collection failure alert and records progress in the activity
        /// log under request_id. Unlike the backup failure path, it builds the saved report,
        /// subject and message before parsing the addresses. It passes the given requestor and
        /// request id through to the mail job.
        /// </summary>
        public static void EmailAlertForDataCollectionFailure(AlertConfigType alertConfigType, AlertConfig alertConfig, int request_id, EReportDataActionType requestor)
        {
            string sActivityLogMessage = "Email alert for \"" + alertConfig.AlertName + "\"...";
            DAL.ActivityLog.AddActivityLog(sActivityLogMessage, request_id, DAL.ActivityLog.LevelCode.Information, "AD02");

            SavedReport savedReport = GetSavedReportFromAlertConfigTypeAndAlertConfig(alertConfigType, alertConfig);

            Guid asyncMailId = Guid.NewGuid();
            string sRef = "";
            string subject = GetAlertEmailSubjectForDataCollectionFailure(alertConfigType, alertConfig);
            string message = GetAlertEmailMessageForDataCollectionFailure(alertConfigType, alertConfig);

            string[] emailAddresses;
            try
            {
                emailAddresses = Utils.SplitEmailString(alertConfig.AlertEmails);
            }
            catch (Utils.EmptyEmailException)
            {
                // Empty recipients are logged as error AD04 and end the call quietly. Other parse
                // errors are logged as AD05 and rethrown.
                sActivityLogMessage = "Email address list is empty, not sending email";
                BllTrace.TraceLog(sActivityLogMessage);
                DAL.ActivityLog.AddActivityLog(sActivityLogMessage, request_id, DAL.ActivityLog.LevelCode.Error, "AD04");
                return;
            }
            catch (Exception ex)
            {
                sActivityLogMessage = "Exception parsing e-mails: " + ex.Message;
                BllTrace.TraceLog( sActivityLogMessage );
                DAL.ActivityLog.AddActivityLog(sActivityLogMessage, request_id, DAL.ActivityLog.LevelCode.Error, "AD05");
                throw ex;
            }


            Common.AsyncCallbackProcessor.AsyncCallbackProcessor.Instance.ExecMethod(new MailAlertAsyncDelegate(BLL.Mailing.MailingBLL.MailAlertReport), asyncMailId, new object[]
			{
                savedReport,
				new EmailMessage(sRef, subject, message, alertConfig.FileTypes, true, emailAddresses),
				GetReportSecurityContext( alertConfig ),
				null,
				UnzonedClientsVisible( alertConfig ),
                requestor,
                false,
                request_id,
                EZipEmailFileLimits.Never
			});
        }

        /// <summary>
        /// Renders the alert's report synchronously as CSV under the run-as security context and
        /// writes the whole text to the error log instead of mailing it.
        /// </summary>
        public static void WriteAlertToLog(AlertConfigType alertConfigType, AlertConfig alertConfig)
        {
            SavedReport savedReport = GetSavedReportFromAlertConfigTypeAndAlertConfig(alertConfigType, alertConfig);
            string messageBody = CreateMessageFromSavedReport(savedReport, "csv", GetReportSecurityContext( alertConfig ), null, UnzonedClientsVisible( alertConfig ), EReportDataActionType.NightlyAlertProcessor);
            Log.Error(messageBody);
        }

        /// <summary>
        /// Reloads the configuration's saved report and switches its report type to the report
        /// whose GUID the alert configuration type names. It then adds an alert_id criterion taken
        /// from the configuration's current alert.
        /// </summary>
        public static Entities.Reports.SavedReport GetSavedReportFromAlertConfigTypeAndAlertConfig(AlertConfigType alertConfigType, AlertConfig alertConfig)
        {
            SavedReport savedReport = SavedReportBLL.GetSavedReportById(alertConfig.SavedReportId);
            
                savedReport.reportderivedtype_id = ReportBLL.GetReportByGUID( alertConfigType.AlertReportDerivedTypeGuid ).Id;

            IAlert alert = alertConfig.GetAlert();

            QueryCriteriaItem queryCriteria = new QueryCriteriaItem();
            queryCriteria.Name = "alert_id";
            queryCriteria.Values = new List<Object>() { alert.AlertId };

            savedReport.criteria.Add("alert_id", queryCriteria);
            
            return savedReport;
        }

        /// <summary>
        /// Example: for alert "Nightly" holding an AlertDataCollectionImpl with 3 request ids, the
        /// subject is "Alert: Data collection failure - Nightly: 3 Failures". Exactly one id ends
        /// in "1 Failure", and zero ids read "0 Failures". Any other alert type gets only the base
        /// text.
        /// </summary>
        public static string GetAlertEmailSubjectForDataCollectionFailure(AlertConfigType alertConfigType, AlertConfig alertConfig)
        {
            string subject = "Alert: Data collection failure - " + alertConfig.AlertName;

            IAlert alert = alertConfig.GetAlert();
            if (alert as AlertDataCollectionImpl is AlertDataCollectionImpl)
            {
                subject = subject + ": " + (alert as AlertDataCollectionImpl).RequestIds.Count.ToString();
                if ((alert as AlertDataCollectionImpl).RequestIds.Count == 1)
                {
                    subject += " Failure";
                    return subject;
                }
                else
                {
                    subject += " Failures";
                }
            }

            return subject;
        }

        /// <summary>
        /// The body is a received-at line with the local time and the standard time zone name, then
        /// the possibly empty report URI, then the configured alert message.
        /// </summary>
        public static string GetAlertEmailMessageForDataCollectionFailure(AlertConfigType alertConfigType, AlertConfig alertConfig)
        {
            string message = "";
            SavedReport savedReport = GetSavedReportFromAlertConfigTypeAndAlertConfig(alertConfigType, alertConfig);
            message = message + "Received alert for \"" + alertConfig.AlertName + "\" at " + DateTime.Now.ToString() + "  " + System.TimeZone.CurrentTimeZone.StandardName + ".\r\n";
            message = message + "\n\r\n" + GetReportUri( alertConfig ) + "\n\n" + alertConfig.AlertEmailMessage + "\r\n\r\n";
            return message;
        }

        /// <summary>
        /// Exports one saved report in the given format and returns it as text.
        /// GetAdditionalInfoExportReport supplies the report data metrics id. The metrics end time
        /// is set only after the exported stream has been read to the end.
        /// </summary>
        public static string CreateMessageFromSavedReport(SavedReport savedRep, string format, Entities.Reports.ReportSecurityContext rsc, WindowsIdentity identity, bool unzonedClientsVisible, EReportDataActionType requestor)
        {
            SavedReport[] savedReports = new SavedReport[] { savedRep };

            AdditionalInfoExportReport additionalInfo = BLL.Reports.ReportBLL.GetAdditionalInfoExportReport(savedRep, identity, rsc, unzonedClientsVisible, requestor, true);

            Selrifen.Reporting.ReportExporting.ReportExporter re = Selrifen.Reporting.ReportExporting.ReportExporter.Create(savedReports, format, null, additionalInfo, requestor);
                       
            StreamReader sr = new StreamReader(re.Export());
            string Message = sr.ReadToEnd();

            BLL.Reports.ReportBLL.SetReportDataMetricsEndTime(additionalInfo.reportDataMetricsId);

            return Message;
        }
    }
}
