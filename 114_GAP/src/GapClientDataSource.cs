/*
 * Reads GAP rows over ODBC. GetInstance picks the constructor path from properties.Capture. In
 * playback no connection is made; otherwise the constructor fills placeholder tokens in the custom
 * connection string, opens and closes a connection once to prove it works, and throws if it
 * cannot. GetGapData later reopens that connection, runs the SQL from GetSQLScript and maps each
 * row with ProcessLine, both inherited from DataSourceUtils. Dispose closes the connection and
 * drops the reference.
 */
namespace GAP
{
	using System;
	using System.Data;
	using System.Collections.Generic;
	using System.Data.Odbc;
	using Selrifen.ManagedAPI;
	using Selrifen.Capture;
	using Gap.Mappers;
	using Gap.Dto;
	using Gap.ProductManager.Utils;

	internal class GapClientDataSource : DataSourceUtils, IBackupProductDataSource, IDisposable
	{
		#region private properties

		/// <summary>
		/// Properties
		/// </summary>
		protected GapServerProperties Properties { get; set; }

		/// <summary>
		/// Product Version
		/// </summary>
		protected string ProductVersion { get; set; }

		/// <summary>
		/// Gets or sets the connection.
		/// </summary>
		/// <value>The connection.</value>
		private OdbcConnection Connection { get; set; }

		/// <summary>
		/// The disposed
		/// </summary>
		private bool disposed;
		#endregion

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <param name="properties">The properties.</param>
		/// <returns></returns>
		public static GapClientDataSource GetInstance(GapServerProperties properties)
		{
			GapClientDataSource result = null;

			if (properties.Capture == Capture.Playback)
			{
				result = new GapClientDataSource(properties, true);
			}
			else
			{
				result = new GapClientDataSource(properties, false);
			}

			return result;
		}

		#region constants
		/// <summary>
		/// Placeholder tokens that the constructor replaces in the user's connection string with
		/// the user name, password, query timeout and GAP instance.
		/// </summary>
		private readonly string odbc_username_template = "[gap_odbc_username_selrifen]";
		private readonly string odbc_password_template = "[gap_odbc_password_selrifen]";
		private readonly string odbc_timeout_template = "[gap_odbc_timeout_selrifen]";
		private readonly string odbc_instance_template = "[gap_odbc_instance_selrifen]";
		#endregion


		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="properties">The properties.</param>
		/// <param name="isPlayback">Whether the plugin runs in playback mode.</param>
		protected GapClientDataSource(GapServerProperties properties, bool isPlayback)
		{
			this.Properties = properties;

			// create connection.
			
			// In case of playback mode, we need to return here to prevent ODBC connection instantiation
			if (isPlayback) return;

			string adjustedConString = "";
			adjustedConString = properties.CustomOdbcConnectionString;
			// Each token is replaced wherever it appears; for example
			// "UID=[gap_odbc_username_selrifen];PWD=[gap_odbc_password_selrifen]" with user name u
			// and password p becomes "UID=u;PWD=p", and a string without tokens is used unchanged.
			adjustedConString = adjustedConString.Replace(odbc_username_template, properties.UserName);
			adjustedConString = adjustedConString.Replace(odbc_password_template, properties.Password);
			adjustedConString = adjustedConString.Replace(odbc_timeout_template, properties.SQLQueryTimeout.ToString());
			adjustedConString = adjustedConString.Replace(odbc_instance_template, properties.GapInstance);

			Logger.LogInfo("Initializing ODBC connection.");

			Connection = null;

			try
			{
				// Opening and closing at once only checks the string; the connection object stays
				// allocated for GetGapData to reopen.
				Connection = new OdbcConnection(adjustedConString);
				Connection.Open();
				Connection.Close();
			}
			catch (OdbcException odbc_exc)
			{
				// Only OdbcException is handled here: its message is matched against known texts
				// to log a more specific hint, and every branch clears the connection so the check
				// below raises ApplicationException.
				if (odbc_exc.Message.Contains("You are not authorized"))
				{
					Logger.LogDomError(string.Format("Failed to connect to the instance via the ODBC driver. Connection failed with a user credentials error: {0}", odbc_exc.ToString()));
				}
				else if (odbc_exc.Message.Contains("Data source name not found"))
				{
					Logger.LogDomError(string.Format("Failed to open connection via the ODBC Driver. This may indicate that the driver is not installed, is installed improperly, or that the 64 bit driver has been installed. Actual error: {0}.", odbc_exc.ToString()));
				}
				else if (odbc_exc.Message.Contains("Login failed for user"))
				{
					Logger.LogDomError(string.Format("Login failed for user {0}..", properties.UserName));
				}
				else
				{
					Logger.LogDomError(string.Format("ODBC Connection failed with error: {0}", odbc_exc.ToString()));
				}
	
				Connection = null;
			}

			if (Connection == null)
			{
				throw new ApplicationException("Failed to create database connection");
			}
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Opens only when not already open; if the state is still not Open afterwards it logs an
		/// error without throwing, and callers check State themselves.
		/// </summary>
		private void OpenConnection()
		{
			if (Connection != null && Connection.State != ConnectionState.Open)
				Connection.Open();

			if (Connection.State != ConnectionState.Open)
			{
				Logger.LogError("Failed to open connection to GAP ODBC database");
			}
		}

		/// <summary>
		/// Close errors are logged and swallowed so disposal can finish.
		/// </summary>
		private void CloseConnection()
		{
			try
			{
				if (Connection != null && Connection.State != ConnectionState.Closed)
				{
					Connection.Close();
				}
			}
			catch (Exception e)
			{
				Logger.LogError("Connection close error:'{0}'", e.Message);
			}
		}

		#endregion

		/// <summary>
		/// Gets the gap data.
		/// </summary>
		/// <returns></returns>
		public List<BackupDataGapDto> GetGapData(GapServerProperties properties)
		{
			// Counting starts at 1 for the first row and is incremented after each row, so it ends
			// one above the row count until the decrement below corrects it; three rows give 4,
			// logged as 3.
			var rowsProceced = 0;
			var sqlQuery = this.GetSQLScript(properties);
			Logger.LogInfo("GAP executing ODBC query:{0}'", sqlQuery);
            
			List<BackupDataGapDto> result = new List<BackupDataGapDto>();

			OpenConnection();

			// If the connection did not open, no query runs, and an empty list is returned with a
			// logged count of 0.
			if (Connection.State == ConnectionState.Open)
			{
				try
				{
					var command = Connection.CreateCommand();
					// The timeout comes from the properties given to the constructor, while the
					// query text and row mapping use the properties passed to this call.
					command.CommandTimeout = Properties.SQLQueryTimeout;
					command.CommandText = sqlQuery;
					OdbcDataReader reader = command.ExecuteReader();
					
					// An empty result counts as an error: it is logged, caught below, logged again
					// and rethrown to the caller.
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
				catch(Exception exc)
				{
					Logger.LogDomError("Error while running SQL:{0}", exc.Message);
					throw;
				}
			}

			if (rowsProceced > 0)
			{
				rowsProceced--;
			}

			Logger.LogDomInfo("GAP: {0} rows", rowsProceced);
			return result;
		}

		/// <summary>Tests the custom ODBC connection</summary>
		public void TestCustomOdbcConnection()
		{
			try
			{
				// Only attempts to open: exceptions from Open become TestConnectionException,
				// while a connection that stays closed is merely logged by OpenConnection.
				OpenConnection();
			}
			catch (Exception exc)
			{
				string message = string.Format("Custom ODBC: Failed to open connection {0}", exc.Message);
				Logger.LogError(message);
				throw new TestConnectionException(message);
			}
		}

		/// <summary>
		/// Gets the product version.
		/// </summary>
		public string GetProductVersion()
		{
			return ProductVersion;
		}

		#region Destructor, Dispose
		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			// Repeat calls return at once.
			if (disposed) return;

			if (disposing)
			{
				CloseConnection();
				Connection = null;
			}

			disposed = true;
		}

		/// <summary>
		/// Finalizes an instance of the <see cref="GapClientDataSource"/> class.
		/// </summary>
		~GapClientDataSource()
		{
			// Passing false means the finalizer never touches the connection object and only marks
			// the instance disposed.
			Dispose(false);
		}
		#endregion
	}
}
