/*
 * Loads CMDB client records into CmdbClient objects keyed by client record id, and collects the
 * per-client zones found in zonetype_ columns. GetInstance picks the REST subclass for
 * ServiceNowREST and this ODBC class for every other product. The constructor builds a connection
 * string and checks it with one open and close, except in playback mode, where no connection is
 * made. GetCmdbClients runs the configured query through GetServiceNowDataset and GetResult, and
 * GetMsSqlClients takes a dataset from CmdbSql. Both end in ParseClients, which also fills the
 * ClientZones and Zones lists that callers read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using Selrifen.ManagedAPI;
using Cmdb.Helpers;
using MssqlDataSource;

namespace Cmdb
{
	internal class OdbcCmdbClientDataSource : IBackupProductDataSource, IDisposable
	{
		//Odbc connection string templates
		private readonly string odbc_username_template = "[cmdb_odbc_username_selrifen]";

		/// <summary>
		/// These placeholders work like the user name one above: every occurrence in a custom
		/// connection string is replaced by String.Replace, so 'UID=[cmdb_odbc_username_selrifen]'
		/// becomes 'UID=' followed by the configured user name.
		/// </summary>
		private readonly string odbc_password_template = "[cmdb_odbc_password_selrifen]";

		private readonly string odbc_timeout_template = "[cmdb_odbc_timeout_selrifen]";

		private readonly string odbc_instance_template = "[cmdb_odbc_instance_selrifen]";

		/// <summary>
		/// Prefix that marks a column as a dynamic zone type, matched case-insensitively. The text
		/// after it, for example 'Region' in 'ZoneType_Region', becomes the zone type name.
		/// </summary>
		private readonly string zonetype_column_key = "zonetype_";


		//Connection
		private readonly string x86DriverName = "ServiceNow ODBC Driver 32-bit";
		private readonly string x64DriverName = "ServiceNow ODBC Driver 64-bit";

		protected CmdbServerProperties Properties { get; set; }

		protected string ProductVersion { get; set; }

		/// <summary>
		/// Shared by OpenConnection, GetResult and Dispose. It is null in playback mode, for
		/// products other than ServiceNow and Custom, and after Dispose.
		/// </summary>
		private OdbcConnection Connection { get; set; }

		/// <summary>
		/// Null until ParseClients reaches its column scan. After that it holds one entry per
		/// distinct client, record id, zone type and zone value.
		/// </summary>
		public IList<Selrifen.ManagedAPI.CmdbClientZone> ClientZones
		{
			get
			{
				return _clientZones;
			}
		}

		/// <summary>
		/// Distinct zones that ZoneHelper.PrepareZones builds from every non-empty type\zone pair
		/// seen in the parsed rows.
		/// </summary>
		public IList<Selrifen.ManagedAPI.CmdbZone> Zones
		{
			get
			{
				return _zones;
			}
		}

		/// <summary>
		/// RestCmdbClientDataSource must derive from this class to be assigned to source. Playback
		/// is decided from the capture mode and handed to the constructor.
		/// </summary>
		public static OdbcCmdbClientDataSource GetInstance(CmdbServerProperties properties)
		{
			OdbcCmdbClientDataSource source = null;
			bool isPlayback = properties.captureMode == Selrifen.Capture.Capture.Playback;
			if (properties.Product == CmdbProduct.ServiceNowREST)
			{
				source = new RestCmdbClientDataSource(properties, isPlayback);
			}
			else
			{
				source = new OdbcCmdbClientDataSource(properties, isPlayback);
			}
			return source;
		}

		protected OdbcCmdbClientDataSource()
		{
		}

		protected OdbcCmdbClientDataSource(CmdbServerProperties properties, bool isPlayback)
		{
			this.Properties = properties;
			//Printing connection string or OdbcConnection object here has never been a good idea.

			if (isPlayback) { return; }

			// In playback mode the constructor has already returned, so Connection stays null and
			// no database is contacted.
			string conectionString = "";
			if ((properties.Product == CmdbProduct.ServiceNow))
			{
				conectionString = this.ServiceNowConnectionStringx86;
			}
			else if (properties.Product == CmdbProduct.Custom)
			{
				// The timeout is inserted as the integer text of SQLQueryTimeout.
				conectionString = properties.CustomOdbcConnectionString;
				conectionString = conectionString.Replace(odbc_username_template, properties.UserName);
				conectionString = conectionString.Replace(odbc_password_template, properties.Password);
				conectionString = conectionString.Replace(odbc_timeout_template, properties.SQLQueryTimeout.ToString());
				conectionString = conectionString.Replace(odbc_instance_template, properties.CmdbInstance);
			}

			// Only ServiceNow and Custom get a connection. Any other product leaves Connection
			// null and raises no error.
			if ((properties.Product == CmdbProduct.ServiceNow || properties.Product == CmdbProduct.Custom))
			{
				Logger.LogInfo("Initializing ODBC connection.");
				Connection = null;
				try
				{
					// Open followed by Close checks the connection string up front. Later queries
					// reopen this same object through OpenConnection.
					Connection = new OdbcConnection(conectionString);
					Connection.Open();
					Connection.Close();
				}
				catch (OdbcException ex)
				{
					// The error text is matched by substring only to choose the log message. In
					// every branch Connection is set back to null, so the check below throws.
					if (ex.Message.Contains("You are not authorized"))
					{
						Logger.LogDomError(string.Format("Failed to connect to the ServiceNow instance via the ODBC driver. Connection failed with a user credentials error: {0}",
							ex.ToString()));
					}
					else if (ex.Message.Contains("Data source name not found"))
					{
						Logger.LogDomError(string.Format("Failed to open connection via the ODBC Driver. This may indicate that the driver is not installed, is installed improperly, or that the 64 bit driver has been installed. Actual error: {0}.",
							ex.ToString()));
					}
					else
					{
						Logger.LogDomError(string.Format("ODBC Connection failed with error: {0}",
							ex.ToString()));
					}
					Connection = null;
				}

				if (Connection == null)
				{

					throw new ApplicationException("Failed to create database connection");
				}
			}
		}

		private string ServiceNowConnectionStringx86
		{
			get
			{
				
				return string.Format("Driver={0};ServiceName=ServiceNow_ODBC;UID={1};PWD={2};ServerDataSource=ServiceNow;CustomProperties=url=https://{3}.service-now.com",
					  x86DriverName,
					  Properties.UserName,
					  Properties.Password,
					  Properties.CmdbInstance
					  );
			}
		}

		private string ServiceNowConnectionStringx64
		{
			get
			{
				return string.Format("Driver={0};ServiceName=ServiceNow_ODBC;UID={1};PWD={2};ServerDataSource=ServiceNow;CustomProperties=url=https://{3}.service-now.com",
					x64DriverName,
					Properties.UserName,
					Properties.Password,
					Properties.CmdbInstance
					);
			}
		}
		#region DbConnection

		private void OpenConnection()
		{
			// The connection is opened only when it exists and is not already open, and it is
			// never closed here. It stays open until CloseConnection or Dispose runs. A state that
			// is still not Open afterwards is logged rather than thrown.
			if ((this.Connection != null) && (this.Connection.State != ConnectionState.Open))
			{
				this.Connection.Open();
			}

			if (this.Connection.State != ConnectionState.Open)
			{
				Logger.LogError("Failed to open connection to CMDB database");
			}
		}

		private void CloseConnection()
		{
			// Errors on close are logged and swallowed, so Dispose always reaches its end.
			try
			{
				if ((this.Connection != null) && (this.Connection.State != ConnectionState.Closed))
				{
					this.Connection.Close();
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Connection close error:'{0}'", ex.Message);
			}
		}

		/// <summary>
		/// Runs one query and returns the filled DataSet. Empty SQL returns null. A connection that
		/// did not reach Open returns an empty DataSet with no tables. A failing query is logged
		/// and rethrown. The command timeout comes from SQLQueryTimeout.
		/// </summary>
		public DataSet GetResult(string sqlString)
		{
			if (string.IsNullOrEmpty(sqlString))
			{
				Logger.LogError("SQL is empty. No result from data source.");
				return null;
			}
			Logger.LogInfo("Running SQL:'{0}'", sqlString);

			DataSet ds = new DataSet();
			OpenConnection();

			if (this.Connection.State == ConnectionState.Open)
			{
				try
				{
					OdbcCommand cmd = Connection.CreateCommand();
					cmd.CommandTimeout = Properties.SQLQueryTimeout;
					cmd.CommandText = sqlString;
					OdbcDataAdapter dataAdapter = new OdbcDataAdapter(cmd);
					dataAdapter.Fill(ds);
				}
				catch (Exception ex)
				{
					Logger.LogDomError("Error while running SQL:{0}", ex.Message);
					throw;
				}
			}
			return ds;
		}
		#endregion DbConnection

		#region DataSourceTest

		public virtual bool TestServiceNowConnection()
		{
			Logger.LogInfo("Testing Connection To Database. Instance:'{0}', Username:'{1}'",
						Properties.CmdbInstance,
						Properties.UserName);

			string sqlString = "SELECT top 1 sys_id FROM cmdb_ci";

			bool testResult = false;
			DataSet ds = GetResult(sqlString);
			// The test passes when the probe yields at least one table, even an empty one. Query
			// errors propagate from GetResult.
			if ((ds.Tables != null) && (ds.Tables.Count > 0))
			{
				testResult = true;
			}

			return testResult;
		}

		public void TestCustomOdbcConnection()
		{
			// Only opens the connection. A failure is logged and rethrown as
			// TestConnectionException carrying the original message.
			try
			{
				OpenConnection();
			}
			catch (Exception ex)
			{
				string msg = string.Format("Custom ODBC: Failed to open connection {0}", ex.Message);
				Logger.LogError(msg);
				throw new TestConnectionException(msg);
			}
		}
		#endregion DataSourceTest

		#region DataSourceGetData

		protected virtual DataSet GetServiceNowDataset()
		{
			return GetResult(Properties.SQLQueryString);
		}

		public IDictionary<string, CmdbClient> GetCmdbClients()
		{
			Logger.LogInfo("Getting dataset...");
			DataSet ds = GetServiceNowDataset();

			Logger.LogInfo("Parsing clients...");
			return ParseClients(ds);
		}

		public void TestMsSqlConnection(string server, TimeZoneInfo timeZone, CmdbServerProperties serverProperties)
		{
			CmdbSql.ImpersonateAndQueryMsSqlCmdb(server, timeZone, serverProperties, true);
		}

		public IDictionary<string, CmdbClient> GetMsSqlClients(string server, TimeZoneInfo timeZone, CmdbServerProperties serverProperties)
		{
			// A null dataset becomes an exception. The query text is passed on so ParseClients can
			// map zone column aliases.
			DataSet ds = CmdbSql.ImpersonateAndQueryMsSqlCmdb(server, timeZone, serverProperties, false);
			if (ds == null)
			{ throw new Exception("CDMB SQL: Empty data set"); }
			return ParseClients(ds, serverProperties.SQLQueryString);
		}

		/// <summary>
		/// Turns the first table into clients keyed by record id. It first maps each zonetype_
		/// column to its stripped name and, where the query text supplies one, an alias. Then, for
		/// each row, it reads the fixed columns, records the row's non-empty dynamic zones, and
		/// keeps the client unless its record id is empty or already taken.
		/// </summary>
		public virtual IDictionary<string, CmdbClient> ParseClients(DataSet ds, string sqlQueryString = null)
		{
			Logger.LogInfo("Getting policy clients from data source");

			IDictionary<string, CmdbClient> cmdbClients = new Dictionary<string, CmdbClient>();

			DataTable dt = new DataTable();
			// A table with no rows returns an empty dictionary and leaves ClientZones and Zones as
			// they were. A dataset with no tables throws.
			if (ds.Tables != null && ds.Tables.Count > 0)
			{
				if (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
				{
					dt = ds.Tables[0];
				}
				else
				{
					Logger.LogInfo("Returning empty dataset");
					return cmdbClients;
				}
			}
			else
			{
				throw new CollectPolicyException("No tables found in dataset, this likely indicates a corrupted capture file or failure to parse data returned from the CMDB.");
			}

			Logger.LogInfo("Parsing policy clients from data source");
			Dictionary<string, string> columnNames = new Dictionary<string, string>();
			DataColumnCollection columns = ds.Tables[0].Columns;

			// Query columns are matched to dataset columns by position. An alias is taken only
			// when the i-th query column text appears inside the i-th dataset column name.
			List<string> columnKeys = SqlQueryParser.GetColumns(sqlQueryString);
			Dictionary<string, string> dynamicZoneAlias = new Dictionary<string, string>();
			// Parse column names
			// Dynamic zones should be done here, when column exists
			List<Selrifen.ManagedAPI.CmdbClientZone> dynamicZones = new List<Selrifen.ManagedAPI.CmdbClientZone>();
			// The list is published before any row is parsed. Zones added below become visible
			// through ClientZones.
			_clientZones = dynamicZones;

			// processedEntry removes repeated client zones across rows. zoneEntries keeps each
			// distinct type\zone pair for Zones.
			Dictionary<string, string> processedEntry = new Dictionary<string, string>();
			Dictionary<string, string> zoneEntries = new Dictionary<string, string>();
			for (int i = 0; i < columns.Count; i++)
			{
				var cName = columns[i].ColumnName;
				// 'ZoneType_Region' passes and maps 'Region' to the full column name. A column
				// named exactly 'zonetype_' is skipped.
				if (cName.ToLowerInvariant().StartsWith(zonetype_column_key) && cName.Length > zonetype_column_key.Length)
				{
					var colNameWithoutPrefix = cName.Substring(zonetype_column_key.Length);

					if (columnKeys.Count > i && cName.Contains(columnKeys[i]))
					{
						// Example: dataset column 'zonetype_Site_1' contains query column
						// 'zonetype_Site', so key 'Site_1' gets the alias 'Site'.
						dynamicZoneAlias.Add(colNameWithoutPrefix, columnKeys[i].Substring(zonetype_column_key.Length));
					}

					// A second column with the same stripped name, for example one whose prefix
					// differs only in case, is logged and ignored. The first such column wins.
					if (columnNames.ContainsKey(colNameWithoutPrefix))
					{
						Logger.LogError("WARNING: Skipping duplicate zone type column name: " + cName);
					}
					else
					{
						columnNames.Add(colNameWithoutPrefix, cName);
					}
				}
			}

			foreach (DataRow dr in dt.Rows)
			{
				// GetValue returns an empty string for a missing column, so none of the fields
				// below is null.
				string shortClientName = GetValue(dr, "clientname");
				string clientName = GetValue(dr, "clientfqname");
				string contact = GetValue(dr, "contact");
				string contactEmail = GetValue(dr, "contactemail");
				string clientBp = GetValue(dr, "backupproductname");
				string clientBpVersion = GetValue(dr, "backupproductversion");
				string clientOs = GetValue(dr, "osname");
				string clientOsVersion = GetValue(dr, "osversion");
				string passExp = GetValue(dr, "passexp");
				string primaryIP = GetValue(dr, "ipaddress");
				string secondaryIP = GetValue(dr, "ipaddressbackup");
				string lastAccessString = GetValue(dr, "lastaccessdate");
				string commissionedDateString = GetValue(dr, "commissioneddate");
				string deCommissionedDateString = GetValue(dr, "decommissioneddate");
				string backupRequiredString = GetValue(dr, "backuprequired");
				string tag = GetValue(dr, "tag");
				string clientRecordId = GetValue(dr, "clientrecordid");

				string custom1 = GetValue(dr, "custom1");
				string custom2 = GetValue(dr, "custom2");

				string fq_zonename = GetValue(dr, "selrifen_fqzonename");

				string cmdbCiName = GetValue(dr, "cmdb_ci_name");
				string cmdbCompany = GetValue(dr, "cmdb_company");
				string cmdbAccount = GetValue(dr, "cmdb_account");

				//dynamic zones
				for (int zoneIndex = 0; zoneIndex < columnNames.Values.Count; zoneIndex++)
				{
					// ElementAt on Values re-enumerates on each pass. Index order is the insertion
					// order of columnNames.
					var item = columnNames.Values.ElementAt(zoneIndex);

					// If zone is empty, please ignore the dynamic zone
					string zName = GetValue(dr, item);
					var clientZ = new Selrifen.ManagedAPI.CmdbClientZone
					{
						CmdbBackupClientName = clientName,
						CmdbClientRecordId = clientRecordId,
						PqZoneName = zName
					};
					// item is the full column name, so stripping the prefix gives the columnNames
					// key, which is also the alias key.
					var zTypeKey = item.Substring(zonetype_column_key.Length);
					// The alias is looked up by the stripped key. It applies only when that
					// zone column got an alias.
					if (dynamicZoneAlias.Count > 0)
					{ string alias; if (dynamicZoneAlias.TryGetValue(zTypeKey, out alias)) { zTypeKey = alias; } }

					clientZ.ZoneTypeName = zTypeKey;

					if (string.IsNullOrWhiteSpace(clientZ.PqZoneName))
					{
						Logger.LogInfo(String.Format("DYNAMIC ZONE SKIPPING EMPTY: {0}, {1}, {2}, {3}", clientZ.CmdbBackupClientName, clientZ.CmdbClientRecordId, clientZ.ZoneTypeName, clientZ.PqZoneName));
						continue;
					}

					// Type 'Region' with zone 'EMEA' gives 'Region\EMEA'. Zones are gathered here
					// before the record id check, so a row discarded below still contributes its
					// zones.
					var fq = zTypeKey + "\\" + clientZ.PqZoneName;
					if (zoneEntries.ContainsKey(fq) == false) { zoneEntries.Add(fq, zTypeKey); }

					// The plain concatenation of client, record id, type and zone identifies one
					// client zone. A repeat in a later row is logged and skipped.
					var key = clientName + clientRecordId + zTypeKey + zName;
					if (processedEntry.ContainsKey(key) == false)
					{
						processedEntry.Add(key, key);
						Logger.LogInfo(String.Format("DYNAMIC ZONE: {0}, {1}, {2}, {3}", clientZ.CmdbBackupClientName, clientZ.CmdbClientRecordId, clientZ.ZoneTypeName, clientZ.PqZoneName));
						// adding zone
						dynamicZones.Add(clientZ);
					}
					else
					{
						Logger.LogInfo(String.Format("DYNAMIC ZONE SKIPPING DUP: {0}, {1}, {2}, {3}", clientZ.CmdbBackupClientName, clientZ.CmdbClientRecordId, clientZ.ZoneTypeName, clientZ.PqZoneName));
					}
				}
				// Rebuilt after every row from the cumulative zoneEntries, so the value left at
				// the end covers all rows.
				_zones = Helpers.ZoneHelper.PrepareZones(zoneEntries);

				// Only the first row with a given record id is kept. An empty id or a later
				// duplicate is discarded with a short DOM warning and a second warning listing
				// every field.
				if (string.IsNullOrEmpty(clientRecordId) || cmdbClients.ContainsKey(clientRecordId))
				{
					string noOrDuplicate = string.IsNullOrEmpty(clientRecordId) ? "null or empty" : "duplicate";
					string basicMsg = String.Format("Discard client entry due to {0} ClientRecordID. ", noOrDuplicate);
					string basicMsgWithDetails = String.Format("ClientRecordID: '{0}', ClientName: '{1}', ClientFQName: '{2}'", clientRecordId, shortClientName, clientName);
					Logger.LogDomWarn(basicMsg + basicMsgWithDetails);
					basicMsgWithDetails += String.Format(", Contact: '{0}', ContactEmail: '{1}', BackupProductName: '{2}', BackupProductVersion: '{3}', OSName: '{4}', OSVersion: '{5}', PassExp: '{6}', IPAddress: '{7}', IPAddressBackup: '{8}', LastAccessDateString: '{9}', CommissionedDateString: '{10}', DeCommissionedDateString: '{11}', BackupRequiredString: '{12}', Tag: '{13}', Custom1: '{14}', Custom2: '{15}', Selrifen_fqzonename: '{16}', CmdbCiName: '{17}' CmdbCiName: '{18}' CmdbCiName: '{19}' ",
						contact, contactEmail, clientBp, clientBpVersion, clientOs, clientOsVersion, passExp, primaryIP, secondaryIP, lastAccessString, commissionedDateString, deCommissionedDateString, backupRequiredString, tag, custom1, custom2, fq_zonename, cmdbCiName, cmdbCompany, cmdbAccount);
					Logger.LogWarn(basicMsg + basicMsgWithDetails);
				}
				else
				{
					//Add new client entry
					var client = new CmdbClient
					{
						CmdbBackupClientName = clientName, //Fq name
						ClientNickName = shortClientName,
						CmdbClientRecordId = clientRecordId,
						Contact = contact,
						ContactEmail = contactEmail,
						ClientBackupProduct = clientBp,
						ClientBpVersion = clientBpVersion,
						ClientOs = clientOs,
						ClientOsVersion = clientOsVersion,
						PassExp = passExp,
						IpAddress = primaryIP,
						IpAddress2 = secondaryIP,
						CommissionedTimeUtc = 0,
						DecommissionedTimeUtc = 0,
						LastAccessTimeUtc = 0,
						CmdbBackupServerName = "",
						Tag = tag,
						Custom1 = custom1,
						Custom2 = custom2,
						Selrifen_fqzonename = fq_zonename,
						CmdbCiName = cmdbCiName,
						CmdbCompany = cmdbCompany,
						CmdbAccount = cmdbAccount
					};

					DateTime lastAccess;
					// DateTime.TryParse uses the current culture. Text that does not parse leaves
					// the time at the 0 set above.
					if (DateTime.TryParse(lastAccessString, out lastAccess))
					{
						client.LastAccessTimeUtc = SelrifenUtils.ToSelrifenDate(lastAccess);
					}
					DateTime commDate;
					if (DateTime.TryParse(commissionedDateString, out commDate))
					{
						client.CommissionedTimeUtc = SelrifenUtils.ToSelrifenDate(commDate);
					}

					DateTime decommDate;
					if (DateTime.TryParse(deCommissionedDateString, out decommDate))
					{
						client.DecommissionedTimeUtc = SelrifenUtils.ToSelrifenDate(decommDate);
					}

					// Empty means true. 'false', 'n', 'no' and '0', in any case and with any
					// surrounding spaces, mean false. Anything else means true, so ' No ' gives
					// false and 'Y' gives true.
					backupRequiredString = backupRequiredString.Trim().ToLower();
					if (string.IsNullOrEmpty(backupRequiredString))
					{
						backupRequiredString = "true";
					}
					if ((backupRequiredString == "false") ||
						(backupRequiredString == "n") ||
						(backupRequiredString == "no") ||
						(backupRequiredString == "0"))
					{
						backupRequiredString = "false";
					}
					else
					{
						backupRequiredString = "true";
					}

					bool backupRequired;
					// By now the string is only 'true' or 'false', so TryParse succeeds. The
					// fallback would store 1.
					if (!bool.TryParse(backupRequiredString, out backupRequired))
					{
						client.BackupRequired = 1;
					}
					else
					{
						client.BackupRequired = backupRequired ? 1 : 0;
					}

					// Add cannot hit an existing key, because duplicate ids were filtered out
					// above.
					cmdbClients.Add(clientRecordId, client);
				}
			}

			return cmdbClients;
		}

		/// <summary>
		/// Returns the cell as text. A missing column throws, the exception is swallowed, and the
		/// result is an empty string. A DBNull cell also converts to an empty string.
		/// </summary>
		private string GetValue(DataRow row, string columnName)
		{
			string value = "";
			try
			{
				value = row[columnName].ToString();
			}
			catch
			{ }

			return value;
		}


		#endregion DataSourceGetData

		/// <summary>
		/// Gets the product version.
		/// </summary>
		public string GetProductVersion()
		{
			return ProductVersion;
		}

		#region IDisposable Members

		public void Dispose()
		{
			// Closes the connection once and suppresses the finalizer.
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// The disposed flag turns repeat calls into no-ops. The finalizer passes false, which
			// leaves Connection untouched.
			if (!this.disposed)
			{
				if (disposing)
				{
					this.CloseConnection();
					this.Connection = null;
				}
				disposed = true;
			}
		}
		#endregion IDisposable Members

		~OdbcCmdbClientDataSource()
		{
			Dispose(false);
		}

		private bool disposed = false;
		private IList<Selrifen.ManagedAPI.CmdbClientZone> _clientZones;
		private IList<Selrifen.ManagedAPI.CmdbZone> _zones;
	}
}
