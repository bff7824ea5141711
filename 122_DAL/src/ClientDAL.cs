/*
 * Loads client records from SQL Server through stored procedures, maps each row to a ClientEntity
 * via the ClientMaterializator given to ItemDAO, and changes client price-list and SLA-profile
 * links. Lookups by a set of names or ids first fill a #criteria_clients temp table, then run a
 * procedure in the same session, where that table is visible to it. The write methods open their
 * own connection and run one procedure call per client inside a single transaction, clearing the
 * command parameters between clients. One lazily created instance is reached through Instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Common;
using Common.Enums;
using Entities.Zone;

namespace DAL
{
	public sealed class ClientDAL : ItemDAO<ClientEntity, ClientMaterializator>
	{
		#region Singleton Pattern

		/// <summary>
		/// Holder for the single instance: its explicit static constructor makes the runtime build
		/// instance only when ClientDAL.Instance is first read, and CLR type initialization runs
		/// once even under concurrent first access.
		/// </summary>
		class ClientDALCreator
		{
			static ClientDALCreator() { }
			internal static readonly ClientDAL instance = new ClientDAL();
		}
		#endregion

		/// <summary>
		/// Private so that only the holder class can create the instance.
		/// </summary>
		private ClientDAL() { }

		public static ClientDAL Instance { get { return ClientDALCreator.instance; } }

		public ClientEntity GetClientById(int id)
		{
			List<SqlParameter> parameters = new List<SqlParameter>();
			parameters.AddInputParameter("@clientId", SqlDbType.Int, id);
            return Execute_Get("UmpGetClientById", parameters);
		}

		public List<ClientEntity> GetClientsByClientNames(string[] clientNames)
		{
			StringBuilder tempTableScript = new StringBuilder();
			tempTableScript.AppendLine("CREATE TABLE #criteria_clients( clientfqname VARCHAR(255) )");
			// The connection is opened once and kept for the whole method because a # temp table
			// exists only in the session that created it, so the bulk copy, the procedure call and
			// the DROP must all run on this same connection.
			using (SqlConnection conn = DbHelper.GetConnection("GetClientsByClientNames"))
			{
				conn.Open();
				DbHelper.ExecuteNonQuery(conn, tempTableScript.ToString());
				DataTable readersTable = new DataTable();
				readersTable.Columns.Add("clientfqname", typeof(string));
				// Each name becomes one row of the single-column DataTable, which SqlBulkCopy
				// writes into the VARCHAR(255) clientfqname column.
				foreach (string clientName in clientNames)
				{
					readersTable.Rows.Add(clientName);
				}
				using (SqlBulkCopy copy = new SqlBulkCopy(conn) { DestinationTableName = "#criteria_clients" })
				{
					copy.WriteToServer(readersTable);
				}

				tempTableScript = new StringBuilder();
				tempTableScript.AppendLine("EXEC GetClientsByClientNames");
				tempTableScript.AppendLine("DROP TABLE #criteria_clients");
				Log.Debug(tempTableScript.ToString());
				// Passing conn makes the query run in the session that holds the filled temp
				// table.
				return Execute_GetList(tempTableScript.ToString(), conn);
			}
		}

		public List<ClientEntity> GetClientsByClientIds(string[] clientIds)
		{
			StringBuilder tempTableScript = new StringBuilder();
			tempTableScript.AppendLine("CREATE TABLE #criteria_clients( client_id INT )");
			StringBuilder sbQuery = new StringBuilder();
			sbQuery.AppendLine("INSERT INTO #criteria_clients");
			bool isFirstItem = true;
			// Builds one INSERT ... SELECT chain; for ids "4" and "9" the text becomes "INSERT
			// INTO #criteria_clients" followed by "SELECT 4 UNION ALL SELECT 9".
			foreach (string clientId in clientIds)
			{
				if (!isFirstItem)
				{
					sbQuery.Append(" UNION ALL ");
				}
				else
				{
					isFirstItem = false;
				}

				sbQuery.Append("SELECT ");
				// int.Parse throws FormatException for text that is not an integer, so only
				// numbers are written into the SQL text.
				sbQuery.Append(int.Parse(clientId));
			}

			tempTableScript.AppendLine(sbQuery.ToString());
			tempTableScript.AppendLine("EXEC UmpGetClientsByClientIds");
			tempTableScript.AppendLine("DROP TABLE #criteria_clients");
			Log.Debug(tempTableScript.ToString());
			// Create, insert, EXEC and DROP are sent as one batch, so the temp table lives only
			// for this call and no shared connection has to be passed.
			return Execute_GetList(tempTableScript.ToString());
		}

		public List<ClientEntity> GetClientsByNamePatternAndZone(string namePattern, int zoneID, int zoneTypeID)
		{
			namePattern = Utils.FormatForSqlLike(namePattern);

			List<SqlParameter> parameters = new List<SqlParameter>();

			parameters.AddInputParameter("@namePattern", SqlDbType.VarChar, namePattern);
			parameters.AddInputParameter("@zoneID", SqlDbType.Int, zoneID);
			parameters.AddInputParameter("@zoneTypeID", SqlDbType.Int, zoneTypeID);

            return Execute_GetList("UmpGetClientsByNamePatternAndZone", parameters);
		}

		public List<ClientEntity> GetClientsByZoneType(string zoneTypeName)
		{
			List<SqlParameter> parameters = new List<SqlParameter>();

			parameters.AddInputParameter("@zoneTypeName", SqlDbType.VarChar, zoneTypeName);
            return Execute_GetList("UmpGetClientsByZoneType", parameters);
		}

		public List<ClientEntity> GetClientsByFqZone(string zoneFqName)
		{
			List<SqlParameter> parameters = new List<SqlParameter>();

			parameters.AddInputParameter("@fqZoneName", SqlDbType.VarChar, zoneFqName);
            return Execute_GetList("UmpGetClientsByFqZone", parameters);
		}

		public List<ClientEntity> GetClientsByPriceListId(int priceListId)
		{
			List<SqlParameter> parameters = new List<SqlParameter>();

			parameters.AddInputParameter("@pricelist_id", SqlDbType.Int, priceListId);
            return Execute_GetList("UmpGetClientsByPriceListId", parameters);
		}

		/// <summary>
		/// Unlinks each client from its price list with UmpRemoveClientFromPriceList inside one
		/// transaction and reports the outcome as an EDBResult instead of throwing.
		/// </summary>
		public EDBResult RemoveClientsFromPriceList(int[] clientIds)
		{
            EDBResult result = EDBResult.Success;
			SqlConnection connection = DbHelper.GetConnection();
			SqlCommand cmdRemove = DbHelper.CreateSqlCommand(connection, "UmpRemoveClientFromPriceList");
			cmdRemove.Connection.Open();
			try
			{
				cmdRemove.Transaction = cmdRemove.Connection.BeginTransaction();
				for (int i = 0; i < clientIds.Length; i++)
				{
					cmdRemove.Parameters.AddWithValue("@client_id", clientIds[i]);
					// @errorcode is InputOutput so the procedure can write back a status, which is
					// read after each call and cast to EDBResult.
					cmdRemove.Parameters.AddWithValue("@errorcode", 0).Direction = ParameterDirection.InputOutput;
					cmdRemove.ExecuteNonQuery();
                    result = (EDBResult)cmdRemove.Parameters["@errorcode"].Value;

                    // A non-Success status for any client rolls back everything done so far and
                    // stops the loop.
                    if (result != EDBResult.Success)
                    {
                        cmdRemove.Transaction.Rollback();
                        break;
                    }
                    
                    // Clearing lets the next iteration add @client_id and @errorcode again under
                    // the same names.
                    cmdRemove.Parameters.Clear();
				}
				cmdRemove.Transaction.Commit();
			}
			catch (System.Exception ex)
			{
				// Any exception is reported as EDBResult.Error, and a failing rollback is
				// swallowed so the connection still gets closed in finally.
				result = EDBResult.Error;
				try
				{
					cmdRemove.Transaction.Rollback();
				}
				catch { }
			}
			finally
			{
				cmdRemove.Connection.Close();
			}
			return result;
		}

		public List<ClientEntity> GetClientsNotAssignedToPriceLists(string clientNamePattern)
		{
			clientNamePattern = Utils.FormatForSqlLike(clientNamePattern);

			List<SqlParameter> parameters = new List<SqlParameter>();

			parameters.AddInputParameter("@name_pattern", SqlDbType.VarChar, clientNamePattern);

            return Execute_GetList("UmpGetClientsNotAssignedToPriceLists", parameters);
		}

		public List<ClientEntity> GetAssignedClientsBySLAProfile(int id)
		{
			List<SqlParameter> parameters = new List<SqlParameter>();

			parameters.AddInputParameter("@slaprofile_id", SqlDbType.Int, id);

            return Execute_GetList("UmpGetAssignedClientsBySLAProfile", parameters);
		}

		/// <summary>
		/// Links every client id to slaProfileId in one transaction; on any failure it rolls back
		/// and throws a new Exception with a fixed message.
		/// </summary>
		public void AssignSLAProfileToClients(int slaProfileId, int[] clientIds)
		{
			SqlConnection conn = DbHelper.GetConnection();
			SqlCommand cmd = DbHelper.CreateSqlCommand(conn, "UmpAssignSLAProfileToClient");
			cmd.Connection.Open();
			try
			{
				cmd.Transaction = cmd.Connection.BeginTransaction();
				for (int i = 0; i < clientIds.Length; i++)
				{
					cmd.Parameters.AddWithValue("@slaprofile_id", slaProfileId);
					cmd.Parameters.AddWithValue("@client_id", clientIds[i]);
					cmd.ExecuteNonQuery();
					cmd.Parameters.Clear();
				}
				cmd.Transaction.Commit();
			}
			catch (Exception ex)
			{
				cmd.Transaction.Rollback();
				throw new Exception("Could not assign clients to SLA Profile: SQL failure");
			}
			finally
			{
				cmd.Connection.Close();
			}
		}

		/// <summary>
		/// Same pattern as AssignSLAProfileToClients, calling UmpAssignUnassignedSLAProfileToClient
		/// with only the client id.
		/// </summary>
		public void UnassignSLAProfileToClients(int[] clientIds)
		{
			SqlConnection conn = DbHelper.GetConnection();
			SqlCommand cmd = DbHelper.CreateSqlCommand(conn, "UmpAssignUnassignedSLAProfileToClient");
			cmd.Connection.Open();
			try
			{
				cmd.Transaction = cmd.Connection.BeginTransaction();
				for (int i = 0; i < clientIds.Length; i++)
				{
					cmd.Parameters.AddWithValue("@client_id", clientIds[i]);
					cmd.ExecuteNonQuery();
					cmd.Parameters.Clear();
				}
				cmd.Transaction.Commit();
			}
			catch (Exception ex)
			{
				cmd.Transaction.Rollback();
				throw new Exception("Could not unassign clients from SLA Profile: SQL failure");
			}
			finally
			{
				cmd.Connection.Close();
			}
		}

		public List<ClientEntity> GetClientsNotAssignedToSLA(string clientNamePattern)
		{
			clientNamePattern = Utils.FormatForSqlLike(clientNamePattern);

			List<SqlParameter> parameters = new List<SqlParameter>();

			parameters.AddInputParameter("@name_pattern", SqlDbType.VarChar, clientNamePattern);

            return Execute_GetList("UmpGetClientsNotAssignedToSLA", parameters);
		}
	}
}
