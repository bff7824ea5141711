/*
 * Serves the web methods that the page calls for ticketing instance settings, mapping Selrifen
 * clients to CMDB clients, licensing checks, chart data and price lists. Most methods either read
 * the rows the user selected in a grid through GetSelectedRows, or forward their arguments to the
 * shared client at ClientExecutorHolder.Holder.Client. The grid-based methods turn the selected
 * rows into an id array or a JSON dictionary. Chart datasets and saved reports are cached in
 * SessionHelper.Container, keyed by window GUID, derived report GUID and, for charts, instance id,
 * and lookups check that cache before loading anything.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Web.Script.Services;
using System.Web.Services;
using System.Collections.Generic;
using System.Web;
using Selrifen.Licensing;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Diagnostics.Eventing.Reader;
using System.Configuration;
using Selrifen.Reporting;
using TormeVan.CommonUI;
using TormeVan.Common.SessionHelper;
using TormeVan.PelroRix;

namespace TormeVan
{
    public partial class SelrifenUI : ScriptingWebService, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
    {
        #region TicketingInstance
        /// <summary>
        /// Loads one ticketing instance for its edit form. Only the first selected grid row is
        /// read, so any other selected rows are ignored, and First() throws when nothing is
        /// selected. Every value is stored as a string, with integers converted by ToString, so the
        /// JSON is a flat string-to-string map.
        /// </summary>
        [WebMethod]
        public String GetTicketingInstanceData(GridState grid)
        {
            Dictionary<String, String> dict = new Dictionary<String, String>();
            SQLiteDataReader reader = GetSelectedRows(grid).First();
            // Columns read here and later without an IsDBNull check must hold a value. These are
            // the name, display name, integration type, table name, impact, urgency, threshold,
            // time zone, https and oauth flags, allow_closeincident, security_protocol and
            // use_proxyserver. A null in any of them makes the typed getter throw and the whole
            // call fail.
            dict["name"]            = reader.GetString(reader.GetOrdinal("Ticketing Instance"));
            dict["display_name"]    = reader.GetString(reader.GetOrdinal("Instance Name"));
            dict["typeticketingsystem"] = reader.GetInt32(reader.GetOrdinal("Type Integration")).ToString();
            dict["sn_table_name"]   = reader.GetString(reader.GetOrdinal("Table Name"));
            // A null user becomes an empty string. The optional text columns that follow use the
            // same fallback.
            dict["username"] = reader.IsDBNull(reader.GetOrdinal("User")) ? String.Empty : reader.GetString(reader.GetOrdinal("User"));

            if (!reader.IsDBNull(reader.GetOrdinal("User Name Open Incident")))
                dict["Username_open_incident"] = reader.GetString(reader.GetOrdinal("User Name Open Incident"));
            else
                dict["Username_open_incident"] = String.Empty;

            dict["defaultImpact"]   = reader.GetInt32(reader.GetOrdinal("Default Impact")).ToString();
            dict["defaultUrgency"]  = reader.GetInt32(reader.GetOrdinal("Default Urgency")).ToString(); 
            dict["failureThreshold"] = reader.GetInt32(reader.GetOrdinal("Failure Threshold")).ToString();
            if (!reader.IsDBNull(reader.GetOrdinal("Primary Affected Service")))
                dict["primaryAffectedService"] = reader.GetString(reader.GetOrdinal("Primary Affected Service"));
            else
                dict["primaryAffectedService"] = String.Empty;

            if (!reader.IsDBNull(reader.GetOrdinal("company_name")))
                dict["companyName"] = reader.GetString(reader.GetOrdinal("company_name"));
            else
                dict["companyName"] = String.Empty;

            if (!reader.IsDBNull(reader.GetOrdinal("company_id")))
                dict["companyId"] = reader.GetString(reader.GetOrdinal("company_id"));
            else
                dict["companyId"] = String.Empty;

            if (!reader.IsDBNull(reader.GetOrdinal("client_Id")))
                dict["clientId"] = reader.GetString(reader.GetOrdinal("client_Id"));
            else
                dict["clientId"] = String.Empty;

            if (!reader.IsDBNull(reader.GetOrdinal("private_key")))
                dict["privateKey"] = reader.GetString(reader.GetOrdinal("private_key"));
            else
                dict["privateKey"] = String.Empty;

            if (!reader.IsDBNull(reader.GetOrdinal("public_key")))
                dict["publicKey"] = reader.GetString(reader.GetOrdinal("public_key"));
            else
                dict["publicKey"] = String.Empty;

            // Nullable numeric columns get fixed defaults instead of an empty string: ports fall
            // back to "0", retryRequest to "1" and retryInterval to "1000".
            if (!reader.IsDBNull(reader.GetOrdinal("port_number")))
                dict["port_number"] = reader.GetInt32(reader.GetOrdinal("port_number")).ToString();
            else
                dict["port_number"] = "0";

            if (!reader.IsDBNull(reader.GetOrdinal("api_port_number")))
                dict["api_port_number"] = reader.GetInt32(reader.GetOrdinal("api_port_number")).ToString();
            else
                dict["api_port_number"] = "0";

            if (!reader.IsDBNull(reader.GetOrdinal("retryRequest")))
                dict["retryRequest"] = reader.GetInt32(reader.GetOrdinal("retryRequest")).ToString();
            else
                dict["retryRequest"] = "1";

            if (!reader.IsDBNull(reader.GetOrdinal("retryInterval")))
                dict["retryInterval"] = reader.GetInt32(reader.GetOrdinal("retryInterval")).ToString();
            else
                dict["retryInterval"] = "1000";

            dict["utcTimeZone"] = reader.GetInt32(reader.GetOrdinal("utcTimeZone")).ToString();
            dict["is_https"] = reader.GetInt32(reader.GetOrdinal("is_https")).ToString();
            dict["is_oauth"] = reader.GetInt32(reader.GetOrdinal("is_oauth")).ToString();

            #region FsTicketingOptions
            // The open state, close state, resolution code and resolution note are all optional
            // text, and each becomes an empty string when null.
            if (!reader.IsDBNull(reader.GetOrdinal("state_openincident")))
                dict["state_openincident"] = reader.GetString(reader.GetOrdinal("state_openincident"));
            else
                dict["state_openincident"] = String.Empty;

            if (!reader.IsDBNull(reader.GetOrdinal("state_closeincident")))
                dict["state_closeincident"] = reader.GetString(reader.GetOrdinal("state_closeincident"));
            else
                dict["state_closeincident"] = String.Empty;

            if (!reader.IsDBNull(reader.GetOrdinal("resolution_code")))
                dict["resolution_code"] = reader.GetString(reader.GetOrdinal("resolution_code"));
            else
                dict["resolution_code"] = String.Empty;

            if (!reader.IsDBNull(reader.GetOrdinal("resolution_note")))
                dict["resolution_note"] = reader.GetString(reader.GetOrdinal("resolution_note"));
            else
                dict["resolution_note"] = String.Empty;


            dict["allow_closeincident"] = reader.GetInt32(reader.GetOrdinal("allow_closeincident")).ToString();

            if (!reader.IsDBNull(reader.GetOrdinal("custom_endpoint")))
                dict["custom_endpoint"] = reader.GetString(reader.GetOrdinal("custom_endpoint"));
            else
                dict["custom_endpoint"] = String.Empty;
            #endregion

            #region advanced
            // The description field name is optional and is empty when null.
            if (!reader.IsDBNull(reader.GetOrdinal("description_fieldname")))
                dict["description_fieldname"] = reader.GetString(reader.GetOrdinal("description_fieldname"));
            else
                dict["description_fieldname"] = String.Empty;
            #endregion

            #region CloseTicketing
            // A null close condition defaults to "1", the same default that syncIncidentSystem
            // uses further down.
            if (!reader.IsDBNull(reader.GetOrdinal("condition_closeincident")))
                dict["condition_closeincident"] = reader.GetInt32(reader.GetOrdinal("condition_closeincident")).ToString();
            else
                dict["condition_closeincident"] = "1";

            if (!reader.IsDBNull(reader.GetOrdinal("stateslist_allowcloseincident")))
                dict["stateslist_allowcloseincident"] = reader.GetString(reader.GetOrdinal("stateslist_allowcloseincident"));
            else
                dict["stateslist_allowcloseincident"] = String.Empty;

            // Days and hours start at 0, so a null column counts as zero. Both values are written
            // as strings a few lines below, which overwrites the "0" set in the else branch with
            // the same value.
            int backupDays = 0;
            int backupHours = 0;
            if (!reader.IsDBNull(reader.GetOrdinal("success_backupdays_closeincident")))
                backupDays = reader.GetInt32(reader.GetOrdinal("success_backupdays_closeincident"));

            if (!reader.IsDBNull(reader.GetOrdinal("success_backuphours_closeincident")))
                backupHours = reader.GetInt32(reader.GetOrdinal("success_backuphours_closeincident"));
            else
                dict["success_backuphours_closeincident"] = "0";

        
            dict["success_backupdays_closeincident"] = backupDays.ToString();
            dict["success_backuphours_closeincident"] = backupHours.ToString();
            // The selector starts as "byDay" and switches to "byHours" whenever hours are
            // positive, even when days are also set. For example, days 3 and hours 0 gives byDay,
            // while days 2 and hours 4 gives byHours.
            dict["successBackupSelected"] = "byDay";
            if (backupHours > 0)
            {
                dict["successBackupSelected"] = "byHours";
            }

            // A null failure-detail limit defaults to "100".
            if (!reader.IsDBNull(reader.GetOrdinal("maxnum_failures_detail")))
                dict["maxnum_failures_detail"] = reader.GetInt32(reader.GetOrdinal("maxnum_failures_detail")).ToString();
            else
                dict["maxnum_failures_detail"] = "100";

            #endregion

            // The JSON key differs from the column name; a null value defaults to "1".
            if (!reader.IsDBNull(reader.GetOrdinal("Sync Selrifen with ITSM")))
                dict["syncIncidentSystem"] = reader.GetInt32(reader.GetOrdinal("Sync Selrifen with ITSM")).ToString();
            else
                dict["syncIncidentSystem"] = "1";

            #region SimpleOpen_data
            // These optional text columns use the ternary form with the same empty-string
            // fallback.
            dict["states_codes"]        = !reader.IsDBNull(reader.GetOrdinal("states_codes")) ? reader.GetString(reader.GetOrdinal("states_codes")) : String.Empty;
            dict["close_codes"]         = !reader.IsDBNull(reader.GetOrdinal("close_codes")) ? reader.GetString(reader.GetOrdinal("close_codes")) : String.Empty;
            dict["tablename_schema"]    = !reader.IsDBNull(reader.GetOrdinal("tablename_schema")) ? reader.GetString(reader.GetOrdinal("tablename_schema")) : String.Empty;
            dict["selrifen_id_fieldname"] = !reader.IsDBNull(reader.GetOrdinal("selrifen_id_fieldname")) ? reader.GetString(reader.GetOrdinal("selrifen_id_fieldname")) : String.Empty;
            dict["selrifen_id_prefix"]    = !reader.IsDBNull(reader.GetOrdinal("selrifen_id_prefix")) ? reader.GetString(reader.GetOrdinal("selrifen_id_prefix")) : String.Empty;
            #endregion

            #region SimpleResolved_data
            // The resolution fields pass through as one raw string under the key
            // dataResolutionFields rather than under the column name.
            string dataResolutionFields = !reader.IsDBNull(reader.GetOrdinal("resolution_fields")) ? reader.GetString(reader.GetOrdinal("resolution_fields")) : string.Empty;

            dict["dataResolutionFields"] = dataResolutionFields;
            #endregion

            #region Custom open type
            dict["custom_endlinecharacter"] = !reader.IsDBNull(reader.GetOrdinal("custom_endlinecharacter")) ? reader.GetString(reader.GetOrdinal("custom_endlinecharacter")) : String.Empty;
            #endregion


            dict["security_protocol"] = reader.GetInt32(reader.GetOrdinal("security_protocol")).ToString();

            dict["use_proxyserver"] = reader.GetInt32(reader.GetOrdinal("use_proxyserver")).ToString();
            // The proxy port is read as text and is empty when null, unlike port_number, which is
            // read as an integer.
            dict["proxyserver_host"] = !reader.IsDBNull(reader.GetOrdinal("proxyserver_host")) ? reader.GetString(reader.GetOrdinal("proxyserver_host")) : String.Empty;
            dict["proxyserver_port"] = !reader.IsDBNull(reader.GetOrdinal("proxyserver_port")) ? reader.GetString(reader.GetOrdinal("proxyserver_port")) : String.Empty;

            
            // The dictionary is serialized and returned to the page as one JSON string.
            return (JsonUtils.ToJSON(dict, true));
        }

        /// <summary>
        /// Collects the snow_instance_api_connection_id of every selected row and deletes all of
        /// them in a single client call. An empty selection sends an empty array.
        /// </summary>
        [WebMethod]
        public void DeleteTicketingInstances(GridState grid)
        {
            List<int> snow_instances_apis_connections = new List<int>();

            foreach (SQLiteDataReader reader in GetSelectedRows(grid))
            {
                int snow_instance_api_connection_id = reader.GetInt32(reader.GetOrdinal("snow_instance_api_connection_id"));
                snow_instances_apis_connections.Add(snow_instance_api_connection_id);
            }

            ClientExecutorHolder.Holder.Client.DeleteTicketingInstances(snow_instances_apis_connections.ToArray());
        }
        #endregion

        #region ClientMapping SELRIFEN/CMDB
        /// <summary>
        /// Each CMDB client mapped to the given client id becomes an id/name pair. Dictionary.Add
        /// throws on a repeated id, so duplicates from the client make the call fail instead of
        /// being merged.
        /// </summary>
        [WebMethod]
        public List<KeyValuePair<object, string>> GetCurrentMappedCmdbClients(int clientId)
        {
            var partialClients = ClientExecutorHolder.Holder.Client.GetCurrentMappedCmdbClients(clientId);
            Dictionary<object, string> kvp = new Dictionary<object, string>();
            foreach (CmdbPartialClient partialClient in partialClients)
            {
                kvp.Add(partialClient.CmdbPartialClientId, partialClient.CmdbPartialClientName);
            }
            return kvp.ToList();
        }

        /// <summary>
        /// This mirrors the CMDB method above for the Selrifen side, with the same id/name pairs
        /// and the same exception on a duplicate id.
        /// </summary>
        [WebMethod]
        public List<KeyValuePair<object, string>> GetCurrentMappedSelrifenClients(int clientId)
        {
            var partialClients = ClientExecutorHolder.Holder.Client.GetCurrentMappedSelrifenClients(clientId);
            Dictionary<object, string> kvp = new Dictionary<object, string>();
            foreach (SelrifenPartialClient partialClient in partialClients)
            {
                kvp.Add(partialClient.SelrifenPartialClientId, partialClient.SelrifenPartialClientName);
            }
            return kvp.ToList();
        }

        /// <summary>
        /// Lists the CMDB clients returned for the given id in the same id/name pair form. A
        /// repeated id throws in the same way.
        /// </summary>
        [WebMethod]
        public List<KeyValuePair<object, string>> GetCmdbClientsNotMappedToSelrifenClientAndUnmapped(int id)
        {
            var partialClients = ClientExecutorHolder.Holder.Client.GetCmdbClientsNotMappedToSelrifenClientAndUnmapped(id);
            Dictionary<object, string> kvp = new Dictionary<object, string>();
            foreach (CmdbPartialClient partialClient in partialClients)
            {
                kvp.Add(partialClient.CmdbPartialClientId, partialClient.CmdbPartialClientName);
            }
            return kvp.ToList();
        }

        /// <summary>
        /// This mirrors the previous method with the Selrifen and CMDB roles swapped.
        /// </summary>
        [WebMethod]
        public List<KeyValuePair<object, string>> GetSelrifenClientsNotMappedToCmdbClientAndUnmapped(int id)
        {
            var partialClients = ClientExecutorHolder.Holder.Client.GetSelrifenClientsNotMappedToCmdbClientAndUnmapped(id);
            Dictionary<object, string> kvp = new Dictionary<object, string>();
            foreach (SelrifenPartialClient partialClient in partialClients)
            {
                kvp.Add(partialClient.SelrifenPartialClientId, partialClient.SelrifenPartialClientName);
            }
            return kvp.ToList();
        }



        /// <summary>
        /// Forwards the chosen ids and the target client id unchanged. Nothing is checked here, so
        /// an empty or null array reaches the client as it is.
        /// </summary>
        [WebMethod]
        public void SetCmdbToSelrifenClientMapping(int[] client_ids, int client_id)
        {
            ClientExecutorHolder.Holder.Client.SetCmdbToSelrifenClientMapping(client_ids, client_id);
        }

        /// <summary>
        /// This is the same pass-through as the method above, calling the Selrifen-to-CMDB
        /// direction.
        /// </summary>
        [WebMethod]
        public void SetSelrifenToCmdbClientMapping(int[] client_ids, int client_id)
        {
            ClientExecutorHolder.Holder.Client.SetSelrifenToCmdbClientMapping(client_ids, client_id);
        }

        /// <summary>
        /// Marks the clients of the selected rows as ignored for the current report. The report
        /// GUID decides which id column is read, and it is also passed to IgnoreClientMappings as a
        /// string together with the ids.
        /// </summary>
        [WebMethod]
        public void IgnoreClientMapping(GridState grid)
        {
            // The same list holds either Selrifen or CMDB client ids, depending on which report the
            // grid shows.
            List<int> selrifen_or_cmdb_client_ids = new List<int>();
            // Check if the current report is CMDB to Selrifen or vice versa
            String id_column;

            string[] cmdbToBoc = { "11DEE8D7-FE52-4AD9-BECB-1946B8072778", "894093D0-66C2-4ECC-B1EE-EA171A9AD780" };
            // Both sides are lowercased before comparing, so a GUID that differs only in letter
            // case still matches. Any other report GUID, including an unknown one, falls back to
            // client_id.
            if (cmdbToBoc.Any(x => x.ToLower() == grid.reportGuid.ToString().ToLower()))
            {
                id_column = "cmdb_client_id";
            }
            else
            {
                id_column = "client_id";
            }

            // Every selected row adds one id, so an empty selection sends an empty array. A null
            // in the chosen column makes GetInt32 throw.
            foreach (SQLiteDataReader reader in GetSelectedRows(grid))
            {
                int client_id = reader.GetInt32(reader.GetOrdinal(id_column));
                selrifen_or_cmdb_client_ids.Add(client_id);
            }

            ClientExecutorHolder.Holder.Client.IgnoreClientMappings(selrifen_or_cmdb_client_ids.ToArray(), grid.reportGuid.ToString());
        }

        /// <summary>
        /// This is the counterpart of IgnoreClientMapping. It chooses the column and collects the
        /// ids the same way, but sends them to RestoreClientMappings.
        /// </summary>
        [WebMethod]
        public void RestoreClientMapping(GridState grid)
        {
            List<int> selrifen_or_cmdb_client_ids = new List<int>();
            // Check if the current report is CMDB to Selrifen or vice versa
            String id_column;
            // The same two CMDB-side GUIDs used in IgnoreClientMapping are checked here, so both
            // reports read the cmdb_client_id column.
            string[] cmdbToBoc = { "11DEE8D7-FE52-4AD9-BECB-1946B8072778", "894093D0-66C2-4ECC-B1EE-EA171A9AD780" };
            if (cmdbToBoc.Any(x => x.ToLower() == grid.reportGuid.ToString().ToLower()))
            {
                id_column = "cmdb_client_id";
            }
            else
            {
                id_column = "client_id";
            }

            foreach (SQLiteDataReader reader in GetSelectedRows(grid))
            {
                int client_id = reader.GetInt32(reader.GetOrdinal(id_column));
                selrifen_or_cmdb_client_ids.Add(client_id);
            }

            ClientExecutorHolder.Holder.Client.RestoreClientMappings(selrifen_or_cmdb_client_ids.ToArray(), grid.reportGuid.ToString());
        }
        #endregion

        #region Licensing
        /// <summary>
        /// Returns true as soon as the client reports a license. Only otherwise are the product
        /// licenses fetched and their keys checked for a valid module. For example, not licensed
        /// but with a module accepted gives true, while both checks failing gives false and logs
        /// every key.
        /// </summary>
        [WebMethod]
        public bool IsLicensed()
        {
            var is_licensed = ClientExecutorHolder.Holder.Client.IsLicensed();

            bool has_valid_module = false;
            if (!is_licensed)
            {
                global::Entities.License[] licenses = ClientExecutorHolder.Holder.Client.GetProductLicenses();

                // The product keys are gathered into an ArrayList because LicenseModules.Get takes
                // that list, here with an empty string as its second argument.
                ArrayList list = new ArrayList();
                foreach(global::Entities.License license in licenses)
                {
                    list.Add(license.ProductKey);
                }

                has_valid_module = (LicenseModules.Get(list, String.Empty).HaveProductLicense());
                if (!has_valid_module)
                {
                    global::Common.Log.Info("No product license and not licensed.");
                    // Each key is logged on its own line, so the keys that failed the check appear
                    // in the log.
                    for (int i=0; i<list.Count; i++)
                        global::Common.Log.Info(String.Format("License array key:'{0}'", list[i]));
                }
            }

            // The non-short-circuit | does no extra work because both operands are already
            // computed. has_valid_module stays false whenever the client is already licensed.
            return is_licensed | has_valid_module;
        }
        #endregion

        /// <summary>
        /// Reads the ActionMenu-ReportWizardEmailMultiReport config parameter on first access and
        /// caches the result in a nullable field for the life of this instance. Only a
        /// case-insensitive "TRUE" enables the feature; any other value, including null, disables
        /// it.
        /// </summary>
        protected bool IsMultipleReportEnabled
        {
            get
            {
                if (!_isMultipleReportEnabled.HasValue)
                {
                    if ("TRUE".Equals(ClientExecutorHolder.Holder.Client.GetConfigParam("ActionMenu-ReportWizardEmailMultiReport", false), StringComparison.InvariantCultureIgnoreCase))
                    {
                        _isMultipleReportEnabled = true;
                    }
                    else
                    {
                        _isMultipleReportEnabled = false; // disable
                    }
                }

                return _isMultipleReportEnabled.Value;
            }
        }

        #region Reading
        
        /// <summary>
        /// Returns whatever the client reports for scheduling an AWS metering request.
        /// </summary>
        [WebMethod]
        public Boolean ScheduleMeteringRequest()
        {
            return ClientExecutorHolder.Holder.Client.ScheduleAwsMeteringRequest();
        }

        /// <summary>
        /// Reinitializes the session state through SessionHelper, passing true.
        /// </summary>
        [WebMethod]
        public void ResetSession()
        {
            SessionHelper.InitializeSession(true);
        }

        /// <summary>
        /// Returns the chart dataset from the session cache when it is there. Otherwise it clears
        /// the cached sets for this window and instance, loads reportData through the connection,
        /// caches the result under all three keys and returns it. With a null connection, an empty
        /// DataSet is cached and returned.
        /// </summary>
        private static DataSet RenderChartData(Guid windowGuid, string instanceID, Guid derivedReportGuid, SQLiteConnection sqliteConn, Dictionary<string, QueryCriteriaItem> criteria)
        {
            DataSet ret = new DataSet();
            if (SessionHelper.Container.HasCachedChartDataSet(windowGuid, instanceID, derivedReportGuid))
            {
                ret = SessionHelper.Container.GetCachedChartDataSet(windowGuid, instanceID, derivedReportGuid);
            }

            // The condition is checked again after the first lookup. On a cache hit it is false,
            // so exactly one of the two branches runs.
            if (!SessionHelper.Container.HasCachedChartDataSet(windowGuid, instanceID, derivedReportGuid))
            {
                SessionHelper.Container.ClearCachedChartDataSet(windowGuid, instanceID);
                if (sqliteConn != null)
                {
                    // The column list leaves out the primary key, so the query selects every other
                    // column of reportData.
                    String columnMap = global::Common.Utils.GetCsvColumnsMinusPK(sqliteConn, null);

                    SQLiteCommand command = sqliteConn.CreateCommand();
                    command.CommandText = "SELECT " + columnMap + " FROM reportData";
                    SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
                    // Reset empties the DataSet before Fill. Fill names its first table "Table",
                    // which is then renamed "Data" for the callers that read it.
                    ret.Reset();
                    adapter.Fill(ret);
                    ret.Tables["Table"].TableName = "Data";
                    // The connection is closed only on this load path; a cache hit leaves it as it
                    // was passed in.
                    sqliteConn.Close();
                }
                SessionHelper.Container.AddCachedChartDataSet(windowGuid, instanceID, derivedReportGuid, ret);
            }
            return ret;
        }

        

        /// <summary>
        /// Resolves the report by trying the session's current saved report first, then the default
        /// saved report for the derived report type. The session list is seeded only when it is
        /// null or empty, so reports already saved there are not replaced.
        /// </summary>
        [WebMethod]
        public string GetHighChartsData(Guid windowGuid, Guid derivedReportGuid, string instanceID)
        {
            SavedReport report = GetCurrentSavedReport(windowGuid, derivedReportGuid, instanceID);
            if (report == null)
            {
                report = ClientExecutorHolder.Holder.Client.GetDefaultSavedReportByTypeGUID(derivedReportGuid);
            }
            var cachedReports = SessionHelper.Container.GetSavedReports(windowGuid, derivedReportGuid);
            if (cachedReports == null || !cachedReports.Any())
            {
                SessionHelper.Container.AddUpdateSavedReport(windowGuid, derivedReportGuid, report);
            }
            return ClientExecutorHolder.Holder.Client.GetHighChartsData(report);
        }
        #endregion Reading

        #region AWS Price Configuration

        /// <summary>
        /// A null price list is rejected with a plain Exception before it reaches the client.
        /// Otherwise the client's EDBResult is returned unchanged.
        /// </summary>
        [WebMethod]
        public EDBResult SavePriceList(PriceList priceList)
        {
            if (priceList == null)
            {
                throw new Exception("Input data is empty, please set it.");
            }

            return ClientExecutorHolder.Holder.Client.SavePriceList(priceList);
        }

        #endregion
    }
}
