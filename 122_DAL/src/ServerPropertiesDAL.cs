/*
 * Reads rows of the servers table, bulk-edits them and their schedule and server-group rows, and
 * writes one change-log entry per edited server. SavePropertiesForMultipleServers walks a table of
 * requested edits and runs one statement per row, all in a single transaction. As it goes, it
 * collects the new values for each server. PropertiesToXML turns those values into an XML snapshot
 * per server, which LogServerAddEditDelete passes to a stored procedure before the commit.
 * SupportInProgressJobs and GetProductIdByServerId supply the product lookup that decides whether
 * run_in_progress_with_backup may be turned off for a server. GetBackupServerZones is a separate
 * read of zone data through a table-valued parameter.
 */
using System;
using System.Collections.Generic;
using Common;
using Common.Enums;
using Entities;
using Entities.Zone;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml;
using System.Data.SqlClient;

namespace DAL
{
    public class ServerPropertiesDAL : ItemDAO<ServerProperties, ServerPropertiesMaterializator>
    {
        protected ServerPropertiesDAL() {}

        /// <summary>
        /// Created on the first read of Instance and kept in the base field _instance; later reads
        /// return that same object cast back to this type.
        /// </summary>
        public static ServerPropertiesDAL Instance => (ServerPropertiesDAL)(_instance ?? (_instance = new ServerPropertiesDAL()));

        /// <summary>
        /// Returns null, not an empty list, when no ids are given. The ids are formatted as
        /// integers into the IN list. The inner join to backupproducts drops any server whose
        /// product_id has no matching product row, so the result can hold fewer entries than ids.
        /// </summary>
        public List<ServerProperties> GetServerPropertiesByServerIds(params int[] list)
        {
            if ((list == null) || (list.Length == 0)) return null;

            string sqlQuery = "SELECT s.server_id, s.product_id, s.hostnode_id, s.debuglevel, s.updatedays, " +
                "s.servernotes, s.remediateurltemplate, s.pluginproperties, s.backup_collect_chunksize_hours, p.product_id, p.productname, " +
                "s.run_in_progress_with_backup, s.disable_all_collections, s.enable_inventory_mapping " +
                 "FROM dbo.servers s WITH (NOLOCK), dbo.backupproducts p WITH (NOLOCK) " +
                "WHERE s.server_id in ({0}) AND s.product_id = p.product_id";
            return Execute_GetList(string.Format(sqlQuery, list.ArrayOfIntegersToString()));
        }

        /// <summary>
        /// Throws ApplicationException when the server is not found. Inside
        /// SavePropertiesForMultipleServers that ends in a rollback and a FAILURE result. Only the
        /// first returned row's product id is used.
        /// </summary>
        private int GetProductIdByServerId(int serverId)
        {
            var serverProperties = GetServerPropertiesByServerIds(serverId);
            if (serverProperties == null || serverProperties.Count < 1 || serverProperties[0] == null)
            {
                throw new ApplicationException(
                    $"Server properties not found for server id:{serverId.ToString()}");
            }

            return serverProperties[0].ProductId;
        }

        /// <summary>
        /// Answers whether the server's backup product supports in-progress jobs, memoising answers
        /// in the two caller-owned dictionaries. Each server's product id is looked up once, and
        /// each product is asked of ServerDAL once. So 50 servers sharing one product cost 50
        /// server lookups but only one product query. Both dictionaries must be non-null.
        /// </summary>
        private bool SupportInProgressJobs(int serverId, IDictionary<int, int> serverToBackupProductMap,
            IDictionary<int, bool> productSupportInProgressJobs)
        {
            if (serverToBackupProductMap == null || productSupportInProgressJobs == null)
                throw new ApplicationException("Null lookup");

            bool supported;
            int productId;
            if (!serverToBackupProductMap.ContainsKey(serverId))
            {
                productId = GetProductIdByServerId(serverId);
                serverToBackupProductMap.Add(serverId, productId);
            }
            else
            {
                productId = serverToBackupProductMap[serverId];
            }

            if (!productSupportInProgressJobs.ContainsKey(productId))
            {
                supported = ServerDAL.Instance.SupportInProgressJobs(productId);
                productSupportInProgressJobs.Add(productId, supported);
            }
            else
            {
                supported = productSupportInProgressJobs[productId];
            }

            return supported;
        }

        /// <summary>
        /// Applies every row of updatedObjectsTable inside one transaction, reading the columns
        /// paramName, paramValue, serverIds and objectType, plus conditionName and conditionValue
        /// for schedule rows. Returns SUCCESS only if all statements and the commit succeed. Any
        /// exception rolls back, is swallowed and yields FAILURE. A failure while writing the
        /// change log is only logged as a warning and does not stop the commit.
        /// </summary>
        public EDBResult SavePropertiesForMultipleServers(DataTable updatedObjectsTable, string user_sid)
        {
            // {0} receives a bracket-quoted column name and {1} the comma-separated server ids;
            // the new value always travels as the @value parameter.
            string updateSimple = "UPDATE servers SET {0} = @value WHERE server_id IN ({1})";
            // Repeated once per server in SERVER_GROUP rows, with @value as the group id. A value
            // of 0 removes the server's group mapping; any other value inserts the mapping or
            // updates it.
            string updateSimpleInProgress = @"
                IF NOT EXISTS (SELECT server_id FROM dbo.servertoservergroup WHERE server_id = {0})
                BEGIN
                    IF @value != 0
                    BEGIN
                        INSERT INTO dbo.servertoservergroup(server_id, servergroup_id)
                        VALUES  ({0}, @value )
                    END
                END
                ELSE
                BEGIN
                    IF @value = 0
                    BEGIN
                       DELETE dbo.servertoservergroup
                       WHERE server_id = {0}
                    END
                    ELSE
                    BEGIN
                        UPDATE dbo.servertoservergroup
                        SET servergroup_id = @value
                        WHERE server_id = {0}
                    END
                END
                    ";
            // Changes one column of the schedule rows for the given servers, limited to the
            // command type whose name is passed as @commandtype; {2} is the column compared with
            // that command type's id.
            string updateCondition =
                "UPDATE zschedulecommand SET {0} = @value WHERE server_id IN ({1}) AND {2} = (SELECT commandtype_id FROM zcommandtypes WHERE commandtype = @commandtype)";
            EDBResult result = EDBResult.FAILURE;

            // One command, connection and transaction serve every row, which is why the parameters
            // are cleared at the start of each row.
            var command = DbHelper.CreateSqlCommand(DbHelper.GetConnection(), "");

            // Opened before the try, so a failure to open propagates to the caller instead of
            // producing FAILURE.
            command.Connection.Open();
            try
            {
                // Per-server records of changed values. serverProps holds server columns;
                // propsChanges holds schedule changes keyed by command type and then by column;
                // pluginProps holds the plugin properties text, which is logged apart from the
                // XML.
                var serverProps = new Dictionary<int, Dictionary<string, string>>();
                var propsChanges =
                    new Dictionary<int, Dictionary<string, Dictionary<string, string>>>();
                var pluginProps = new Dictionary<int, string>();
                // Lookup caches for SupportInProgressJobs, shared by all rows of this call.
                IDictionary<int, int> serverToBackupProductMap = new Dictionary<int, int>();
                IDictionary<int, bool> productSupportInProgressJobs = new Dictionary<int, bool>();
                // Servers the current run_in_progress_with_backup row will actually update; it is
                // cleared for each PROPERTIES row so earlier rows do not leak into it.
                List<int> inProgressSupported = new List<int>();
                command.Transaction = command.Connection.BeginTransaction();
                for (int i = 0; i < updatedObjectsTable.Rows.Count; i++)
                {
                    var paramName = (string) updatedObjectsTable.Rows[i]["paramName"];
                    var serveridsRaw = ((int[]) updatedObjectsTable.Rows[i]["serverIds"]).ArrayOfIntegersToString();

                    // The id array becomes the comma-separated text used in the SQL, and is then
                    // parsed back into ints for the per-server bookkeeping.
                    var serverids = serveridsRaw.Split(new[] {','}).Select(int.Parse)
                        .ToList(); //This is the set of servers that are proposed to be modified.

                    // value is the text form used for logging and for decisions below. The value
                    // written to the database comes from ParameterToDbValue instead, so for
                    // scheduledyesno value is 'Y' with quotes while the column receives Y.
                    object value = ParameterToString((string) updatedObjectsTable.Rows[i]["paramName"],
                        updatedObjectsTable.Rows[i]["paramValue"]);
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@value",
                        ParameterToDbValue(paramName, updatedObjectsTable.Rows[i]["paramValue"]));
                    bool inProgressAvailableCase;
                    switch ((EServerUpdateObject) updatedObjectsTable.Rows[i]["objectType"])
                    {
                        case EServerUpdateObject.PROPERTIES:
                        {
                            // By default the UPDATE covers every id in the row; the in-progress
                            // case may narrow it further down.
                            command.CommandText = string.Format(updateSimple, QuoteIdentifier(paramName), serveridsRaw);
                            inProgressAvailableCase = false;
                            inProgressSupported.Clear();
                            foreach (var serverid in serverids)
                            {
                                if (!serverProps.ContainsKey(serverid))
                                    serverProps.Add(serverid, new Dictionary<string, string>());

                                // A server listed in two pluginproperties rows, or given the same
                                // column twice, makes Add throw a duplicate-key exception, which
                                // rolls back the whole save.
                                if (paramName == "pluginproperties")
                                {
                                    pluginProps.Add(serverid, (string) value);
                                }
                                else if (string.Compare(paramName, "run_in_progress_with_backup") == 0)
                                {
                                    string valueSingleServer = (string) value;
                                    inProgressAvailableCase = true;
                                    // Trace for value "0" over server 5, whose product supports
                                    // in-progress jobs, and server 7, whose product does not.
                                    // Server 5 is logged as "0" and updated; server 7 is logged as
                                    // "1" and left out of the UPDATE. For value "1", both servers
                                    // are logged as "1" and both are updated.
                                    bool reqInProgressOn = string.Compare(valueSingleServer, "1") == 0;
                                    bool backupProdOk = SupportInProgressJobs(serverid, serverToBackupProductMap,
                                        productSupportInProgressJobs);
                                    try
                                    {
                                        valueSingleServer =
                                            backupProdOk ? (string) value : "1";
                                    }
                                    catch (Exception ex)
                                    {
                                        valueSingleServer = (string) value;
                                    }

                                    serverProps[serverid].Add(paramName, valueSingleServer);
                                    if (reqInProgressOn)
                                    {
                                        inProgressSupported.Add(serverid);
                                    }
                                    else if (backupProdOk)
                                    {
                                        inProgressSupported.Add(serverid);
                                    }
                                }
                                else
                                {
                                    serverProps[serverid].Add(paramName, (string) value);
                                }
                            }

                            // Narrows the UPDATE to the servers collected above; if none qualify
                            // the row runs no statement.
                            if (inProgressAvailableCase)
                            {
                                if (inProgressSupported.Count == 0)
                                    continue;
                                // Re-formats the statement with only the qualifying ids, replacing
                                // the full id list set earlier.
                                command.CommandText = string.Format(updateSimple, QuoteIdentifier(paramName),
                                    string.Join(",", inProgressSupported.ToArray()));
                            }

                            break;
                        }
                        case EServerUpdateObject.SCHEDULE_COMMAND:
                        {
                            // The condition name and value pick the command type whose schedule
                            // rows are targeted; the value is bound as @commandtype.
                            string conditionParam = (string) updatedObjectsTable.Rows[i]["conditionName"];
                            object condition = ParameterToString((string) updatedObjectsTable.Rows[i]["conditionName"],
                                updatedObjectsTable.Rows[i]["conditionValue"]);
                            command.CommandText = string.Format(updateCondition, QuoteIdentifier(paramName),
                                serveridsRaw, QuoteIdentifier(conditionParam));
                            command.Parameters.AddWithValue("@commandtype", (string) condition);

                            foreach (var serverid in serverids)
                            {
                                if (!propsChanges.ContainsKey(serverid))
                                    propsChanges.Add(serverid,
                                        new Dictionary<string, Dictionary<string, string>>());

                                if (!propsChanges[serverid].ContainsKey((string) condition))
                                    propsChanges[serverid].Add((string) condition,
                                        new Dictionary<string, string>());

                                String valueModifiedForSchedule;
                                // Log values are normalised per column. A priority number becomes
                                // its ESchedulePriority name. scheduledyesno becomes True or False
                                // by comparing with the quoted 'Y' from ParameterToString. Any
                                // other value is logged as text.
                                if (paramName == "priority")
                                {
                                    valueModifiedForSchedule = ((ESchedulePriority) int.Parse((string) value))
                                        .ToString();
                                }
                                else if (paramName == "scheduledyesno")
                                {
                                    valueModifiedForSchedule = ((string) value == "'Y'").ToString();
                                }
                                else
                                {
                                    valueModifiedForSchedule = value.ToString();
                                }

                                propsChanges[serverid][(string) condition].Add(paramName,
                                    valueModifiedForSchedule);
                            }

                            break;
                        }
                        case EServerUpdateObject.SERVER_GROUP:
                        {
                            // Builds one batch holding a copy of the server-group script for each
                            // server, with that server's id formatted in. The batch runs as a
                            // single command, so every copy shares the same @value.
                            StringBuilder updateInProgressJobs = new StringBuilder();
                            int[] servers = (int[]) updatedObjectsTable.Rows[i]["serverIds"];
                            for (int j = 0; j < servers.Length; j++)
                            {
                                updateInProgressJobs.Append(string.Format(updateSimpleInProgress,
                                    servers[j]));
                            }

                            command.CommandText = updateInProgressJobs.ToString();
                            break;
                        }
                        default:
                        {
                            break;
                        }
                    }

                    // Runs once for each row that reaches this point; a
                    // run_in_progress_with_backup row with no qualifying servers skipped it
                    // through continue.
                    command.ExecuteNonQuery();
                }

                // Only servers that had PROPERTIES rows get an XML entry; servers touched only by
                // schedule or server-group rows are not logged.
                var propertiesXMLDict = PropertiesToXML(serverProps, propsChanges);

                try
                {
                    // Called before Commit, so the log entries are written while the edit
                    // transaction is still open.
                    LogServerAddEditDelete(pluginProps, propertiesXMLDict, user_sid, "Edit");
                }
                catch (Exception ex)
                {
                    Log.Warn($"Failed to log server change with error: {ex.ToString()}.");
                }

                command.Transaction.Commit();
                result = EDBResult.SUCCESS;
            }
            catch
            {
                // A failed rollback is ignored, so the method still returns FAILURE instead of
                // throwing.
                try
                {
                    command.Transaction.Rollback();
                }
                catch
                {
                }
            }
            finally
            {
                command.Connection.Close();
            }

            return result;
        }

        public void LogServerAddEditDelete(Dictionary<int, string> pluginProps,
            Dictionary<int, string> serverPropertiesXMLDict, string user_sid, string actionType,
            Dictionary<int, string> serverNames = null)
        {
            foreach (var serverKeyValuePair in serverPropertiesXMLDict)
            {
                string pluginPropertiesValue = string.Empty;
                string serverPropertiesValue = string.Empty;

                var zSSMMConfigLoggingSinfo = new List<SqlParameter>();

                if (pluginProps != null && pluginProps.ContainsKey(serverKeyValuePair.Key))
                {
                    pluginPropertiesValue = pluginProps[serverKeyValuePair.Key];
                }

                if (serverKeyValuePair.Value != null)
                {
                    serverPropertiesValue = serverKeyValuePair.Value;
                }

                if (actionType == "Add" && serverNames != null && serverNames.ContainsKey((serverKeyValuePair.Key)))
                {
                    zSSMMConfigLoggingSinfo.AddInputParameter("@serverfqname", SqlDbType.VarChar, serverNames[serverKeyValuePair.Key]);
                }

                zSSMMConfigLoggingSinfo.AddInputParameter("@server_id", SqlDbType.Int, serverKeyValuePair.Key);
                zSSMMConfigLoggingSinfo.AddInputParameter("@user_sid", SqlDbType.VarChar, user_sid);
                zSSMMConfigLoggingSinfo.AddInputParameter("@action_type", SqlDbType.VarChar, actionType);
                zSSMMConfigLoggingSinfo.AddInputParameter("@plugin_properties", SqlDbType.VarChar,
                    pluginPropertiesValue);
                zSSMMConfigLoggingSinfo.AddInputParameter("@server_properties", SqlDbType.VarChar,
                    serverPropertiesValue);

                Execute_Get("UmpAddServerChangeLogEntry", zSSMMConfigLoggingSinfo);
            }
        }

        /// <summary>
        /// Wraps a column name in square brackets and doubles any closing bracket, so "a]b" becomes
        /// "[a]]b]" and SQL Server reads it as one identifier.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        private object ParameterToDbValue(string paramName, object paramValue)
        {
            if (paramValue == null)
                return DBNull.Value;

            if (paramName == "scheduledyesno")
                return (bool) paramValue ? "Y" : "N";

            return paramValue;
        }

        //Convert the parameter
        private string ParameterToString(string paramName, object paramValue)
        {
            // Produces the text used for logging and for the @commandtype condition.
            // scheduledyesno comes back wrapped in single quotes, and pluginproperties goes
            // through Utils.MakeSqlString. A null paramValue throws in the ToString and bool
            // branches.
            switch (paramName)
            {
                case "debuglevel":
                case "priority":

                    return paramValue.ToString();
                case "scheduledyesno":
                    if (!(bool) paramValue)
                        return "'N'";

                    return "'Y'";
                case "pluginproperties":
                    return Utils.MakeSqlString((string) paramValue);
                default:

                    return paramValue.ToString();
            }
        }

        /// <summary>
        /// Builds one XML string per server in serverProps. Each column becomes a Property element
        /// with Type and Value attributes. Each command type in serverScheduleProps becomes a child
        /// element named after that command type, with the changed schedule columns as its
        /// attributes. For example, debuglevel 2 plus one priority change gives a Property with
        /// Type debuglevel and Value 2, then one command-type element carrying a priority
        /// attribute. Schedule entries for servers absent from serverProps are ignored.
        /// </summary>
        public Dictionary<int, string> PropertiesToXML(
            Dictionary<int, Dictionary<string, string>> serverProps,
            Dictionary<int, Dictionary<string, Dictionary<string, string>>> serverScheduleProps)
        {
            XmlDocument xmlDocument;
            Dictionary<int, string> result = new Dictionary<int, string>();

            /*
             * XML template:
             *
             * <Server>
                 <Property Type="debuglevel" Value="2" />
                 ...
             * </Server>
             */
            foreach (var server in serverProps)
            {
                // A fresh document per server, so each result holds only that server's Server
                // element.
                xmlDocument = new XmlDocument();
                var serverNode = xmlDocument.AppendChild(xmlDocument.CreateElement("Server"));

                foreach (var serverProperty in server.Value)
                {
                    var propertyNode = serverNode.AppendChild(xmlDocument.CreateElement("Property"));
                    var serverPropertyKey = serverProperty.Key;
                    var serverPropertyValue = serverProperty.Value;

                    propertyNode.Attributes.Append(xmlDocument.CreateAttribute("Type")).Value = serverPropertyKey;
                    propertyNode.Attributes.Append(xmlDocument.CreateAttribute("Value")).Value = serverPropertyValue;
                }

                Dictionary<string, Dictionary<string, string>> scheduleProps;
                if (serverScheduleProps.TryGetValue(server.Key, out scheduleProps))
                {
                    foreach (var serverCondition in scheduleProps)
                    {
                        var conditionNode = serverNode.AppendChild(xmlDocument.CreateElement(serverCondition.Key));
                        foreach (var conditionKeyValue in serverCondition.Value)
                        {
                            conditionNode.Attributes.Append(xmlDocument.CreateAttribute(conditionKeyValue.Key)).Value =
                                conditionKeyValue.Value;
                        }
                    }
                }

                // No declaration node is added, so InnerXml is just the Server element and its
                // children.
                result.Add(server.Key, xmlDocument.InnerXml);
            }

            return result;
        }

        /// <summary>
        /// Returns an empty dictionary, not null, when no ids are given. The ids are sent to the
        /// GetBackupServerZones procedure as a one-column table-valued parameter of type
        /// dbo.zrfx_IdListType, and each returned row is keyed by its server_id. Numeric columns
        /// are parsed from their text, so a NULL in server_id, zonetype_id or zone_id throws
        /// FormatException.
        /// </summary>
        public Dictionary<int, ZoneEntity> GetBackupServerZones(int[] serverIds)
        {
            Dictionary<int, ZoneEntity> serverZones = new Dictionary<int, ZoneEntity>();
            if (serverIds == null || serverIds.Length == 0)
                return serverZones;

            DataTable idTable = new DataTable();
            idTable.Columns.Add("Id", typeof(int));
            foreach (int id in serverIds)
                idTable.Rows.Add(id);

            List<SqlParameter> parameters = new List<SqlParameter>() {
                    new SqlParameter("@server_ids", idTable) { SqlDbType = SqlDbType.Structured, TypeName = "dbo.zrfx_IdListType" },
                 };

            DataSet result = DbHelper.ExecuteDataSet("GetBackupServerZones", parameters);
            foreach (DataRow row in result.Tables[0].Rows)
                serverZones.AddOrUpdate(int.Parse(row["server_id"].ToString()),
                    new ZoneEntity()
                    {
                        TypeID = int.Parse(row["zonetype_id"].ToString()),
                        ID = int.Parse(row["zone_id"].ToString()),
                        Name = row["zonename"].ToString(),
                        FqName = row["fqzonename"].ToString()
                    });

            return serverZones;
        }
    }
}
