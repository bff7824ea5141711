/*
 * Builds a DbHelper from install properties and uses it to find which data collection services
 * pulsed in the last ten seconds and to shut one down. GetInstance is the entry point: it turns
 * null input and constructor exceptions into a null result plus an errorMessage. The constructor
 * builds connection settings, throws if they are null, then stores the DbHelper. AnyRunningDCS and
 * GetRunningDCS share the SQL from GetRunningDcsSql, and ShutdownDCS asks dbHelper for the master
 * host before choosing what to shut down.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text;

namespace InstallerBootStrapper.Helpers
{
    class UpgradeMasterDcs
    {
        #region methods
        /// <summary>
        /// This gets an instance of the class.
        /// </summary>
        /// <param name="installProperties">An InstallProperties.</param>
        /// <param name="errorMessage">Receives the error message, if any.</param>
        /// <returns>An instance of the UpgradeMasterDcs</returns>
        public static UpgradeMasterDcs GetInstance(InstallProperties installProperties, out string errorMessage)
        {
            // An out parameter must be assigned on every path, so it starts empty before any early
            // return.
            errorMessage = string.Empty;
            UpgradeMasterDcs upgradeMasterDcs = null;

            if (installProperties == null)
            {
                errorMessage = "Null install property reference";
                return null;
            }

            try
            {
                // A constructed object can still come back with a non-empty errorMessage from
                // DbHelper.GetInstance. Every public method checks dbHelper for null and then
                // returns false or null.
                upgradeMasterDcs = new UpgradeMasterDcs(installProperties, out errorMessage);
            }
            catch (Exception ex)
            {
                // This also covers the connection failure thrown below, whose message carries the
                // same server and database text.
                errorMessage = ex.Message;
                return null;
            }

            return upgradeMasterDcs;
        }

        private UpgradeMasterDcs(InstallProperties installProperties, out string errorMessage)
        {
            if (installProperties == null)
            {
                throw new ApplicationException("Null install property reference");
            }

            DbCustomAction.DbUtils.DatabaseConnectionSettings connSettings = DbCustomAction.DbUtils.DatabaseConnectionSettings.GetInstance(
                installProperties.DatabaseProperties.DbAuthentication,
                installProperties.DatabaseProperties.DbAccountType,
                installProperties.DatabaseProperties.SqlServerName,
                installProperties.DatabaseProperties.SqlInstance,
                installProperties.DatabaseProperties.DatabaseName,
                installProperties.DataCollectionService.DomainName,
                installProperties.DataCollectionService.UserName,
                installProperties.DataCollectionService.Password,
                installProperties.DatabaseProperties.SqlUserName,
                installProperties.DatabaseProperties.SqlPassword);

            if (connSettings == null)
            {
                // The server text joins server and instance, so server SQL01 with instance INST
                // gives 'SQL01\INST'. A blank instance gives just 'SQL01'.
                errorMessage = string.Format("Unable to connect to server:'{0}', database '{1}'",
                    string.IsNullOrWhiteSpace(installProperties.DatabaseProperties.SqlInstance) ?
                    installProperties.DatabaseProperties.SqlServerName :
                    string.Format("{0}\\{1}", installProperties.DatabaseProperties.SqlServerName, installProperties.DatabaseProperties.SqlInstance),
                    installProperties.DatabaseProperties.DatabaseName);
                throw new ApplicationException(errorMessage);
            }

            dbHelper = DbCustomAction.DbUtils.DbHelper.GetInstance(connSettings, false, out errorMessage);
        }

        /// <summary>
        /// Gets the sql to find running dcs
        /// </summary>
        /// <param name="hostName">An optional host name.</param>
        /// <returns>The sql txt</returns>
        private string GetRunningDcsSql(string hostName)
        {
            // Selects every host whose dusstatus is not 'disabled' and whose lastpulsedatetime is
            // at most 10 seconds before UTC now. A pulse 4 seconds ago gives 4 and is kept; one 11
            // seconds ago is dropped. A null lastpulsedatetime is replaced by now minus 10
            // seconds, so it gives exactly 10 and the host still counts as running.
            string[] sqlStr = {
"SELECT hostname, ",
"CASE LOWER(dusstatus) ",
"WHEN 'master' THEN 'Master DCS' ",
"ELSE ",
"'Non-Master DCS' END ",
"AS[DCS Status] ",
"FROM zinstallations WITH(NOLOCK) ",
"WHERE dusstatus != 'disabled' ",
"AND DATEDIFF(SECOND, ISNULL(lastpulsedatetime, ",
"DATEADD(SECOND, -10, GETUTCDATE())), ",
"GETUTCDATE()) <= 10 " };

            string[] optionalHostName = { "AND hostname = '{0}' " };

            // 'Master DCS' sorts before 'Non-Master DCS', so the master host comes first.
            string[] orderNameSql = { "ORDER BY[DCS Status], hostname" };

            StringBuilder sql = new StringBuilder();

            // A null or whitespace hostName leaves out the host filter, so every running host is
            // returned. Otherwise the filter goes between the WHERE clause and ORDER BY.
            if (!string.IsNullOrWhiteSpace(hostName))
            {
                foreach (string s in sqlStr)
                {
                    sql.Append(s);
                }

                foreach (string s in optionalHostName)
                {
                    // Single quotes are doubled so the name stays one SQL literal, for example a'b
                    // becomes a''b.
                    sql.Append(string.Format(s, hostName.Replace("'", "''")));
                }

                foreach (string s in orderNameSql)
                {
                    sql.Append(s);
                }
            }
            else
            {
                foreach (string s in sqlStr)
                {
                    sql.Append(s);
                }

                foreach (string s in orderNameSql)
                {
                    sql.Append(s);
                }
            }

            return sql.ToString();
        }

        /// <summary>
        /// Determines if any of the DCS are running jobs.
        /// </summary>
        /// <returns>True is any are running jobs.</returns>
        public bool AnyRunningDCS(string hostName = null)
        {
            if (dbHelper != null)
            {
                try
                {
                    using (DbDataReader dr = dbHelper.ExecuteCommand(GetRunningDcsSql(hostName)))
                    {
                        // At least one row means at least one host pulsed within the window.
                        if (dr.HasRows)
                        {
                            return true;
                        }
                    }
                }
                catch (Exception)
                {
                    // failure to determine if a DCS is running jobs means its probably preferable to shutdown all the DCS's.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Get a data adapter with the list of running DCS services.
        /// </summary>
        /// <returns>Data adapter.</returns>
        public SqlDataAdapter GetRunningDCS(string hostName = null)
        {
            SqlDataAdapter sqlDataAdapter = null;

            if (dbHelper != null)
            {
                try
                {
                    sqlDataAdapter = dbHelper.GetDataAdapter(GetRunningDcsSql(hostName));
                }
                catch (Exception)
                {
                    // A query failure gives the same null as having no dbHelper, so callers can't
                    // tell the two apart.
                    sqlDataAdapter = null;
                }
            }

            return sqlDataAdapter;
        }

        /// <summary>
        /// Shutdown the targeted DCS.
        /// </summary>
        /// <returns>true in success</returns>
        public bool ShutdownDCS(string hostName, bool upgradeDB)
        {
            bool retVal = false;
            string masterDCS;

            if (dbHelper != null)
            {
                // masterDCS is filled before the host comparison, because a blank hostName and a
                // name equal to the master both target the master.
                dbHelper.GetMasterDcs(out masterDCS);

                if (string.IsNullOrWhiteSpace(hostName))
                {
                    retVal = dbHelper.ShutdownDCS(masterDCS, upgradeDB);
                }
                else if (string.Compare(hostName, masterDCS, true) == 0)
                {
                    retVal = dbHelper.ShutdownDCS(masterDCS, upgradeDB);
                }
                else
                {
                    // A host other than the master is always shut down with upgradeDB false. Only
                    // a shutdown of the master passes on the caller's flag.
                    retVal = dbHelper.ShutdownDCS(hostName, false);
                }
            }

            return retVal;
        }
        #endregion methods

        #region fields
        /// <summary>
        /// Set only in the constructor and null-checked by every public method before use.
        /// </summary>
        private DbCustomAction.DbUtils.DbHelper dbHelper;
        #endregion fields
    }
}
