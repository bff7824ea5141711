/*
 * Reads RMAN backup and restore job records and their output lines from an Oracle recovery
 * catalog. The constructor builds the connection string and validates an optional schema prefix
 * that is placed into every query; each public method then opens its own connection, runs one
 * query and closes it. GetBackupJobData turns catalog rows into BackupJobData items for a time
 * window, GetJobMessages returns one job's output text in order, and TestConnection runs the
 * message query only so that connection or access errors surface.
 */
using Selrifen.ManagedAPI;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace OracleRman
{
	public class RecoveryCatalogManager
	{
		// RC columns: https://docs.oracle.com/cd/B28359_01/server.111/b28318/repview.htm#REFRN105
		// Rman info: https://docs.oracle.com/en/database/oracle/oracle-database/21/rcmrf/introduction-to-RMAN-repository.html#GUID-59342F1F-C2B1-41FE-80B0-B8268607C672
		private const string GetBackupJobsSqlPattern = 
@"WITH CTE AS (
	SELECT rc.SESSION_KEY, rc.RSR_KEY, rc.OPERATION, rc.STATUS, 
		rc.OBJECT_TYPE, rc.OUTPUT_DEVICE_TYPE, rc.START_TIME, rc.END_TIME, rc.INPUT_BYTES, rc.OUTPUT_BYTES,
    jd.START_TIME as SESSION_START_TIME, jd.END_TIME as SESSION_END_TIME,
		db.DB_KEY, db.DBID, db.NAME as DBNAME
	FROM {0}RC_RMAN_STATUS rc
	JOIN {0}RC_RMAN_BACKUP_JOB_DETAILS jd ON jd.SESSION_KEY = rc.SESSION_KEY
	JOIN {0}RC_DATABASE db ON db.DB_KEY = rc.DB_KEY
	WHERE rc.ROW_TYPE = 'COMMAND' 
	AND (rc.OPERATION LIKE 'BACKUP%' OR 
		 rc.OPERATION LIKE 'RESTORE%') 
	{1}
	{2}
	ORDER BY db.DBID, rc.RSR_KEY) SELECT * FROM cte LEFT JOIN (
	SELECT bsd.DB_NAME, bsd.SESSION_KEY, MAX(bsd.KEEP_UNTIL) AS KEEP_UNTIL, MIN(bsd.INCREMENTAL_LEVEL) AS INCREMENTAL_LEVEL, pdb.NAME AS PDB_NAME, pdb.DBID AS PDB_DBID 
	FROM {0}RC_BACKUP_SET_DETAILS bsd
	JOIN {0}RC_BACKUP_SET bs ON bs.BS_KEY = bsd.BS_KEY
	JOIN {0}RC_PDBS pdb ON pdb.PDB_KEY = bs.PDB_KEY
	WHERE pdb.NAME <> 'PDB$SEED'
	GROUP BY bsd.DB_NAME, bsd.SESSION_KEY, pdb.NAME, pdb.DBID ) t ON t.DB_NAME = cte.DBNAME AND t.SESSION_KEY = cte.SESSION_KEY ";

		private const string GetSessionMessagesSqlPattern = "SELECT OUTPUT FROM {0}RC_RMAN_OUTPUT WHERE DB_KEY = :dbKey AND RSR_KEY = :jobKey ORDER BY STAMP, RECID";
		/// <summary>
		/// Seconds, written into the connection string as Connection Timeout.
		/// </summary>
		private const int ConnectionTimeout = 120;

		private string _connString;
		/// <summary>
		/// Null when no schema is given; string.Format then inserts nothing and table names stay
		/// unqualified. Otherwise it ends with a dot, e.g. "RCAT" becomes "RCAT.".
		/// </summary>
		private string _schemaName;
		private string _targetDatabaseInstances;
		private JobQueryType _jobQueryType;

		public RecoveryCatalogManager(string server, string oracleListenerPort, string recoveryCatalog, string schemaName, string user, string password, string targetDatabaseInstances, JobQueryType jobQueryType)
		{
			_connString = GetConnectionString(server, oracleListenerPort, recoveryCatalog, user, password, ConnectionTimeout);
			_targetDatabaseInstances = targetDatabaseInstances;
			_jobQueryType = jobQueryType;

			if (!string.IsNullOrEmpty(schemaName))
			{
				// The schema name is placed into the SQL text, so only plain identifiers are accepted
				if (!Regex.IsMatch(schemaName, @"^[A-Za-z0-9_$#]+\.?$"))
				{
					// For example "RCAT" and "RCAT." pass, while "RCAT.X" or a name containing
					// spaces throws.
					throw new ArgumentException("Invalid schema name.", "schemaName");
				}
				_schemaName = schemaName;
				// Make sure there is a dot at the end
				if (!_schemaName.EndsWith("."))
				{
					_schemaName += ".";
				}
			}
		}

		/// <summary>
		/// Returns an empty list when no rows match; each row becomes one item.
		/// </summary>
		public List<BackupJobData> GetBackupJobData(DateTime fromLocal, DateTime toLocal)
		{
			List<BackupJobData> results = new List<BackupJobData>();
			using (var connection = new OracleConnection(_connString))
			{
				connection.Open();

				List<OracleParameter> paramsList = new List<OracleParameter>();
				string dbFilter = string.Empty;
				if (!string.IsNullOrEmpty(_targetDatabaseInstances))
				{
					// Binds each name of the setting as its own value. A comma-separated list such as "A,B"
					// is compared as the two names "A" and "B".
					var dbNames = _targetDatabaseInstances.Split(',').Select(n => n.Trim()).ToArray();
					// Names are trimmed, so " A , B" produces
					// ":targetDatabaseInstances0,:targetDatabaseInstances1" bound to "A" and "B".
					dbFilter = " AND rc.DB_NAME IN (" + string.Join(",", dbNames.Select((n, i) => ":targetDatabaseInstances" + i)) + ") ";
					paramsList.AddRange(dbNames.Select((n, i) => new OracleParameter("targetDatabaseInstances" + i, n)));
				}

				string queryFormatted;

				// In the pattern, {0} is the schema prefix, {1} the time and status filter and {2}
				// the database filter. One row comes back per backup or restore command; the left
				// join adds, per session and pluggable database other than the seed, the latest
				// keep-until and lowest incremental level, so a command over several pluggable
				// databases yields several rows and one over none yields a row with null PDB
				// columns. This branch keeps rows that ended in the window, or never ended but
				// started in it, and excludes running ones.
				if (_jobQueryType == JobQueryType.Completed)
				{
					queryFormatted = string.Format(GetBackupJobsSqlPattern,
										_schemaName,
										" AND ((rc.END_TIME >= :fromLocal AND rc.END_TIME <= :toLocal) OR (rc.END_TIME IS NULL AND rc.START_TIME >= :fromLocal AND rc.START_TIME <= :toLocal)) " + // Date filter
										" AND rc.Status NOT LIKE 'RUNNING%'", // Running job filter
										dbFilter);

					paramsList.Add(new OracleParameter("fromLocal", fromLocal));
					paramsList.Add(new OracleParameter("toLocal", toLocal));
				}
				else
				{
					// toLocal is not bound here: any row that ended at or after fromLocal, or is
					// still running whatever its start, is returned.
					queryFormatted = string.Format(GetBackupJobsSqlPattern,
									_schemaName,
									" AND (rc.END_TIME >= :fromLocal OR rc.Status LIKE 'RUNNING%')", // toLocal filter, also get long running jobs with open start time
									dbFilter);

					paramsList.Add(new OracleParameter("fromLocal", fromLocal));
				}

				using (var command = new OracleCommand(queryFormatted, connection))
				{
					// Binding by name lets one parameter serve every occurrence of its name, such
					// as :fromLocal appearing twice, and makes the order of the list irrelevant.
					command.BindByName = true;
					command.Parameters.AddRange(paramsList.ToArray());
					OracleDataReader reader = command.ExecuteReader();
					while (reader.Read())
					{
						var item = new BackupJobData();
						// Stored without dots, e.g. "RCAT." becomes "RCAT".
						item.SchemaName = !string.IsNullOrEmpty(_schemaName) ? _schemaName.Replace(".", "") : string.Empty;
						item.DbName = (string)reader["DBNAME"];
						item.PdbName = reader["PDB_NAME"] is DBNull ? string.Empty : (string)reader["PDB_NAME"];
						// Rows joined to a pluggable database report its DBID; the rest report the
						// container database's.
						item.DbId = string.IsNullOrEmpty(item.PdbName) ? (decimal)reader["DBID"] : (decimal)reader["PDB_DBID"];
						item.DbKey = (decimal)reader["DB_KEY"];
						item.SessionKey = (decimal)reader["SESSION_KEY"];
						item.RcRmanStatusJobKey = (decimal)reader["RSR_KEY"];
						item.Status = (string)reader["STATUS"];
						item.OutputDeviceType = reader["OUTPUT_DEVICE_TYPE"] is DBNull ? string.Empty : (string)reader["OUTPUT_DEVICE_TYPE"];
						item.Operation = (string)reader["OPERATION"];
						item.JobType = reader["OBJECT_TYPE"] is DBNull ? string.Empty : (string)reader["OBJECT_TYPE"];
						item.StartDateTimeLocal = (DateTime)reader["START_TIME"];
						// A job with no end time yet takes its start time as its end, so
						// EndDateTimeLocal is always set; the session end below follows the same
						// rule.
						item.EndDateTimeLocal = reader["END_TIME"] is DBNull ? (DateTime)reader["START_TIME"] : (DateTime)reader["END_TIME"];
						item.ProtectionTime = reader["KEEP_UNTIL"] is DBNull ? null : (DateTime?)reader["KEEP_UNTIL"];
						item.IncrementalLevel = reader["INCREMENTAL_LEVEL"] is DBNull ? null : (decimal?)reader["INCREMENTAL_LEVEL"];
						// -1 marks a byte count the catalog left null.
						item.InputByteCount = reader["INPUT_BYTES"] is DBNull ? -1 : (decimal)reader["INPUT_BYTES"];
						item.OutputByteCount = reader["OUTPUT_BYTES"] is DBNull ? -1 : (decimal)reader["OUTPUT_BYTES"];
						item.GroupStartDateTimeLocal = (DateTime)reader["SESSION_START_TIME"];
						item.GroupEndDateTimeLocal = reader["SESSION_END_TIME"] is DBNull ? (DateTime)reader["SESSION_START_TIME"] : (DateTime)reader["SESSION_END_TIME"];

						results.Add(item);
					}
				}
			}
			return results;
		}

		public List<string> GetJobMessages(decimal dbKey, decimal jobKey)
		{
			var messages = new List<string>();

			using (var connection = new OracleConnection(_connString))
			{
				connection.Open();

				// Lines come back in STAMP then RECID order; a null OUTPUT is kept as an empty
				// string, so each row still yields one entry.
				using (var command = new OracleCommand(string.Format(GetSessionMessagesSqlPattern, _schemaName), connection))
				{
					command.BindByName = true;
					var dbKeyParam = new OracleParameter("dbKey", dbKey);
					var jobKeyParam = new OracleParameter("jobKey", jobKey);

					var paramList = new OracleParameter[] { dbKeyParam, jobKeyParam };
					command.Parameters.AddRange(paramList.ToArray());

					using (OracleDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							string message = reader["OUTPUT"] is DBNull ? string.Empty : (string)reader["OUTPUT"];
							messages.Add(message);
						}
					}
				}
			}
			return messages;
		}

		public void TestConnection()
		{
			using (var connection = new OracleConnection(_connString))
			{
				connection.Open();

				using (var command = new OracleCommand(string.Format(GetSessionMessagesSqlPattern, _schemaName), connection))
				{
					command.BindByName = true;
					// Runs the message query with both keys set to -1; failures in Open or
					// ExecuteReader, such as a bad server, credentials or schema prefix, propagate
					// to the caller, and any rows read are discarded.
					var dbKeyParam = new OracleParameter("dbKey", -1);
					var jobKeyParam = new OracleParameter("jobKey", -1);

					var paramList = new OracleParameter[] { dbKeyParam, jobKeyParam };
					command.Parameters.AddRange(paramList.ToArray());

					using (OracleDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							string message = (string)reader["OUTPUT"];
						}
					}
				}
			}
		}


		private string GetConnectionString(string server, string oracleListenerPort, string recoveryCatalog, string user, string password, int connectionTimeout)
		{
			// Values are inserted as given, e.g. server "dbhost", port "1521" and catalog "RCAT"
			// give Data Source=dbhost:1521/RCAT, with the timeout in seconds.
			return string.Format("User Id={0}; Password={1}; Data Source={2}:{3}/{4};Connection Timeout={5};",
				user, password, server, oracleListenerPort, recoveryCatalog, connectionTimeout.ToString());
		}
	}
}
