/*
 * Owns one DatabaseUtil, created through GetInstance, and forwards raw execution to it in either
 * direct or RDC mode. On top of that it runs installer checks and changes: current schema,
 * database existence, creation and removal, version and build rows in zschemamods, master host and
 * RDC host node in zinstallations, DCS shutdown, failed schema mods and per-host parameters. Most
 * of these catch exceptions and report through a bool or null result plus an out errorMessage.
 * String values placed in SQL pass through EscapeSqlLiteral or EscapeSqlIdentifier. The static
 * TestSqlConnectionAsync pair needs no instance and only opens a connection to master.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace DbCustomAction.DbUtils
{
	public class DbHelper : IDisposable
	{
		/// <summary>
		/// Set by the constructor and non-null until Dispose, after which every forwarding method
		/// throws NullReferenceException.
		/// </summary>
		private DatabaseUtil databaseUtil;

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		protected virtual void Dispose(bool disposing)
		{
			if (this.databaseUtil != null)
			{
				this.databaseUtil.Dispose();
			}
			this.databaseUtil = null;
		}

		/// <summary>
		/// An ApplicationException from construction becomes a null result with its message, logged
		/// only in RDC mode; other exception types propagate.
		/// </summary>
		public static DbHelper GetInstance(DatabaseConnectionSettings connectionSettings, bool isRdcMode, out string errorMessage)
		{
			errorMessage = null;
			DbHelper dbHelper = null;
			try
			{
				dbHelper = new DbHelper(connectionSettings, isRdcMode, out errorMessage);
			}			
			catch (ApplicationException ex)
			{
				dbHelper = null;
				errorMessage = ex.Message;
				if(isRdcMode)
				{
					LogHelper.WriteToDbCustomActionLog(ex);
				}
			}
			return dbHelper;
		}

		private DbHelper() { }

		/// <summary>
		/// Turns a null DatabaseUtil into an ApplicationException carrying its message, so
		/// GetInstance reports both failure kinds the same way.
		/// </summary>
		private DbHelper(DatabaseConnectionSettings connectionSettings, bool isRdcMode, out string errorMessage)
		{
			databaseUtil = DatabaseUtil.GetInstance(connectionSettings, isRdcMode, out errorMessage);
            if (databaseUtil == null)
			{
				throw new ApplicationException(errorMessage);
			}
		}

		/// <summary>
		/// Doubles single quotes for use inside a T-SQL '...' literal; e.g. O'Neil becomes O''Neil.
		/// Null stays null.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value?.Replace("'", "''");
		}

		/// <summary>
		/// Doubles ']' for use inside a bracketed identifier; e.g. a]b becomes [a]]b] once wrapped.
		/// Null stays null.
		/// </summary>
		private static string EscapeSqlIdentifier(string value)
		{
			return value?.Replace("]", "]]");
		}

		public string GetInstallationGuidForRdc(bool isUninstallMode = false)
		{
			return this.databaseUtil.GetInstallationGuidForRdc(isUninstallMode);
		}

		public DbDataReader ExecuteCommand(string sqlText)
		{
			return this.databaseUtil.ExecuteCommand(sqlText);
		}

		public int ExecuteNonQuery(string sqlText)
		{
			return this.databaseUtil.ExecuteNonQuery(sqlText);
		}

		public void ExecuteSqlTransaction(string sqlText)
		{
			this.databaseUtil.ExecuteSqlTransaction(sqlText);
		}

		public void ExecuteSqlTransaction(SqlConnection connection, SqlTransaction transaction, string sqlText)
		{
			this.databaseUtil.ExecuteSqlTransaction(connection, transaction, sqlText);
		}

		public SqlConnection GetConnection()
		{
			return this.databaseUtil.GetConnection();
		}

		public SqlDataAdapter GetDataAdapter(string sqlText)
		{
			return this.databaseUtil.GetDataAdapter(sqlText);
		}
		
		public bool IsValidDbSchema(out string errorMessage)
		{
			errorMessage = null;
			try
			{
                // SCHEMA_NAME(SCHEMA_ID()) gives the caller's default schema; only dbo or guest,
                // compared without case, pass.
                string existTableSql = "SELECT SCHEMA_NAME(SCHEMA_ID())";
				using (var sqlReader = this.ExecuteCommand(existTableSql))
				{
					if (sqlReader.HasRows && sqlReader.Read())
					{
                        var schemaName = sqlReader.GetString(0);
						if (string.Compare(schemaName, "dbo", true)!=0 && string.Compare(schemaName, "guest", true) != 0)
						{
							errorMessage = $"ERROR: must install Selrifen with the DBO schema, but schema is currently: {schemaName}";
                            return false;
						}
					}
					else
					{
						errorMessage = $"ERROR: Cannot find database schema";
                        return false;
                    }
				}
			}
			catch (Exception ex)
			{
                // Every exception is reported as a login failure, whatever its cause.
                errorMessage = $"ERROR: Cannot log into the database:'{ex.Message}'. Please verify your user credentials and server address, and restart the installation.";
                return false;
			}
			return true;
		}
		
		/// <summary>
		/// False means either not found or the query failed; only the failure case sets
		/// errorMessage.
		/// </summary>
		public bool IsDbExisted(string databaseName, out string errorMessage)
		{
			errorMessage = null;
			bool isFound = false;
			// The CASE yields 1 only for exactly one matching row, read back with GetInt32.
			var existDbSql = $"SELECT CASE WHEN COUNT(*) = 1 THEN 1 ELSE 0 END FROM SYS.DATABASES WHERE name = '{EscapeSqlLiteral(databaseName)}'";
			if (string.IsNullOrWhiteSpace(databaseName))
			{
				errorMessage = "Please provide valid database name";
				return false;
			}
			try
			{				
				using (var sqlReader = this.ExecuteCommand(existDbSql))
				{
					if (sqlReader.HasRows && sqlReader.Read() && sqlReader.GetInt32(0) > 0)
					{
						isFound = true;
					}
				}
			}
			catch
			{
				errorMessage = $"Failed to find database: {databaseName} from system table";
			}
			return isFound;
        }

		/// <summary>
		/// Creates the database with a fixed SQL_Latin1_General_CP1_CI_AS collation. It counts
		/// success only if IsDbExisted then finds it, and that check also supplies errorMessage.
		/// </summary>
		public bool CreateDatabase(string databaseName, out string errorMessage)
		{
			errorMessage = null;
			bool isCreated = false;
			var createDBSql = $"CREATE DATABASE [{EscapeSqlIdentifier(databaseName)}] COLLATE SQL_Latin1_General_CP1_CI_AS";
			if (string.IsNullOrWhiteSpace(databaseName))
			{
				errorMessage = "Please provide valid database name";
				return false;
			}

			try
			{
				ExecuteNonQuery(createDBSql);
				isCreated = IsDbExisted(databaseName, out errorMessage);
			}
			catch (Exception ex)
			{
				errorMessage = $"Failed to create {databaseName}, with message: '{ex.Message}'";
			}
			return isCreated;
		}

		/// <summary>
		/// Success means IsDbExisted no longer lists the database after the DROP.
		/// </summary>
		public bool DropDatabase(string databaseName, out string errorMessage)
		{
			errorMessage = null;
			bool isDropped = false;
			var dropDbSql = $"DROP DATABASE [{EscapeSqlIdentifier(databaseName)}]";
			if (string.IsNullOrWhiteSpace(databaseName))
			{
				errorMessage = "Please provide valid database name";
				return false;
			}

			try
			{
				ExecuteNonQuery(dropDbSql);
				isDropped = !IsDbExisted(databaseName, out errorMessage);
			}
			catch (Exception ex)
			{
				errorMessage = $"{databaseName}, unable to find database in system table ({ex.Message})";
			}
			return isDropped;
		}

		public bool GetDbVersion(out DbVersion dbVersion)
		{
			string errorMessage;
			return this.GetDbVersion(out dbVersion, out errorMessage);
		}

		/// <summary>
		/// Parses the first matching zschemamods id as dot-separated integers. E.g. "21.3.1" gives
		/// Major 21, Minor 3, MinorMinor 1, Revision null and succeeds. "21.3" leaves MinorMinor
		/// null and fails, and "21.x.1" leaves Minor null and fails. Parts beyond the fourth are
		/// ignored.
		/// </summary>
		public bool GetDbVersion(out DbVersion dbVersion, out string errorMessage)
		{
			errorMessage = null;
			bool isSuccessful = false;
			dbVersion = default(DbVersion);
			try
			{
				// The version string is stored in the id column of the row whose description
				// matches; NOLOCK reads without waiting on locks.
				string sqlDbVersion = "select id from zschemamods with (nolock) where description like 'Database is compatible with B_ version%'";
				using (var sqlReader = this.ExecuteCommand(sqlDbVersion))
				{
					if (sqlReader.HasRows && sqlReader.Read())
					{
						string dbVersionStr = sqlReader.GetString(0);
						if (!string.IsNullOrWhiteSpace(dbVersionStr))
						{
							string[] verStrSplit = dbVersionStr.Split('.');
							if(verStrSplit != null)
							{
								int dbVersionNum;
								if (verStrSplit.Length >= 1 && Int32.TryParse(verStrSplit[0], out dbVersionNum))
								{
									dbVersion.Major = dbVersionNum;
								}
								if (verStrSplit.Length >= 2 && Int32.TryParse(verStrSplit[1], out dbVersionNum))
								{
									dbVersion.Minor = dbVersionNum;
								}
								if (verStrSplit.Length >= 3 && Int32.TryParse(verStrSplit[2], out dbVersionNum))
								{
									dbVersion.MinorMinor = dbVersionNum;
								}
								if (verStrSplit.Length >= 4 && Int32.TryParse(verStrSplit[3], out dbVersionNum))
								{
									dbVersion.Revision = dbVersionNum;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				errorMessage = ex.Message;
			}
            // Major, Minor and MinorMinor must all parse; Revision is optional. When a query
            // exception left them null, its message is replaced by the generic one below.
            if (dbVersion.Major != null && dbVersion.Minor != null && dbVersion.MinorMinor != null)
            {
                isSuccessful = true;
            }
            else
			{
                errorMessage = "Invalid database version or cannot connect to database";
            }
			return isSuccessful;
		}

		/// <summary>
		/// Returns the trimmed id of the build row. On failure errorMessage holds any exception
		/// text and a newline, followed by the generic message.
		/// </summary>
		public bool GetBuild(out string buildNum, out string errorMessage)
		{
			buildNum = null;
			errorMessage = string.Empty;
			try
			{
				string sqlDbBuild = "SELECT id from zschemamods WITH (NOLOCK) WHERE description LIKE 'Database is compatible with B_ build%'";
				using (var sqlReader = this.ExecuteCommand(sqlDbBuild))
				{
					if (sqlReader.HasRows && sqlReader.Read())
					{
						buildNum = sqlReader.GetString(0);

						if (!string.IsNullOrWhiteSpace(buildNum) && buildNum != string.Empty)
						{
							buildNum = buildNum.Trim();
							return true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				errorMessage += ex.Message + Environment.NewLine;
			}
			errorMessage += "Invalid build number or cannot connect to database";
			return false;
		}

		public bool GetMasterDcs(out string masterHostName)
		{
			string errorMessage;
			return this.GetMasterDcs(out masterHostName, out errorMessage);
		}

	    /// <summary>
	    /// Succeeds whenever the query runs, even with no rows, in which case masterHostName stays
	    /// null; only the first row is read. On failure errorMessage holds the full exception text
	    /// from ToString.
	    /// </summary>
	    public bool GetMasterDcs(out string masterHostName, out string errorMessage)
		{
			masterHostName = null;
			errorMessage = null;
			bool isSuccessful = false;
			try
			{
				string masterServerSql = "SELECT hostname FROM zinstallations WITH (NOLOCK) WHERE dusstatus = 'master'";
				using (var sqlReader = this.ExecuteCommand(masterServerSql))
				{
					if (sqlReader.HasRows && sqlReader.Read())
					{
						masterHostName = sqlReader.GetString(0);
						if (!string.IsNullOrEmpty(masterHostName))
						{
							masterHostName = masterHostName.Trim();
						}
					}
					isSuccessful = true;
				}
			}
			catch (Exception ex)
			{
				errorMessage = ex.ToString();
			}
			return isSuccessful;
		}

        /// <summary>
        /// Run SP to shutdown all DCS or specified DCS at the current DB
        /// </summary>
        /// <param name="hostname"></param>
        /// <param name="upgradeDB"></param>
        /// <returns></returns>
        public bool ShutdownDCS(string hostname, bool upgradeDB)
        {
            // True only if the EXEC did not throw; every exception is swallowed, so no reason is
            // available to the caller.
            bool bSuccessful = false;
            try
            {
                string sqlText;
                // A non-blank hostname shuts down that one DCS; otherwise @dcsHostname is passed
                // as NULL for all DCS. upgradeDB is sent as 1 or 0.
                if (!string.IsNullOrWhiteSpace(hostname))
                {
                    sqlText = string.Format("EXEC ShutdownHostDcs @dcsHostname = '{0}',  @upgradeDB={1}", EscapeSqlLiteral(hostname), upgradeDB ? "1" : "0");
                }
                else //no hostname specified. Shutdown all DCS
                {
                    sqlText = string.Format("EXEC ShutdownHostDcs @dcsHostname = NULL,  @upgradeDB={1}", hostname, upgradeDB ? "1" : "0");
                }
                this.ExecuteNonQuery(sqlText);
                bSuccessful = true;
            }
            catch (Exception) //ignore
            {
            }
            return bSuccessful;
        }

		/// <summary>
		/// True when dbo.zschemamods has a row with id BEDUSEXT. A query error also gives false,
		/// with errorMessage set, so check it to tell the two apart.
		/// </summary>
		public bool IsDusExist(out string errorMessage)
		{
			errorMessage = null;
			var dusSearchHistorySql = "SELECT id FROM dbo.zschemamods WHERE id = 'BEDUSEXT'";
			try
			{
				using (var sqlReader = this.ExecuteCommand(dusSearchHistorySql))
				{
					return sqlReader.HasRows;
				}
			}
			catch (Exception ex)
			{
				errorMessage = $"ERROR: run SQL:{dusSearchHistorySql} with error:'{ex.Message}'.";
				return false;
			}
		}

		/// <summary>
		/// True when any installation row is flagged isrdc_hostnode = 1; errors give false with
		/// errorMessage set.
		/// </summary>
		public bool IsRDCExisted(out string errorMessage)
		{
			errorMessage = null;
			var getRdcHostNode = "SELECT hostnode_id FROM dbo.zinstallations WITH (NOLOCK) WHERE isrdc_hostnode = 1";
			try
			{
				using (var sqlReader = this.ExecuteCommand(getRdcHostNode))
				{
					return sqlReader.HasRows;
				}
			}
			catch (Exception ex)
			{
				errorMessage = $"ERROR: run SQL:{getRdcHostNode} with error:'{ex.Message}'.";
				return false;
			}
		}

        /// <summary>
        /// The database may already exists from trial, but its schema is not the same as what is to be installed
        /// Therefore we have to check whether the database is valid or not.
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public bool IsValidSchemaMods(out string errorMessage)
        {
            errorMessage = null;
            // Rows with time = 0 are treated as failed schema mods. Any such row makes the check
            // fail, and the first row's description goes into the message.
            string sqlText = "SELECT description FROM zschemamods WHERE time=0";
            try
            {
                using (DbDataReader sqlReader = this.databaseUtil.ExecuteCommand(sqlText))
                {
                    if (sqlReader.HasRows)
                    {
                        if (sqlReader.Read())
                        {
                            string message = sqlReader.GetString(0);
                            errorMessage = $"ERROR: Database upgrade failed on: '{message}'. Please contact Selrifen Support.";
                        }
                        else
                        {
                            errorMessage = $"ERROR: Unknown database upgrade failed. Please contact Selrifen Support.";
                        }
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                errorMessage = $"ERROR: run SQL:{sqlText} with error:'{ex.Message}'.";
                return false;
            }
        }

		/// <summary>
		/// Looks up one parameter for the host node whose hostname matches. Returns null when
		/// nothing matches or on error, with errorMessage set only for errors. If several
		/// installations share the hostname, SQL Server rejects the multi-row subquery and the
		/// error lands in the catch.
		/// </summary>
		public string GetConfigParamForDCS(string paramname, string fqHostname, out string errorMessage)
		{
			errorMessage = null;
			var sqlText = @"SELECT paramvalue FROM dbo.zparams " +
			"WHERE paramname = '" + EscapeSqlLiteral(paramname) + "' " +
			"AND hostnode_id = (SELECT hostnode_id FROM dbo.zinstallations WHERE hostname = '" + EscapeSqlLiteral(fqHostname) + "')";

			try
			{
				using (DbDataReader sqlReader = this.databaseUtil.ExecuteCommand(sqlText))
				{
					if (sqlReader.HasRows)
					{
						if (sqlReader.Read())
						{
							return sqlReader.GetString(0);
						}
					}
				}
			}
			catch (Exception ex)
			{
				errorMessage = $"ERROR: run SQL:{sqlText} with error:'{ex.Message}'.";
			}
			return null;
		}
		
		/// <summary>
		/// Test whether the database server can be connected or not, and validate SQL auth
		/// </summary>
		/// <param name="dbAuth"></param>
		/// <param name="accountType"></param>
		/// <param name="sqlServer"></param>
		/// <param name="userName"></param>
		/// <param name="password"></param>
		/// <returns>(bool isSuccessful, string errorMessage)</returns>
		public static async System.Threading.Tasks.Task<(bool, string)> TestSqlConnectionAsync(
			AuthenticationType dbAuth,
			AccountType accountType,
			string sqlServer,
			string userName,
			string password,
			System.Threading.CancellationToken cancellationToken)
		{
			// Tries to open a connection to master with a 10 second connect timeout, so no
			// particular database needs to exist. The authentication branches mirror
			// DatabaseUtil.GetSqlConnection, except that Azure AD logins keep the 10 second
			// timeout instead of DefaultTimeout.
			var result = (false, string.Empty);
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder($"Server={sqlServer};Database=master;Connect Timeout=10;");
			if (dbAuth == AuthenticationType.WindowsAuth)
			{
				stringBuilder.Append("Trusted_Connection = TRUE;");
				if (accountType == AccountType.CurrentAccount)
				{
					result = await DbHelper.TestSqlConnectionAsync(stringBuilder.ToString(), cancellationToken);
					if (!result.Item1)
					{
						result.Item2 = $"Cannot connect to database using Windows authentication provided. Please verify database connection settings. Error: {result.Item2}";
					}
				}
				else
				{
					try
					{
						using (new IdentityHelper(userName, password))
						{
							result = await DbHelper.TestSqlConnectionAsync(stringBuilder.ToString(), cancellationToken);
							if (!result.Item1)
							{
								result.Item2 = $"Cannot conect to database with current user credentials. Please verify database connection settings. Error: {result.Item2}";
							}
						}
					}
					catch (System.ComponentModel.Win32Exception exception)
					{
						result.Item2 = $"Cannot conect to database due to user credentials. Error: {exception.Message}";
						result.Item1 = false;
						return result;
					}
				}
			}
			else
			{
				stringBuilder.Append($"User Id={DatabaseUtil.QuoteConnectionStringValue(userName)}; Password={DatabaseUtil.QuoteConnectionStringValue(password)};");
				if (dbAuth == AuthenticationType.AzureActiveDirectoryPassword)
				{
					stringBuilder.Append($"Authentication=Active Directory Password");
				}

				result = await DbHelper.TestSqlConnectionAsync(stringBuilder.ToString(), cancellationToken);
				// The wrapper is skipped when Item2 is empty, so a cancelled attempt returns
				// (false, "") here; the Windows branches above wrap even an empty message.
				if (!result.Item1 && !string.IsNullOrWhiteSpace(result.Item2))
				{
					result.Item2 = $"Cannot log into the database SQL credentials. Please verify database connection settings. Error: {result.Item2}";
				}
			}

			return result;
		}

		/// <summary>
		/// Test whether the database server can be connected or not
		/// </summary>
		/// <param name="connectionString"></param>
		/// <returns>(bool isSuccessful, string errorMessage)</returns>
		private static async System.Threading.Tasks.Task<(bool, string)> TestSqlConnectionAsync(string connectionString, System.Threading.CancellationToken cancellationToken)
		{
			// Returns (true, "") once OpenAsync succeeds. Cancellation returns (false, ""), unlike
			// other failures, which carry the exception text.
			var result = (false, string.Empty);

			if (string.IsNullOrEmpty(connectionString))
			{
				return (false, string.Empty);
			}

			SqlConnection sqlConnection;
			try
			{
				sqlConnection = new SqlConnection(connectionString);
			}
			catch (Exception e)
			{
				result.Item1 = false;
				result.Item2 = "Failed to create SQL connection: " + e.Message;
				sqlConnection = null;
			}

			if (sqlConnection == null)
			{
				result.Item1 = false;
				return result;
			}

			try
			{
				if (sqlConnection.State == ConnectionState.Broken)
				{
					sqlConnection.Close();
				}
				if (sqlConnection.State == ConnectionState.Closed)
				{
					await sqlConnection.OpenAsync(cancellationToken);
				}
			}
			catch (System.OperationCanceledException)
			{
				result.Item1 = false;
				result.Item2 = string.Empty;
				return result;
			}
			catch (Exception ex)
			{
				result.Item1 = false;
				result.Item2 = ex.Message ?? "";
				return result;
			}
			result.Item1 = true;
			return result;
		}
	}
}
