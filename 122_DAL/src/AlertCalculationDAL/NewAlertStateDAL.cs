/*
 * Serializes a batch of alert asset states and their backup rows into two XML documents and passes
 * both to one stored procedure. That procedure's result set is mapped by
 * NewAlertStateMaterializator into the NewAlertState list returned to the caller. Callers reach
 * the class only through the singleton Instance, since the constructor is protected. The backups
 * argument is read only when at least one alert state is passed.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Entities;

namespace DAL.AlertCalculationDAL
{
    ///<summary>
    ///DAL Class for NewAlertState object.
    ///</summary>
    public class NewAlertStateDAL : ItemDAO<NewAlertState, NewAlertStateMaterializator>
    {
        /// <summary>
        /// Hidden constructor of the DataAccessLayer
        /// </summary>
        protected NewAlertStateDAL()
        {
        }

        /// <summary>
        /// Object for access to the single instance of this class.
        /// </summary>
        public new static NewAlertStateDAL Instance
        {
            // Creates the instance on first access and keeps it in the inherited _instance field;
            // the as cast hands callers this class's type.
            get
            {
                if (_instance == null)
                {
                    _instance = new NewAlertStateDAL();
                }
                return _instance as NewAlertStateDAL;
            }
        }

        /// <summary>
        /// Method to persist alert states (whether new, loaded or updated).
        /// </summary>
        /// <param name="alertStatesAssetsDictionary">Alert states to persist</param>
        /// <param name="backups">Alert state backups to persist</param>
        public List<NewAlertState> SetAlertAssetStates(Dictionary<String, AlertAssetState> alertStatesAssetsDictionary, Dictionary<long, AlertStateBackups> backups)
        {
            // An empty dictionary returns an empty list with no database call, so the backups are
            // not written either.
            if (alertStatesAssetsDictionary.Values.Count == 0)
                return new List<NewAlertState>();

            StringBuilder xmlAlertState = new StringBuilder();
            // Root element wrapping one alertstate element per dictionary value; the dictionary
            // keys themselves are not sent.
            xmlAlertState.Append("<alertstates>\n");

            foreach (AlertAssetState alertAssetState in alertStatesAssetsDictionary.Values)
            {
                xmlAlertState.Append("<alertstate>\n");

                // Each value is written with a space on either side inside its tag, so an id of 7
                // becomes <alertstate_id> 7 </alertstate_id>.
                xmlAlertState.AppendFormat("  <alertstate_id> {0} </alertstate_id>\n", alertAssetState.AlertStateId);
                xmlAlertState.AppendFormat("    <alertconfig_id> {0} </alertconfig_id>\n", alertAssetState.AlertConfigId);
                xmlAlertState.AppendFormat("    <server_id> {0} </server_id>\n", alertAssetState.ServerId);
                xmlAlertState.AppendFormat("    <client_id> {0} </client_id>\n", alertAssetState.ClientId);
                xmlAlertState.AppendFormat("    <asset_id> {0} </asset_id>\n", alertAssetState.AssetId);
                xmlAlertState.AppendFormat("    <level_id> {0} </level_id>\n", alertAssetState.LevelId);

                xmlAlertState.AppendFormat("    <consecutive_failures> {0} </consecutive_failures>\n", alertAssetState.ConsecutiveFailures);
                xmlAlertState.AppendFormat("    <consecutive_successes> {0} </consecutive_successes>\n", alertAssetState.ConsecutiveSuccesses);
                xmlAlertState.AppendFormat("    <consecutive_events> {0} </consecutive_events>\n", alertAssetState.ConsecutiveEvents);
                // Insertion time keeps milliseconds while the last job time is cut to whole
                // seconds: 14:05:09.250 is sent as 14:05:09.250 here and as 14:05:09 on the next
                // line.
                xmlAlertState.AppendFormat("    <latest_insertiontime> {0} </latest_insertiontime>\n", alertAssetState.LatestInsertionTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                xmlAlertState.AppendFormat("    <last_jobdatetimelocal> {0} </last_jobdatetimelocal>\n", alertAssetState.LastJobDateTimeLocal.ToString("yyyy-MM-dd HH:mm:ss"));

                // The bool is sent as 1 or 0.
                xmlAlertState.AppendFormat("    <signaled> {0} </signaled>\n", alertAssetState.Signaled ? 1 : 0);

                xmlAlertState.Append("</alertstate>\n");
            }
            xmlAlertState.Append("</alertstates>\n");


            StringBuilder xmlBackup = new StringBuilder();
            // The backups root is always emitted, so with no backups the procedure still receives
            // an empty alertbackups element.
            xmlBackup.Append("<alertbackups>\n");

            if (backups.Values.Count > 0)
            {
                foreach (AlertStateBackups alertStateBackup in backups.Values)
                {
                    // Backups from every AlertStateBackups group are flattened into one list, each
                    // carrying its own alertstate_id.
                    foreach (AlertAssetStateBackup backup in alertStateBackup.Backups.Values)
                    {
                        xmlBackup.Append("<backup>\n");

                        xmlBackup.AppendFormat("  <aasb_id> {0} </aasb_id>\n", backup.AasbId);
                        xmlBackup.AppendFormat("  <alertstate_id> {0} </alertstate_id>\n", backup.AlertStateId);
                        xmlBackup.AppendFormat("  <backup_id> {0} </backup_id>\n", backup.BackupId);
                        // Unlike the other elements, backupstatus has no padding spaces around its
                        // value.
                        xmlBackup.AppendFormat("  <backupstatus>{0}</backupstatus>\n", backup.BackupStatus);

                        xmlBackup.Append("</backup>\n");
                    }
                }
            }

            xmlBackup.Append("</alertbackups>\n");


            List<SqlParameter> parameters = new List<SqlParameter>();

            // Both documents go as Xml-typed input parameters, and the procedure's result set
            // becomes the returned list.
            parameters.AddInputParameter("@AlertStates", System.Data.SqlDbType.Xml, xmlAlertState.ToString());
            parameters.AddInputParameter("@AlertBackups", System.Data.SqlDbType.Xml, xmlBackup.ToString());

            return Execute_GetList("UmpSetAlertAssetStates", parameters);
        }
    }
}
