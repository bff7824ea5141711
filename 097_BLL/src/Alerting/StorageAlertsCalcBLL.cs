using BLL.Alerting.Filters;
using DAL;
using Entities;
using Common.Enums;
using Entities.ALERTTYPES.ALERT;

namespace BLL.Alerting
{
  /// <summary>
  /// Used to kick off various types of alert calculations for storage alerts
  /// </summary>
  public class StorageAlertsCalcBLL
  {
    /// <summary>
    /// Given an alert config object for the given alert type, calculate it.
    /// </summary>
    public static void CalculateAlertsForStorage(AlertConfigType alertConfigType, AlertConfig alertConfigToProcess, int request_id)
    {
      // CalculateAlert returning false means no threshold was crossed, so nothing is e-mailed,
      // ticketed or logged.
      if (!alertConfigToProcess.CalculateAlert()) return;  //We dont need to fire an alert

      // Runs in this order: e-mail, then ticket, then error log. If the e-mail step throws while
      // parsing addresses, no ticket or log entry is made.
      StorageAlertGenerateBLL.EmailStorageAlert(alertConfigType, alertConfigToProcess, request_id, EReportDataActionType.Email);

      ActivityLog.AddActivityLog("Processing Ticket for \"" + alertConfigToProcess.AlertName + "\"...", request_id, ActivityLog.LevelCode.Info, "AD08");
      TicketCalculationBLL.ProcessTicket(alertConfigToProcess.GetAlert(), alertConfigToProcess);

      ActivityLog.AddActivityLog("Logging \"" + alertConfigToProcess.AlertName + "\"...", request_id, ActivityLog.LevelCode.Info, "AD10");
      StorageAlertGenerateBLL.WriteStorageAlertToLog(alertConfigToProcess);
    }

    /// <summary>
    /// Given an alert config object for the given alert type, calculate it.
    /// </summary>
    public static void CalculateAlertsForStorageUsed(AlertConfigType alertConfigType, AlertConfig alertConfigToProcess, int request_id)
    {
      ((StorageAlertConfig)alertConfigToProcess).CalculateAlertForUsed();
    }

    /// <summary>
    /// Given an alert config object for the storage utilization and growth alert type, calculate it and generate alert output
    /// </summary>
    public static void CalculateAlertsForStorageUtilizationGrowth(AlertConfigType alertConfigType, AlertConfig alertConfigToProcess, int requestId)
    {
      // The cast throws unless this config is a StorageUGAlertConfig.
      var sug = (StorageUGAlertConfig)alertConfigToProcess;
      // Returns the id of the fired alert, or -1 when no alert should be fired.
      int firedAlertId = sug.CalculateAlertForStoragUtilizationAndGrowth();
      if (firedAlertId == -1) return;  //We dont need to fire an alert

      // firedAlertId limits the attached report's criteria to this alert.
      StorageAlertGenerateBLL.EmailAlertForStorageUtilizationGrowth(alertConfigToProcess, alertConfigType, firedAlertId);

      ActivityLog.AddActivityLog($"Storage Utilization and Growth: alert_id={sug.AlertConfigId}", requestId, ActivityLog.LevelCode.Info, "AD11");
    }
  }
}
