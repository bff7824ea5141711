/*
 * Loads backup records from SQL Server by handing the query to
 * MssqlDataSource.GapSql.ImpersonateAndQueryMsSqlGap once ValidateServerProperties accepts the
 * connection and query settings. Extract and TestConnection validate in different modes: test mode
 * demands an explicit query option, while extraction needs a query string only when SQLString is
 * chosen. Failures are logged and rethrown as CollectBackupException or TestConnectionException
 * with ProductDescription in front. The DataSourceUtils base supplies FileExist for the SQL file
 * check.
 */
using Selrifen.ManagedAPI;
using GAP;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Security.Permissions;
using Gap.Dto;
using Gap.ProductManager.Utils;

namespace Gap
{
    public class GapMicrosoftSQL : DataSourceUtils, IGapPlugin
    {
        public GapServerProperties Properties { get; set; }
        public List<BackupDataGapDto> DataLoaded { get; set; }
        public string ProductDescription { get; set; }

        public GapMicrosoftSQL(GapServerProperties properties, string productDescription)
        {
            Properties = properties;
            ProductDescription = productDescription;
        }

        public void Extract()
        {
            Logger.LogDomInfo($"Extracting data from {ProductDescription}... ");

            var error = "";

            try
            {
                if (ValidateServerProperties(ref error, false))
                {
                    DataLoaded = MssqlDataSource.GapSql.ImpersonateAndQueryMsSqlGap(Properties.Server, Properties.TimeZone, Properties);
                }
                else
                {
                    var errorMessage = $"Server properties: {error}";
                    Logger.LogError(errorMessage);
                    throw new Exception(errorMessage);
                }
            }
            catch (Exception ex)
            {
                // The validation exception thrown just above is caught here too, so invalid
                // settings also reach the caller as a CollectBackupException.
                error = $"{ProductDescription}: Failed extracting data. {ex.Message}";
                Logger.LogError(error);
                throw new CollectBackupException(error);
            }
        }

        /// <summary>
        /// Unlike Extract, invalid properties here skip the query step, and the SQL file check still
        /// runs before the validation error is reported.
        /// </summary>
        public void TestConnection()
        {
            var error = "";

            try
            {
                if (ValidateServerProperties(ref error, true))
                {
                    // Unlike Extract, a fourth argument of true is passed; the result still
                    // replaces DataLoaded.
                    DataLoaded = MssqlDataSource.GapSql.ImpersonateAndQueryMsSqlGap(Properties.Server, Properties.TimeZone, Properties, true);
                }

                if (Properties.SqlQueryOption == SQLQueryOption.SQLFile)
                {
                    // If the file is missing, FileExist throws here and its message replaces the
                    // validation error.
                    FileExist(Properties.SQLQueryPathFile);
                }

                // error is set only by ValidateServerProperties, so a nonempty value means
                // validation failed.
                if (!string.IsNullOrEmpty(error))
                {
                    throw new Exception($"Server properties: {error}");
                }
            }
            catch (Exception ex)
            {
                error = $"{ProductDescription}: Failed to open connection. {ex.Message}";
                Logger.LogError(error);
                throw new TestConnectionException(error);
            }
        }

        /// <summary>
        /// Checks run in a fixed order and return at the first missing value, so one problem is
        /// reported per call; the instance is checked last.
        /// </summary>
        public bool ValidateServerProperties(ref string error, bool isTestConn)
        {
            if (string.IsNullOrEmpty(Properties.UserName))
            {
                error = string.Format("You must provide the {0}.", "user name");
                return false;
            }

            if (string.IsNullOrEmpty(Properties.Password))
            {
                error = string.Format("You must provide the {0}.", "password");
                return false;
            }

            if (string.IsNullOrEmpty(Properties.SQLServerName))
            {
                error = string.Format("You must provide the {0}.", "server name");
                return false;
            }

            if (string.IsNullOrEmpty(Properties.SQLDatabase))
            {
                error = string.Format("You must provide the {0}.", "SQL database");
                return false;
            }

            if (isTestConn && Properties.SqlQueryOption == SQLQueryOption.Undefined)
            {
                error = string.Format("You must provide the {0}.", "SQL query option");
                return false;
            }

            // Example: with isTestConn false, SQLString selected and an empty SQLQueryString, the
            // first clause holds and the query-string error is returned; with SQLFile selected the
            // string may be empty.
            if ((!isTestConn && Properties.SqlQueryOption == SQLQueryOption.SQLString && string.IsNullOrEmpty(Properties.SQLQueryString)) ||
                (isTestConn && (Properties.SqlQueryOption == SQLQueryOption.Undefined && string.IsNullOrEmpty(Properties.SQLQueryString))))
            {
                error = string.Format("You must provide the {0}.", "SQL query string");
                return false;
            }

            // Applies in both modes and only requires a path; whether the file exists is checked
            // by FileExist.
            if (Properties.SqlQueryOption == SQLQueryOption.SQLFile && string.IsNullOrEmpty(Properties.SQLQueryPathFile))
            {
                error = string.Format("You must provide the {0}.", "SQL query file path");
                return false;
            }

            if (string.IsNullOrEmpty(Properties.SQLInstance))
            {
                error = string.Format("You must provide the {0}.", "SQL instance");
                return false;
            }

            return true;
        }
    }
}
