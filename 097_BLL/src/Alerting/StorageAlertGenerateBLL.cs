/*
 * Builds and sends storage alert output. For capacity alerts, each state in the config's alert
 * becomes a subject and body through getAlertEmailSubjectAndMessageForStorage, which looks up
 * server and media pool names through the DAL. That body is then either written to the error log
 * or queued as one email per state to the configured addresses. Utilization-and-growth alerts
 * instead queue a single report email, built from the saved report's criteria and the fired alert
 * id. Mail goes through AsyncCallbackProcessor, so the senders return before anything is
 * delivered.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Text;
using Entities;
using Entities.ALERTTYPES.ALERT;
using Entities.Reports;
using Common.Enums;
using Common;
using AppServer.DataContracts;
using Common.AsyncCallbackProcessor;
using DAL;
using BLL.Mailing;

namespace BLL.Alerting
{
  public class StorageAlertGenerateBLL
  {
    /// <summary>
    /// Equals 1073741824, the divisor for every GB figure in the message; for example, 5368709120
    /// bytes is shown as 5.
    /// </summary>
    public static readonly decimal GB_bytes = 1024 * 1024 * 1024;
    public static readonly decimal MB_bytes = 1024.0M * 1024;

    /// <summary>
    /// Writes one error entry per alert state, using only the body text (Item2); the subject is not
    /// logged.
    /// </summary>
    public static void WriteStorageAlertToLog(AlertConfig alertConfig)
    {
      var alert = alertConfig.GetAlert() as AlertStorageImpl;

      foreach (var alertState in alert.States)
      {
        var pieces = getAlertEmailSubjectAndMessageForStorage(alertConfig, alertState);
        Log.Error(pieces.Item2);
      }
    }

    /// <summary>
    /// Records activity, splits the address list, then queues one email per alert state. An empty
    /// address list ends the call after a warning (AD04). Any other parsing failure is logged
    /// (AD05) and rethrown.
    /// </summary>
    public static void EmailStorageAlert(AlertConfigType alertConfigType, AlertConfig alertConfig, int request_id, EReportDataActionType requestor)
    {
      var activityLogMessage = "Email alert for \"" + alertConfig.AlertName + "\"...";
      ActivityLog.AddActivityLog(activityLogMessage, request_id, ActivityLog.LevelCode.Info, "AD02");

      var savedReport = AlertGenerationBLL.GetSavedReportFromAlertConfigTypeAndAlertConfig(alertConfigType, alertConfig);
      var alert = alertConfig.GetAlert() as AlertStorageImpl;

      if (alertConfig == null) return;

      string[] AddressList;

      try
      {
        // SplitEmailString reports an empty list by throwing Utils.EmptyEmailException, which is
        // handled separately from other errors.
        AddressList = Utils.SplitEmailString(alertConfig.AlertEmails);
      }
      catch (Utils.EmptyEmailException)
      {
        activityLogMessage = "Email address list is empty, not sending email";
        BllTrace.TraceLog(activityLogMessage);
        ActivityLog.AddActivityLog(activityLogMessage, request_id, ActivityLog.LevelCode.Warn, "AD04");
        return;
      }
      catch (Exception e)
      {
        activityLogMessage = "Exception parsing e-mails: " + e.Message;
        BllTrace.TraceLog(activityLogMessage);
        ActivityLog.AddActivityLog(activityLogMessage, request_id, ActivityLog.LevelCode.Warn, "AD05");
        throw e;
      }

      foreach (var alertState in alert.States)
      {
        // Each queued send gets its own new GUID, passed to ExecMethod with the call.
        var guid = Guid.NewGuid();
        var pieces = getAlertEmailSubjectAndMessageForStorage(alertConfig, alertState);
        // run async
        AsyncCallbackProcessor.Instance.ExecMethod(new MailStorageAlertAsyncDelegate(MailingBLL.MailMessage), guid, new object[] {
          pieces.Item1,
          pieces.Item2,
          AddressList
        });
      }
    }

    public delegate void MailReportAsyncDelegate(
      Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria, EmailMessage message, bool includeCriteria, bool includeReportDescription, string savedReportDescription, ReportSecurityContext securityContext, WindowsIdentity identity, bool unzonedClientsVisible, int requestID, EReportDataActionType requestor, EZipEmailFileLimits zipFilesWhenSizeOver);

    /// <summary>
    /// The object array given to ExecMethod must follow this order: subject, body, addressees.
    /// </summary>
    public delegate void MailStorageAlertAsyncDelegate(string subject, string messageBody, string[] addressees);

    /// <summary>
    /// Returns (subject, body). The server and media pool show "n/a" when their ids are absent. The
    /// subject is a four-placeholder template filled with the threshold, unit, server name and pool
    /// name. For example, a threshold of 50 with Percent set gives "Alert: Storage Capacity Below
    /// 50% for srv - pool".
    /// </summary>
    public static Tuple<string, string> getAlertEmailSubjectAndMessageForStorage(AlertConfig alertConfig, AlertStorageState state)
    {
      string backupServerFqName = state.ServerId.HasValue
        ? DAL.ServerDAL.Instance.GetServerById((int)state.ServerId).FqName
        : "n/a";
      string mediaPool = state.MediapoolId.HasValue
        ? DAL.MediaPoolDAL.Instance.GetMediaPoolById(state.MediapoolId.Value)?.Name
        : "n/a";
      string logMessage = "";
      var subject = "Alert: Storage Capacity Below {0}{1} for {2} - {3}";

      logMessage += $"Received alert for \"{alertConfig.AlertName}\" at {System.DateTime.Now} " +
        $" {System.TimeZone.CurrentTimeZone.StandardName}.\r\n";

      var messageBuilder = new StringBuilder();
      messageBuilder.AppendLine("Backup Server: " + backupServerFqName);
      messageBuilder.AppendLine("Media Pool: " + mediaPool);
      // Formatted with at most two decimals, so whole values print without a fractional part.
      messageBuilder.AppendLine(string.Format("Pool Capacity (GB): {0:0.##}", state.Total / GB_bytes));


      if (state.Byteusage != null)
      {
        // The inner string.Format builds the text; the "" argument only satisfies AppendFormat. No
        // newline is added here, and the AppendLine after both branches ends the line.
        messageBuilder.AppendFormat(string.Format("Storage capacity remaining (GB): {0:0.##}",
          state.Byteusage / GB_bytes), "");
        subject = string.Format(subject, alertConfig.SignalIfLessThanCount, " GB", backupServerFqName,
          mediaPool);
      }

      if (state.Percent != null)
      {
        messageBuilder.AppendFormat(string.Format("Storage capacity remaining percentage: {0:0.##}%",
          state.Percent), "");
        // Once the Byteusage branch has filled the subject, it has no placeholders left, so this
        // call leaves it unchanged. The "%" unit therefore appears only when Byteusage is null.
        subject = string.Format(subject, alertConfig.SignalIfLessThanCount, "%", backupServerFqName,
          mediaPool);
      }

      messageBuilder.AppendLine();

      // The body is the receive-time header with the standard time zone name, then the detail
      // block, then the config's own message text.
      logMessage +=
        "\n\r\n" + messageBuilder.ToString() + "\n\n" + alertConfig.AlertEmailMessage + "\r\n\r\n";
      return new Tuple<string, string>(subject, logMessage);
    }

    /// <summary>
    /// Sends one report email instead of per-state text. Address handling matches
    /// EmailStorageAlert, but problems are only traced, not added to the activity log.
    /// </summary>
    public static void EmailAlertForStorageUtilizationGrowth(AlertConfig alertConfig, AlertConfigType alertConfigType, int firedAlertId)
    {
      string[] AddressList;

      try
      {
        AddressList = Utils.SplitEmailString(alertConfig.AlertEmails);
      }
      catch (Utils.EmptyEmailException)
      {
        BllTrace.TraceLog("E-mail address list is empty, not sending e-mail");
        return;
      }
      catch (Exception e)
      {
        BllTrace.TraceLog("Exception parsing e-mails: " + e.Message);
        throw e;
      }

      string subjectMaster = "Selrifen Alert - " + alertConfig.AlertName;
      var savedReport = BLL.Reports.SavedReportBLL.GetSavedReportById(alertConfig.SavedReportId, null, null);
      var report = BLL.Reports.ReportBLL.GetReportByGUID(new Guid("7D15F04C-4F2C-4979-A68B-D960331526A0"));

      // A direct cast, so a config of another type throws here. The email's criteria combine the
      // saved report's criteria with firedAlertId.
      var sug = (StorageUGAlertConfig)alertConfig;
      var criteria = sug.BuildCriteriaForAlertEmailReport(savedReport.criteria, firedAlertId);
      var messageMaster = AlertGenerationBLL.GetReportUri(alertConfig) + "\n\n" + alertConfig.AlertEmailMessage;

      var guid = Guid.NewGuid();
      // run async
      EmailMessage message = new EmailMessage("", subjectMaster, messageMaster, alertConfig.FileTypes, true, addressees: AddressList);
      // An in-memory SavedReport pointing at the fixed report GUID and carrying the built
      // criteria; it is what MailAlertReport renders and attaches.
      SavedReport sr = new SavedReport
      {
        includeCriteria = true,
        includeReportDescription = false,
        reportderivedtype_id = report.Id,
        criteria = criteria,
        savedreport_name = alertConfig.AlertName,
        savedreport_description = string.Empty,
        reportderivedtype_guid = new Guid("7D15F04C-4F2C-4979-A68B-D960331526A0"),
      };
      // Arguments must follow AlertGenerationBLL.MailAlertAsyncDelegate's order: no impersonated
      // identity, request id -1, and files never zipped.
      AsyncCallbackProcessor.Instance.ExecMethod(new AlertGenerationBLL.MailAlertAsyncDelegate(MailingBLL.MailAlertReport), guid, new object[] {
        sr,
        message,
        AlertGenerationBLL.GetReportSecurityContext(alertConfig),
        null, // not impersonated
        AlertGenerationBLL.UnzonedClientsVisible(alertConfig),
        EReportDataActionType.Email,
        false, // don't include description
        -1, // request ID
        EZipEmailFileLimits.Never
      });
    }
  }
}
