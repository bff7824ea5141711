/*
 * Windows Installer custom actions that check a target SQL Server database before installing, and
 * afterwards register the local host in it. Each action first reads an RDC flag from the
 * install-settings registry. When the flag is set, SQL text goes to InteropUtils.GetSqlQueryResult
 * and the SqlConnection stays null. Otherwise it runs on an open SqlConnection, and
 * ExecuteNonQuery, ExecuteCommand and ExecuteScript choose between the two paths. The check
 * actions pass results to the installer as session properties. CheckDatabaseVersion reads
 * DatabaseExists, which CheckDatabaseExist writes, so the existence check must run first.
 * ForceGuid and ForceGuidWiX build one transactional T-SQL batch that seeds licensing, updates
 * zinstallations, links command types to the host and sets path parameters. The test actions show
 * message boxes and run the checks against fixed sample session values.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using DbCustomAction.DbUtils;
using Microsoft.Deployment.WindowsInstaller;

namespace DbCustomAction
{
    /// <summary>
    /// Every member shown is static, so installer entry points and helpers share no instance state.
    /// Data moves between actions only through the installer session, the registry and the
    /// database.
    /// </summary>
    public class CustomActions
    {
        /// <summary>
        /// Placeholder {0} is the command type and {1} is the host name. The query returns a row
        /// when that command type is already linked to the host's zinstallations row. Both values
        /// are written into quoted literals, so EnsureCommandHostSettings and InsertCommandHosts
        /// pass them through EscapeSqlLiteral first.
        /// </summary>
        private const string _selectCommandHostExistsFormatter = "SELECT ct.commandtype_id FROM zcommandtypes ct WITH (NOLOCK) JOIN zcommandhosts ch WITH (NOLOCK) on ch.commandtype_id = ct.commandtype_id JOIN zinstallations i WITH (NOLOCK) on i.hostnode_id = ch.hostnode_id WHERE ct.commandtype = '{0}' AND i.hostname = '{1}'";
        /// <summary>
        /// The argument order is the reverse of the existence query: {0} is the host name and {1}
        /// is the command type. hostnode_id comes from a scalar subquery on the host, and one row
        /// is inserted for each zcommandtypes row that matches the type.
        /// </summary>
        private const string _insertCommandHostFormatter = "INSERT INTO zcommandhosts (hostnode_id, commandtype_id) SELECT (SELECT hostnode_id FROM zinstallations WITH (NOLOCK) WHERE hostname = '{0}'), ct.commandtype_id FROM zcommandtypes ct WHERE commandtype='{1}'";
        /// <summary>
        /// Same shape as the existence query above, but it checks zcommandhostconcurrency, which
        /// holds the per-host concurrency value rather than the plain command-host link.
        /// </summary>
        private const string _selectCommandHostConcurrencyExistsFormatter = "SELECT ct.commandtype_id FROM zcommandtypes ct JOIN zcommandhostconcurrency ch WITH (NOLOCK) on ch.commandtype_id = ct.commandtype_id JOIN zinstallations i WITH (NOLOCK) on i.hostnode_id = ch.hostnode_id WHERE ct.commandtype = '{0}' AND i.hostname = '{1}'";
        /// <summary>
        /// {0} is the host name, {1} is the concurrency number, inserted unquoted as a numeric
        /// literal, and {2} is the command type. The concurrency is written only when the row is
        /// created, never on a later run.
        /// </summary>
        private const string _insertCommandHostConcurrencyFormatter = "INSERT INTO zcommandhostconcurrency (hostnode_id, commandtype_id, concurrent_requests) SELECT (SELECT hostnode_id FROM zinstallations WITH (NOLOCK) WHERE hostname = '{0}'), ct.commandtype_id, {1} FROM zcommandtypes ct WITH (NOLOCK) WHERE commandtype='{2}'";
        /// <summary>
        /// The concurrency given to command types that ForceGuidCommon does not pin to 1.
        /// </summary>
        private const int _defaultConcurrency = 10;
        /// <summary>
        /// DCS entry point. Unlike the application server variant, it also checks the login's
        /// default schema inside CheckDatabaseExist.
        /// </summary>
        [CustomAction]
        public static ActionResult DcsCheckDbExist(Session session)
        {
            return CheckDatabaseExist(session, TypeOfInstallation.DCS);
        }

        [CustomAction]
        public static ActionResult AppServerCheckDbExist(Session session)
        {
            return CheckDatabaseExist(session, TypeOfInstallation.AppServ);
        }

        /// <summary>
        /// Connects to Constants.MasterTable rather than the entered database, checks in
        /// SYS.DATABASES whether that database exists, and writes the result to DatabaseExists. It
        /// returns NotExecuted when no connection can be made or the name is blank, Failure on a
        /// bad auth type, a bad schema or a failed lookup, and Success otherwise. The lookup
        /// returning 0 (database absent) still yields Success.
        /// </summary>
        public static ActionResult CheckDatabaseExist(Session session, TypeOfInstallation typeOfInstallation)
        {
            bool isRdcMode;
            string regDbConnectionString;
            // Only isRdcMode from this call decides the path below. In RDC mode no local
            // credentials are read and every query goes through the REST interop.
            DcsCustomActions.GetDbConnectionFromInstallSettingsRegistry(out isRdcMode, out regDbConnectionString);
            // Stays null in RDC mode. The Execute helpers do not touch the connection on that
            // path.
            var sqlConnection = (SqlConnection)null;
            var databaseName = session[CommonInstallerSessionName.SqlDatabase];
            int dbExistedStatus;
            if (!isRdcMode)
            {
                var sqlAuthTypeValue = session[CommonInstallerSessionName.SqlAuthType];
                var dbAuthTypeValue = session[CommonInstallerSessionName.DbAuthType];
                var sqlServer = session[CommonInstallerSessionName.SqlServerAndInstance];
                var user = session[CommonInstallerSessionName.SqlUser];
                var password = session[CommonInstallerSessionName.SqlPassword];

                // Cleared before any check, so an early return below leaves these properties empty
                // rather than holding values from an earlier call.
                session[CommonInstallerSessionName.DatabaseExists] = string.Empty;
                session[CommonInstallerSessionName.DatabaseVersion] = string.Empty;

                // A null result means the session value did not map to any AuthenticationType. The
                // action fails with the raw value in the message.
                var dbAuthType = DbAuthTypeHelper.GetAuthenticationType(dbAuthTypeValue);
                if (dbAuthType == null)
                {
                    CustomActionHelper.ShowError("Invalid value for db authentication (" + dbAuthTypeValue + ")");
                    return ActionResult.Failure;
                }

                // The entered database may not exist yet, so the connection targets
                // Constants.MasterTable. GetSqlConnection has already shown its own error when it
                // returns null, so NotExecuted needs no further message.
                sqlConnection = GetSqlConnection(dbAuthType.Value, sqlServer, Constants.MasterTable, user, password);
                if (sqlConnection == null)
                {
                    return ActionResult.NotExecuted;
                }
            }

            // Only DCS installs require the dbo or guest schema. The check runs on the same
            // connection before the existence query.
            if (typeOfInstallation == TypeOfInstallation.DCS)
            {
                if (!IsValidDbSchema(sqlConnection, isRdcMode))
                {
                    return ActionResult.Failure;
                }
            }

            // The status is 1 when SYS.DATABASES has exactly one row with the name, 0 when it has
            // none, and -1 when the query threw.
            dbExistedStatus = DbExistedStatus(sqlConnection, isRdcMode, databaseName);
            // Both 0 and -1 map to Constants.FalseStr. Only a status of 1 gives Constants.TrueStr.
            session[CommonInstallerSessionName.DatabaseExists] = dbExistedStatus < 1 ? Constants.FalseStr : Constants.TrueStr;
            // The connection is closed before validating the name. The null-conditional call
            // covers RDC mode, where no connection was opened.
            sqlConnection?.Close();

            #region validate db
            // The connection above used Constants.MasterTable as its database, so an empty entered
            // name is only caught here, after the lookup has run with an empty literal.
            if (string.IsNullOrWhiteSpace(databaseName))
            {
                CustomActionHelper.ShowError($"No database name entered.{Environment.NewLine}Please enter database before proceeding.");
                // Constants.EmptyDatabaseName replaces the true/false value just written, so later
                // dialogs can tell a blank entry from a missing database.
                session[CommonInstallerSessionName.DatabaseExists] = Constants.EmptyDatabaseName;
                return ActionResult.NotExecuted;
            }
            #endregion

            // The encrypted session values are written even when the lookup failed. Only after
            // that does a status of -1 turn the result into Failure.
            DcsSetDbSessionCommon(session);

            if (dbExistedStatus < 0)
            {
                return ActionResult.Failure;
            }

            return ActionResult.Success;
        }

        /// <summary>
        /// Chooses the service account and stores an encrypted copy of each password or secret
        /// under its encrypted session key. It is called from both CheckDatabaseExist and
        /// DcsCheckDbVersion. Each call reads the plain values again and overwrites the encrypted
        /// ones, so running it twice leaves the same set of keys.
        /// </summary>
        private static void DcsSetDbSessionCommon(Session session)
        {
            var serviceLoginRadioButton = CustomActionHelper.GetSessionKeyValue(session, DataCollectionInstallerSessionName.ServiceLoginRadio);
            var serviceAccountSetValue = CustomActionHelper.GetSessionKeyValue(session, DataCollectionInstallerSessionName.ServiceDomainUser); ;
            // A radio value of "1" selects LocalSystem and replaces the domain user read just
            // above. Any other value keeps the domain user.
            if (serviceLoginRadioButton.CompareTo("1") == 0)
            {
                serviceAccountSetValue = "LocalSystem";
            }
            CustomActionHelper.SetSessionKeyValue(session, DataCollectionInstallerSessionName.ServiceAccount, serviceAccountSetValue);

            var tempPassword = CustomActionHelper.GetSessionKeyValue(session, DataCollectionInstallerSessionName.ServiceUserPassword);
            // An empty or missing password stays empty instead of being passed to Encrypt. The
            // same rule holds for the two passwords and the secret below.
            var serviceUserpasswordSetValue = string.IsNullOrEmpty(tempPassword) ? string.Empty : CustomActionHelper.Encrypt(tempPassword);
            CustomActionHelper.SetSessionKeyValue(session, DataCollectionInstallerSessionName.ServiceUserEncryptedPassword, serviceUserpasswordSetValue);


            tempPassword = CustomActionHelper.GetSessionKeyValue(session, DataCollectionInstallerSessionName.SqlPassword);
            var sqlPasswordSetValue = string.IsNullOrEmpty(tempPassword) ? string.Empty : CustomActionHelper.Encrypt(tempPassword);
            CustomActionHelper.SetSessionKeyValue(session, DataCollectionInstallerSessionName.SqlEncryptedPassword, sqlPasswordSetValue);

            tempPassword = CustomActionHelper.GetSessionKeyValue(session, DataCollectionInstallerSessionName.InstallerServicePassword);
            var installerServicePasswordSetValue = string.IsNullOrEmpty(tempPassword) ? string.Empty : CustomActionHelper.Encrypt(tempPassword);
            CustomActionHelper.SetSessionKeyValue(session, DataCollectionInstallerSessionName.InstallerServiceEncryptedPassword, installerServicePasswordSetValue);

            //encrypt RDC secret
            tempPassword = CustomActionHelper.GetSessionKeyValue(session, DataCollectionInstallerSessionName.RdcSecret);
            // The RDC secret uses EncryptRdcSecret instead of Encrypt. Its result goes to
            // RdcEncryptedSecret.
            var rdcSecret = string.IsNullOrEmpty(tempPassword) ? string.Empty : CustomActionHelper.EncryptRdcSecret(tempPassword);
            CustomActionHelper.SetSessionKeyValue(session, DataCollectionInstallerSessionName.RdcEncryptedSecret, rdcSecret);
        }

        /// <summary>
        /// The encrypted session values are refreshed before the version check, so they are in
        /// place even if the check fails.
        /// </summary>
        [CustomAction]
        public static ActionResult DcsCheckDbVersion(Session session)
        {
            DcsSetDbSessionCommon(session);
            return CheckDatabaseVersion(session, TypeOfInstallation.DCS);
        }

        [CustomAction]
        public static ActionResult AppServerCheckDbVersion(Session session)
        {
            return CheckDatabaseVersion(session, TypeOfInstallation.AppServ);
        }

        /// <summary>
        /// Unlike CheckDatabaseExist, this connects to the entered database itself. It then
        /// validates the schema version, finds the central host marked 'master', checks whether
        /// this host is in zinstallations, and for application server installs updates the
        /// telemetry schedule. For the Custom setup type, it then blocks a console install
        /// according to the session properties written by this call and by CheckDatabaseExist.
        /// </summary>
        public static ActionResult CheckDatabaseVersion(Session session,
            TypeOfInstallation typeOfInstallation)
        {
            bool isRdcMode;
            string regDbConnectionString;
            DcsCustomActions.GetDbConnectionFromInstallSettingsRegistry(out isRdcMode, out regDbConnectionString);

            var sqlConnection = (SqlConnection)null;
            if (!isRdcMode)
            {
                var sqlAuthTypeValue = session[CommonInstallerSessionName.SqlAuthType];
                var dbAuthTypeValue = session[CommonInstallerSessionName.DbAuthType];
                var sqlServer = session[CommonInstallerSessionName.SqlServerAndInstance];
                var databaseName = session[CommonInstallerSessionName.SqlDatabase];
                var user = session[CommonInstallerSessionName.SqlUser];
                var password = session[CommonInstallerSessionName.SqlPassword];

                var dbAuthType = DbAuthTypeHelper.GetAuthenticationType(dbAuthTypeValue);
                if (dbAuthType == null)
                {
                    CustomActionHelper.ShowError("Incorrect authentication type (" + dbAuthTypeValue + ")");
                    return ActionResult.Failure;
                }

                // Here the target database is the entered name, so a blank name is rejected inside
                // GetSqlConnection with its own message.
                sqlConnection = GetSqlConnection(dbAuthType.Value, sqlServer, databaseName, user, password);
                if (sqlConnection == null)
                {
                    return ActionResult.NotExecuted;
                }
            }

            // IsValidDbVersion writes the three version-part properties and DatabaseVersion, and
            // shows its own error before returning false.
            if (!IsValidDbVersion(session, isRdcMode, sqlConnection, typeOfInstallation))
            {
                return ActionResult.Failure;
            }

            string masterHostName;
            // The status is -1 when the query failed, 0 when no row has dusstatus 'master', and 1
            // when one was found. Only the first such row's host name is kept.
            int masterExistStatus = GetMasterExistStatus(sqlConnection, isRdcMode, out masterHostName);
            // Preset to false so that the failure return just below leaves the property false
            // rather than stale.
            session[CommonInstallerSessionName.DatabaseMasterExists] = Constants.FalseStr;
            if (masterExistStatus < 0)
            {
                return ActionResult.Failure;
            }

            // Statuses 0 and 1 become FalseStr and TrueStr. Status -1 has already returned.
            session[CommonInstallerSessionName.DatabaseMasterExists] = masterExistStatus == 0 ? Constants.FalseStr : Constants.TrueStr;

            // The same local FQDN is used both for the master comparison and for the
            // zinstallations lookup below.
            var hostName = session[CommonInstallerSessionName.LocalFqDomainName];
            // IamMaster is written only when a master row exists. It matches case-insensitively
            // either the stored name or the stored name plus ".0". For example, a stored "hostA"
            // matches a local "HOSTA" or "hostA.0". Without a master row the property keeps
            // whatever value the session already held.
            if (masterExistStatus == 1)
            {
                // Compare handle potential FQ vs legacy short-name hostname differences
                session[CommonInstallerSessionName.IamMaster] = string.Compare(masterHostName, hostName, true) == 0 ? Constants.TrueStr : string.Compare($"{masterHostName}.0", hostName, true) == 0 ? Constants.TrueStr : Constants.FalseStr;
            }

            // Receives 'true' or 'false' as text from the SQL CASE expression. It is stored in the
            // session only after the application server step below succeeds.
            var hostInZInstallStatus = string.Empty;
            if (!GetHostInZInstallStatus(sqlConnection, isRdcMode, hostName, out hostInZInstallStatus))
            {
                return ActionResult.Failure;
            }

            // DB update s logic when Selrifen AS is installed on a new server. 
            if (typeOfInstallation == TypeOfInstallation.AppServ)
            {
                // The value "0" gives 'N', and anything else, including an empty or missing value,
                // gives 'Y'. For example, "1" gives 'Y'. The quotes are part of the string because
                // it is substituted into Constants.UpdateProductMetricScheduleSql as a SQL
                // literal.
                string productMetricValueInInstaller = !string.IsNullOrWhiteSpace(session[AppServerInstallerSessionName.ProductMetricsOptIn]) && session[AppServerInstallerSessionName.ProductMetricsOptIn] == "0" ? "'N'" : "'Y'";
                try
                {
                    // An exception here, from either the SqlCommand or the REST path, is turned
                    // into a shown error and a Failure result.
                    ExecuteNonQuery(sqlConnection, isRdcMode, string.Format(Constants.UpdateProductMetricScheduleSql, productMetricValueInInstaller));
                }
                catch (Exception ex)
                {
                    CustomActionHelper.ShowError(string.Format("Unable to update auto monthly telemetry schedule:'{0}'", ex.Message));
                    return ActionResult.Failure;
                }
            }

            // Stored only on this path; earlier failures return before it is written.
            session[CommonInstallerSessionName.HostInZInstalls] = hostInZInstallStatus;
            // The console rules below apply only when this property equals Constants.Custom. These
            // values are read back from the session because several of them were written by other
            // methods or other actions.
            var actionNameValue = session[CommonInstallerSessionName.IsSetupTypeMin];
            var dbExistsValue = session[CommonInstallerSessionName.DatabaseExists];
            var dbVersionValue = session[CommonInstallerSessionName.DatabaseVersion];
            var dbMasterExistsValue = session[CommonInstallerSessionName.DatabaseMasterExists];
            var iamMasterValue = session[CommonInstallerSessionName.IamMaster];

            // This comparison is case-sensitive, while the version, master and IamMaster
            // comparisons below pass true to ignore case.
            if (string.Compare(actionNameValue, Constants.Custom) == 0)
            {
                //No DB exists.Cannot install a console
                if (string.Compare(dbExistsValue, Constants.FalseStr) == 0)
                {
                    CustomActionHelper.ShowError($"ERROR 860: A valid Selrifen database is needed to proceed. Please create the database by installing Selrifen Data Collector.");
                    return ActionResult.Failure;
                }

                //db is ready for migration
                if (string.Compare(dbVersionValue, Enum.GetName(typeof(DbVersionStatus), DbVersionStatus.oldernotok), true) == 0)
                {
                    // DatabaseVersion also holds oldernotok when GetVersionStatus returned
                    // dbForAppServerNotTheSame, because IsValidDbVersion maps that status before
                    // storing it.
                    CustomActionHelper.ShowError($"ERROR 8x0: Upgrade the database through a central installation prior to continuing a console install.");
                    return ActionResult.Failure;
                }

                //Installer is older than the database version
                if (string.Compare(dbVersionValue, Enum.GetName(typeof(DbVersionStatus), DbVersionStatus.newer), true) == 0)
                {
                    // Matches the newer status stored by IsValidDbVersion, meaning the database
                    // version is above SupportedDbVersions.Latest.
                    CustomActionHelper.ShowError($"ERROR 850: This version of the installer is an older version than the referenced database. Please run the correct version of the installer.");
                    return ActionResult.Failure;
                }

                //db same 
                if (string.Compare(dbVersionValue, Enum.GetName(typeof(DbVersionStatus), DbVersionStatus.same), true) == 0)
                {
                    //no central install
                    if (string.Compare(dbMasterExistsValue, Constants.FalseStr, true) == 0)
                    {
                        // The version matches but no zinstallations row is marked 'master'.
                        CustomActionHelper.ShowError($"ERROR 841: Install Selrifen Data Collector prior to installing the Selrifen console.");
                        return ActionResult.Failure;
                    }

                    //central install
                    if (string.Compare(iamMasterValue, Constants.TrueStr, true) == 0)
                    {
                        // The version matches and this host is the master, so the console install
                        // is refused on this machine.
                        CustomActionHelper.ShowError($"ERROR 843: Install Selrifen Data Collector to upgrade binaries on this central machine.");
                        return ActionResult.Failure;
                    }
                }
            }

            // The null-conditional call covers RDC mode, where no connection exists.
            sqlConnection?.Close();

            return ActionResult.Success;
        }

        /// <summary>
        /// Deferred-style action that reads its connection details from the registry instead of the
        /// session. For SQL logins the password comes from CustomActionData, which in a deferred
        /// action is the only session property available. It opens a connection, resolves the
        /// installation guid and install directory, and hands everything to ForceGuidCommon. In RDC
        /// mode the guid comes from DatabaseUtil instead of the registry.
        /// </summary>
        [CustomAction]
        public static ActionResult ForceGuid(Session session)
        {
            LogHelper.WriteToDbCustomActionLog("Starting ForceGui");

            RegistryHelper.GetRegistryString(SelrifenRegistryKey.WinAuthRegKey);
            var authType = RegistryHelper.GetRegistryString(SelrifenRegistryKey.DbAuthTypeRegKey);

            var guid = RegistryHelper.GetRegistryString(SelrifenRegistryKey.InstallGuidRegKey);
            var serverName = RegistryHelper.GetRegistryString(SelrifenRegistryKey.ServerNameRegKey);
            var instance = RegistryHelper.GetRegistryString(SelrifenRegistryKey.InstanceRegKey);
            var database = RegistryHelper.GetRegistryString(SelrifenRegistryKey.DatabaseNameRegKey);
            var host = RegistryHelper.GetRegistryString(SelrifenRegistryKey.LocalHostRegKey);

            string userName = null;
            string password = null;
            // The server and instance are joined only when both are present. For example, "db1"
            // and "inst2" become "db1\inst2", and "db1" with an empty instance stays "db1".
            if (!string.IsNullOrEmpty(serverName) && !string.IsNullOrEmpty(instance))
            {
                serverName = $"{serverName}\\{instance}";
            }

            var dbAuthType = DbAuthTypeHelper.GetAuthenticationType(authType);
            if (dbAuthType == null)
            {
                CustomActionHelper.ShowError("Incorrect authentication type (" + authType + ") in ForceGuid");
                return ActionResult.Failure;
            }

            // Windows authentication leaves userName and password null. GetSqlConnection then
            // builds a Trusted_Connection string and never reads them.
            if (dbAuthType.Value != AuthenticationType.WindowsAuth)
            {
                userName = RegistryHelper.GetRegistryString(SelrifenRegistryKey.userRegKey);
                password = session[CommonInstallerSessionName.CustomActionData];
            }

            var isRdcMode = false;
            string installDir = null;
            string regDbConnectionString;
            // GetInstance receives the return value of the registry read together with the RDC
            // flag it sets. The installDir written here is replaced by GetInstallDir below.
            DatabaseUtil dbUtils = DatabaseUtil.GetInstance(DcsCustomActions.GetDbConnectionFromInstallSettingsRegistry(out isRdcMode, out regDbConnectionString), isRdcMode, out installDir);

            // Opened in both modes. In RDC mode ForceGuidCommon accepts a null connection and
            // sends the script through the REST path instead.
            SqlConnection sqlConnection = GetSqlConnection(dbAuthType.Value, serverName, database, userName, password);
            // GetInstallDir both returns the directory and writes it to the out argument. The
            // returned value is what is kept.
            installDir = DcsCustomActions.GetInstallDir(out installDir);

            if (isRdcMode)
            {
                // In RDC mode the guid read from the registry above is replaced by the one
                // DatabaseUtil reports.
                guid = dbUtils.GetInstallationGuidForRdc();
            }

            return ForceGuidCommon(sqlConnection, guid, host, installDir, isRdcMode);
        }

        /// <summary>
        /// Variant of ForceGuid that reads the guid and FQDN from the local machine registry
        /// through DalneNoRegistryKey and takes its connection from DatabaseUtil. It logs each
        /// value it reads. The catch block logs the message and rethrows, so the installer sees the
        /// exception rather than a Failure result.
        /// </summary>
        [CustomAction]
        public static ActionResult ForceGuidWiX(Session session)
        {
            try
            {
                LogHelper.WriteToDbCustomActionLog("Starting ForceGuidWix");

                string installDir;

                var guid = RegistryHelper.GetLocalMachineRegistryString(DalneNoRegistryKey.InstallGuidRegKey, false);
                LogHelper.WriteToDbCustomActionLog("InstallationGui: " + guid);

                var fqHostName = RegistryHelper.GetLocalMachineRegistryString(DalneNoRegistryKey.LocalHostRegKey, false);
                LogHelper.WriteToDbCustomActionLog("FqHostName: " + fqHostName);

                var isRdc = false;

                // installDir is passed here as two separate out arguments. Only the value assigned
                // by GetInstallDir further down reaches ForceGuidCommon.
                DatabaseUtil dbUtils = DatabaseUtil.GetInstance(DcsCustomActions.GetDbConnectionFromInstallSettingsRegistry(out isRdc, out installDir), isRdc, out installDir);
                var sqlConnection = dbUtils.GetConnection();

                if (isRdc)
                {
                    guid = dbUtils.GetInstallationGuidForRdc();
                    LogHelper.WriteToDbCustomActionLog("installationGuid: " + guid);
                }

                installDir = DcsCustomActions.GetInstallDir(out installDir);
                LogHelper.WriteToDbCustomActionLog("installDir: " + installDir);

                return ForceGuidCommon(sqlConnection, guid, fqHostName, installDir, isRdc);
            }
            catch (Exception ex)
            {
                LogHelper.WriteToDbCustomActionLog("ForceGuidWix: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Returns a T-SQL statement that inserts the first license_metering row only when the
        /// table is empty, so running it again changes nothing. The license key is the UTC time one
        /// hour ahead, formatted and then AES-encrypted. For example, at 14:00:00 UTC the plain key
        /// text ends in "15:00:00 GMT". The start columns hold the current UTC and local times to
        /// the millisecond. The status and consecutive_failures columns start at 0.
        /// </summary>
        private static String InitializeMeteringLicense()
        {
            DateTime gmtDateTime = DateTime.UtcNow;
            DateTime localDateTime = DateTime.Now;
            DateTime gmtDateTimeAnHourLater = gmtDateTime.AddHours(1);
            // In the format string, 'GMT' is quoted, so it is written as literal text after the
            // time instead of being read as a format specifier.
            String keyString = Common.Crypto.AESEncryption.Encrypt(gmtDateTimeAnHourLater.ToString("MM/dd/yyyy HH:mm:ss 'GMT'"), "<encryption-password>", true);
            LogHelper.WriteToDbCustomActionLog("encriptedKey: " + keyString);
            // Both times use the "yyyy-MM-dd HH:mm:ss.fff" form so that SQL Server parses them as
            // datetime literals. The encrypted key is embedded between single quotes.
            return $@"IF NOT EXISTS (SELECT TOP 1 1 FROM license_metering WITH (NOLOCK))
                        INSERT INTO license_metering
                            (start_datetime, start_datetime_local, status, description, consecutive_failures, license_key)
                        VALUES (
                            '{gmtDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff")}', 
                            '{localDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff")}', 
                            0, 
                            'initial key', 
                            0, 
                            '{keyString}'
                        );
                ";
        }

        /// <summary>
        /// Builds a single T-SQL batch and runs it through ExecuteScript. The batch seeds the
        /// license row, guards against an unfinished upgrade, updates zinstallations, requires the
        /// BEDUSEXT marker, links each command type to the host with its concurrency, and writes
        /// the path parameters. Everything sits between BEGIN TRY/BEGIN TRANSACTION and COMMIT. Any
        /// THROW or SQL error jumps to the CATCH block, which rolls back all of it, including the
        /// license row. Errors from ExecuteScript are not caught here, so they leave the action as
        /// exceptions rather than as a Failure result.
        /// </summary>
        private static ActionResult ForceGuidCommon(SqlConnection sqlConnection, string guidRegValue, string hostRegValue, string installdir, bool isRdcMode)
        {
            LogHelper.WriteToDbCustomActionLog($"ForceGuidCommon {sqlConnection}, {guidRegValue}, {hostRegValue}, {installdir}, {isRdcMode}");
            // A null connection is allowed only in RDC mode, where the script goes through the
            // REST path.
            if (sqlConnection == null && !isRdcMode)
            {
                LogHelper.WriteToDbCustomActionLog("Return: NotExecuted");
                return ActionResult.NotExecuted;
            }

            var sqlScriptStrBuilder = new StringBuilder();
            sqlScriptStrBuilder.AppendLine("BEGIN TRY");
            sqlScriptStrBuilder.AppendLine("BEGIN TRANSACTION;");
            sqlScriptStrBuilder.AppendLine();
            // Placed inside the transaction and ahead of the guards, so a failing guard also
            // removes a license row inserted by this run.
            sqlScriptStrBuilder.AppendLine(InitializeMeteringLicense());
            sqlScriptStrBuilder.AppendLine(IsValidSchemaMods());
            // This must come before the command-host blocks. Those inserts find hostnode_id by
            // hostname, and in RDC mode this is the statement that writes the hostname onto the
            // guid's row.
            sqlScriptStrBuilder.AppendLine(UpdatezInstallations(isRdcMode, guidRegValue, hostRegValue));
            sqlScriptStrBuilder.AppendLine(IsDusExist());
            // Each call adds two IF NOT EXISTS blocks, one for the command-host link and one for
            // its concurrency. Running the action again adds no duplicates and leaves an existing
            // concurrency value unchanged. This type gets concurrency 1.
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("PolicyUpdate", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("BeEnumUpdate", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("BePolicy", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("PrAlert", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("PrLicense", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("RulesApply", hostRegValue, 1));
            // Types from this one to Storage are given _defaultConcurrency, which is 10, instead
            // of 1.
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("BackupActivity", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("InProgressJobs", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("MediaInventory", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("MediaActivity", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("BeReportGen", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("DisasterRecovery", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("SystemEvents", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("Storage", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("SlaCalc", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("CustomUpdate", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("CustomUpdate-ext", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("Prune", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("DCSMetricsRollup", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("MetricsTelemetry", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("SocksRulesApply", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("BoSupPolicyUpdate", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("BoSupBackupActivity", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("BoSupInProgressJobs", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("BoSupMediaInventory", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("BoSupMediaActivity", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("BoSupBeReportGen", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("BoSupDisasterRecovery", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("BoSupSystemEvents", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("BoSupCustomUpdate", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("BoSupCustomUpdate-ext", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("BoSupStorage", hostRegValue, _defaultConcurrency));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("IncidentUpdate", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("CmdbMapping", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("AwsMetering", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("VmClientMapping", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("AzureMetering", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("UpdateSummary", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("AutomaticZoning", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("FennoVio", hostRegValue, 1));
            //AI Sync
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("runaibackupanomalytraining", hostRegValue, 1));
            // The AI types each get concurrency 1, like the per-host jobs above.
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("runaibackupanomalyprediction", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("runaimissedbackupstraining", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("runaimissedbackupsprediction", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("runaistorageforecasttraining", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("runaistorageforecastprediction", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("runaistorageanomalytraining", hostRegValue, 1));
            sqlScriptStrBuilder.AppendLine(EnsureCommandHostSettings("runaistorageanomalyprediction", hostRegValue, 1));

            //AddZparams
            sqlScriptStrBuilder.AppendLine(AddZparams(hostRegValue, installdir));

            sqlScriptStrBuilder.AppendLine();
            // Reached only when no statement in the TRY block raised an error. In that case the
            // batch returns no result set, which ExecuteScript reads as success.
            sqlScriptStrBuilder.AppendLine("COMMIT TRANSACTION;");
            sqlScriptStrBuilder.AppendLine("END TRY");
            sqlScriptStrBuilder.AppendLine();

            // T-SQL requires BEGIN CATCH to follow END TRY directly, so the CATCH block is
            // appended right after the TRY block is closed.
            sqlScriptStrBuilder.AppendLine(GetCatchSql());
            // In SqlCommand mode, ExecuteScript throws when the CATCH block's SELECT returns text.
            // In RDC mode it throws when the REST result is not blank.
            ExecuteScript(sqlConnection, isRdcMode, sqlScriptStrBuilder.ToString());

            if (!isRdcMode)
            {
                // Closed only in SqlCommand mode. In RDC mode the connection may be null.
                sqlConnection.Close();
            }

            return ActionResult.Success;
        }

        /// <summary>
        /// Returns the CATCH block for ForceGuidCommon. XACT_STATE() is nonzero for both an active
        /// and an uncommittable transaction, so either is rolled back. The error is then reported
        /// as a one-row, one-column result starting with 'Error occurred when running CustomAction
        /// script: '. ExecuteScript reads that first column and raises it as an exception.
        /// </summary>
        private static string GetCatchSql()
        {
            return @"
            BEGIN CATCH
                IF XACT_STATE() <> 0
                BEGIN
                    ROLLBACK TRANSACTION;
                END

                DECLARE @ErrorMessage NVARCHAR(4000);
                DECLARE @ErrorSeverity INT;
                DECLARE @ErrorState INT;

                SET @ErrorMessage = ERROR_MESSAGE();
                SET @ErrorSeverity = ERROR_SEVERITY();
                SET @ErrorState = ERROR_STATE();

                SELECT 'Error occurred when running CustomAction script: ' + @ErrorMessage;
    
            END CATCH            
            ";
        }

        /// <summary>
        /// Note - this method requires that the database is ALREADY created
        /// </summary>
        [CustomAction]
        public static ActionResult SetLogonUser(Session session)
        {
            // CustomActionData must hold "sid|userName|connectionString". Fields after the third
            // are ignored. For example, "a|b|c|d" gives sid a, user name b and connection string
            // c. A connection string that itself contains '|' is cut at that character.
            var userResult = (string[])null;
            var customActionData = session[CommonInstallerSessionName.CustomActionData];
            if (!string.IsNullOrEmpty(customActionData))
            {
                userResult = customActionData.Split(new char[] { '|' });
            }

            // An empty or missing CustomActionData leaves userResult null and takes the same error
            // as fewer than three fields.
            if (userResult == null || userResult.Length < 3)
            {
                CustomActionHelper.ShowError($"Failed to get parameters in the format 'UserSid | UserName | ConnectionString'");
                return ActionResult.Failure;
            }

            var sid = userResult[0];
            var userName = userResult[1];
            var connectionString = userResult[2];

            bool isRdcMode;
            string regDbConnectionString;
            DcsCustomActions.GetDbConnectionFromInstallSettingsRegistry(out isRdcMode, out regDbConnectionString);
            var sqlConnection = (SqlConnection)null;

            // Only the non-RDC path uses the connection string from CustomActionData. In RDC mode
            // it is parsed but the command goes through the REST interop.
            if (!isRdcMode)
            {
                // This overload is called without winAuth, so a failure to open shows the generic
                // login message.
                sqlConnection = GetSqlConnection(connectionString);
                if (sqlConnection == null)
                {
                    return ActionResult.NotExecuted;
                }
            }

            // The user name and SID are escaped by doubling single quotes. For example, O'Neil
            // becomes O''Neil. The group name is fixed as 'Administrator'.
            var sqlText = $"EXEC UmpAddWebUser @sid = '{EscapeSqlLiteral(sid)}', @username = '{EscapeSqlLiteral(userName)}', @groupname = 'Administrator'";
            try
            {
                ExecuteNonQuery(sqlConnection, isRdcMode, sqlText);
            }
            catch (Exception ex)
            {
                CustomActionHelper.ShowError($"Cannot add default administrator to the database with error:'{ex.Message}'.");
                return ActionResult.Failure;
            }

            return ActionResult.Success;
        }


        /// <summary>
        /// Maps "0" to Windows authentication and "1" to SQL authentication, both with error 0.
        /// Anything else, such as "2" or a non-number, returns false with error -1. A false result
        /// is therefore ambiguous, and callers must check error.
        /// </summary>
        private static bool IsWinAuth(string authType, out int error)
        {
            error = -1;

            var isWinAuth = false;
            if (!int.TryParse(authType, out int authValue))
            {
                return false;
            }

            error = 0;
            switch (authValue)
            {
                case 0:
                    isWinAuth = true;
                    break;
                case 1:
                    isWinAuth = false;
                    break;
                default:
                    error = -1;
                    return false;
            }

            return isWinAuth;
        }

        /// <summary>
        /// Returns false, after showing an error, only when SqlAuthType is not "0" or "1". The user
        /// name and password are filled from the service domain user only for Windows
        /// authentication. For SQL authentication they stay null.
        /// </summary>
        private static bool GetDomainUserAndPassword(Session session, out bool winAuth, out string userName, out string password)
        {
            winAuth = false;
            userName = null;
            password = null;

            var authType = session[CommonInstallerSessionName.SqlAuthType];
            var authError = -1;

            winAuth = IsWinAuth(authType, out authError);
            if (authError < 0)
            {
                CustomActionHelper.ShowError($"Incorrect value for sql login authentication ({authType}); not 0 or 1");
                return false;
            }

            if (winAuth)
            {
                userName = session[CommonInstallerSessionName.ServiceDomainUser];
                password = session[CommonInstallerSessionName.ServiceUserPassword];
            }

            return true;
        }

        /// <summary>
        /// Returns an open connection or null. An empty string returns null without any message. A
        /// constructor failure, such as a malformed connection string, or an Open failure returns
        /// null after showing an error. The winAuth argument chooses only the wording of the Open
        /// failure message, and null gives the generic one.
        /// </summary>
        private static SqlConnection GetSqlConnection(string connectionString, bool? winAuth = null)
        {
            var sqlConnection = (SqlConnection)null;
            if (string.IsNullOrEmpty(connectionString))
            {
                return sqlConnection;
            }

            try
            {
                sqlConnection = new SqlConnection(connectionString);
            }
            catch (Exception ex)
            {
                CustomActionHelper.ShowError($"Failed to create SQL connection:{ex.Message}");
                sqlConnection = null;
            }

            if (sqlConnection == null)
            {
                return null;
            }

            try
            {
                sqlConnection.Open();
            }
            catch (Exception ex)
            {
                if (winAuth != null)
                {
                    if (winAuth.Value)
                    {
                        CustomActionHelper.ShowError($"Cannot log into the database using Windows authentication. Please verify your user credentials and server address, and restart the installation. Error:'{ex.Message}");
                    }
                    else
                    {
                        CustomActionHelper.ShowError($"Cannot log into the database using SQL server authentication. Please verify your user credentials and server address, and restart the installation. Error:'{ex.Message}");
                    }
                }
                else
                {
                    CustomActionHelper.ShowError($"Cannot log into the database. Please verify your user credentials and server address, and restart the installation. Error:'{ex.Message}");
                }

                return null;
            }

            return sqlConnection;
        }

        /// <summary>
        /// Builds a connection string and opens it through the overload above, after rejecting a
        /// blank server or database with its own message. For example, WindowsAuth with "srv\inst"
        /// and "db1" gives "Server=srv\inst;Database=db1;Trusted_Connection = TRUE;".
        /// </summary>
        private static SqlConnection GetSqlConnection(AuthenticationType dbAuthType, string sqlServer, string databaseName, string userName, string password)
        {
            if (string.IsNullOrWhiteSpace(sqlServer))
            {
                CustomActionHelper.ShowError($"No SQL server name entered.{Environment.NewLine}Please enter SQL server before proceeding.");
                return null;
            }

            if (string.IsNullOrWhiteSpace(databaseName))
            {
                CustomActionHelper.ShowError($"No database name entered.{Environment.NewLine}Please enter database before proceeding.");
                return null;
            }

            StringBuilder connectionStrBuilder = new StringBuilder($"Server={sqlServer};Database={databaseName};");
            if (dbAuthType == AuthenticationType.WindowsAuth)
            {
                connectionStrBuilder.Append("Trusted_Connection = TRUE;");
            }
            else
            {
                // All non-Windows types send User Id and Password. Only
                // AzureActiveDirectoryPassword adds the Authentication keyword and a Connect
                // Timeout taken from DatabaseUtil.DefaultTimeout.
                connectionStrBuilder.Append($"User Id={userName}; Password ={password};");
                if (dbAuthType == AuthenticationType.AzureActiveDirectoryPassword)
                {
                    connectionStrBuilder.Append($"Authentication=Active Directory Password");
                    connectionStrBuilder.Append(";Connect Timeout=" + DatabaseUtil.DefaultTimeout);
                }
            }
            // winAuth is true only for WindowsAuth, so an Azure AD login that fails to open shows
            // the SQL server authentication message.
            return GetSqlConnection(connectionStrBuilder.ToString(), dbAuthType == AuthenticationType.WindowsAuth);
        }

        /// <summary>
        /// Executes a non-query DB command.
        /// </summary>
        /// <returns> The number of rows affected, or -1 if unknown</returns>
        private static int ExecuteNonQuery(SqlConnection sqlConnection, bool isRdcMode, string sqlText)
        {
            // The caller owns the connection and must pass one that is already open in SqlCommand
            // mode. In RDC mode the connection is ignored.
            LogHelper.WriteToDbCustomActionLog($"ExecuteCommand: {sqlConnection}, {isRdcMode}, {sqlText}");

            // -1 is the same value as the SQLDataReader.RecordsAffected
            // used when the actual value can't be determined.
            var rowsAffected = -1;
            if (isRdcMode)
            {
                try
                {
                    LogHelper.WriteToDbCustomActionLog("CustomActions.ExecuteNonQuery: " + sqlText);
                    Selrifen.RestSqlProvider.InteropUtils.GetSqlQueryResult(sqlText);
                    // The REST call returns no row count, so 0 is reported there. The SqlCommand
                    // path returns the server's count. Exceptions on either path reach the caller.
                    rowsAffected = 0;

                }
                catch (Exception ex)
                {
                    LogHelper.WriteToDbCustomActionLog(ex);
                    throw;
                }
            }
            else
            {
                using (SqlCommand sqlCommand = new SqlCommand(sqlText, sqlConnection))
                {
                    rowsAffected = sqlCommand.ExecuteNonQuery();
                }
            }

            return rowsAffected;
        }

        /// <summary>
        /// Returns a reader that the caller must dispose, which every caller in this class does
        /// with a using block. In RDC mode the whole result string from the interop is wrapped in
        /// RestSqlDataReader. In SqlCommand mode the reader stays tied to the open connection.
        /// Without MARS, a connection allows only one open reader, so it must be closed before the
        /// next command runs on it.
        /// </summary>
        private static System.Data.Common.DbDataReader ExecuteCommand(SqlConnection sqlConnection, bool isRdcMode, string sqlText)
        {
            LogHelper.WriteToDbCustomActionLog($"ExecuteCommand: {sqlConnection}, {isRdcMode}, {sqlText}");

            if (isRdcMode)
            {
                try
                {
                    LogHelper.WriteToDbCustomActionLog("CustomActions.ExecuteCommand: " + sqlText);
                    var resultStr = Selrifen.RestSqlProvider.InteropUtils.GetSqlQueryResult(sqlText);
                    var restSqlReader = new RestSqlDataReader(resultStr);
                    LogHelper.WriteToDbCustomActionLog("ExecuteCommand: OK");
                    return restSqlReader;
                }
                catch (Exception ex)
                {
                    LogHelper.WriteToDbCustomActionLog(ex);
                    throw;
                }
            }
            else
            {
                SqlDataReader sqlReader = null;
                using (SqlCommand sqlCommand = new SqlCommand(sqlText, sqlConnection))
                {
                    // Disposing the SqlCommand does not close the reader it produced, so the
                    // reader returned here is still usable.
                    sqlReader = sqlCommand.ExecuteReader();
                }
                return sqlReader;
            }
        }

        /// <summary>
        /// Treats any non-blank text as a failure and throws it as an Exception after logging. In
        /// RDC mode that text is the interop's whole result. In SqlCommand mode it is the first
        /// column of the first row, which matches the single row produced by GetCatchSql. An empty
        /// batch result means success.
        /// </summary>
        private static void ExecuteScript(SqlConnection sqlConnection, bool isRdcMode, string sqlText)
        {
            LogHelper.WriteToDbCustomActionLog($"ExecuteScript: {sqlConnection}, {isRdcMode}, {sqlText}");
            if (isRdcMode)
            {
                try
                {
                    string failureMessage = Selrifen.RestSqlProvider.InteropUtils.GetSqlQueryResult(sqlText);
                    if (failureMessage != null && failureMessage.Trim() != string.Empty)
                    {
                        throw new Exception(failureMessage);
                    }
                    LogHelper.WriteToDbCustomActionLog("ExecuteScript: OK");
                }
                catch (Exception ex)
                {
                    LogHelper.WriteToDbCustomActionLog($"Failed remote ExecuteScript. ERROR: " + ex.Message);
                    throw;
                }

                return;
            }

            using (SqlCommand sqlCommand = new SqlCommand(sqlText, sqlConnection))
            {
                try
                {
                    var reader = sqlCommand.ExecuteReader();
                    string failureMessage = null;
                    if (reader.Read())
                    {
                        // Only the first column of the first row is read. A batch that succeeds
                        // returns no rows, so failureMessage stays null.
                        failureMessage = reader.GetString(0);
                    }

                    if (failureMessage != null && failureMessage.Trim() != string.Empty)
                    {
                        throw new Exception(failureMessage);
                    }

                    LogHelper.WriteToDbCustomActionLog("ExecuteScript: OK");
                }
                catch (Exception ex)
                {
                    LogHelper.WriteToDbCustomActionLog($"Failed ExecuteScript. ERROR: " + ex.Message);
                    throw;
                }
            }//using
        }

        /// <summary>
        /// Verify that the database schema is DBO at login time.
        /// </summary>
        /// <remarks>
        ///    Queries the current schema of the login user.
        ///    Expects this to be including but not limited to 'dbo' or 'guest'.
        ///    This further verifies that the login is in the dbo role.   
        /// </remarks>
        private static bool IsValidDbSchema(SqlConnection sqlConnection, bool isRdcMode)
        {
            // Accepts 'dbo' or 'guest', ignoring case, as the login's default schema. An empty
            // result is an error. Any exception, including one from ExecuteCommand, is shown as a
            // login failure and gives false.
            try
            {
                var sqlText = "SELECT SCHEMA_NAME(SCHEMA_ID())";
                using (System.Data.Common.DbDataReader sqlReader = ExecuteCommand(sqlConnection, isRdcMode, sqlText))
                {
                    if (sqlReader.HasRows && sqlReader.Read())
                    {
                        var schemaName = sqlReader.GetString(0);
                        if (string.Compare(schemaName, "dbo", true) != 0 && string.Compare(schemaName, "guest", true) != 0)
                        {
                            CustomActionHelper.ShowError($"ERROR: must install Selrifen with the DBO schema, but schema is currently: {schemaName}");
                            return false;
                        }
                    }
                    else
                    {
                        CustomActionHelper.ShowError($"ERROR: Cannot find database schema");
                        return false;
                    }
                } //using
            }
            catch (Exception ex)
            {
                CustomActionHelper.ShowError($"ERROR: Cannot log into the database:'{ex.Message}'. Please verify your user credentials and server address, and restart the installation.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The CASE returns 1 only when exactly one row in SYS.DATABASES has the escaped name, and
        /// 0 otherwise. An empty reader also leaves 0, and an exception gives -1 after an error is
        /// shown. For example, an existing 'Db1' gives 1 and a missing 'Db2' gives 0.
        /// </summary>
        private static int DbExistedStatus(SqlConnection sqlConnection, bool isRdcMode, string databaseName)
        {
            var dbExists = 0;
            var sqlText = $"SELECT CASE WHEN COUNT(*) = 1 THEN 1 ELSE 0 END FROM SYS.DATABASES WHERE name = '{EscapeSqlLiteral(databaseName)}'";

            try
            {
                using (var sqlReader = ExecuteCommand(sqlConnection, isRdcMode, sqlText))
                {
                    if (sqlReader.HasRows && sqlReader.Read())
                    {
                        dbExists = sqlReader.GetInt32(0);
                    }
                } //using
            }
            catch (Exception)
            {
                CustomActionHelper.ShowError($"Failed to find database: {databaseName} from system table");
                dbExists = -1;
            }

            return dbExists;
        }

        private static bool IsValidDbVersion(Session session, bool isRdcMode, SqlConnection sqlConnection, TypeOfInstallation typeOfInstallation)
        {
            // All three parts start as null, and the null check after parsing relies on this to
            // detect a missing or unparsable part.
            var dbVersion = new DbVersion()
            {
                Major = null,
                Minor = null,
                MinorMinor = null
            };

            try
            {
                // The version comes from the id column of the matching zschemamods row. In LIKE,
                // '%' matches any suffix and '_' matches any single character.
                var sqlText = @"select id from zschemamods where description like 'Database is compatible with B_ version%'";
                using (var sqlReader = ExecuteCommand(sqlConnection, isRdcMode, sqlText))
                {
                    // Only the first matching row is read.
                    if (sqlReader.HasRows && sqlReader.Read())
                    {
                        var versionStr = sqlReader.GetString(0);
                        if (!string.IsNullOrWhiteSpace(versionStr))
                        {
                            // Each dot-separated part must parse as an Int32. For example,
                            // "12.3.4" sets 12, 3 and 4, while "12.3" or "12.x.4" leaves a part
                            // null and ends in error 120.
                            string[] versions = versionStr.Split('.');
                            if (versions != null)
                            {
                                int version = 0;
                                if (versions.Length > 0 && Int32.TryParse(versions[0], out version))
                                {
                                    dbVersion.Major = version;
                                }

                                if (versions.Length > 1 && Int32.TryParse(versions[1], out version))
                                {
                                    dbVersion.Minor = version;
                                }

                                if (versions.Length > 2 && Int32.TryParse(versions[2], out version))
                                {
                                    dbVersion.MinorMinor = version;
                                }
                            }

                            if (dbVersion.Major == null || dbVersion.Minor == null || dbVersion.MinorMinor == null)
                            {
                                CustomActionHelper.ShowError($"ERROR 120: The database specified exists but is not a valid Selrifen database.Please specify a valid database to upgrade or a new database to create.");
                                return false;
                            }
                        }
                    }
                    else
                    {
                        CustomActionHelper.ShowError($"ERROR: Cannot find database version. Please specify a valid database to upgrade or a new database to create.");
                        return false;
                    }
                } //using
            }
            catch (Exception ex)
            {
                CustomActionHelper.ShowError($"ERROR: Cannot log into database:'{ex.Message}'. Please verify your user credentials and server address, and restart the installation.");
                return false;
            }

            // Also reached when the id was blank, because parsing was skipped and all three parts
            // are still null.
            if (dbVersion.Major == null || dbVersion.Minor == null || dbVersion.MinorMinor == null)
            {
                session[CommonInstallerSessionName.DatabaseMajorVersion] = string.Empty;
                session[CommonInstallerSessionName.DatabaseMinorVersion] = string.Empty;
                session[CommonInstallerSessionName.DatabaseMinorMinorVersion] = string.Empty;

                CustomActionHelper.ShowError($"ERROR 120: The database specified exists but is not a valid Selrifen database.Please specify a valid database to upgrade or a new database to create.");
                return false;
            }
            else
            {
                // The three parts are stored separately as decimal text. For example, 12.3.4
                // stores "12", "3" and "4".
                session[CommonInstallerSessionName.DatabaseMajorVersion] = dbVersion.Major.Value.ToString();
                session[CommonInstallerSessionName.DatabaseMinorVersion] = dbVersion.Minor.Value.ToString();
                session[CommonInstallerSessionName.DatabaseMinorMinorVersion] = dbVersion.MinorMinor.Value.ToString();
            }

            var actualVersion = GetVersionStatus(dbVersion, typeOfInstallation);
            // dbForAppServerNotTheSame is stored as oldernotok, so session readers see only the
            // shared status names. The switch below still uses the unmapped value to pick its
            // message.
            var dbStatusValue = actualVersion == DbVersionStatus.dbForAppServerNotTheSame ? DbVersionStatus.oldernotok : actualVersion;
            session[CommonInstallerSessionName.DatabaseVersion] = Enum.GetName(typeof(DbVersionStatus), dbStatusValue);
            // newer, oldernotok and dbForAppServerNotTheSame each show their own message and fail.
            // Any other status, such as same, returns true.
            switch (actualVersion)
            {
                case DbVersionStatus.newer:
                    CustomActionHelper.ShowError($"ERROR: You are attempting to install an older version of the Selrifen Data Collector into a newer version of the Selrifen database.");
                    return false;
                case DbVersionStatus.oldernotok:
                    CustomActionHelper.ShowError($"ERROR 020: You are attempting to upgrade a database that is not supported in this version of the Selrifen Data Collection service.");
                    return false;
                case DbVersionStatus.dbForAppServerNotTheSame:
                    CustomActionHelper.ShowError($"ERROR 020: You are attempting to upgrade Selrifen Application Server to an older version of the Selrifen database.");
                    return false;
            }

            return true;
        }

        private static bool IsNewer(DbVersion dbVersion)
        {
            // Compares major, then minor, then minor-minor against SupportedDbVersions.Latest. For
            // example, with Latest 5.2.1, 5.3.0 is newer and 5.2.1 is not. With nullable ints, any
            // comparison against null is false, so a null part never counts as newer.
            if (dbVersion.Major > SupportedDbVersions.Latest.Major ||
                (dbVersion.Major == SupportedDbVersions.Latest.Major && dbVersion.Minor > SupportedDbVersions.Latest.Minor) ||
                (dbVersion.Major == SupportedDbVersions.Latest.Major && dbVersion.Minor == SupportedDbVersions.Latest.Minor && dbVersion.MinorMinor > SupportedDbVersions.Latest.MinorMinor))
            {
                return true;
            }

            return false;
        }

        private static bool IsOlder(DbVersion dbVersion)
        {
            // The same three-level comparison as IsNewer, but below SupportedDbVersions.Oldest.
            // For example, with Oldest 4.1.0, 4.0.9 is older and 4.1.0 is not.
            if (dbVersion.Major < SupportedDbVersions.Oldest.Major ||
                (dbVersion.Major == SupportedDbVersions.Oldest.Major && dbVersion.Minor < SupportedDbVersions.Oldest.Minor) ||
                (dbVersion.Major == SupportedDbVersions.Oldest.Major && dbVersion.Minor == SupportedDbVersions.Oldest.Minor && dbVersion.MinorMinor < SupportedDbVersions.Oldest.MinorMinor))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get the version of the database
        /// </summary>
        /// <remarks>
        /// For application server lin we must have exact match
        /// </remarks>
        public static DbVersionStatus GetVersionStatus(DbVersion dbVersion, TypeOfInstallation typeOfInstallation)
        {
            // The checks run in order. A version above Latest is newer. A major below Oldest.Major
            // is oldernotok, and only the major part of Oldest is compared here. For application
            // server installs, anything but an exact match with Latest is
            // dbForAppServerNotTheSame. For DCS, with all three parts set, every remaining version
            // ends as same. Any other installation type keeps the oldernotok default. For example,
            // with Latest 5.2.1: AppServ 5.2.0 gives dbForAppServerNotTheSame, and DCS 5.2.0 gives
            // same.
            DbVersionStatus dbVersionStatus = DbVersionStatus.oldernotok;
            if (dbVersion.Major > SupportedDbVersions.Latest.Major ||
                (dbVersion.Major == SupportedDbVersions.Latest.Major && dbVersion.Minor > SupportedDbVersions.Latest.Minor) ||
                (dbVersion.Major == SupportedDbVersions.Latest.Major && dbVersion.Minor == SupportedDbVersions.Latest.Minor && dbVersion.MinorMinor > SupportedDbVersions.Latest.MinorMinor))
            {
                dbVersionStatus = DbVersionStatus.newer;
            }
            else if ((dbVersion.Major < SupportedDbVersions.Oldest.Major))
            {
                dbVersionStatus = DbVersionStatus.oldernotok;
            }
            else if (typeOfInstallation == TypeOfInstallation.AppServ)
            {
                if (dbVersion.Major == SupportedDbVersions.Latest.Major && dbVersion.Minor == SupportedDbVersions.Latest.Minor && dbVersion.MinorMinor == SupportedDbVersions.Latest.MinorMinor)
                {
                    dbVersionStatus = DbVersionStatus.same;
                }
                else
                {
                    dbVersionStatus = DbVersionStatus.dbForAppServerNotTheSame;
                }
            }
            else if (typeOfInstallation == TypeOfInstallation.DCS)
            {
                // The && operator binds tighter than ||, so this is three alternatives. The first
                // is a major between Oldest and Latest. The second is the Latest major with a
                // minor up to Latest. The third is the Latest major and minor with a minor-minor
                // up to Latest.
                if (dbVersion.Major >= SupportedDbVersions.Oldest.Major && dbVersion.Major < SupportedDbVersions.Latest.Major ||
                    dbVersion.Major == SupportedDbVersions.Latest.Major && dbVersion.Minor <= SupportedDbVersions.Latest.Minor ||
                    dbVersion.Major == SupportedDbVersions.Latest.Major && dbVersion.Minor == SupportedDbVersions.Latest.Minor && dbVersion.MinorMinor <= SupportedDbVersions.Latest.MinorMinor)
                {
                    dbVersionStatus = DbVersionStatus.same;
                }
            }

            return dbVersionStatus;
        }

        private static int GetMasterExistStatus(SqlConnection sqlConnection, bool isRdcMode, out string masterHostName)
        {
            masterHostName = null;
            // RTRIM removes trailing spaces from the stored name, so the case-insensitive
            // comparison in CheckDatabaseVersion does not fail on padding.
            var sqlText = "SELECT RTRIM(hostname) FROM zinstallations WHERE dusstatus = 'master'";
            try
            {
                using (var sqlReader = ExecuteCommand(sqlConnection, isRdcMode, sqlText))
                {
                    if (sqlReader.HasRows && sqlReader.Read())
                    {
                        masterHostName = sqlReader.GetString(0);
                    }
                } //using
            }
            catch (Exception ex)
            {
                CustomActionHelper.ShowError($"Failed to find central hostname, message:{ex.Message}");
                return -1;
            }

            // A missing row and an empty or null name both give 0, meaning no master. A query
            // exception has already given -1.
            return string.IsNullOrEmpty(masterHostName) ? 0 : 1;
        }

        private static bool GetHostInZInstallStatus(SqlConnection sqlConnection, bool isRdcMode, string hostName, out string hostInZinstallStatus)
        {
            hostInZinstallStatus = Constants.FalseStr;
            var escapedHostName = EscapeSqlLiteral(hostName);
            // Matches either the plain name or the name with ".0" appended, the same two forms
            // accepted for IamMaster. The CASE always yields exactly one row holding 'true' or
            // 'false'.
            var sqlText = $"SELECT CASE WHEN COUNT(*) > 0 THEN 'true' ELSE 'false' END hostname FROM zinstallations WHERE ((hostname = '{escapedHostName}') OR (hostname = '{escapedHostName}.0'))";
            try
            {
                using (var sqlReader = ExecuteCommand(sqlConnection, isRdcMode, sqlText))
                {
                    if (sqlReader.HasRows && sqlReader.Read())
                    {
                        hostInZinstallStatus = sqlReader.GetString(0);
                    }
                } //using
            }
            catch (Exception ex)
            {
                CustomActionHelper.ShowError($"Failed to find hostname in zinstallations, message:{ex.Message}");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a T-SQL fragment for ForceGuidCommon. Any zschemamods row with time=0 raises
        /// error 50000 inside the TRY block, which rolls back the batch. ExecuteScript then throws
        /// with that message carried in the CATCH block's text.
        /// </summary>
        private static string IsValidSchemaMods()
        {
            var sqlText = @"IF EXISTS(SELECT description FROM zschemamods WITH (NOLOCK) WHERE time=0)
                    THROW 50000, 'ERROR: Unknown database upgrade failed. Please contact Selrifen Support.', 1; 
                ";
            return sqlText;
        }

        /// <summary>
        /// The key column swaps with the mode. In SqlCommand mode the guid is written onto the row
        /// found by hostname. In RDC mode the hostname is written onto the row found by guid. For
        /// example, with guid G and host H, SqlCommand mode runs SET installation_guid='G' WHERE
        /// hostname='H'. A null guid or host is interpolated as empty text.
        /// </summary>
        private static string UpdatezInstallations(bool isRdcMode, string installGuid, string hostName)
        {
            installGuid = EscapeSqlLiteral(installGuid);
            hostName = EscapeSqlLiteral(hostName);
            string sqlText;
            if (!isRdcMode)
            {
                sqlText = "UPDATE zinstallations SET installation_guid='" + installGuid + "' WHERE hostname = '" + hostName + "';" + Environment.NewLine;
            }
            else
            {
                sqlText = "UPDATE zinstallations SET hostname ='" + hostName + "' WHERE installation_guid = '" + installGuid + "';" + Environment.NewLine;
            }

            return sqlText;
        }

        private static string IsDusExist()
        {
            // Like IsValidSchemaMods, a missing BEDUSEXT row raises error 50000 inside the TRY
            // block, so the whole ForceGuidCommon batch rolls back.
            var sqlText = @"IF NOT EXISTS(SELECT id FROM dbo.zschemamods WITH (NOLOCK) WHERE id = 'BEDUSEXT')
                    THROW 50000, 'ERROR: IsDusExists = false.', 1; 
                ";
            return sqlText;
        }

        /// <summary>
        /// Runs the command-host check and insert as two separate commands. The reader is closed
        /// before the insert because the same connection cannot run a second command while a reader
        /// is open. In RDC mode the reader holds an already fetched result, so closing it has no
        /// effect on the insert.
        /// </summary>
        private static void InsertCommandHosts(string commandType, SqlConnection sqlConnection, bool isRdcMode, string hostName)
        {
            commandType = EscapeSqlLiteral(commandType);
            hostName = EscapeSqlLiteral(hostName);
            var sqlText = string.Format(_selectCommandHostExistsFormatter, commandType, hostName);
            LogHelper.WriteToDbCustomActionLog($"InsertCommandHosts: {commandType}, {isRdcMode}, {hostName}, {sqlText}");
            using (var sqlReader = ExecuteCommand(sqlConnection, isRdcMode, sqlText))
            {
                if (!sqlReader.HasRows)
                {
                    sqlReader.Close();
                    sqlText = string.Format(_insertCommandHostFormatter, hostName, commandType);
                    ExecuteNonQuery(sqlConnection, isRdcMode, sqlText);
                }
            }//using
        }


        /// <summary>
        /// Same two-step pattern as InsertCommandHosts, against the concurrency table. The
        /// defaultConcurrency value is written only when no row exists.
        /// </summary>
        private static void InsertCommandHostConcurrency(string commandType, int defaultConcurrency, SqlConnection sqlConnection, bool isRdcMode, string hostName)
        {
            commandType = EscapeSqlLiteral(commandType);
            hostName = EscapeSqlLiteral(hostName);
            var sqlText = string.Format(_selectCommandHostConcurrencyExistsFormatter, commandType, hostName);
            LogHelper.WriteToDbCustomActionLog($"InsertCommandHostConcurrency: {commandType}, {isRdcMode}, {hostName}, {sqlText}");
            using (var sqlReader = ExecuteCommand(sqlConnection, isRdcMode, sqlText))
            {
                if (!sqlReader.HasRows)
                {
                    sqlReader.Close();
                    sqlText = string.Format(_insertCommandHostConcurrencyFormatter, hostName, defaultConcurrency, commandType);
                    ExecuteNonQuery(sqlConnection, isRdcMode, sqlText);
                }
            }//using
        }

        /// <summary>
        /// Returns the SQL text instead of running it, so ForceGuidCommon can place it inside its
        /// transaction. Inputs are escaped once and then fed to formatters whose argument orders
        /// differ, which is why host and type swap places between the existence and insert calls.
        /// For example, ("PrAlert", "H", 1) yields two IF NOT EXISTS blocks, and the second inserts
        /// concurrent_requests 1.
        /// </summary>
        private static string EnsureCommandHostSettings(string commandType, string hostName, int concurrency = 10)
        {
            commandType = EscapeSqlLiteral(commandType);
            hostName = EscapeSqlLiteral(hostName);
            return $@"
                IF NOT EXISTS({string.Format(_selectCommandHostExistsFormatter, commandType, hostName)})
                    { string.Format(_insertCommandHostFormatter, hostName, commandType) };


                IF NOT EXISTS({string.Format(_selectCommandHostConcurrencyExistsFormatter, commandType, hostName)})
                    { string.Format(_insertCommandHostConcurrencyFormatter, hostName, concurrency, commandType) };
                    
                ";
        }

        /// <summary>
        /// Sets three paths under the install directory. SnapshotDirectory and CustomTracePath are
        /// set for this host, and RDCPackagesRepositoryPath is set globally with a NULL
        /// hostnode_id. Each is inserted when missing and updated only when the stored value
        /// differs. Because T-SQL variables are scoped to the whole batch and cannot be declared
        /// twice, each block uses its own variable names. installdir must not be null, since Trim
        /// is called on it directly.
        /// </summary>
        private static string AddZparams(string hostName, string installdir)
        {
            // Surrounding spaces are trimmed and a trailing backslash is ensured. For example, "
            // C:\App " becomes "C:\App\", and its snapshot path becomes "C:\App\snapshot".
            installdir = installdir.Trim();
            if (!installdir.EndsWith("\\"))
            {
                installdir = installdir + "\\";
            }
            // Escaping happens before Path.Combine. A quote in the directory is therefore already
            // doubled in each combined path placed into the SQL literals.
            installdir = EscapeSqlLiteral(installdir);
            hostName = EscapeSqlLiteral(hostName);

            // The IF (... != ...) tests follow SQL NULL rules, so a stored NULL paramvalue
            // compares as unknown and is not updated.
            return $@"
                IF NOT EXISTS (select *
                                from zparams p WITH (NOLOCK) 
                                join zinstallations i WITH (NOLOCK)
                                    on p.hostnode_id = i.hostnode_id
                                where paramname = 'SnapshotDirectory' and hostname='{hostName}')
                    insert into zparams (paramname, paramvalue, hostnode_id)
                    select 'SnapshotDirectory','{Path.Combine(installdir, "snapshot")}', hostnode_id
                    from zinstallations WITH (NOLOCK)
                    where hostname='{hostName}';
                 ELSE 
                 BEGIN
                    DECLARE @snashotPath VARCHAR(MAX);
                    DECLARE @snashotHostnode_id INT;
                    SELECT @snashotPath = p.paramvalue, @snashotHostnode_id = p.hostnode_id FROM dbo.zparams p WITH (NOLOCK) 
                    JOIN dbo.zinstallations z WITH (NOLOCK) ON z.hostname='{hostName}' AND z.hostnode_id = p.hostnode_id 
                    WHERE p.paramname = 'SnapshotDirectory';

                    --if path changed
                    IF (@snashotPath != '{Path.Combine(installdir, "snapshot")}')
                    BEGIN
                        UPDATE zparams
                        SET paramvalue = '{Path.Combine(installdir, "snapshot")}'
                        WHERE paramname = 'SnapshotDirectory'
                          AND hostnode_id = @snashotHostnode_id;
                    END

                 END;

                IF NOT EXISTS (select * 
                                from zparams p WITH (NOLOCK)
                                join zinstallations i WITH (NOLOCK) on p.hostnode_id = i.hostnode_id
                                where paramname = 'CustomTracePath' and hostname='{hostName}')
                    insert into zparams (paramname, paramvalue, hostnode_id)
                    select 'CustomTracePath','{Path.Combine(installdir, "log")}', hostnode_id
                    from zinstallations WITH (NOLOCK)
                    where hostname='{hostName}';
                ELSE
                BEGIN
                    DECLARE @tracePath VARCHAR(MAX);
                    DECLARE @traceHostnode_id INT;
                    SELECT @tracePath = p.paramvalue, @traceHostnode_id = p.hostnode_id FROM dbo.zparams p WITH (NOLOCK) 
                    JOIN dbo.zinstallations z WITH (NOLOCK) ON z.hostname='{hostName}' AND z.hostnode_id = p.hostnode_id 
                    WHERE p.paramname = 'CustomTracePath';

                    --if path changed
                    IF (@tracePath != '{Path.Combine(installdir, "log")}')
                    BEGIN
                        UPDATE zparams
                        SET paramvalue = '{Path.Combine(installdir, "log")}'
                        WHERE paramname = 'CustomTracePath'
                          AND hostnode_id = @traceHostnode_id;
                    END
                END

                IF NOT EXISTS (SELECT * FROM zparams p WITH (NOLOCK) WHERE paramname = 'RDCPackagesRepositoryPath' AND hostnode_id IS NULL)
                    INSERT INTO zparams (paramname, paramvalue, hostnode_id)
                    SELECT 'RDCPackagesRepositoryPath', '{Path.Combine(installdir, "packages")}', NULL;
                ELSE
                BEGIN
                    DECLARE @packagePath VARCHAR(MAX);
                    SELECT @packagePath = p.paramvalue FROM dbo.zparams p WITH (NOLOCK) WHERE paramname = 'RDCPackagesRepositoryPath' AND hostnode_id IS NULL;
                    
                    --if path changed
                    IF (@packagePath != '{Path.Combine(installdir, "packages")}')
                    BEGIN
                        UPDATE zparams
                        SET paramvalue = '{Path.Combine(installdir, "packages")}'
                        WHERE paramname = 'RDCPackagesRepositoryPath'
                          AND hostnode_id IS NULL;
                    END
                END
                ";
        }

        /// <summary>
        /// Doubles each single quote for use inside a SQL string literal. For example, it's becomes
        /// it''s. A null input stays null, and string interpolation then writes it as empty text.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Overwrites the session's SQL connection properties and the local FQDN with fixed sample
        /// values, and adds a "TestGuid" entry. SqlAuthType is set to "1", which is SQL
        /// authentication according to IsWinAuth.
        /// </summary>
        private static void UseTestData(Session session)
        {
            var sqlAuthType = "1"; //SQL Authentication with DB
            var sqlServerAndInstance = "dbserver.example\\sqlinstance";
            var database = "Selrifen_test";
            var sqlUser = "sa";
            var sqlPassword = "<sql-password>"; //gets encrypted

            var host = "testHost";

            session[CommonInstallerSessionName.SqlAuthType] = sqlAuthType;
            session[CommonInstallerSessionName.SqlServerAndInstance] = sqlServerAndInstance;
            session[CommonInstallerSessionName.SqlDatabase] = database;
            session[CommonInstallerSessionName.SqlUser] = sqlUser;
            session[CommonInstallerSessionName.SqlPassword] = sqlPassword;

            session["TestGuid"] = "B0D888C5-8800-48B0-86C4-B5CA0EA66859";

            session[CommonInstallerSessionName.LocalFqDomainName] = host;
        }

        /// <summary>
        /// Shows a message box and always succeeds. It only confirms that the custom action DLL can
        /// be loaded and called.
        /// </summary>
        [CustomAction]
        public static ActionResult JustATest(Session session)
        {
            System.Windows.Forms.MessageBox.Show("Custom action: JustATest");
            return ActionResult.Success;
        }

        /// <summary>
        /// Runs the DCS database checks and then ForceGuid. ForceGuid runs even when the checks
        /// failed. The pass message appears only when both succeed.
        /// </summary>
        [CustomAction]
        public static ActionResult TestDcs(Session session)
        {
            System.Windows.Forms.MessageBox.Show("Start DCS custom action test");

            var testResult = TestCheckDB(session, TypeOfInstallation.DCS);

            if (TestForceGuid(session) != ActionResult.Success)
            {
                testResult = ActionResult.Failure;
            }

            if (testResult == ActionResult.Success)
            {
                System.Windows.Forms.MessageBox.Show("Passed all tests");
            }

            return testResult;
        }

        /// <summary>
        /// Runs only the database checks for the application server type. ForceGuid is not called
        /// here.
        /// </summary>
        [CustomAction]
        public static ActionResult TestAppSrv(Session session)
        {
            System.Windows.Forms.MessageBox.Show("Start app server custom actions test");

            var testResult = TestCheckDB(session, TypeOfInstallation.AppServ);

            if (testResult == ActionResult.Success)
            {
                System.Windows.Forms.MessageBox.Show("Passed all tests");
            }

            return testResult;
        }

        /// <summary>
        /// Always returns Success. A failure to stop the services is only shown in a message box.
        /// </summary>
        [CustomAction]
        public static ActionResult TestStopDcsServices(Session session)
        {
            System.Windows.Forms.MessageBox.Show("Start TestStopDcsServices");

            string failureMessage;
            if (!WindowsServicesHelper.StopAllLocalSelrifenDcsServices(out failureMessage))
            {
                System.Windows.Forms.MessageBox.Show($"Error:{failureMessage}");
            }

            System.Windows.Forms.MessageBox.Show("End TestStopDcsServices");
            return ActionResult.Success;
        }

        /// <summary>
        /// Makes the same service-stop call as TestStopDcsServices and also always returns Success.
        /// </summary>
        [CustomAction]
        public static ActionResult TestMinorUpgrade(Session session)
        {
            System.Windows.Forms.MessageBox.Show("Start TestMinorUpgrade");

            string failureMessage;
            if (!WindowsServicesHelper.StopAllLocalSelrifenDcsServices(out failureMessage))
            {
                System.Windows.Forms.MessageBox.Show($"Error:{failureMessage}");
            }

            System.Windows.Forms.MessageBox.Show("End TestMinorUpgrade");
            return ActionResult.Success;
        }

        /// <summary>
        /// Returns Success in both branches. A null session only adds a shown error.
        /// </summary>
        [CustomAction]
        public static ActionResult TestRunSql(Session session)
        {
            System.Windows.Forms.MessageBox.Show("Start TestRunSql custom action test");

            if (session == null)
            {
                CustomActionHelper.ShowError("Empty session");
                return ActionResult.Success;
            }

            return ActionResult.Success;
        }

        /// <summary>
        /// Counterpart of TestStopDcsServices that starts the services. It shows a failure but
        /// still returns Success.
        /// </summary>
        [CustomAction]
        public static ActionResult TestStartDcsServices(Session session)
        {
            System.Windows.Forms.MessageBox.Show("Start TestStartDcsServices");

            string failureMessage;
            if (!WindowsServicesHelper.StartAllLocalSelrifenDcsServices(out failureMessage))
            {
                System.Windows.Forms.MessageBox.Show($"Error:{failureMessage}");
            }

            System.Windows.Forms.MessageBox.Show("End TestStartDcsServices");
            return ActionResult.Success;
        }

        /// <summary>
        /// Loads the sample data and then runs both checks. The version check runs even when the
        /// existence check failed. The returned result is the existence result unless the version
        /// check fails, in which case it is Failure.
        /// </summary>
        public static ActionResult TestCheckDB(Session session, TypeOfInstallation typeOfInstallation)
        {

            UseTestData(session);

            var testResult = CheckDatabaseExist(session, typeOfInstallation);
            ShowTestResult("CheckDatabaseExist", testResult);

            if (CheckDatabaseVersion(session, typeOfInstallation) != ActionResult.Success)
            {
                testResult = ActionResult.Failure;
                ShowTestResult("CheckDatabaseVersion", testResult);
            }

            return testResult;
        }

        /// <summary>
        /// Loads the sample data and then runs ForceGuid, which reads its connection details from
        /// the registry rather than from these session values.
        /// </summary>
        public static ActionResult TestForceGuid(Session session)
        {
            UseTestData(session);

            var testResult = ForceGuid(session);
            ShowTestResult("ForceGuid", testResult);
            return testResult;
        }

        /// <summary>
        /// Shows a message only for a result other than Success. Success produces no message.
        /// </summary>
        private static void ShowTestResult(string functionName, ActionResult testResult)
        {
            if (testResult != ActionResult.Success)
            {
                System.Windows.Forms.MessageBox.Show($"Failed test {functionName}");
            }
        }

        /// <summary>
        /// Stops the local application server only when the database major and minor versions equal
        /// SupportedDbVersions.Latest. The minor-minor part is not compared. A null DbHelper or a
        /// failed version read skips the stop.
        /// </summary>
        public static void TestStopAppServer()
        {
            string failureMessage;
            DbHelper dbHelper = DbHelper.GetInstance(InstallationSettings.GetDatabaseConnectionSettings(InstallationSettings.GetAppServerInstallSettingsFromRegistry()), false, out failureMessage);
            DbVersion dbVersion;
            if (dbHelper != null && dbHelper.GetDbVersion(out dbVersion))
            {
                if (dbVersion.Major == SupportedDbVersions.Latest.Major && dbVersion.Minor == SupportedDbVersions.Latest.Minor)
                {
                    WindowsServicesHelper.StopLocalSelrifenAppServer(out failureMessage);
                }
            }

            return;
        }

        /// <summary>
        /// Writes a fixed service account and an empty service password into the session when one
        /// is given, then returns Success in every case.
        /// </summary>
        [CustomAction]
        public static ActionResult TestUpgradeAppServer(Session session)
        {
            System.Windows.Forms.MessageBox.Show("Start TestStartDcsServices");

            if (session == null)
            {
                System.Windows.Forms.MessageBox.Show($"Empty Session");
            }
            else
            {
                session[AppServerInstallerSessionName.ServiceAccount] = "Selrifen\\svcuser";
                session[AppServerInstallerSessionName.ServiceUserPassword] = string.Empty;
            }

            System.Windows.Forms.MessageBox.Show("End TestStartDcsServices");
            return ActionResult.Success;
        }

        /// <summary>
        /// Shows a single message box and returns Success.
        /// </summary>
        [CustomAction]
        public static ActionResult TestEndUpgradeAppServer(Session session)
        {
            System.Windows.Forms.MessageBox.Show("Start TestEndUpgradeAppServer");

            return ActionResult.Success;
        }
    }
}
