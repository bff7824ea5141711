/*
 * Reads the data collection install settings from the registry, connects to the configured
 * database, reads its version and works out whether this machine is the master DCS.
 * PreInstallCheck must run first, because it fills the settings, database helper, version and
 * master state that the properties, IsValidDbVersion, AnyRunningDCS, GetRunningDCS and ShutdownDCS
 * read. Both running-DCS methods share one SQL builder that filters installations by a recent
 * heartbeat.
 */
using System;
using System.Linq;
using System.Text;
using DbCustomAction;
using DbCustomAction.DbUtils;
using System.Net.NetworkInformation;
using System.Data.SqlClient;
using System.Data.Common;

namespace InstallerBootStrapper.Helpers
{
    public class CheckDcsInstall
    {
        private DataCollectionInstallSettings dataCollectionInstallSettings;
        private bool foundInstallSettings;
        private DatabaseConnectionSettings dbConnectionSettings;
        private DbVersion dbVersion;

        private string masterDcs;
        /// <summary>
        /// -1 when the master is unknown (no settings, no connection or a failed read), 1 when this
        /// host is master or none is recorded, 0 when another host is master; IsMasterDcs is true
        /// only for 1.
        /// </summary>
        private int masterDcsState;

        /// <summary>
        /// Set only when PreInstallCheck gets an instance from DbHelper.GetInstance; while null,
        /// AnyRunningDCS and ShutdownDCS return false and GetRunningDCS returns null.
        /// </summary>
        private DbHelper dbHelper;

        public bool FoundInstallSettings { get { return foundInstallSettings; } }

        public bool ValidInstallSettings { get { return dataCollectionInstallSettings != null; } }
        public string SqlServer { get { return dataCollectionInstallSettings == null ? string.Empty : dataCollectionInstallSettings.SqlServer; } }
        public string SqlInstance { get { return dataCollectionInstallSettings == null ? string.Empty : dataCollectionInstallSettings.SqlInstance; } }
        public string SqlDatabase { get { return dataCollectionInstallSettings == null ? string.Empty : dataCollectionInstallSettings.SqlDatabase; } }

        public bool ConnectedToDB { get; private set; } 

        public DbVersion DcsDbVersion { get { return dbVersion; } }
        public string MasterDcs { get { return masterDcs; } }
        public string FqHostName { get; private set; }
        public int MasterDcsState { get { return masterDcsState; } }
        public bool IsMasterDcs { get { return masterDcsState == 1; } }

        /// <summary>
        /// Joins host and domain name, e.g. host pc1 in domain corp.local gives pc1.corp.local, the
        /// form compared against the master name.
        /// </summary>
        private string GetFqHostName()
        {
            string fqHostName = null;
            IPGlobalProperties iPGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();

            if (iPGlobalProperties != null)
            {
                fqHostName = string.Format("{0}.{1}", iPGlobalProperties.HostName, iPGlobalProperties.DomainName);
            }

            return fqHostName;
        }

        /// <summary>
        /// The first failing check sets the message. Versions compare major first, then minor: with
        /// Latest 5.2, versions 5.3 and 6.0 count as too new, while 5.1, if not below Oldest,
        /// passes only on the master, since a non-master must equal Latest exactly.
        /// </summary>
        public bool IsValidDbVersion(out string dbVersionErrorMessage)
        {
            dbVersionErrorMessage = string.Empty;
            if (!ConnectedToDB)
            {
                dbVersionErrorMessage = Properties.Resources.DataCollector_Database_NotFound;
                return false;
            }
            if (DcsDbVersion.Major == null || DcsDbVersion.Minor == null)
            {
                dbVersionErrorMessage = Properties.Resources.DataCollector_DatabaseVersion_NotFound;
                return false;
            }
            else if ((DcsDbVersion.Major > SupportedDbVersions.Latest.Major) || (DcsDbVersion.Major == SupportedDbVersions.Latest.Major && DcsDbVersion.Minor > SupportedDbVersions.Latest.Minor))
            {
                dbVersionErrorMessage = Properties.Resources.DataCollector_DatabaseVersionError;
                return false;
            }
            else if ((DcsDbVersion.Major < SupportedDbVersions.Oldest.Major) || (DcsDbVersion.Major == SupportedDbVersions.Oldest.Major && DcsDbVersion.Minor < SupportedDbVersions.Oldest.Minor))
            {
                dbVersionErrorMessage = Properties.Resources.DataCollector_DatabaseVersionNotSupported;
                return false;
            }
            else if (!IsMasterDcs && !(DcsDbVersion.Major == SupportedDbVersions.Latest.Major && DcsDbVersion.Minor == SupportedDbVersions.Latest.Minor))
            {
                dbVersionErrorMessage = string.Format(Properties.Resources.DataCollector_DBVersion_MisMatch_NonMaster, masterDcs);
                return false;
            }
            return true;
        }

        CheckInstallation checkInstallation = new CheckInstallation();
        /// <summary>
        /// Forwards to the CheckInstallation instance above, which looks the product code up in the
        /// registry.
        /// </summary>
        public bool DataCollectionInstalled()
        {
            return checkInstallation.DataCollectionInstalled();
        }
        /// <summary>
        /// Returns true on every path, so callers learn the outcome from FoundInstallSettings,
        /// ConnectedToDB and MasterDcsState. A failed step leaves the values reset below.
        /// </summary>
        public bool PreInstallCheck()
        {
            dataCollectionInstallSettings = InstallationSettings.GetDataCollectionInstallSettingsFromRegistry();
            ConnectedToDB = false;
            masterDcsState = -1;

            FqHostName = GetFqHostName();

            if (dataCollectionInstallSettings != null)
            {
                foundInstallSettings = true;
                dbConnectionSettings = InstallationSettings.GetDatabaseConnectionSettings(dataCollectionInstallSettings);
                if (dbConnectionSettings != null)
                {
                    // RdcMode "1" becomes DbHelper's boolean flag; the out message is discarded.
                    dbHelper = DbHelper.GetInstance(dbConnectionSettings, dataCollectionInstallSettings.RdcMode == "1", out string _);
                    if (dbHelper != null)
                    {
                        // Set as soon as a helper exists, even if the version or master read below
                        // fails.
                        ConnectedToDB = true;
                        if (dbHelper.GetDbVersion(out dbVersion))
                        {
                            if (dbHelper.GetMasterDcs(out masterDcs))
                            {
                                // A blank master entry makes this host count as master.
                                if (!string.IsNullOrWhiteSpace(masterDcs))
                                {
                                    masterDcs = masterDcs.Trim();
                                    // Ignores case, so PC1.corp.local matches pc1.CORP.local.
                                    if (string.Compare(FqHostName, masterDcs, ignoreCase: true) == 0)
                                    {
                                        masterDcsState = 1;
                                    }
                                    else
                                    {
                                        masterDcsState = 0;
                                    }
                                }
                                else
                                {
                                    masterDcsState = 1;
                                }
                            }
                            else
                            {
                                masterDcsState = -1;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A null lastpulsedatetime is replaced by now minus 10 seconds, so DATEDIFF gives exactly
        /// 10 and the row counts as running. A pulse 4 seconds old gives 4 and is kept; one 11
        /// seconds old is dropped. Ordering by the label puts 'Master DCS' first.
        /// </summary>
        private string GetRunningDcsSql(string hostName)
        {
            string getRunningDcsSql = "SELECT hostname, CASE dusstatus    WHEN 'master' THEN 'Master DCS'    ELSE               'Non-Master DCS' END AS[DCS Status] FROM zinstallations WITH(NOLOCK) WHERE dusstatus != 'disabled' AND DATEDIFF(SECOND, ISNULL(lastpulsedatetime, DATEADD(SECOND, -10, GETUTCDATE())), GETUTCDATE()) <= 10 ";
            string hostNameCondition = "AND hostname = '{0}' ";
            string getRunningOrderClause = "ORDER BY[DCS Status], hostname";
            StringBuilder sb = new StringBuilder();

            if (!string.IsNullOrWhiteSpace(hostName))
            {
                sb.Append(getRunningDcsSql);
                // Doubling single quotes keeps a name like a'b inside the SQL string literal.
                sb.Append(string.Format(hostNameCondition, hostName.Replace("'", "''")));
                sb.Append(getRunningOrderClause);
            }
            else
            {
                sb.Append(getRunningDcsSql);
                sb.Append(getRunningOrderClause);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Any exception is reported as true, as if a DCS were still running.
        /// </summary>
        public bool AnyRunningDCS(string hostName)
        {
            if (dbHelper != null)
            {
                try
                {
                    using (DbDataReader dr = dbHelper.ExecuteCommand(GetRunningDcsSql(hostName)))
                    {
                        if (dr.HasRows)
                        {
                            return true;
                        }
                    }
                }
                catch(Exception)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The adapter is not disposed here; null comes back when there is no helper or creating
        /// the adapter throws.
        /// </summary>
        public SqlDataAdapter GetRunningDCS(string hostName)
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
                    sqlDataAdapter = null;
                }
            }
            return sqlDataAdapter;
        }

        /// <summary>
        /// A blank name and the master's name both pass masterDcs with upgradeDB. Any other host is
        /// passed alone with upgradeDB forced to false.
        /// </summary>
        public bool ShutdownDCS(string hostName, bool upgradeDB)
        {
            bool result = false;
            if (dbHelper != null )
            {
                if (string.IsNullOrWhiteSpace(hostName))
                {
                    // Shutdown all non-masters:
                    result = dbHelper.ShutdownDCS(masterDcs, upgradeDB);
                }
                else if (string.Compare(hostName, masterDcs, ignoreCase: true) == 0)
                {
                    // Shutdown all non-masters + master
                    result = dbHelper.ShutdownDCS(masterDcs, upgradeDB);
                }
                else
                {
                    // Shutdown only this non-master
                    result = dbHelper.ShutdownDCS(hostName, false);
                }
            }
            return result;
        }

    }
}
