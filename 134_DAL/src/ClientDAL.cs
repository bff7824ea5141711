/*
 * Reads client records and changes their price list and SLA profile links through stored
 * procedures, all through one shared instance. Single lookups bind typed parameters and pass a
 * procedure name to the inherited Execute_Get or Execute_GetList, which turn rows into
 * ClientEntity objects. Lookups by many names or ids first fill a #criteria_clients temp table
 * that the called procedure reads. Because that table lives only in one SQL session, creating it,
 * filling it and running the procedure must share one connection or one batch. Bulk changes run
 * one procedure call per client on a single reused command inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using Entities.Zone;
using System.Data.SqlClient;
using System.Text;
using Common.Enums;

namespace DAL
{
    public sealed class ClientDAL: ItemDAO<ClientEntity, ClientMaterializator>{
        /// <summary>
        /// The private constructor plus the nested creator make instance the only ClientDAL,
        /// reached through Instance.
        /// </summary>
        private ClientDAL(){}

        public static ClientDAL Instance{get{return ClientDALCreator.instance;}}

        #region ClientDALCreator
        private class ClientDALCreator
        {
            /// <summary>
            /// Built the first time the nested class is touched, which only happens through
            /// Instance.
            /// </summary>
            internal static readonly ClientDAL instance = new ClientDAL();
        }
        #endregion

        public ClientEntity GetClientById(int id)
        {
            List<SqlParameter> parameterList = new List<SqlParameter>();
            parameterList.AddInputParameter("@clientId", System.Data.SqlDbType.Int, id);

            // Execute_Get materializes one ClientEntity from what UmpGetClientById returns.
            return Execute_Get("UmpGetClientById", parameterList);
        }

        public List<ClientEntity> GetClientsByClientNames(string[] clientNames)
        {
            // Selecting the clients through a CTE makes SQL Server do full table scans on the
            // no_filter_clients table, which can cause problems on large databases.
            // Giving SQL Server the clients as table does not trigger the bug and does not make full table scans.
            StringBuilder criteria = new StringBuilder();
            criteria.AppendLine("CREATE TABLE #criteria_clients( clientfqname VARCHAR(255) )");

            // The connection stays open for the whole method because the temp table, the bulk copy
            // and the EXEC must all run in the same session.
            using (SqlConnection oConn = DbHelper.GetConnection("GetClientsByClientNames", "GetClientsByClientNames"))
            {
                oConn.Open();

                // Creates the empty #criteria_clients table before any rows can be copied into it.
                DbHelper.ExecuteNonQuery(oConn, criteria.ToString());

                DataTable tmpClients = new DataTable();
                tmpClients.Columns.Add("clientfqname", typeof(string));
                // Each name becomes one row; duplicate names become duplicate rows.
                foreach (string name in clientNames)
                {
                    tmpClients.Rows.Add(name);
                }

                // push data
                using (SqlBulkCopy sqlCopy = new SqlBulkCopy(oConn))
                {
                    // The destination column is matched to the single clientfqname column of
                    // tmpClients.
                    sqlCopy.DestinationTableName = "#criteria_clients";
                    sqlCopy.WriteToServer(tmpClients);
                }

                // A fresh builder is needed so the CREATE TABLE text is not sent a second time.
                criteria = new StringBuilder();
                criteria.AppendLine("EXEC GetClientsByClientNames");
                criteria.AppendLine("DROP TABLE #criteria_clients");

                Common.Log.Debug(criteria.ToString());

                // Runs EXEC and DROP as one batch on the same open connection, so the procedure
                // still sees the temp table.
                return Execute_GetList(criteria.ToString(), oConn); 
            }
        }

        /// <summary>
        /// Unlike the name lookup, this puts the ids straight into the SQL text, and the whole
        /// script runs as one batch so the temp table exists in the session that runs the
        /// procedure.
        /// </summary>
        public List<ClientEntity> GetClientsByClientIds(string[] clientIds)
        {
            StringBuilder criteria = new StringBuilder();
            criteria.AppendLine("CREATE TABLE #criteria_clients( client_id INT )");
            StringBuilder criteriaClientsInsert = new StringBuilder();
            criteriaClientsInsert.AppendLine("INSERT INTO #criteria_clients");
            bool first = true;
            // For ids {"3","7"} the insert reads "INSERT INTO #criteria_clients SELECT 3 UNION ALL
            // SELECT 7". clientIds must hold at least one id, or the INSERT has no SELECT after
            // it.
            foreach (string clientId in clientIds)
            {
                if (!first)
                {
                    criteriaClientsInsert.Append(" UNION ALL ");
                }
                else
                {
                    first = false;
                }
                criteriaClientsInsert.Append("SELECT ");
                // int.Parse lets only integer text into the SQL; a non-numeric id throws
                // FormatException before anything is sent.
                criteriaClientsInsert.Append(int.Parse(clientId));
            }
            criteria.AppendLine(criteriaClientsInsert.ToString());
            criteria.AppendLine("EXEC UmpGetClientsByClientIds");
            criteria.AppendLine("DROP TABLE #criteria_clients");

            Common.Log.Debug(criteria.ToString());

            return Execute_GetList(criteria.ToString()); 
        }

        public List<ClientEntity> GetClientsByNamePatternAndZone(string namePattern, int zoneID, int zoneTypeID)
        {
            // The pattern is reshaped by FormatForSqlLike before it is bound as @namePattern.
            namePattern = Common.Utils.FormatForSqlLike(namePattern);

            List<SqlParameter> parameterList = new List<SqlParameter>();
            parameterList.AddInputParameter("@namePattern", System.Data.SqlDbType.VarChar, namePattern);
            parameterList.AddInputParameter("@zoneID", System.Data.SqlDbType.Int, zoneID);
            parameterList.AddInputParameter("@zoneTypeID", System.Data.SqlDbType.Int, zoneTypeID);

            return Execute_GetList("UmpGetClientsByNamePatternAndZone", parameterList);
        }

        public List<ClientEntity> GetClientsByZoneType(string zoneTypeName)
        {
            List<SqlParameter> parameterList = new List<SqlParameter>();
            parameterList.AddInputParameter("@zoneTypeName", System.Data.SqlDbType.VarChar, zoneTypeName);

            return Execute_GetList("UmpGetClientsByZoneType", parameterList);
        }

        public List<ClientEntity> GetClientsByFqZone(string zoneFqName)
        {
            List<SqlParameter> parameterList = new List<SqlParameter>();
            parameterList.AddInputParameter("@fqZoneName", System.Data.SqlDbType.VarChar, zoneFqName);

            return Execute_GetList("UmpGetClientsByFqZone", parameterList);
        }

        public List<ClientEntity> GetClientsByPriceListId(int priceListId)
        {
            List<SqlParameter> parameterList = new List<SqlParameter>();
            parameterList.AddInputParameter("@pricelist_id", System.Data.SqlDbType.Int, priceListId);

            return Execute_GetList("UmpGetClientsByPriceListId", parameterList);
        }

        /// <summary>
        /// Removes each client's price list link in one transaction and returns an EDBResult
        /// instead of throwing; any exception yields ERROR.
        /// </summary>
        public EDBResult RemoveClientsFromPriceList(int[] clientIds)
        {
            EDBResult result = EDBResult.RECORDOK;
            // One command is reused for every client, so its parameters are cleared after each
            // call.
            SqlCommand command = DbHelper.CreateSqlCommand(DbHelper.GetConnection(), "UmpRemoveClientFromPriceList");
            command.Connection.Open();
            try
            {
                command.Transaction = command.Connection.BeginTransaction();
                for (int i = 0; i < clientIds.Length; i++)
                {
                    command.Parameters.AddWithValue("@client_id", clientIds[i]);
                    // @errorcode is read back after each call to learn that client's outcome.
                    command.Parameters.AddWithValue("@errorcode", 0).Direction = ParameterDirection.InputOutput;    // Necessary: sp will show error if parameter @errorcode is missing

                    command.ExecuteNonQuery();
                    result = (EDBResult)command.Parameters["@errorcode"].Value;
                    // Stops at the first client whose result is not RECORDOK, rolling back the
                    // links removed before it.
                    if (result != EDBResult.RECORDOK)
                    {
                        command.Transaction.Rollback();
                        break;
                    }
                    command.Parameters.Clear();
                }
                command.Transaction.Commit();
            }
            catch
            {
                // Rollback may itself fail, for example when the transaction has already ended, so
                // its exception is swallowed to keep ERROR as the result.
                result = EDBResult.ERROR;
                try
                {
                    command.Transaction.Rollback();
                }
                catch { }
            }
            finally
            {
                // Closes the connection on every path, including failures.
                command.Connection.Close();
            }
            return result;
        }

        public List<ClientEntity> GetClientsNotAssignedToPriceLists(string clientNamePattern)
        {
            clientNamePattern = Common.Utils.FormatForSqlLike(clientNamePattern);
            
            List<SqlParameter> parameterList = new List<SqlParameter>();
            parameterList.AddInputParameter("@name_pattern", System.Data.SqlDbType.VarChar, clientNamePattern);
            return Execute_GetList("UmpGetClientsNotAssignedToPriceLists", parameterList);
        }

        public List<ClientEntity> GetAssignedClientsBySLAProfile(int id)
        {
            List<SqlParameter> parameterList = new List<SqlParameter>();
            parameterList.AddInputParameter("@slaprofile_id", System.Data.SqlDbType.Int, id);

            return Execute_GetList("UmpGetAssignedClientsBySLAProfile", parameterList);
        }

        /// <summary>
        /// Links every client id to the same SLA profile; either all links are written or, on any
        /// failure, all are rolled back.
        /// </summary>
        public void AssignSLAProfileToClients(int slaProfileId, int[] clientIds)
        {
            SqlCommand command = DbHelper.CreateSqlCommand(DbHelper.GetConnection(), "UmpAssignSLAProfileToClient");
            command.Connection.Open();
            try
            {
                command.Transaction = command.Connection.BeginTransaction();
                for (int i = 0; i < clientIds.Length; i++)
                {
                    command.Parameters.AddWithValue("@slaprofile_id", slaProfileId);
                    command.Parameters.AddWithValue("@client_id", clientIds[i]);

                    command.ExecuteNonQuery();
                    // Clearing stops the next loop from adding @slaprofile_id and @client_id a
                    // second time.
                    command.Parameters.Clear();
                }
                command.Transaction.Commit();
            }
            catch
            {
                command.Transaction.Rollback();
                // The SQL exception is replaced by a plain Exception with a fixed message, so
                // callers cannot see the original error.
                throw new Exception("Could not assign clients to SLA Profile: SQL failure"); // stay compatible with old call
            }
            finally
            {
                command.Connection.Close();
            }
        }

        /// <summary>
        /// Runs the unassign procedure once per client in one transaction; a failure rolls back all
        /// of them and throws a plain Exception.
        /// </summary>
        public void UnassignSLAProfileToClients(int[] clientIds)
        {
            SqlCommand command = DbHelper.CreateSqlCommand(DbHelper.GetConnection(), "UmpAssignUnassignedSLAProfileToClient");
            command.Connection.Open();
            try
            {
                command.Transaction = command.Connection.BeginTransaction();
                for (int i = 0; i < clientIds.Length; i++)
                {
                    command.Parameters.AddWithValue("@client_id", clientIds[i]);

                    command.ExecuteNonQuery();
                    command.Parameters.Clear();
                }
                command.Transaction.Commit();
            }
            catch
            {
                command.Transaction.Rollback();
                throw new Exception("Could not unassign clients from SLA Profile: SQL failure"); // stay compatible with old call
            }
            finally
            {
                command.Connection.Close();
            }
        }

        public List<ClientEntity> GetClientsNotAssignedToSLA(string clientNamePattern)
        {
            // Same pattern handling as GetClientsNotAssignedToPriceLists, but calls the SLA
            // procedure instead.
            clientNamePattern = Common.Utils.FormatForSqlLike(clientNamePattern);

            List<SqlParameter> parameterList = new List<SqlParameter>();
            parameterList.AddInputParameter("@name_pattern", System.Data.SqlDbType.VarChar, clientNamePattern);
            return Execute_GetList("UmpGetClientsNotAssignedToSLA", parameterList);
        }
    }
}
