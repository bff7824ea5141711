/*
 * Records and reads fired alerts. The config-based queries and AddAlert go through the base class
 * helpers. The other methods open their own connection from DbHelper, read the result set of one
 * procedure directly, and close the connection in a finally block whether or not the call
 * succeeds. SetFiredAlerts serializes fired alerts and their backups into two XML documents for a
 * single procedure call. It then copies the alert ids the procedure returns back into the caller's
 * FiredAlert objects, matched by dictionary key.
 */
using System;
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace DAL
{
    public class AlertsDAL : ItemDAO<Alert, AlertsMaterializator>
    {
        protected AlertsDAL() : base()
        {
        }

        public static AlertsDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AlertsDAL();
                }

                return _instance as AlertsDAL;
            }
        }

        /// <summary>
        /// Returns the alerts fired for one configuration, one Alert per row of
        /// UmpGetFiredAlertsByConfigId.
        /// </summary>
        public List<Alert> GetFiredAlertsByConfigId(int alertconfig_id, string userSid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@alertconfig_id", SqlDbType.Int, alertconfig_id);
            List<Alert> alerts = Execute_GetList("UmpGetFiredAlertsByConfigId", parameters);
            return alerts;
        }

        /// <summary>
        /// Lists all fired alerts from UmpGetFiredAlerts; no parameters are sent.
        /// </summary>
        public List<Alert> GetFiredAlerts(string userSid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            List<Alert> alerts = Execute_GetList("UmpGetFiredAlerts", parameters);
            return alerts;
        }

        /// <summary>
        /// Only AlertConfigId is sent; the returned Alert is whatever row UmpAddAlert yields, read
        /// by Execute_Get.
        /// </summary>
        public Alert AddAlert(Alert alert, string userSid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@alertconfig_id", SqlDbType.Int, alert.AlertConfigId);

            Alert insertedAlert = Execute_Get("UmpAddAlert", parameters);
            return insertedAlert;
        }

        /// <summary>
        /// Reads the first row only; the result stays null when the procedure returns no row.
        /// </summary>
        public DateTime? GetMaxBackupInsertionUtc(int serverId)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@server_id", SqlDbType.Int, serverId);

            DateTime? maxBackupInsertion = null;
            System.Data.SqlClient.SqlConnection con = DbHelper.GetConnection(null, "GetMaxBackupInsertionUtc");

            try
            {
                using (DataReaderAdapter dataReader = new DataReaderAdapter(DbHelper.ExecuteReader(con, "AlertingGetMaxBackupInsertion", parameters)))
                {
                    if (dataReader.Read())
                    {
                        maxBackupInsertion = dataReader.GetDateTime("max_backup_insertion");
                    }
                }
            }
            finally
            {
                con.Close();
            }
            return maxBackupInsertion;
        }

        /// <summary>
        /// Sends the caller's XML unchanged and returns the item_id of the first row, or -1 when no
        /// row comes back.
        /// </summary>
        public int AddDataCollectionAlert(string xmlPresentation)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@FiredAlerts", SqlDbType.Xml, xmlPresentation);

            int insertedAlertId = -1;
            System.Data.SqlClient.SqlConnection con = DbHelper.GetConnection(null, "AddDataCollectionAlert");
            try
            {
                using (DataReaderAdapter dataReader = new DataReaderAdapter(DbHelper.ExecuteReader(con, "UmpSetDataCollectionFiredAlerts", parameters)))
                {
                    if (dataReader.Read())
                    {
                        insertedAlertId = dataReader.GetInt32("item_id");
                    }
                }
            }
            finally
            {
                con.Close();
            }
            return insertedAlertId;
        }

        public void SetFiredAlerts(Dictionary<int, FiredAlert> firedAlerts, Dictionary<int, AlertStateBackups> firedAlertBackups)
        {
            // With no fired alerts nothing is sent, even when firedAlertBackups has entries.
            if (firedAlerts.Count == 0)
            {
                return;
            }

            StringBuilder xml_firedAlerts = new StringBuilder("<alerts>\n");
            // Save backup alerts as well, in order to insert alerts and backups in the same transaction
            foreach(KeyValuePair<int, FiredAlert> kvp in firedAlerts)
            {
                FiredAlert alert = kvp.Value;
                xml_firedAlerts.Append("<alert>\n");
                // The dictionary key travels as item_idx so each returned row can be matched to
                // the FiredAlert it belongs to.
                xml_firedAlerts.AppendFormat("    <item_idx>{0}</item_idx>\n", kvp.Key);
                xml_firedAlerts.AppendFormat("    <alert_id> {0} </alert_id>\n", alert.AlertId);
                xml_firedAlerts.AppendFormat("    <alertconfig_id> {0} </alertconfig_id>\n", alert.AlertConfigId);
                xml_firedAlerts.AppendFormat("    <alertstate_id> {0} </alertstate_id>\n", alert.AlertStateId);
                // Dates are written as year-month-day with 24-hour time to the second; fractions
                // of a second and any time zone are dropped.
                xml_firedAlerts.AppendFormat("    <alertdate> {0} </alertdate>\n", alert.AlertDate.ToString("yyyy-MM-dd HH:mm:ss"));
                xml_firedAlerts.AppendFormat("    <result_count> {0} </result_count>\n", alert.ResultCount);
                xml_firedAlerts.Append("</alert>\n");
            }
            xml_firedAlerts.Append("</alerts>\n");

            StringBuilder xml_firedAlertBackups = new StringBuilder("<backups>\n");
            // Each backup element repeats its parent's AlertId and AlertStateId, flattening the
            // nested dictionaries into one list; the outer dictionary keys are not written.
            foreach (AlertStateBackups backupOfAState in firedAlertBackups.Values)
            {
                foreach (AlertAssetStateBackup backup in backupOfAState.Backups.Values)
                {
                    xml_firedAlertBackups.Append("<backup>\n");
                    xml_firedAlertBackups.AppendFormat("  <alert_id> {0} </alert_id>\n", backupOfAState.AlertId);
                    xml_firedAlertBackups.AppendFormat("  <alertstate_id> {0} </alertstate_id>\n", backupOfAState.AlertStateId);
                    xml_firedAlertBackups.AppendFormat("  <backup_id> {0} </backup_id>\n", backup.BackupId);
                    xml_firedAlertBackups.AppendFormat("  <backupstatus>{0}</backupstatus>\n", backup.BackupStatus);
                    xml_firedAlertBackups.AppendFormat("</backup>\n");
                }
            }
            xml_firedAlertBackups.Append("</backups>\n");

            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@FiredAlerts", SqlDbType.Xml, xml_firedAlerts.ToString());
            parameters.AddInputParameter("@FiredAlertBackups", SqlDbType.Xml, xml_firedAlertBackups.ToString());

            System.Data.SqlClient.SqlConnection con = DbHelper.GetConnection(null, "SetFiredAlerts");
            try
            {
                using (DataReaderAdapter dataReader = new DataReaderAdapter(DbHelper.ExecuteReader(con, "UmpSetFiredAlerts", parameters)))
                {
                    // Every returned row sets the AlertId of the FiredAlert under its item_idx; an
                    // item_idx missing from firedAlerts throws KeyNotFoundException.
                    while (dataReader.Read())
                    {
                        int item_idx = dataReader.GetInt32("item_idx");
                        int alert_id = dataReader.GetInt32("alert_id");
                        firedAlerts[item_idx].AlertId = alert_id;
                    }
                }
            }
            finally
            {
                con.Close();
            }
        }
    }
}
