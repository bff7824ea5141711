/*
 * Builds a single company policy from the database or from a capture. One PolicyInfo with ID
 * "company" is created, plus one PolicyInfoOptions per company row, mapping the company ID to its
 * name. Live modes open a SQL connection and run a query. Capture mode also saves each row as it
 * is read. Playback reads the saved rows back through the same loop, so both paths produce the
 * same output. The capture helper exists only when the mode is not None.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;

namespace VeeamSPC
{
    class PolicyDataCollector
    {
        string _serverName;
        private Selrifen.Capture.Capture _captureMode;
        DbCaptureUtil _dbCaptureUtil;

        /// <summary>
        /// Used both as the capture table name and as the PolicyID of the policy and all of its
        /// options.
        /// </summary>
        const string CompanyCaptureTableName = "company";

        /// <summary>
        /// Leaves _dbCaptureUtil null, so the capture and playback paths cannot run on an instance
        /// built this way.
        /// </summary>
        public PolicyDataCollector()
        {

        }

        public PolicyDataCollector(Selrifen.Capture.Capture captureMode, string captureDirectory, string dbName)
        {
            _captureMode = captureMode;
            // With Capture.None no capture helper is created, so every capture or playback call
            // depends on the mode being other than None.
            if (_captureMode != Capture.None)
            {
                _dbCaptureUtil = DbCaptureUtil.Get(captureDirectory, dbName, captureMode);
            }
        }

        /// <summary>
        /// The policy entry is appended before any rows are read, so it is present even when no
        /// companies are returned.
        /// </summary>
        public void CollectPolicy(SqlTransportParameters parameters,  ref List<PolicyInfo> policyInfoList, ref List<PolicyInfoOptions> policyInfoOptionList, string serverName)
        {
            _serverName = serverName;

            SQLUtils cvConnection = null;
            SqlCommand sqlCommand = null;
            // In playback no connection or command is created. Both stay null, and GetReader
            // ignores the command.
            if (_captureMode != Capture.Playback)
            {
                SqlTransport transport = new SqlTransport(parameters);
                cvConnection = transport.GetDatabaseConnection(true, Plugin.DefaultConnectionTimeoutInSeconds);
                if (_captureMode != Capture.Playback)
                {
                    sqlCommand = cvConnection.CreateCommand();
                    // The query is built as a string and run with EXEC, so only the chosen table's
                    // query is compiled. Organization is preferred when it exists, otherwise
                    // Company is used. Only rows with a null DeletionDate are returned, as
                    // distinct ID and Name pairs.
                    sqlCommand.CommandText = @"
                    DECLARE @execSql VARCHAR(MAX)

                    IF OBJECT_ID('VeeamBR.Organization') IS NOT NULL
                    BEGIN
                        SET @execSql ='
                        SELECT distinct ID,
                        [Name]
                        FROM VeeamBR.Organization WITH (NOLOCK)
                        WHERE DeletionDate IS NULL'
                    END
                    ELSE
                    BEGIN
                        SET @execSql ='
                        SELECT distinct ID,
                        [Name]
                        FROM VeeamBR.Company WITH (NOLOCK)
                        WHERE DeletionDate IS NULL'
                    END
                    EXEC (@execSql)";
                }
            }

            string policyId = CompanyCaptureTableName;
            string policyName = "companyList";
            string policyDescription = "a list of companies";
            PolicyInfo policyInfo = new PolicyInfo()
            {
                PolicyID = policyId,
                PolicyName = policyName,
                PolicyDescription = policyDescription,
                Enabled = true
            };

            policyInfoList.Add(policyInfo);

            DbDataReader reader = GetReader(sqlCommand, CompanyCaptureTableName);
            while (reader.Read())
            {
                // Save Capture if in Capture mode
                if (_captureMode == Capture.Capture)
                {
                    // The capture write runs under the original identity rather than the
                    // impersonated one that holds the database connection.
                    ImpersonationUtils.RunAsOriginalIdentity(() =>
                    {
                        // Each row is saved before it is mapped, so playback replays exactly the
                        // rows this loop consumed.
                        _dbCaptureUtil.SaveCaptureToDb(CompanyCaptureTableName, reader, false);
                    });
                }
                // Example: a row with ID 42 and Name "Tenant A" produces an option with PolicyID
                // "company", OptionName "42" and OptionValue "Tenant A". A null Name becomes an
                // empty string through DBNull's ToString.
                string optionsName = reader[reader.GetOrdinal("ID")].ToString();
                string optionsValue = reader[reader.GetOrdinal("Name")].ToString();
                policyInfoOptionList.Add(new PolicyInfoOptions()
                {
                    PolicyID = policyId,
                    OptionName = optionsName,
                    OptionValue = optionsValue
                });
            }

            reader.Close();
            if (sqlCommand != null)
                sqlCommand.Dispose();
            // In playback both the command and the connection are null, so only the reader is
            // closed.
            if (cvConnection != null)
                cvConnection.Connection.Dispose();
        }

        /// <summary>
        /// The false argument matches the one used by SaveCaptureToDb when rows are recorded.
        /// </summary>
        private DbDataReader GetReader(SqlCommand sqlCommand, string captureTableName)
        {
            if (_captureMode != Capture.Playback)
                return sqlCommand.ExecuteReader();
            else
                return _dbCaptureUtil.GetCaptureFromDb(captureTableName, false);
        }
    }
}
