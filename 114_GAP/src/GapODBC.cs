/*
 * Loads backup records through an ODBC connection string, using GapClientDataSource to connect,
 * test and query. TestConnection and Extract each validate the properties, get a data source from
 * GetInstance, do their work, and in finally dispose the source through CloseDataSource and clear
 * the field. Test mode also checks that a configured SQL query file exists. Errors are logged and
 * rethrown as TestConnectionException or CollectBackupException with ProductDescription in front.
 */
using Selrifen.ManagedAPI;
using Gap.Dto;
using Gap.ProductManager.Utils;
using GAP;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Gap
{
    public class GapODBC : DataSourceUtils, IGapPlugin
    {
        public GapServerProperties Properties { get; set; }
        public List<BackupDataGapDto> DataLoaded { get; set; }
        public string ProductDescription { get; set; }

        /// <summary>
        /// Holds the current connection. TestConnection and Extract dispose it and clear it.
        /// </summary>
        private GapClientDataSource ODBCConnDataSource;

        public GapODBC(GapServerProperties properties, string productDescription)
        {
            Properties = properties;
            ProductDescription = productDescription;
        }

        public void TestConnection()
        {
            Logger.LogDomInfo($"Testing connection {ProductDescription}... ");

            var error = "";

            try
            {
                if (ValidateServerProperties(ref error, true))
                {
                    // GetInstance may return null, which is turned into an error with a readable
                    // message instead of a null reference later.
                    ODBCConnDataSource = GapClientDataSource.GetInstance(Properties);
                    if (ODBCConnDataSource == null)
                    {
                        throw new ApplicationException("Failed to connect to source. Please verify ODBC server properties.");
                    }

                    ODBCConnDataSource.TestCustomOdbcConnection();

                    // Checked only after the connection test passes, so a bad connection is
                    // reported before a missing file.
                    if (Properties.SqlQueryOption == SQLQueryOption.SQLFile)
                    {
                        FileExist(Properties.SQLQueryPathFile);
                    }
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
                error = $"{ProductDescription}: Failed to open connection. {ex.Message}";
                Logger.LogError(error);
                throw new TestConnectionException(error);
            }
            finally
            {
                // Runs on success and on failure; clearing the field keeps a later call from
                // reusing a disposed source.
                CloseDataSource(ODBCConnDataSource);
                ODBCConnDataSource = null;
            }
        }

        /// <summary>
        /// Only the connection string and the query settings are checked, in that order, stopping
        /// at the first missing value.
        /// </summary>
        public bool ValidateServerProperties(ref string error, bool isTestConn)
        {
            if (string.IsNullOrEmpty(Properties.CustomOdbcConnectionString))
            {
                error = string.Format("You must provide the {0}.", "ODBC connection string");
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

            if (Properties.SqlQueryOption == SQLQueryOption.SQLFile && string.IsNullOrEmpty(Properties.SQLQueryPathFile))
            {
                error = string.Format("You must provide the {0}.", "SQL query file path");
                return false;
            }

            return true;
        }

        public void Extract()
        {
            Logger.LogDomInfo($"Extracting data from {ProductDescription}... ");

            var error = "";

            try
            {
                if (ValidateServerProperties(ref error, false))
                {
                    ODBCConnDataSource = GapClientDataSource.GetInstance(Properties);
                    if (ODBCConnDataSource == null)
                    {
                        throw new Exception("Failed to connect to ODBC GAP. Please verify ODBC server properties.");
                    }

                    // GetGapData receives Properties to run the configured query; DataLoaded is
                    // replaced only if it returns without throwing.
                    DataLoaded = ODBCConnDataSource.GetGapData(Properties);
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
                error = $"{ProductDescription}: Failed extracting data. {ex.Message}";
                Logger.LogError(error);
                throw new CollectBackupException(error);
            }
            finally
            {
                // Disposal happens even when validation or the query failed, and the field is
                // reset for the next call.
                CloseDataSource(ODBCConnDataSource);
                ODBCConnDataSource = null;
            }
        }

        /// <summary>
        /// Null is accepted because validation or GetInstance can fail before any source exists.
        /// </summary>
        private void CloseDataSource(GapClientDataSource datasource)
        {
            if (datasource != null)
            {
                datasource.Dispose();
            }
        }
    }
}
