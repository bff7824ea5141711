/*
 * Runs the GAP query against Microsoft SQL Server. ImpersonateAndQueryMsSqlGap is the entry point:
 * it copies connection settings from GapServerProperties and, inside an Impersonation callback,
 * builds a GapSql, whose constructor obtains a SQLUtils object from SqlTransport. It then either
 * stops there for a connection test or runs the private GetGapData, and each level rewraps errors
 * with its own message.
 */
namespace MssqlDataSource
{
	using System;
	using System.Collections.Generic;
	using System.Data.SqlClient;
	using System.Linq;
	using System.Security.Principal;
	using Selrifen.ManagedAPI;
	using Gap.ProductManager.Utils;
	using Gap.Dto;
	using GAP;

	/// <summary>
	/// Gap SQL access object
	/// </summary>
	public class GapSql : DataSourceUtils
	{
		#region Private members
		
		private SQLUtils Sql;

		/// <summary>
		/// Gets or sets the SQL server name.
		/// </summary>
		/// <value>The name of the SQL server.</value>
		private string SQLServerName { get; set; }

		/// <summary>
		/// Gets or sets the SQL instance.
		/// </summary>
		/// <value>The SQL instance.</value>
		private string SQLInstance { get; set; }

		/// <summary>
		/// Gets or sets the server.
		/// </summary>
		/// <value>The server.</value>
		private string Server { get; set; }

		/// <summary>
		/// Gets or sets the time zone.
		/// </summary>
		/// <value>The time zone.</value>
		private TimeZoneInfo TimeZone { get; set; }

		/// <summary>
		/// User Name.
		/// </summary>
		private string User;

		/// <summary>
		/// Password.
		/// </summary>
		private string Pwd;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor Gap MSSQL
		/// </summary>
		public GapSql(string server, string sqlServer, string sqlInstance, string sqlDatabase, 
			string user, string pwd, Authentication databaseAuthentication, TimeZoneInfo timeZone)
		{
			this.TimeZone = timeZone;
			this.Server = server;

			this.SQLInstance = sqlInstance;
			this.SQLServerName = sqlServer;
			this.User = user;
			this.Pwd = pwd; 

			// The SQLUtils object comes from the transport at construction time, so it is obtained
			// under whatever impersonation is active when GapSql is created.
			var sqlTransport = new SqlTransport(new SqlTransportParameters(server, sqlServer, sqlInstance, sqlDatabase, user, pwd, databaseAuthentication));
			this.Sql = sqlTransport.GetDatabaseConnection(false);
		}

		#endregion

		#region GetGapData

		/// <summary>
		/// Gets the Gap data.
		/// </summary>
		/// <param name="properties">Server properties</param>
		/// <returns>List with the SQL query result</returns>
		private List<BackupDataGapDto> GetGapData(GapServerProperties properties) 
		{
            // Counting works as in the ODBC source: it starts at 1 and is incremented after each
            // row, so two rows leave 3 and the decrement logs 2.
            var rowsProceced = 0;
			var sqlQuery = this.GetSQLScript(properties);
			Logger.LogDomInfo("GAP: Running GAP query...");
            
            var result = new List<BackupDataGapDto>();

			using (var command = Sql.CreateCommand())
			{
				command.CommandText = sqlQuery;
				command.CommandTimeout = properties.SQLQueryTimeout;
				Logger.LogInfo("GAP executing MSSQL query:{0}", command.CommandText);
				var reader = command.ExecuteReader();
				// An empty result set is an error, which the caller rewraps with its own messages.
				if (reader.HasRows)
				{
					rowsProceced = 1;
					while (reader.Read())
					{
						BackupDataGapDto line = new BackupDataGapDto();
						line = ProcessLine(reader, rowsProceced, properties);
						result.Add(line);
						rowsProceced += 1;
					}
				}
				else
				{
					var errorMsg = string.Format("No rows found with the SQL query.");
					Logger.LogError(errorMsg);
					throw new Exception(errorMsg);
				}

				reader.Close();
			}

            if (rowsProceced > 0)
            {
                rowsProceced--;
            }

			Logger.LogDomInfo("GAP: {0} rows", rowsProceced);
            return result;
		}
        #endregion

		#region Impersonate and GetGap

		/// <summary>
		/// Impersonate and query MsSqlGap
		/// </summary>
		public static List<BackupDataGapDto> ImpersonateAndQueryMsSqlGap(string server, TimeZoneInfo timeZone, GapServerProperties serverProperties, bool testConnection = false) 
		{
			var authenticationType = serverProperties.DatabaseAuthentication;
			var sqlServer = serverProperties.SQLServerName;
			var sqlInstance = serverProperties.SQLInstance;
			var username = serverProperties.UserName;
			var password = serverProperties.Password;
			var sqlDatabase = serverProperties.SQLDatabase;

			List<BackupDataGapDto> result = new List<BackupDataGapDto>();
			try
			{
				// The third argument is true only for Windows authentication; the user name and
				// password are passed in either mode.
				var imp = new Impersonation(username, password, authenticationType == Authentication.Windows, () => 
				{
					if (authenticationType == Authentication.Windows) 
					{
						// With Windows authentication the credentials are blanked before GapSql
						// and SqlTransport receive them, so no SQL login is passed on.
						username = password = "";
					}
					var gap = new GapSql(server, sqlServer, sqlInstance, sqlDatabase, username, password, authenticationType, timeZone);

					// Disposes the connection when the callback ends. With testConnection true,
					// only GapSql construction runs and an empty list is returned.
					using (gap.Sql.Connection)
					if(!testConnection) 
					{
						try
						{
							result = gap.GetGapData(serverProperties);
						}
						catch (Exception e)
						{
							var errorMsg = e.Message;
							// Messages containing "syntax" get a hint to check the query; the
							// outer catch then prefixes "Gap MSSQL failed: ", so such an error
							// carries both texts.
							if (errorMsg.Contains("syntax"))
							{
								errorMsg = string.Format("An error occurred executing the statement, please check the query syntax. {0}", e.Message);
							}
							
                            Logger.LogDomError(errorMsg);
							throw new Exception(errorMsg);
						}
					}
				});
			}
			catch (Exception exc)
			{
				var errMsg = "Gap MSSQL failed: " + exc.Message;
                Logger.LogDomError(errMsg);
				throw new Exception(errMsg);
            }

			return result;
		}
		#endregion

	}
}
