/*
 * Opens a SQL Server connection as soon as it is constructed and hands out commands bound to it,
 * each with the requested command type and a timeout that defaults to 120 seconds. A SqlException
 * while opening is logged and rethrown as a general Exception whose message carries the connection
 * string with any password masked. Disposal, explicit or by finalizer, releases the underlying
 * SqlConnection.
 */
using AlvaNix.Common;
using System;
using System.Data;
using System.Data.SqlClient;

namespace AlvaNix.BrDbo
{
	public class TBrConnection : IDisposable
	{
		private SqlConnection _dbConnection;

		private TBrConnection()
		{
			// Both public constructors chain here, so the timeout is set before the connection
			// opens; changing CommandTimeout later affects only commands created afterwards.
			CommandTimeout = 120;
		}

		public TBrConnection(string connectionString) : this()
		{
			try
			{
				_dbConnection = new SqlConnection(connectionString);
				_dbConnection.Open();
			}
			catch (SqlException e)
			{
				var message = string.Format("Failed to connect to database with connection string '{0}'. {1}", MaskConnectionString(connectionString), e.Message);
				Logger.LogError(message);
				throw new Exception(message, e);
			}
		}

		public TBrConnection(string connectionString, SqlCredential credentials) : this()
		{
			try
			{
				_dbConnection = new SqlConnection(connectionString, credentials);
				_dbConnection.Open();
			}
			catch (SqlException e)
			{
				var message = string.Format("Failed to connect to database with connection string '{0}' and credentials for user '{1}'. {2}", MaskConnectionString(connectionString), credentials.UserId, e.Message);
				Logger.LogError(message);
				throw new Exception(message, e);
			}
		}

		/// <summary>
		/// Replaces a non-empty Password with asterisks; a string the builder can't parse becomes
		/// asterisks alone, so none of it reaches the log.
		/// </summary>
		private static string MaskConnectionString(string connectionString)
		{
			try
			{
				var builder = new SqlConnectionStringBuilder(connectionString);
				if (!string.IsNullOrEmpty(builder.Password))
					builder.Password = "*****";
				return builder.ConnectionString;
			}
			catch (ArgumentException)
			{
				return "*****";
			}
		}

		~TBrConnection()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			_dbConnection = _dbConnection.DisposeObject();
		}

		public int CommandTimeout { get; set; }

		public SqlCommand CreateCommand(CommandType commandType)
		{
			var result = _dbConnection.CreateCommand();
			result.CommandTimeout = CommandTimeout;
			result.CommandType = commandType;
			return result;
		}
	}
}
