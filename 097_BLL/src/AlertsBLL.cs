/*
 * Passes fired-alert reads, alert inserts and outcome-type lookups straight to DAL singletons,
 * with no logic of its own.
 */
using System.Collections.Generic;
using DAL;

namespace BLL
{
    public class AlertsBLL
    {

        public static List<Entities.Alert> GetFiredAlertsByConfigId(int alertconfig_id, string userSid)
        {
            return (DAL.AlertsDAL.Instance.GetFiredAlertsByConfigId(alertconfig_id, userSid));
        }

        public static List<Entities.Alert> GetFiredAlerts(string userSid)
        {
            return DAL.AlertsDAL.Instance.GetFiredAlerts(userSid);
        }

        public static Entities.Alert AddAlert(Entities.Alert alert, string userSid)
        {
            return DAL.AlertsDAL.Instance.AddAlert(alert, userSid);
        }

        /// <summary>
        /// Unlike the other methods here, this reads outcome types without a user SID.
        /// </summary>
        public static List<Entities.AlertOutcomeType> GetAlertOutcomeTypes()
        {
            return DAL.AlertOutcomeTypesDAL.Instance.GetAlertOutcomeTypes();
        }
    }
}
