/*
 * Runs SQL either over a directly opened SqlConnection or, in RDC mode, through
 * InteropUtils.GetSqlQueryResult with no connection at all. GetInstance is the only way in.
 * Outside RDC mode the constructor validates the settings, builds a connection string for the
 * authentication type and opens the connection. That connection stays in sqlConnection for every
 * later command until Dispose closes it. Each execute method branches on isRdcMode, and
 * construction failures come back as a null instance plus errorMessage.
 */
using Selrifen.RestSqlProvider;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Security;
using System.Text;
namespace DbCustomAction.DbUtils
{
	public class DatabaseUtil : IDisposable
	{
		/// <summary>
		/// Open connection shared by all non-RDC commands; stays null in RDC mode and after
		/// Dispose.
		/// </summary>
		private SqlConnection sqlConnection;
		/// <summary>
		/// Set once at construction; when true, commands are logged and relayed through
		/// InteropUtils and sqlConnection is never created.
		/// </summary>
		private bool isRdcMode;

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The disposing flag is not consulted. The connection is closed only if not already
		/// closed, and the field is nulled so a second call does nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (this.sqlConnection != null && this.sqlConnection.State != ConnectionState.Closed)
			{
				this.sqlConnection.Close();
			}
			this.sqlConnection = null;
		}

		/// <summary>
		/// Only ApplicationException is caught, which the constructor throws for invalid settings
		/// or a failed connect; the caller gets null and the message, while any other exception
		/// type propagates.
		/// </summary>
		public static DatabaseUtil GetInstance(DatabaseConnectionSettings connectionSettings, bool isRdcMode, out string errorMessage)
		{
            errorMessage = null;
			DatabaseUtil databaseHelper = null;
			try
			{
				databaseHelper = new DatabaseUtil(connectionSettings, isRdcMode, out errorMessage);
			}			
			catch (ApplicationException ex)
			{
                errorMessage = ex.Message;
			}
			return databaseHelper;
        }

		private DatabaseUtil()
		{
		}

		private DatabaseUtil(
			DatabaseConnectionSettings connectionSettings,
			bool isRdcMode,
			out string errorMessage)
        {
			this.isRdcMode = isRdcMode;
			// RDC mode returns before validation, so connectionSettings is not read at all on this
			// path.
			if (isRdcMode)
			{
				errorMessage = null;
				return;
			}

			if (!this.ValidConnectionSettings(connectionSettings))
			{
				throw new ApplicationException("Invalid connection settings");
			}
			
			// Chooses the credential pair: integrated authentication takes the domain user and
			// password, anything else the SQL user and password.
			bool isDomainUser = DbAuthTypeHelper.IsIntegratedDbAuth(connectionSettings.DbAuthentication);
			if(!this.GetSqlConnection(
				connectionSettings.DbAuthentication,
				connectionSettings.DbAccountType,
				connectionSettings.SqlServerAndInstance,
				connectionSettings.SqlDB,
				isDomainUser ? connectionSettings.DomainUser : connectionSettings.SqlUser,
				isDomainUser ? connectionSettings.DomainPassword : connectionSettings.SqlPassword,
				out errorMessage))
			{
				throw new ApplicationException(errorMessage);
			}
		}

		/// <summary>
		/// Seconds. Used as CommandTimeout by ExecuteCommand and ExecuteNonQuery and as the Connect
		/// Timeout for Azure AD password logins; being static and writable, a change applies to all
		/// instances.
		/// </summary>
		public static int DefaultTimeout = 300;		

		/// <summary>
		/// Wraps a value in double quotes and doubles any inner double quote, so characters such as
		/// ';' or '=' stay part of the value; e.g. pa"ss;1 becomes "pa""ss;1". Null or empty is
		/// returned unchanged, leaving the keyword without a value.
		/// </summary>
		internal static string QuoteConnectionStringValue(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}
			return "\"" + value.Replace("\"", "\"\"") + "\"";
		}

		/// <summary>
		/// Checks only that the user name matching the authentication type is present: WindowsAuth
		/// needs DomainUser, SqlServerAuth and AzureActiveDirectoryPassword need SqlUser. Null
		/// settings and any other enum value fail; passwords are not checked, and DomainUser is
		/// required even for CurrentAccount.
		/// </summary>
		private bool ValidUserSettings(DatabaseConnectionSettings connectionSettings)
		{
			if (connectionSettings != null)
			{
				switch (connectionSettings.DbAuthentication)
				{
					case AuthenticationType.WindowsAuth:
						if (!string.IsNullOrWhiteSpace(connectionSettings.DomainUser))
						{
							return true;
						}
						break;
					case AuthenticationType.SqlServerAuth:
					case AuthenticationType.AzureActiveDirectoryPassword:
						if (!string.IsNullOrWhiteSpace(connectionSettings.SqlUser))
						{
							return true;
						}
						break;
					default:
						break;
				}
			}
			return false;
		}

		private bool ValidConnectionSettings(DatabaseConnectionSettings connectionSettings)
		{
			return this.ValidUserSettings(connectionSettings);
		}

		/// <summary>
		/// Clears the field first so a failed create leaves sqlConnection null. A new connection
		/// starts Closed, so Open normally runs. An empty string returns false with no message.
		/// </summary>
		private bool GetSqlConnection(string connectionString, out string errorMessage)
		{
			errorMessage = null;
			this.sqlConnection = null;
			if (string.IsNullOrEmpty(connectionString))
			{
				return false;
			}
			
			try
			{
				this.sqlConnection = new SqlConnection(connectionString);
			}
			catch (Exception ex)
			{
				errorMessage = string.Format("Failed to create SQL connection:{0}", ex.Message);
				this.sqlConnection = null;
			}

			if (this.sqlConnection == null)
			{
				return false;
			}

			try
			{
				if (this.sqlConnection.State == ConnectionState.Broken)
				{
					this.sqlConnection.Close();
				}
				if (this.sqlConnection.State == ConnectionState.Closed)
				{
                    this.sqlConnection.Open();
				}
			}
			catch (Exception ex)
			{
				errorMessage = ex.Message;
				return false;
			}
            return true;
		}

		private bool GetSqlConnection(
			AuthenticationType dbAuth,
			AccountType accountType,
			string sqlServer, string databaseName,
			string userName, string password,
			out string errorMessage)
		{
			bool ret = false;
			
			var stringBuilder = new System.Text.StringBuilder($"Server={sqlServer};Database={databaseName};");
			if (dbAuth == AuthenticationType.WindowsAuth)
			{
				stringBuilder.Append("Trusted_Connection = TRUE;");
				// CurrentAccount connects as the running process; otherwise IdentityHelper is held
				// around the open with the supplied user and password, and a Win32Exception it
				// raises becomes a credential error.
				if (accountType == AccountType.CurrentAccount)
				{
					ret = this.GetSqlConnection(stringBuilder.ToString(), out errorMessage);
					if (!ret)
					{
						errorMessage = $"Cannot connect to database using Windows authentication provided. Please verify database connection settings. Error:'{errorMessage}";
					}
				}
				else
				{
					try
					{
						using (new IdentityHelper(userName, password))
						{
							ret = this.GetSqlConnection(stringBuilder.ToString(), out errorMessage);
							if(!ret)
							{
								errorMessage = $"Cannot conect to database with current user credentials. Please verify database connection settings. Error:'{errorMessage}";
							}
						}
					}
					catch (System.ComponentModel.Win32Exception exception)
					{
						errorMessage = $"Cannot conect to database due to user credentials. Error:'{exception.Message}";
						return false;
					}
				}
			}
			else
			{
				// SQL and Azure AD logins carry the credentials in the string, each quoted by
				// QuoteConnectionStringValue.
				stringBuilder.Append($"User Id={QuoteConnectionStringValue(userName)}; Password ={QuoteConnectionStringValue(password)};");
				if (dbAuth == AuthenticationType.AzureActiveDirectoryPassword)
				{
					// No trailing ';' here because the Connect Timeout part appended next starts
					// with one.
					stringBuilder.Append($"Authentication=Active Directory Password");
					// adding this setting when we need to connect sql azure, as sql azure may take minutes to run the connect.
					stringBuilder.Append(";Connect Timeout=" + DatabaseUtil.DefaultTimeout.ToString());
				}

				ret = this.GetSqlConnection(stringBuilder.ToString(), out errorMessage);
				if (!ret)
				{
					errorMessage = $"Cannot log into the database SQL credentials. Please verify database connection settings. Error:'{errorMessage}";
				}
			}
			return ret;
		}

		/// <summary>
		/// In RDC mode returns a RestSqlDataReader over the relayed result. Otherwise the command
		/// is disposed once the reader exists; the reader stays bound to sqlConnection and the
		/// caller must dispose it.
		/// </summary>
		public DbDataReader ExecuteCommand(string sqlText)
		{
			if (this.isRdcMode)
			{
				try
				{
					LogHelper.WriteToDbCustomActionLog("DbHelper.ExecuteCommand: " + sqlText);
					return new RestSqlDataReader(InteropUtils.GetSqlQueryResult(sqlText));
				}
				catch (Exception ex)
				{
					LogHelper.WriteToDbCustomActionLog(ex);
					throw;
				}
			}

            SqlDataReader sqlReader = null;
            using (var command = new SqlCommand(sqlText, sqlConnection))
            {
                command.CommandTimeout = DefaultTimeout;
                sqlReader = command.ExecuteReader();
            }
            return sqlReader;
        }

		/// <summary>
		/// RDC mode does not report affected rows and always returns 0.
		/// </summary>
		public int ExecuteNonQuery(string sqlText)
		{
			int numOfRows;

			if (this.isRdcMode)
			{
				try
				{
					LogHelper.WriteToDbCustomActionLog("DbHelper.ExecuteNonQuery: " + sqlText);
					InteropUtils.GetSqlQueryResult(sqlText);
					numOfRows = 0;
				}
				catch (Exception ex)
				{
					LogHelper.WriteToDbCustomActionLog(ex);
					throw;
				}
			}
			else
			{
				using (var command = new SqlCommand(sqlText, this.sqlConnection))
				{
					command.CommandTimeout = DefaultTimeout;
					numOfRows = command.ExecuteNonQuery();
				}
			}

			return numOfRows;
        }

		public SqlConnection GetConnection()
		{
			return sqlConnection;
		}

		/// <summary>
		/// Runs one statement inside a transaction the caller owns. No commit or rollback happens
		/// here; errors are logged and rethrown so the caller can roll back. In RDC mode the
		/// connection and transaction are ignored.
		/// </summary>
		public void ExecuteSqlTransaction(SqlConnection connection, SqlTransaction sqlTransaction, string sqlText)
		{
			if (this.isRdcMode)
			{
				this.ExecuteSqlRdcCommand(sqlText);
				return;
			}

			using (var command = new SqlCommand())
			{
				command.Connection = connection;
				command.Transaction = sqlTransaction;
				command.CommandText = sqlText;
				command.CommandTimeout = Constants.TransactionCommandTimeOut;

				try
				{
					command.ExecuteNonQuery();
				}
				catch (Exception ex)
				{
					LogHelper.WriteToDbCustomActionLog(ex?.Message);
					throw;
				}
			}
		}

		private void ExecuteSqlRdcCommand(string sqlText)
		{
			try
			{
				LogHelper.WriteToDbCustomActionLog("DbHelper.ExecuteNonQuery: " + sqlText);
				InteropUtils.GetSqlQueryResult(sqlText);
			}
			catch (Exception ex)
			{
				LogHelper.WriteToDbCustomActionLog(ex);
				throw;
			}
		}

		/// <summary>
		/// Opens its own transaction on sqlConnection: commit on success, otherwise log, roll back
		/// and rethrow.
		/// </summary>
		public void ExecuteSqlTransaction(string sqlText)
		{
			if (isRdcMode)
			{
				this.ExecuteSqlRdcCommand(sqlText);
				return;
			}

			using (var command = new SqlCommand(sqlText, this.sqlConnection))
			{
				using (var transaction = this.sqlConnection.BeginTransaction())
				{
					command.Connection = this.sqlConnection;
					command.Transaction = transaction;
					command.CommandTimeout = Constants.TransactionCommandTimeOut;
					try
					{
						command.ExecuteNonQuery();
						transaction.Commit();
						Console.WriteLine("Records are written to database.");
					}
					catch (Exception ex)
					{
						LogHelper.WriteToDbCustomActionLog(ex?.Message);
						// Attempt to roll back the transaction. 
						transaction.Rollback();
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Returns null for null or empty text; the adapter is bound to sqlConnection, which is
		/// null in RDC mode.
		/// </summary>
		public SqlDataAdapter GetDataAdapter(string sqlText)
		{
			SqlDataAdapter adapter = null;
			if (!string.IsNullOrEmpty(sqlText))
			{
				adapter = new SqlDataAdapter(sqlText, this.sqlConnection);
			}
			return adapter;
		}

		/// <summary>
		/// Returns null outside RDC mode. In RDC mode a lookup failure is logged, then yields an
		/// empty string when uninstalling or is rethrown otherwise.
		/// </summary>
		internal string GetInstallationGuidForRdc(bool isUninstallMode = false)
		{
			if (this.isRdcMode)
			{
				try
				{
					string installGuid = RdcInstallation.GetInstallationGuid();
					LogHelper.WriteToDbCustomActionLog("DatabaseUtil.GetInstallationGuidForRdc: " + installGuid);
					return installGuid;
				}
				catch (Exception ex)
				{
					LogHelper.WriteToDbCustomActionLog(ex);
					if (isUninstallMode)
					{
						return string.Empty;
					}

					throw;
				}
			}
			return null;
		}
	}
}
