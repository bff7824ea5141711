/*
 * Moves installer settings for two products, an application server and a data collection service,
 * between the Windows Installer session and the local-machine registry. The [CustomAction] entry
 * points do one of two jobs. Some read stored settings, fill blanks with defaults and push the
 * values into session properties. Others gather values from the session or from older per-value
 * registry entries and write them back as one JSON string under the DalneNoRegistryKey paths.
 * Passwords are held encrypted in the settings objects and the JSON, and are decrypted when copied
 * into the session or into DatabaseConnectionSettings. Most readers swallow exceptions and return
 * null or a new empty object, so callers test the result instead of catching.
 */
#region Compiler Directives

#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using System.ServiceProcess;
using System.Windows.Forms;
using System.IO;

using Microsoft.Web.Administration;
using Microsoft.Deployment.WindowsInstaller;

using Newtonsoft.Json;

using DbCustomAction.DbUtils;

#endregion

#endregion
namespace DbCustomAction
{
    /// <summary>
    /// Stateless holder of static helpers and custom actions; every member works only on its
    /// arguments, the session and the registry.
    /// </summary>
    public class InstallationSettings
    {
        /// <summary>
        /// Appends one line of the form KEY:'value' followed by a newline, e.g. key TARGETDIR with
        /// value C:\App\ gives TARGETDIR:'C:\App\'. A null builder makes the call do nothing.
        /// </summary>
        private static void AppendSessionKeyValue(Session session, StringBuilder sb, string sKey)
        {
            // Test
            if (sb != null)
            {
                // A null result is printed as <null>, which keeps a missing property distinct from
                // one set to an empty string (printed as '').
                string sValue = CustomActionHelper.GetSessionKeyValue(session, sKey);

                // The format puts {0}, the newline, last, so the key goes in {1} and the value in
                // {2}.
                sb.Append(string.Format("{1}:'{2}'{0}", Environment.NewLine, sKey, sValue != null ? sValue : "<null>"));
            }
        }

        /// <summary>
        /// Builds one multi-line text from the listed session properties and shows it in a single
        /// message box, so it blocks until the dialog is closed.
        /// </summary>
        private static void TestAppServerInstallSettings(Session session)
        {
            // Every line is added to this one builder in the order of the calls below, which fixes
            // the order of the lines in the dialog.
            StringBuilder sb = new StringBuilder();

            AppendSessionKeyValue(session, sb, "ARPINSTALLLOCATION"); // Directory of Existing app server installation (when upgrade)
            AppendSessionKeyValue(session, sb, "TARGETDIR");

            AppendSessionKeyValue(session, sb, "BESERVICELOGIN_RADIOBOX");
            AppendSessionKeyValue(session, sb, "SERVICE_ACCOUNT");
            AppendSessionKeyValue(session, sb, "BE_SVC_DOMAIN");
            AppendSessionKeyValue(session, sb, "BE_SVC_USERNAME");
            AppendSessionKeyValue(session, sb, "BE_SVC_USER");
            AppendSessionKeyValue(session, sb, "BE_SVC_PSWD");

            string sSecurePassnword = session["BE_SVC_PSWD"];
            if (!string.IsNullOrEmpty(sSecurePassnword))
            {
                string sEncrypted = CustomActionHelper.Encrypt(sSecurePassnword);
                if (!string.IsNullOrEmpty(sEncrypted))
                {
                    sb.Append(string.Format("{1}:'{2}'{0}", Environment.NewLine, "Encrypted Password", !string.IsNullOrWhiteSpace(sEncrypted) ? sEncrypted : "<empty>"));

                    string sClearP = CustomActionHelper.Decrypt(sEncrypted);
                    sb.Append(string.Format("{1}:'{2}'{0}", Environment.NewLine, "Clear Password", !string.IsNullOrWhiteSpace(sClearP) ? sClearP : "<empty>"));
                }
            }

            AppendSessionKeyValue(session, sb, "IS_SQLSERVER_AUTHENTICATION");  // True = sql server authentication
            AppendSessionKeyValue(session, sb, "IS_SQLSERVER_SERVER");
            AppendSessionKeyValue(session, sb, "BE_SQLSERVER_SERVER");
            AppendSessionKeyValue(session, sb, "BE_SQLSERVER_INSTANCE");
            AppendSessionKeyValue(session, sb, "IS_SQLSERVER_DATABASE");
            AppendSessionKeyValue(session, sb, "IS_SQLSERVER_USERNAME");
            AppendSessionKeyValue(session, sb, "IS_SQLSERVER_PASSWORD");

            AppendSessionKeyValue(session, sb, "ENCRYPTED_STRING");

            string sSecureSqlPassnword = session["ENCRYPTED_STRING"];
            if (!string.IsNullOrEmpty(sSecureSqlPassnword))
            {
                string sClearPassword = CustomActionHelper.Decrypt(sSecureSqlPassnword);
                sb.Append(string.Format("{1}:'{2}'{0}", Environment.NewLine, "Clear sql Password", !string.IsNullOrWhiteSpace(sClearPassword) ? sClearPassword : "<empty>"));
            }

            AppendSessionKeyValue(session, sb, "HTTP_RADIO");
            AppendSessionKeyValue(session, sb, "UI_TCP_PORT_NUMBER");
            AppendSessionKeyValue(session, sb, "TCP_PORT_NUMBER");
            AppendSessionKeyValue(session, sb, "HTTP_VIRTUAL_DIR");
            AppendSessionKeyValue(session, sb, "ENABLED_HTTPS");  // Enable HTTPS (True/False)
            AppendSessionKeyValue(session, sb, "PRODUCTMETRICS_OPTOUT_COMBO");
            AppendSessionKeyValue(session, sb, "PRODUCTMETRICS_OPT_IN");

            // The whole text is shown once, after all properties are gathered.
            MessageBox.Show(sb.ToString());
        }

        /// <summary>
        /// Writes the whole AppServerInstallSettings object as one JSON string. It returns false
        /// with an empty message when the argument is null. It returns false with a message when
        /// any registry call throws. It returns true only when the write finishes.
        /// </summary>
        public static bool SaveAppServerLlcInstallSettingToRegistry(AppServerInstallSettings appServerInstallSettings, out string errorMessage)
        {
            bool bRet = false;
            errorMessage = string.Empty;

            if (appServerInstallSettings != null)
            {
                // The three key paths are opened in the listed order before the value is set. The
                // value itself goes to AppServerRegistryInstallSettings, the same name that the
                // readers in this class read back.
                string regPath_LLCPrefix = DalneNoRegistryKey.DalneNoPrefix;
                string regPath_DC_Prefix = DalneNoRegistryKey.AppServerPrefix;
                string regPath_InstallSetting = DalneNoRegistryKey.AppServerInstallSettingsRegKey;

                try
                {
                    // Make sure all required registry subkeys are created before writing entry.
                    RegistryHelper.GetLocalMachineRegistryKey(regPath_LLCPrefix, true);
                    RegistryHelper.GetLocalMachineRegistryKey(regPath_DC_Prefix, true);
                    RegistryHelper.GetLocalMachineRegistryKey(regPath_InstallSetting, true);

                    // Serialize to json
                    RegistryHelper.SetLocalMachineRegistryValue(DalneNoRegistryKey.AppServerRegistryInstallSettings, JsonConvert.SerializeObject(appServerInstallSettings));

                    // Reached only when SetLocalMachineRegistryValue returned without throwing, so
                    // true means the JSON was written.
                    bRet = true;
                }
                catch (System.Exception ex)
                {
                    // The exception text is joined straight after the colon, with no space between
                    // them.
                    errorMessage = string.Format("Failed to save Application Server install settings to registry:{0}", ex.Message);
                }
            }

            return bRet;
        }

        /// <summary>
        /// Copies the session properties named in AppServerInstallerSessionName into a new settings
        /// object, encrypts the two passwords and stores the object as JSON. It writes with
        /// SetLocalMachineRegistryValue directly rather than through
        /// SaveAppServerLlcInstallSettingToRegistry. Any exception from that write therefore leaves
        /// this method instead of being turned into an error message. Otherwise it always returns
        /// Success.
        /// </summary>
        [CustomAction]
        public static ActionResult PersistAppServerInstallSettings(Session session)
        {
            AppServerInstallSettings appServerInstallSettings = new AppServerInstallSettings();

            appServerInstallSettings.InstallDirectory = CustomActionHelper.GetSessionKeyValue(session, AppServerInstallerSessionName.InstallDir);
            appServerInstallSettings.ProductMetricsOptIn = CustomActionHelper.GetSessionKeyValue(session, AppServerInstallerSessionName.ProductMetricsOptIn);

            // Service Account
            appServerInstallSettings.ServiceLoginRadio = CustomActionHelper.GetSessionKeyValue(session, AppServerInstallerSessionName.ServiceLoginRadio);
            appServerInstallSettings.ServiceAccount = CustomActionHelper.GetSessionKeyValue(session, AppServerInstallerSessionName.ServiceAccount);
            appServerInstallSettings.DomainName = CustomActionHelper.GetSessionKeyValue(session, AppServerInstallerSessionName.ServiceDomain);
            appServerInstallSettings.DomainUserName = CustomActionHelper.GetSessionKeyValue(session, AppServerInstallerSessionName.ServiceUser);

            string sPassword = CustomActionHelper.GetSessionKeyValue(session, AppServerInstallerSessionName.ServiceUserPassword);
            // A null or empty service password is stored as an empty string and never passed to
            // Encrypt. The readers test IsNullOrEmpty before they call Decrypt, so this keeps the
            // two sides matched.
            appServerInstallSettings.DomainUserPassword = string.IsNullOrEmpty(sPassword) ? string.Empty : CustomActionHelper.Encrypt(sPassword);

            // SQL Auth
            appServerInstallSettings.SqlServerAuth = CustomActionHelper.GetSessionKeyValue(session, AppServerInstallerSessionName.SqlAuthType);
            appServerInstallSettings.SqlServer = CustomActionHelper.GetSessionKeyValue(session, AppServerInstallerSessionName.SqlServer);
            appServerInstallSettings.SqlInstance = CustomActionHelper.GetSessionKeyValue(session, AppServerInstallerSessionName.SqlInstance);
            appServerInstallSettings.SqlDatabase = CustomActionHelper.GetSessionKeyValue(session, AppServerInstallerSessionName.SqlDatabase);
            appServerInstallSettings.SqlUser = CustomActionHelper.GetSessionKeyValue(session, AppServerInstallerSessionName.SqlUser);

            sPassword = CustomActionHelper.GetSessionKeyValue(session, AppServerInstallerSessionName.SqlPassword);
            // Same rule for the SQL password: empty stays empty, anything else is stored
            // encrypted.
            appServerInstallSettings.SqlPassword = string.IsNullOrEmpty(sPassword) ? string.Empty : CustomActionHelper.Encrypt(sPassword);

            // http server
            appServerInstallSettings.HttpRadio = CustomActionHelper.GetSessionKeyValue(session, AppServerInstallerSessionName.HttpRadio);
            appServerInstallSettings.HttpUiPort = CustomActionHelper.GetSessionKeyValue(session, AppServerInstallerSessionName.HttpUiPort);
            appServerInstallSettings.DataMoverApiPort = CustomActionHelper.GetSessionKeyValue(session, AppServerInstallerSessionName.DataMoverApiPort);
            appServerInstallSettings.HttpVirtualDirectory = CustomActionHelper.GetSessionKeyValue(session, AppServerInstallerSessionName.HttpVirtualDirectory);

            string sJson = JsonConvert.SerializeObject(appServerInstallSettings);

            // Replaces any earlier JSON under this name. GetAppServerInstallSettingsFromRegistry,
            // FindTelemetryMetrics and PopulateAppServerInstallSettings read it back.
            RegistryHelper.SetLocalMachineRegistryValue(DalneNoRegistryKey.AppServerRegistryInstallSettings, JsonConvert.SerializeObject(appServerInstallSettings));

            return ActionResult.Success;
        }


        /// <summary>
        /// Rebuilds data collection settings from separate registry values under
        /// SelrifenRegistryKey, the form read when no JSON copy is used. It returns null when the
        /// install key lookup returns null, when every checked field is blank, or when any read
        /// throws.
        /// </summary>
        private static DataCollectionInstallSettings GetDcsIncInstallSettingsFromRegistry()
        {
            DataCollectionInstallSettings foundSettings = null;
            DataCollectionInstallSettings dataCollectionInstallSettings = null;

            // Nothing is read unless this lookup returns non-null; otherwise foundSettings stays
            // null and is returned.
            if (RegistryHelper.GetLocalMachineRegistryKey(SelrifenRegistryKey.SelrifenDcsInstallKey, false) != null)
            {
                try
                {
                    dataCollectionInstallSettings = new DataCollectionInstallSettings();

                    // Registry settings
                    dataCollectionInstallSettings.InstallDirectory = RegistryHelper.GetRegistryString(SelrifenRegistryKey.InstallLocationRegKey);

                    // Service Account
                    dataCollectionInstallSettings.ServiceLoginRadio = RegistryHelper.GetRegistryString(SelrifenRegistryKey.ServiceLoginRadioRegKey);
                    dataCollectionInstallSettings.ServiceAccount = RegistryHelper.GetRegistryString(SelrifenRegistryKey.ServiceAccountRegKey);
                    dataCollectionInstallSettings.DomainName = RegistryHelper.GetRegistryString(SelrifenRegistryKey.DomainRegKey);
                    dataCollectionInstallSettings.DomainUserName = RegistryHelper.GetRegistryString(SelrifenRegistryKey.DomainUserRegKey);
                    dataCollectionInstallSettings.DomainUserPassword = RegistryHelper.GetRegistryString(SelrifenRegistryKey.DomainPasswordRegKey);   // Already encrypted

                    // SQL Auth
                    dataCollectionInstallSettings.SqlServerAuth = RegistryHelper.GetRegistryString(SelrifenRegistryKey.SqlAuthTypeRegKey);
                    dataCollectionInstallSettings.SqlServer = RegistryHelper.GetRegistryString(SelrifenRegistryKey.ServerNameRegKey);
                    dataCollectionInstallSettings.SqlInstance = RegistryHelper.GetRegistryString(SelrifenRegistryKey.InstanceRegKey);
                    dataCollectionInstallSettings.SqlDatabase = RegistryHelper.GetRegistryString(SelrifenRegistryKey.DatabaseNameRegKey);
                    dataCollectionInstallSettings.SqlUser = RegistryHelper.GetRegistryString(SelrifenRegistryKey.userRegKey);
                    dataCollectionInstallSettings.SqlPassword = RegistryHelper.GetRegistryString(SelrifenRegistryKey.userPasswordRegKey);

                    // The timeout is read here but is not one of the fields tested below, so a
                    // timeout alone does not make the settings count as found.
                    dataCollectionInstallSettings.BeDbTimeoutSec = RegistryHelper.GetRegistryString(SelrifenRegistryKey.HKLM_BeDbTimeoutRegKey);

                    dataCollectionInstallSettings.DbOdbcDriver = RegistryHelper.GetRegistryString(SelrifenRegistryKey.BeDbMsSqlOdbcDriverRegKey);

                    // Any one of these eleven fields being non-blank is enough. ServiceLoginRadio,
                    // ServiceAccount and BeDbTimeoutSec are not tested, so values in only those
                    // fields still give a null result.
                    if (!string.IsNullOrWhiteSpace(dataCollectionInstallSettings.InstallDirectory) ||
                        !string.IsNullOrWhiteSpace(dataCollectionInstallSettings.DomainName) ||
                        !string.IsNullOrWhiteSpace(dataCollectionInstallSettings.DomainUserName) ||
                        !string.IsNullOrWhiteSpace(dataCollectionInstallSettings.DomainUserPassword) ||
                        !string.IsNullOrWhiteSpace(dataCollectionInstallSettings.SqlServerAuth) ||
                        !string.IsNullOrWhiteSpace(dataCollectionInstallSettings.SqlServer) ||
                        !string.IsNullOrWhiteSpace(dataCollectionInstallSettings.SqlInstance) ||
                        !string.IsNullOrWhiteSpace(dataCollectionInstallSettings.SqlDatabase) ||
                        !string.IsNullOrWhiteSpace(dataCollectionInstallSettings.SqlUser) ||
                        !string.IsNullOrWhiteSpace(dataCollectionInstallSettings.SqlPassword) ||
                        !string.IsNullOrWhiteSpace(dataCollectionInstallSettings.DbOdbcDriver))
                    {
                        // foundSettings points at the same object, so the installer service fields
                        // set below also appear in the returned result.
                        foundSettings = dataCollectionInstallSettings;
                    }

                    // Sql Auth Installer Service Account
                    string[] dcsiArray = RegistryHelper.GetRegistryString(SelrifenRegistryKey.InstallerServiceAccount)?.Split(new char[] { '\\' });
                    if (dcsiArray != null && dcsiArray.Length == 2)
                    {
                        dataCollectionInstallSettings.InstallerServiceDomainName = dcsiArray[0];
                        dataCollectionInstallSettings.InstallerServiceUserName = dcsiArray[1];
                    }
                    else
                    {
                        dataCollectionInstallSettings.InstallerServiceDomainName = string.Empty;
                        dataCollectionInstallSettings.InstallerServiceUserName = string.Empty;
                    }
                    // A missing URL becomes an empty string rather than null; the upload path
                    // below follows the same rule.
                    dataCollectionInstallSettings.InstallerServiceRestUrl = RegistryHelper.GetRegistryString(SelrifenRegistryKey.InstallerServiceRestUrl) ?? string.Empty;

                    dataCollectionInstallSettings.RDCFileUploadPath = RegistryHelper.GetRegistryString(SelrifenRegistryKey.RDCFileUploadPath) ?? string.Empty;
                }
                catch (System.Exception)
                {
                    // An exception here discards the whole result, even when foundSettings was
                    // already set above.
                    foundSettings = null;
                }
            }

            return foundSettings;
        }

        /// <summary>
        /// Wraps the public save method and shows any error in a dialog. A null argument returns
        /// false with an empty message, so no dialog appears in that case.
        /// </summary>
        private static bool SaveDcsLLCInstallSettingToRegistry(DataCollectionInstallSettings dataCollectionInstallSettings)
        {
            string errorMessage;
            bool bRet = SaveDcsLlcInstallSettingToRegistry(dataCollectionInstallSettings, out errorMessage);
            if (!bRet && !string.IsNullOrEmpty(errorMessage))
            {
                CustomActionHelper.ShowError(errorMessage, "Error");
            }
            return bRet;
        }

        /// <summary>
        /// Same pattern as the application server save, under the DataCollection key paths. It also
        /// writes DbOdbcDriver as a separate value next to the JSON.
        /// GetDataCollectionInstallSettingsFromRegistry reads that separate value and lets it
        /// override the driver found in the JSON.
        /// </summary>
        public static bool SaveDcsLlcInstallSettingToRegistry(DataCollectionInstallSettings dataCollectionInstallSettings, out string errorMessage)
        {
            bool bRet = false;
            errorMessage = string.Empty;

            if (dataCollectionInstallSettings != null)
            {
                string regPath_LLCPrefix = DalneNoRegistryKey.DalneNoPrefix;
                string regPath_DC_Prefix = DalneNoRegistryKey.DataCollectionPrefix;
                string regPath_InstallSetting = DalneNoRegistryKey.DataCollectionInstallSettingsRegKey;

                try
                {
                    // Make sure all required registry subkeys are created before writing entry.
                    RegistryHelper.GetLocalMachineRegistryKey(regPath_LLCPrefix, true);
                    RegistryHelper.GetLocalMachineRegistryKey(regPath_DC_Prefix, true);
                    RegistryHelper.GetLocalMachineRegistryKey(regPath_InstallSetting, true);

                    // Serialize to json
                    RegistryHelper.SetLocalMachineRegistryValue(DalneNoRegistryKey.DataCollectionRegistryInstallSettings, JsonConvert.SerializeObject(dataCollectionInstallSettings));

                    // When the driver is null, the separate value is not written, so any earlier
                    // driver value stays in the registry.
                    if (dataCollectionInstallSettings.DbOdbcDriver != null)
                    {
                        RegistryHelper.SetLocalMachineRegistryValue(DalneNoRegistryKey.DataCollectionRegistryInstallDbOdbcDriver, dataCollectionInstallSettings.DbOdbcDriver);
                    }

                    // True is set only after the JSON write and the optional driver write both
                    // returned without throwing.
                    bRet = true;
                }
                catch (System.Exception ex)
                {
                    errorMessage = string.Format("Failed to save Data Collection install settings to registry:{0}", ex.Message);
                }
            }

            return bRet;
        }

        /// <summary>
        /// Copies the older per-value data collection settings into the JSON form. When none are
        /// found, the null result makes the save return false without a message, nothing is
        /// written, and the action still returns Success.
        /// </summary>
        [CustomAction]
        public static ActionResult PersistDataCollectionInstallSettings(Session session)
        {
            DataCollectionInstallSettings dataCollectionInstallSettings = GetDcsIncInstallSettingsFromRegistry();
            SaveDcsLLCInstallSettingToRegistry(dataCollectionInstallSettings);

            return ActionResult.Success;
        }

        /// <summary>
        /// Returns true when the application server JSON exists, parses, and has a non-blank
        /// ProductMetricsOptIn. The content of that value is not examined, so any recorded choice
        /// counts.
        /// </summary>
        public static bool FindTelemetryMetrics()
        {
            bool bRet = false;

            AppServerInstallSettings appServerInstallSettings = null;

            string sJson = null;
            try
            {
                // A failed read leaves sJson null, which the next block treats the same as a
                // missing value.
                sJson = RegistryHelper.GetLocalMachineRegistryString(DalneNoRegistryKey.AppServerRegistryInstallSettings, false);
            }
            catch (System.Exception)
            { }

            try
            {
                if (!string.IsNullOrEmpty(sJson))
                {
                    appServerInstallSettings = JsonConvert.DeserializeObject<AppServerInstallSettings>(sJson);
                }
            }
            catch (System.Exception)
            {
                // A parse failure is treated like missing settings, so the method returns false.
                appServerInstallSettings = null;
            }

            if (appServerInstallSettings != null)
            {
                if (!string.IsNullOrWhiteSpace(appServerInstallSettings.ProductMetricsOptIn))
                {
                    bRet = true;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Returns the stored application server settings, or null when the value is missing or
        /// empty, cannot be read, or fails to parse. Passwords stay encrypted as stored.
        /// </summary>
        public static AppServerInstallSettings GetAppServerInstallSettingsFromRegistry()
        {
            AppServerInstallSettings appServerInstallSettings = null;

            string sJson = null;
            try
            {
                sJson = RegistryHelper.GetLocalMachineRegistryString(DalneNoRegistryKey.AppServerRegistryInstallSettings, false);
            }
            catch (System.Exception)
            { }

            try
            {
                if (!string.IsNullOrEmpty(sJson))
                {
                    appServerInstallSettings = JsonConvert.DeserializeObject<AppServerInstallSettings>(sJson);
                }
            }
            catch (System.Exception)
            {
                appServerInstallSettings = null;
            }

            return appServerInstallSettings;
        }

        /// <summary>
        /// Loads data collection settings from the JSON, overlays the separately stored ODBC
        /// driver, then adds the installer service account, URL and decrypted password. A missing
        /// JSON gives a new object rather than null. So callers that fall back on null
        /// (GetDcsInstallSettingsFromInstallation, UpdateDcsInstallSettingsOnUninstall) fall back
        /// only when the second try block throws.
        /// </summary>
        public static DataCollectionInstallSettings GetDataCollectionInstallSettingsFromRegistry()
        {
            DataCollectionInstallSettings dataCollectionInstallSettings = null;

            string sJson = null;
            string sDbOdbcDriver = null;
            try
            {
                sJson = RegistryHelper.GetLocalMachineRegistryString(DalneNoRegistryKey.DataCollectionRegistryInstallSettings, false);
                // Both values are read in one try, so if the JSON read throws, the driver read is
                // skipped and both stay null.
                sDbOdbcDriver = RegistryHelper.GetLocalMachineRegistryString(DalneNoRegistryKey.DataCollectionRegistryInstallDbOdbcDriver, false);
            }
            catch (System.Exception)
            { }

            try
            {
                if (!string.IsNullOrEmpty(sJson))
                {
                    dataCollectionInstallSettings = JsonConvert.DeserializeObject<DataCollectionInstallSettings>(sJson);
                }

                if (dataCollectionInstallSettings != null)
                {
                    // The separate value always wins over the driver in the JSON, even when it is
                    // null because the separate value is absent. A newly created object below does
                    // not get this overlay.
                    dataCollectionInstallSettings.DbOdbcDriver = sDbOdbcDriver;
                }

                // If install settings is null, then create a new one with default values.
                if (dataCollectionInstallSettings == null)
                {
                    dataCollectionInstallSettings = new DataCollectionInstallSettings();
                }

                // Same split rule as in GetDcsIncInstallSettingsFromRegistry: exactly one '\'
                // gives domain and user, anything else gives two empty strings.
                string[] dcsiArray = RegistryHelper.GetLocalMachineRegistryString(SelrifenRegistryKey.InstallerServiceAccount, false)?.Split(new char[] { '\\' });
                if (dcsiArray != null && dcsiArray.Length == 2)
                {
                    dataCollectionInstallSettings.InstallerServiceDomainName = dcsiArray[0];
                    dataCollectionInstallSettings.InstallerServiceUserName = dcsiArray[1];
                }
                else
                {
                    dataCollectionInstallSettings.InstallerServiceDomainName = string.Empty;
                    dataCollectionInstallSettings.InstallerServiceUserName = string.Empty;
                }
                dataCollectionInstallSettings.InstallerServiceRestUrl = RegistryHelper.GetLocalMachineRegistryString(SelrifenRegistryKey.InstallerServiceRestUrl, false) ?? string.Empty;
                string sEncrypted = RegistryHelper.GetLocalMachineRegistryString(SelrifenRegistryKey.InstallerServiceEncryptedPassword, false);
                // The stored password is decrypted here, unlike the other password fields, which
                // stay encrypted in the object.
                dataCollectionInstallSettings.InstallerServicePassword = !string.IsNullOrEmpty(sEncrypted) ? CustomActionHelper.Decrypt(sEncrypted) : string.Empty;

            }
            catch (System.Exception)
            {
                // Any exception in this block, including one from Decrypt, makes the method return
                // null.
                dataCollectionInstallSettings = null;
            }

            return dataCollectionInstallSettings;
        }

        /// <summary>
        /// Prefers the JSON form and falls back to the older per-value registry entries only when
        /// the JSON reader returns null.
        /// </summary>
        public static DataCollectionInstallSettings GetDcsInstallSettingsFromInstallation()
        {
            DataCollectionInstallSettings dataCollectionInstallSettings = GetDataCollectionInstallSettingsFromRegistry();

            if (dataCollectionInstallSettings == null)
            {
                dataCollectionInstallSettings = GetDcsIncInstallSettingsFromRegistry();
            }
            return dataCollectionInstallSettings;
        }

        /// <summary>
        /// Builds connection settings from data collection settings, passing the two passwords
        /// decrypted and empty strings when they are blank. The arguments are positional, so their
        /// order must match GetInstance. A null argument returns null.
        /// </summary>
        public static DatabaseConnectionSettings GetDatabaseConnectionSettings(DataCollectionInstallSettings dataCollectionInstallSettings)
        {
            DatabaseConnectionSettings databaseConnectionSettings = null;

            if (dataCollectionInstallSettings != null)
            {
                databaseConnectionSettings = DatabaseConnectionSettings.GetInstance(dataCollectionInstallSettings.SqlServerAuth,
                                                    dataCollectionInstallSettings.DbAuth,
                                                    dataCollectionInstallSettings.DbAccountType,
                                                    dataCollectionInstallSettings.SqlServer,
                                                    dataCollectionInstallSettings.SqlInstance,
                                                    dataCollectionInstallSettings.SqlDatabase,
                                                    dataCollectionInstallSettings.DomainName,
                                                    dataCollectionInstallSettings.DomainUserName,
                                                    !string.IsNullOrEmpty(dataCollectionInstallSettings.DomainUserPassword) ? CustomActionHelper.Decrypt(dataCollectionInstallSettings.DomainUserPassword) : string.Empty,
                                                    dataCollectionInstallSettings.SqlUser,
                                                    !string.IsNullOrEmpty(dataCollectionInstallSettings.SqlPassword) ? CustomActionHelper.Decrypt(dataCollectionInstallSettings.SqlPassword) : string.Empty);
            }

            return databaseConnectionSettings;
        }

        /// <summary>
        /// Same as the overload above, fed from the application server settings.
        /// </summary>
        public static DatabaseConnectionSettings GetDatabaseConnectionSettings(AppServerInstallSettings appServerInstallSettings)
        {
            DatabaseConnectionSettings databaseConnectionSettings = null;

            if (appServerInstallSettings != null)
            {
                databaseConnectionSettings = DatabaseConnectionSettings.GetInstance(appServerInstallSettings.SqlServerAuth,
                                                    appServerInstallSettings.DbAuth,
                                                    appServerInstallSettings.DbAccountType,
                                                    appServerInstallSettings.SqlServer,
                                                    appServerInstallSettings.SqlInstance,
                                                    appServerInstallSettings.SqlDatabase,
                                                    appServerInstallSettings.DomainName,
                                                    appServerInstallSettings.DomainUserName,
                                                    !string.IsNullOrEmpty(appServerInstallSettings.DomainUserPassword) ? CustomActionHelper.Decrypt(appServerInstallSettings.DomainUserPassword) : string.Empty,
                                                    appServerInstallSettings.SqlUser,
                                                    !string.IsNullOrEmpty(appServerInstallSettings.SqlPassword) ? CustomActionHelper.Decrypt(appServerInstallSettings.SqlPassword) : string.Empty);
            }

            return databaseConnectionSettings;
        }

        /// <summary>
        /// Turns data collection settings into application server settings, for use when no
        /// application server JSON exists. It copies the account and SQL fields as they are, with
        /// passwords still encrypted. The install directory is moved to a sibling folder named by
        /// Constants.DefaultAppServerFolder. The HTTP fields and ProductMetricsOptIn are not copied
        /// and stay unset.
        /// </summary>
        private static AppServerInstallSettings ConvertToAppServerSettings(DataCollectionInstallSettings dataCollectionInstallSettings)
        {
            AppServerInstallSettings appServerInstallSettings = null;

            if (dataCollectionInstallSettings != null)
            {
                // Make sure has application server suffix ("...\Selrifen\SelrifenApplicationServer)
                string sInstallDirectoryNew = null;
                if (!string.IsNullOrWhiteSpace(dataCollectionInstallSettings.InstallDirectory))
                {
                    StringBuilder sbInstallDir = new StringBuilder(dataCollectionInstallSettings.InstallDirectory);
                    // Trimming the trailing '\' matters. GetDirectoryName of C:\P\Selrifen\DC\
                    // returns C:\P\Selrifen\DC itself, but after the trim it returns the parent,
                    // C:\P\Selrifen.
                    if (sbInstallDir.Length > 0 && sbInstallDir[sbInstallDir.Length - 1] == '\\')
                    {
                        // Trim last '\'
                        sbInstallDir.Remove(sbInstallDir.Length - 1, 1);
                    }
                    string sDataCollectionDir = Path.GetDirectoryName(sbInstallDir.ToString());
                    // With a parent found, C:\P\Selrifen\DC\ becomes C:\P\Selrifen\ joined with
                    // DefaultAppServerFolder and a trailing '\'. When there is no parent, for
                    // example a root directory, the new directory stays null and
                    // PopulateAppServerInstallSettings later fills in its own default.
                    if (!string.IsNullOrWhiteSpace(sDataCollectionDir))
                    {
                        sInstallDirectoryNew = Path.Combine(sDataCollectionDir, string.Format("{0}\\", Constants.DefaultAppServerFolder));
                    }
                }
                // Convert
                appServerInstallSettings = new AppServerInstallSettings()
                {
                    DomainName = dataCollectionInstallSettings.DomainName,
                    DomainUserName = dataCollectionInstallSettings.DomainUserName,
                    DomainUserPassword = dataCollectionInstallSettings.DomainUserPassword,
                    // InieGui
                    ServiceAccount = dataCollectionInstallSettings.ServiceAccount,
                    // InstallDirectory - Don't use same install directory 
                    InstallDirectory = sInstallDirectoryNew,
                    ServiceLoginRadio = dataCollectionInstallSettings.ServiceLoginRadio,
                    SqlServerAuth = dataCollectionInstallSettings.SqlServerAuth,
                    SqlServer = dataCollectionInstallSettings.SqlServer,
                    SqlInstance = dataCollectionInstallSettings.SqlInstance,
                    SqlDatabase = dataCollectionInstallSettings.SqlDatabase,
                    SqlUser = dataCollectionInstallSettings.SqlUser,
                    SqlPassword = dataCollectionInstallSettings.SqlPassword
                };
            }

            return appServerInstallSettings;
        }

        /// <summary>
        /// Chooses a starting object and then fills every empty field from
        /// AppServerInstallerDefault. The start is the stored JSON if present; otherwise the data
        /// collection settings converted to application server form; otherwise a new object. A JSON
        /// value that exists but fails to parse goes straight to a new object and skips the
        /// conversion.
        /// </summary>
        private static AppServerInstallSettings PopulateAppServerInstallSettings(Session session)
        {
            AppServerInstallSettings appServerInstallSettings = null;

            // Prepopulate default..
            string sJson = null;
            try
            {
                sJson = RegistryHelper.GetLocalMachineRegistryString(DalneNoRegistryKey.AppServerRegistryInstallSettings, false);
            }
            catch (System.Exception)
            { }

            try
            {
                    // The conversion is tried only when the JSON is missing or empty; it is not
                    // tried after a parse failure.
                    if (!string.IsNullOrEmpty(sJson))
                {
                    appServerInstallSettings = JsonConvert.DeserializeObject<AppServerInstallSettings>(sJson);
                }
                else
                {
                    // Copy data from Data collection (in case app server setting does not exists...)
                    appServerInstallSettings = ConvertToAppServerSettings(GetDcsInstallSettingsFromInstallation());
                }
            }
            catch (System.Exception)
            {
                appServerInstallSettings = null;
            }

            // Both the conversion path and the catch can leave null here, so an object always
            // exists from this point on.
            if (appServerInstallSettings == null)
            {
                appServerInstallSettings = new AppServerInstallSettings();
            }

            // Fill-in missing stuff
            if (string.IsNullOrEmpty(appServerInstallSettings.InstallDirectory))
            {
                // The default is the session's ProgramFilesFolder, then Selrifen, then the
                // application server folder name, ending in '\', built by string formatting rather
                // than Path.Combine.
                appServerInstallSettings.InstallDirectory = string.Format("{0}\\Selrifen\\{1}\\", CustomActionHelper.GetSessionKeyValue(session, "ProgramFilesFolder"), Constants.DefaultAppServerFolder);
            }
            if (string.IsNullOrEmpty(appServerInstallSettings.ProductMetricsOptIn))
            {
                appServerInstallSettings.ProductMetricsOptIn = AppServerInstallerDefault.ProductMetricsOptIn;
            }

            // Service Account
            if (string.IsNullOrEmpty(appServerInstallSettings.ServiceLoginRadio))
            {
                appServerInstallSettings.ServiceLoginRadio = AppServerInstallerDefault.ServiceLoginRadio;
            }
            if (string.IsNullOrEmpty(appServerInstallSettings.ServiceAccount))
            {
                appServerInstallSettings.ServiceAccount = AppServerInstallerDefault.ServiceAccount;
            }
            if (string.IsNullOrEmpty(appServerInstallSettings.DomainName))
            {
                appServerInstallSettings.DomainName = AppServerInstallerDefault.DomainName;
            }
            if (string.IsNullOrEmpty(appServerInstallSettings.DomainUserName))
            {
                appServerInstallSettings.DomainUserName = AppServerInstallerDefault.DomainUserName;
            }
            if (string.IsNullOrEmpty(appServerInstallSettings.DomainUserPassword))
            {
                appServerInstallSettings.DomainUserPassword = AppServerInstallerDefault.DomainUserPassword;
            }

            // SQL Auth
            if (string.IsNullOrEmpty(appServerInstallSettings.SqlServerAuth))
            {
                appServerInstallSettings.SqlServerAuth = AppServerInstallerDefault.SqlServerAuth;
            }
            if (string.IsNullOrEmpty(appServerInstallSettings.SqlServer))
            {
                appServerInstallSettings.SqlServer = AppServerInstallerDefault.SqlServer;
            }
            if (string.IsNullOrEmpty(appServerInstallSettings.SqlInstance))
            {
                appServerInstallSettings.SqlInstance = AppServerInstallerDefault.SqlInstance;
            }
            if (string.IsNullOrEmpty(appServerInstallSettings.SqlDatabase))
            {
                appServerInstallSettings.SqlDatabase = AppServerInstallerDefault.SqlDatabase;
            }
            if (string.IsNullOrEmpty(appServerInstallSettings.SqlUser))
            {
                appServerInstallSettings.SqlUser = AppServerInstallerDefault.SqlUser;
            }
            if (string.IsNullOrEmpty(appServerInstallSettings.SqlPassword))
            {
                appServerInstallSettings.SqlPassword = AppServerInstallerDefault.SqlPassword;
            }

            // http server
            if (string.IsNullOrEmpty(appServerInstallSettings.HttpRadio))
            {
                appServerInstallSettings.HttpRadio = AppServerInstallerDefault.HttpRadio;
            }
            if (string.IsNullOrEmpty(appServerInstallSettings.HttpUiPort))
            {
                // The default port is not a string, so it is converted with ToString because the
                // settings keep ports as strings; DataMoverApiPort below does the same.
                appServerInstallSettings.HttpUiPort = AppServerInstallerDefault.HttpUiPort.ToString();
            }
            if (string.IsNullOrEmpty(appServerInstallSettings.DataMoverApiPort))
            {
                appServerInstallSettings.DataMoverApiPort = AppServerInstallerDefault.DataMoverApiPort.ToString();
            }
            if (string.IsNullOrEmpty(appServerInstallSettings.HttpVirtualDirectory))
            {
                appServerInstallSettings.HttpVirtualDirectory = AppServerInstallerDefault.HttpVirtualDirectory;
            }
            return appServerInstallSettings;
        }

        /// <summary>
        /// Loads the application server settings with PopulateAppServerInstallSettings and copies
        /// each field into its session property. Both passwords are decrypted so the session holds
        /// clear text, and PersistAppServerInstallSettings encrypts them again when saving. A null
        /// session skips everything, and Success is returned in every case.
        /// </summary>
        [CustomAction]
        public static ActionResult GetAppServerInstallSettings(Session session)
        {
            if (session != null)
            {
                AppServerInstallSettings appServerInstallSettings = PopulateAppServerInstallSettings(session);

                // Broadcast
                CustomActionHelper.SetSessionKeyValue(session, AppServerInstallerSessionName.InstallDir, appServerInstallSettings.InstallDirectory, true);
                CustomActionHelper.SetSessionKeyValue(session, AppServerInstallerSessionName.ProductMetricsOptIn, appServerInstallSettings.ProductMetricsOptIn, true);
                // The combo value is not stored in the settings; it is computed from the settings
                // object at this point.
                CustomActionHelper.SetSessionKeyValue(session, AppServerInstallerSessionName.ProductMetricsOptOutCombo, appServerInstallSettings.ProductMetricsOptOutSelection(), true);

                // Service Account
                CustomActionHelper.SetSessionKeyValue(session, AppServerInstallerSessionName.AppServiceLoginRadio, appServerInstallSettings.ServiceLoginRadio, true);
                CustomActionHelper.SetSessionKeyValue(session, AppServerInstallerSessionName.ServiceAccount, appServerInstallSettings.ServiceAccount, true);
                // Domain, user and SQL server go through SetSessionKeyValueForNoEmptyValue, a
                // different helper from the SetSessionKeyValue used for the other properties.
                CustomActionHelper.SetSessionKeyValueForNoEmptyValue(session, AppServerInstallerSessionName.ServiceDomain, appServerInstallSettings.DomainName, true);
                CustomActionHelper.SetSessionKeyValueForNoEmptyValue(session, AppServerInstallerSessionName.ServiceUser, appServerInstallSettings.DomainUserName, true);
                CustomActionHelper.SetSessionKeyValue(session, AppServerInstallerSessionName.ServiceUserPassword, !string.IsNullOrEmpty(appServerInstallSettings.DomainUserPassword) ? CustomActionHelper.Decrypt(appServerInstallSettings.DomainUserPassword) : string.Empty, true);

                // SQL Auth
                CustomActionHelper.SetSessionKeyValue(session, AppServerInstallerSessionName.AppSqlServerAuthRadio, appServerInstallSettings.SqlServerAuth, true);
                CustomActionHelper.SetSessionKeyValueForNoEmptyValue(session, AppServerInstallerSessionName.SqlServer, appServerInstallSettings.SqlServer, true);
                CustomActionHelper.SetSessionKeyValue(session, AppServerInstallerSessionName.SqlInstance, appServerInstallSettings.SqlInstance, true);
                CustomActionHelper.SetSessionKeyValue(session, AppServerInstallerSessionName.SqlDatabase, appServerInstallSettings.SqlDatabase, true);
                CustomActionHelper.SetSessionKeyValue(session, AppServerInstallerSessionName.SqlUser, appServerInstallSettings.SqlUser, true);
                CustomActionHelper.SetSessionKeyValue(session, AppServerInstallerSessionName.SqlPassword, !string.IsNullOrEmpty(appServerInstallSettings.SqlPassword) ? CustomActionHelper.Decrypt(appServerInstallSettings.SqlPassword) : string.Empty, true);

                // http server
                CustomActionHelper.SetSessionKeyValue(session, AppServerInstallerSessionName.AppHttpRadio, appServerInstallSettings.HttpRadio, true);
                CustomActionHelper.SetSessionKeyValue(session, AppServerInstallerSessionName.HttpUiPort, appServerInstallSettings.HttpUiPort, true);
                CustomActionHelper.SetSessionKeyValue(session, AppServerInstallerSessionName.DataMoverApiPort, appServerInstallSettings.DataMoverApiPort, true);
                // The virtual directory is written to two session properties,
                // HttpUiVirtualDirectory and HttpVirtualDirectory.
                CustomActionHelper.SetSessionKeyValue(session, AppServerInstallerSessionName.HttpUiVirtualDirectory, appServerInstallSettings.HttpVirtualDirectory, true);
                CustomActionHelper.SetSessionKeyValue(session, AppServerInstallerSessionName.HttpVirtualDirectory, appServerInstallSettings.HttpVirtualDirectory, true);
            }

            return ActionResult.Success;
        }

        /// <summary>
        /// Loads the data collection JSON, or a new object when it is missing or unreadable, and
        /// fills empty fields from DataCollectionInstallerDefault. For the timeout, a non-blank
        /// value under BeDbTimeoutRegKey always wins; otherwise the JSON value is kept; otherwise
        /// the default is used. For example, registry 60 gives 60; registry blank with JSON 30
        /// gives 30; both blank gives the default.
        /// </summary>
        private static DataCollectionInstallSettings PopulateDataCollectionInstallSettings(Session session)
        {
            DataCollectionInstallSettings dataCollectionInstallSettings = null;
            // Prepopulate default..
            string sJson = null;
            try
            {
                sJson = RegistryHelper.GetLocalMachineRegistryString(DalneNoRegistryKey.DataCollectionRegistryInstallSettings, false);
            }
            catch (System.Exception)
            { }

            try
            {
                if (!string.IsNullOrEmpty(sJson))
                {
                    dataCollectionInstallSettings = JsonConvert.DeserializeObject<DataCollectionInstallSettings>(sJson);
                }
            }
            catch (System.Exception)
            {
                // A JSON parse failure falls through to a new object. Unlike the application
                // server path, there is no fallback to other settings.
                dataCollectionInstallSettings = null;
            }

            // If install settings is null, then create a new one with default values.
            if (dataCollectionInstallSettings == null)
            {
                dataCollectionInstallSettings = new DataCollectionInstallSettings();
            }

            // The default install directory comes from the SELRIFEN_DataCollection session property
            // and is used only when the JSON gave none.
            if (string.IsNullOrEmpty(dataCollectionInstallSettings.InstallDirectory))
            {
                dataCollectionInstallSettings.InstallDirectory = CustomActionHelper.GetSessionKeyValue(session, "SELRIFEN_DataCollection");
            }

            // InieGui : Account
            if (string.IsNullOrEmpty(dataCollectionInstallSettings.ServiceLoginRadio))
            {
                dataCollectionInstallSettings.ServiceLoginRadio = DataCollectionInstallerDefault.ServiceLoginRadio;
            }
            if (string.IsNullOrEmpty(dataCollectionInstallSettings.ServiceAccount))
            {
                dataCollectionInstallSettings.ServiceAccount = DataCollectionInstallerDefault.ServiceAccount;
            }
            if (string.IsNullOrEmpty(dataCollectionInstallSettings.DomainName))
            {
                dataCollectionInstallSettings.DomainName = DataCollectionInstallerDefault.DomainName;
            }
            if (string.IsNullOrEmpty(dataCollectionInstallSettings.DomainUserName))
            {
                dataCollectionInstallSettings.DomainUserName = DataCollectionInstallerDefault.DomainUserName;
            }
            if (string.IsNullOrEmpty(dataCollectionInstallSettings.DomainUserPassword))
            {
                dataCollectionInstallSettings.DomainUserPassword = DataCollectionInstallerDefault.DomainUserPassword;
            }

            // InieGui : auth
            if (string.IsNullOrEmpty(dataCollectionInstallSettings.SqlServerAuth))
            {
                dataCollectionInstallSettings.SqlServerAuth = DataCollectionInstallerDefault.SqlServerAuth;
            }
            if (string.IsNullOrEmpty(dataCollectionInstallSettings.SqlServer))
            {
                dataCollectionInstallSettings.SqlServer = DataCollectionInstallerDefault.SqlServer;
            }
            if (string.IsNullOrEmpty(dataCollectionInstallSettings.SqlInstance))
            {
                dataCollectionInstallSettings.SqlInstance = DataCollectionInstallerDefault.SqlInstance;
            }
            if (string.IsNullOrEmpty(dataCollectionInstallSettings.SqlDatabase))
            {
                dataCollectionInstallSettings.SqlDatabase = DataCollectionInstallerDefault.SqlDatabase;
            }
            if (string.IsNullOrEmpty(dataCollectionInstallSettings.SqlUser))
            {
                dataCollectionInstallSettings.SqlUser = DataCollectionInstallerDefault.SqlUser;
            }
            if (string.IsNullOrEmpty(dataCollectionInstallSettings.SqlPassword))
            {
                dataCollectionInstallSettings.SqlPassword = DataCollectionInstallerDefault.SqlPassword;
            }

            // This read sits outside any try block, so an exception from it leaves the method.
            string sBeDbTimeoutRegKey = RegistryHelper.GetLocalMachineRegistryString(SelrifenRegistryKey.BeDbTimeoutRegKey, false);
            if (!string.IsNullOrWhiteSpace(sBeDbTimeoutRegKey))
            {
                dataCollectionInstallSettings.BeDbTimeoutSec = sBeDbTimeoutRegKey;
            }
            else if (string.IsNullOrWhiteSpace(dataCollectionInstallSettings.BeDbTimeoutSec))
            {
                dataCollectionInstallSettings.BeDbTimeoutSec = DataCollectionInstallerDefault.BeDbTimeoutSeconds.ToString();
            }

            return dataCollectionInstallSettings;
        }

        /// <summary>
        /// Loads data collection settings through PopulateDataCollectionInstallSettings and pushes
        /// the install directory, account, SQL fields and timeout into session properties, with
        /// both passwords decrypted. DbOdbcDriver and the installer service fields are not pushed.
        /// A null session skips everything, and Success is always returned.
        /// </summary>
        [CustomAction]
        public static ActionResult GetDataCollectionInstallSettings(Session session)
        {
            DataCollectionInstallSettings dataCollectionInstallSettings;

            if (session != null)
            {
                // Populate
                dataCollectionInstallSettings = PopulateDataCollectionInstallSettings(session);

                // Broadcast
                CustomActionHelper.SetSessionKeyValue(session, DataCollectionInstallerSessionName.InstallDir, dataCollectionInstallSettings.InstallDirectory, true);

                // Broadcast : Account
                CustomActionHelper.SetSessionKeyValue(session, DataCollectionInstallerSessionName.ServiceLoginRadio, dataCollectionInstallSettings.ServiceLoginRadio, true);
                CustomActionHelper.SetSessionKeyValue(session, DataCollectionInstallerSessionName.ServiceAccount, dataCollectionInstallSettings.ServiceAccount, true);
                CustomActionHelper.SetSessionKeyValue(session, DataCollectionInstallerSessionName.ServiceDomain, dataCollectionInstallSettings.DomainName, true);
                CustomActionHelper.SetSessionKeyValue(session, DataCollectionInstallerSessionName.ServiceUser, dataCollectionInstallSettings.DomainUserName, true);
                // Empty passwords become empty strings without calling Decrypt; any other value is
                // decrypted so the dialog shows clear text.
                CustomActionHelper.SetSessionKeyValue(session, DataCollectionInstallerSessionName.ServiceUserPassword, !string.IsNullOrEmpty(dataCollectionInstallSettings.DomainUserPassword) ? CustomActionHelper.Decrypt(dataCollectionInstallSettings.DomainUserPassword) : string.Empty, true);

                // Broadcast : Auth
                CustomActionHelper.SetSessionKeyValue(session, DataCollectionInstallerSessionName.SqlAuthType, dataCollectionInstallSettings.SqlServerAuth, true);
                CustomActionHelper.SetSessionKeyValue(session, DataCollectionInstallerSessionName.SqlServer, dataCollectionInstallSettings.SqlServer, true);
                CustomActionHelper.SetSessionKeyValue(session, DataCollectionInstallerSessionName.SqlInstance, dataCollectionInstallSettings.SqlInstance, true);
                CustomActionHelper.SetSessionKeyValue(session, DataCollectionInstallerSessionName.SqlDatabase, dataCollectionInstallSettings.SqlDatabase, true);
                CustomActionHelper.SetSessionKeyValue(session, DataCollectionInstallerSessionName.SqlUser, dataCollectionInstallSettings.SqlUser, true);
                CustomActionHelper.SetSessionKeyValue(session, DataCollectionInstallerSessionName.SqlPassword, !string.IsNullOrEmpty(dataCollectionInstallSettings.SqlPassword) ? CustomActionHelper.Decrypt(dataCollectionInstallSettings.SqlPassword) : string.Empty, true);

                CustomActionHelper.SetSessionKeyValue(session, DataCollectionInstallerSessionName.BeDbTimeoutSec, dataCollectionInstallSettings.BeDbTimeoutSec, true);
            }

            return ActionResult.Success;
        }

        /// <summary>
        /// Rereads the data collection settings and saves them back as JSON. When the JSON reader
        /// returns null, the older per-value entries are used. When it returns an object, its
        /// timeout is replaced with the value read from HKLM_BeDbTimeoutRegKey, which may be null.
        /// A failed save shows an error dialog, and the action still returns Success.
        /// </summary>
        [CustomAction]
        public static ActionResult UpdateDcsInstallSettingsOnUninstall(Session session)
        {
            DataCollectionInstallSettings dataCollectionInstallSettings = GetDataCollectionInstallSettingsFromRegistry();

            if (dataCollectionInstallSettings == null)
            {
                dataCollectionInstallSettings = GetDcsIncInstallSettingsFromRegistry();
            }
            else
            {
                // Only the timeout is refreshed from the older key; every other field keeps the
                // value loaded from the JSON.
                dataCollectionInstallSettings.BeDbTimeoutSec = RegistryHelper.GetRegistryString(SelrifenRegistryKey.HKLM_BeDbTimeoutRegKey);
            }

            SaveDcsLLCInstallSettingToRegistry(dataCollectionInstallSettings);

            return ActionResult.Success;
        }

    }
}
