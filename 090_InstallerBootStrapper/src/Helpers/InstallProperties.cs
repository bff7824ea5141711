/*
 * Holds the settings the installer bootstrapper gathers for a data collection service and an app
 * server install, and moves them between stored install settings and in-memory property groups.
 * GetInstance builds an object with a new installation GUID, the machine's ready fixed drive
 * letters, and the current user's domain and name. InitializeInstallProperties then fills the
 * service account, database, IIS and folder groups from the data collection settings, the app
 * server settings or built-in defaults. It picks the source by install option, then gives any
 * blank install folder a default on a preferred drive. Afterwards StoreDcsInstallSettings and
 * StoreAppServerInstallSettings copy the groups back into settings objects, passwords in encrypted
 * form, and save them to the registry.
 */
using DbCustomAction;
using DbCustomAction.DbUtils;
using System;
using System.IO;
using System.Collections.Generic;
using Common;

namespace InstallerBootStrapper.Helpers
{
    public class InstallProperties
    {
        /// <summary>
        /// Drive letters without the colon, filled once in GetInstance from GetDrives. It is null
        /// when no fixed drive is ready, and the index helpers below treat null as having no drive.
        /// </summary>
        private string[] drives;

        /// <summary>
        /// Account bundles for the two services. The Update and Set methods below fill both
        /// bundles, whatever the install option is, so either installer can read a complete
        /// account.
        /// </summary>
        private ServiceAccountInstallProperties dataCollectionProperties = new ServiceAccountInstallProperties();
        private ServiceAccountInstallProperties appServerProperties = new ServiceAccountInstallProperties();

        /// <summary>
        /// The property groups are created with the object and exposed only through getter
        /// properties. Callers change their contents but never replace them.
        /// </summary>
        private DatabaseInstallProperties databaseProperties = new DatabaseInstallProperties();
        private IisInstallProperties iisProperties = new IisInstallProperties();
        private InstallFolderProperties folderProperties = new InstallFolderProperties();

        /// <summary>
        /// Check and install results are returned by reference through PreRequisitesResult and
        /// InstallResult, so callers fill these same instances.
        /// </summary>
        private PreRequisitesResult preRequisitesResult = new PreRequisitesResult();
        private InstallResult installResult = new InstallResult();
        /// <summary>
        /// Pass-through of the shared installer font sizes, so views bound to this object can read
        /// them.
        /// </summary>
        public int BarlowFontSize19 => InstallerBarlowFontSize.BarlowFontSize19;

        public int BarlowFontSize14 => InstallerBarlowFontSize.BarlowFontSize14;

        public int BarlowFontSize12 => InstallerBarlowFontSize.BarlowFontSize12;

        /// <summary>
        /// GetInstance sets this to Both. InitializeInstallProperties takes its own installOption
        /// argument instead of reading this property.
        /// </summary>
        public InstallOption InstallOption { get; set; }

        /// <summary>
        /// True only when all six checks in PreRequisitesResult passed. The &amp;&amp; chain stops
        /// at the first check that failed.
        /// </summary>
        public bool PassedPreRequisitesCheck()
        {
            return preRequisitesResult.OSResult.Passed &&
                   preRequisitesResult.DotNetFrameworkResult.Passed &&
                   preRequisitesResult.IisResult.Passed &&
                   preRequisitesResult.AspResult.Passed &&
                   preRequisitesResult.DcsPreRequisites.Passed &&
                   preRequisitesResult.AppServerPreRequisites.Passed;
        }

        /// <summary>
        /// A new GUID string per GetInstance call. StoreDcsInstallSettings writes it to the local
        /// machine registry.
        /// </summary>
        public string InstallationGuid { get; set; }

        public string[] Drives => drives;

        public string FqHostName { get; set; }

        public bool UseSameCredential { get; set; }

        public ServiceAccountInstallProperties DataCollectionService => dataCollectionProperties;

        public ServiceAccountInstallProperties AppServerService => appServerProperties;

        public DatabaseInstallProperties DatabaseProperties => databaseProperties;

        public IisInstallProperties IisProperties => iisProperties;

        public InstallFolderProperties FolderProperties => folderProperties;

        public bool DoNotStoreProductMetrics { get; set; }

        public PreRequisitesResult PreRequisitesResult => preRequisitesResult;
        public InstallResult InstallResult => installResult;
        /// <summary>
        /// Kept as a string and set only by SetInstallProperties. It comes from stored settings or
        /// from the default seconds value.
        /// </summary>
        public string BeDbTimeout { get; private set; }

        // Adding 2 properties so that app server installer can use it
        public string DomainName { get; private set; }
        /// <summary>
        /// DomainName and UserName are taken once from the current user in GetInstance and are not
        /// changed later.
        /// </summary>
        public string UserName { get; private set; }

        public string DbOdbcDriver { get; set; }

        public bool UseVerboseLogsForMsiInstallers { get; set; }

        /// <summary>
        /// The constructor is private, so objects come only from GetInstance, which also fills the
        /// drives and user fields.
        /// </summary>
        private InstallProperties() { }

        /// <summary>
        /// Each call returns a new, separate object; no instance is cached.
        /// </summary>
        public static InstallProperties GetInstance()
        {
            InstallProperties properties = new InstallProperties
            {
                InstallOption = InstallOption.Both,
                UseSameCredential = true,
                InstallationGuid = Guid.NewGuid().ToString(),
            };

            // Drives are read once here, and InitializeFolderProperties relies on this snapshot.
            properties.drives = properties.GetDrives();
            // Starts with no database created. Other installer code is expected to change this
            // flag.
            properties.DatabaseProperties.CreatedDatabase = false;

            // Taken from the current user, so these show who runs the bootstrapper, not the
            // service account that is finally chosen.
            properties.DomainName = Utilities.GetUserDomainName();
            properties.UserName = Utilities.GetUserName();

            return properties;
        }

        //Get Drive Letter without the trailing :
        private string GetDriveLetter(string driveName)
        {
            // Blank names and names without a colon, or with a colon as the first character, all
            // give null.
            if (!string.IsNullOrWhiteSpace(driveName))
            {
                int index = driveName.IndexOf(':');
                if (index > 0)
                {
                    // Keeps the text before the first colon, so a drive named "C:\" gives "C".
                    return driveName.Substring(0, index);
                }
            }

            return null;
        }

        /// <summary>
        /// Collects only drives that are ready and of fixed type, so removable, network and
        /// not-ready drives are never offered as install targets.
        /// </summary>
        private string[] GetDrives()
        {
            List<string> driveLetters = null;
            var allDrives = DriveInfo.GetDrives();
            if (allDrives != null)
            {
                driveLetters = new List<string>();
                for (int intDrive = 0; intDrive < allDrives.Length; intDrive++)
                {
                    var currentDrive = allDrives[intDrive];
                    if (currentDrive != null && currentDrive.IsReady && currentDrive.DriveType == DriveType.Fixed)
                    {
                        driveLetters.Add(GetDriveLetter(currentDrive.Name));
                    }
                }

                // An empty list becomes null, so callers check for null instead of checking for
                // zero length.
                if (driveLetters.Count == 0)
                {
                    return null;
                }
            }

            return driveLetters.ToArray();
        }

        /// <summary>
        /// Returns the index of the first drive letter other than C, compared without regard to
        /// case. Examples: ["C","D"] gives 1, ["D","C"] gives 0, ["C"] gives 0 because a single
        /// drive is always used, and null or empty gives -1. When every entry is C, it falls back
        /// to 0.
        /// </summary>
        private int GetFirstNonC_DriveIndex(string[] driveLetters)
        {
            if (driveLetters != null && driveLetters.Length > 0)
            {
                if (driveLetters.Length == 1)
                {
                    return 0;
                }

                for (int intDrive = 0; intDrive < driveLetters.Length; intDrive++)
                {
                    if (string.Compare(driveLetters[intDrive], "C", true) != 0)
                    {
                        return intDrive;
                    }
                }

                return 0;
            }

            return -1;
        }

        /// <summary>
        /// Returns the first index that is not driveToSkip, so a second service can go on another
        /// drive. Example: ["C","D","E"] with skip 1 gives 0. A single drive gives 0 even when
        /// skipped, so both services share it. Null or empty gives -1.
        /// </summary>
        private int GetFirstDriveIndex(string[] driveLetters, int driveToSkip)
        {
            if (driveLetters != null && driveLetters.Length > 0)
            {
                if (driveLetters.Length == 1)
                {
                    return 0;
                }

                for (int intDrive = 0; intDrive < driveLetters.Length; intDrive++)
                {
                    if (intDrive != driveToSkip)
                    {
                        return intDrive;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Fills only folders that are still blank, so paths loaded from settings are kept.
        /// Example: drives ["C","D"] put data collection on D and the app server on C. Drives ["C"]
        /// put both on C. The drive letter is joined directly to the default folder constant.
        /// </summary>
        public void InitializeFolderProperties()
        {
            // This local hides the field of the same name and reads the snapshot through the
            // Drives property.
            string[] drives = this.Drives;
            // Drive other than C will be preferred
            int firstNonC_DriveIndex = GetFirstNonC_DriveIndex(drives);

            // Index for another drive, incase there are 2 or more drive and this drive is not used for DC install
            int secondDriveIndex = GetFirstDriveIndex(drives, firstNonC_DriveIndex);

            // An index of -1 means the drive list is null, and then the folder stays blank.
            if (string.IsNullOrWhiteSpace(this.FolderProperties.DataCollection) && firstNonC_DriveIndex != -1)
            {
                this.FolderProperties.DataCollection = $"{drives[firstNonC_DriveIndex]}{InstallerConstants.DataCollectionDefaultFolder}";
            }

            if (string.IsNullOrWhiteSpace(this.FolderProperties.AppServer) && secondDriveIndex != -1)
            {
                this.FolderProperties.AppServer = $"{drives[secondDriveIndex]}{InstallerConstants.AppServerDefaultFolder}";
            }
        }

        //This is the normal method and we already pick most fo the settings from registry.
        private bool SetServiceAccountSettings(
            ServiceAccountInstallProperties serviceAccountInstallProperties,
            bool serviceAccountSelected,
            string domainName,
            string domainUser,
            string domainPassword,
            bool isRdcMode,
            string restUrl,
            string rdcSecret
            )
        {
            // A null target is refused with false. Every caller below ignores the returned value.
            if (serviceAccountInstallProperties == null)
            {
                return false;
            }

            serviceAccountInstallProperties.DomainAccountSelected = serviceAccountSelected;
            serviceAccountInstallProperties.DomainName = domainName;
            serviceAccountInstallProperties.UserName = domainUser;
            // The plain password and its encrypted copy are stored side by side. The encrypted
            // copy is what UpdateDataCollectionSettings and UpdateAppServerSettings write back to
            // the settings.
            serviceAccountInstallProperties.Password = domainPassword;
            serviceAccountInstallProperties.EncryptedPassword = DbCustomAction.CustomActionHelper.Encrypt(domainPassword);
            serviceAccountInstallProperties.IsRdcMode = isRdcMode;
            serviceAccountInstallProperties.RestUrl = restUrl;
            serviceAccountInstallProperties.RdcSecret = rdcSecret;
            // The RDC secret has its own encryption helper, separate from the one used for the
            // password.
            serviceAccountInstallProperties.RdcEncryptedSecret = DbCustomAction.CustomActionHelper.EncryptRdcSecret(rdcSecret);
            
            return true;
        }


        /// <summary>
        /// Fills one account bundle from the built-in defaults of the chosen installer. The RDC
        /// mode, URL and secret always come from the data collection defaults, even for the app
        /// server bundle.
        /// </summary>
        private bool SetServiceAccountSettingsWithDefault(ServiceAccountInstallProperties serviceAccountInstallProperties, bool isDataCollectionInstall)
        {
            string serviceLoginRadio = isDataCollectionInstall ? DataCollectionInstallerDefault.ServiceLoginRadio : AppServerInstallerDefault.ServiceLoginRadio;
            // Domain account is chosen unless the login value is exactly "1". Example: "1" gives
            // false, while "0", "2" or blank give true.
            bool useDomainAccount = !(!string.IsNullOrWhiteSpace(serviceLoginRadio) && string.Compare(serviceLoginRadio, "1") == 0); // Local System is the default


            // The domain and user come from the current user. Only the password comes from the
            // defaults.
            return SetServiceAccountSettings(
                serviceAccountInstallProperties,
                useDomainAccount,
                Utilities.GetUserDomainName(),
                Utilities.GetUserName(),
                isDataCollectionInstall ? DataCollectionInstallerDefault.DomainUserPassword : AppServerInstallerDefault.DomainUserPassword,
                DataCollectionInstallerDefault.IsRdcMode,//Default settings
                DataCollectionInstallerDefault.RestUrl,
                DataCollectionInstallerDefault.RdcSecret);
        }

        //Update properties based on DCS settings with AppServer being the same
        private bool UpdatePropertiesBasedOnDcs(DataCollectionInstallSettings dataCollectionInstallSettings, AppServerInstallSettings appServerInstallSettings)
        {
            // Without data collection settings there is nothing to base the update on, so the
            // method returns false and changes nothing.
            if (dataCollectionInstallSettings == null)
            {
                return false;
            }

            // Same rule as the other login values: only the value "1" turns off the domain
            // account. This value is used below to derive the SQL authentication flag.
            bool useDomainAccount = !(!string.IsNullOrWhiteSpace(dataCollectionInstallSettings.ServiceLoginRadio) && string.Compare(dataCollectionInstallSettings.ServiceLoginRadio, "1") == 0);

            //AppServer is same account for installer

            int httpUiPort;
            // A port that cannot be parsed falls back to its default. Example: "8080" gives 8080,
            // while "abc" or null give the AppServerInstallerDefault value.
            int dataMoverPort;
            int selrifenPort;
            if (appServerInstallSettings != null)
            {
                if (!Int32.TryParse(appServerInstallSettings.HttpUiPort, out httpUiPort))
                {
                    httpUiPort = AppServerInstallerDefault.HttpUiPort;
                }
                if (!Int32.TryParse(appServerInstallSettings.DataMoverApiPort, out dataMoverPort))
                {
                    dataMoverPort = AppServerInstallerDefault.DataMoverApiPort;
                }
                if (!Int32.TryParse(appServerInstallSettings.SelrifenApiPort, out selrifenPort))
                {
                    selrifenPort = AppServerInstallerDefault.SelrifenApiPort;
                }
            }
            else
            {
                httpUiPort = AppServerInstallerDefault.HttpUiPort;
                dataMoverPort = AppServerInstallerDefault.DataMoverApiPort;
                selrifenPort = AppServerInstallerDefault.SelrifenApiPort;
            }


            // The data collection account comes from the DCS settings. Blank fields, including a
            // blank decrypted password, fall back to the current user or the defaults. RDC mode is
            // on only when RdcMode is exactly "1".
            SetServiceAccountSettings(
                           DataCollectionService,
                           !(!string.IsNullOrWhiteSpace(dataCollectionInstallSettings.ServiceLoginRadio) && string.Compare(dataCollectionInstallSettings.ServiceLoginRadio, "1") == 0),
                       IfNullString(dataCollectionInstallSettings.DomainName, Utilities.GetUserDomainName()),
                           IfNullString(dataCollectionInstallSettings.DomainUserName, Utilities.GetUserName()),
                           IfNullString(DbCustomAction.CustomActionHelper.Decrypt(dataCollectionInstallSettings.DomainUserPassword), DataCollectionInstallerDefault.DomainUserPassword),
                           IfNullString(dataCollectionInstallSettings.RdcMode, "") == "1", IfNullString(dataCollectionInstallSettings.RestUrl, ""), IfNullString(DbCustomAction.CustomActionHelper.DecryptRdcSecret(dataCollectionInstallSettings.RdcSecret), ""));

            // When app server settings exist, the app server account uses its own login, user and
            // password. Its RDC mode and URL come from defaults, and its RDC secret comes from the
            // DCS settings. Otherwise the app server account copies the data collection account.
            if (appServerInstallSettings != null)
            {
                SetServiceAccountSettings(
                    AppServerService,
                    !(!string.IsNullOrWhiteSpace(appServerInstallSettings.ServiceLoginRadio) && string.Compare(appServerInstallSettings.ServiceLoginRadio, "1") == 0),
                    IfNullString(appServerInstallSettings.DomainName, Utilities.GetUserDomainName()),
                    IfNullString(appServerInstallSettings.DomainUserName, Utilities.GetUserName()),
                    IfNullString(DbCustomAction.CustomActionHelper.Decrypt(appServerInstallSettings.DomainUserPassword), AppServerInstallerDefault.DomainUserPassword),
                    DataCollectionInstallerDefault.IsRdcMode, DataCollectionInstallerDefault.RestUrl, IfNullString(DbCustomAction.CustomActionHelper.DecryptRdcSecret(dataCollectionInstallSettings.RdcSecret), ""));
            }
            else
            {
                SetServiceAccountSettings(
                            AppServerService,
                            !(!string.IsNullOrWhiteSpace(dataCollectionInstallSettings.ServiceLoginRadio) && string.Compare(dataCollectionInstallSettings.ServiceLoginRadio, "1") == 0),
                            IfNullString(dataCollectionInstallSettings.DomainName, Utilities.GetUserDomainName()),
                            IfNullString(dataCollectionInstallSettings.DomainUserName, Utilities.GetUserName()),
                            IfNullString(DbCustomAction.CustomActionHelper.Decrypt(dataCollectionInstallSettings.DomainUserPassword), DataCollectionInstallerDefault.DomainUserPassword),
                             IfNullString(dataCollectionInstallSettings.RdcMode, "") == "1", IfNullString(dataCollectionInstallSettings.RestUrl, ""), IfNullString(DbCustomAction.CustomActionHelper.DecryptRdcSecret(dataCollectionInstallSettings.RdcSecret), ""));

            }


            // DbAuth is read first. If the helper gives no value, the older SqlServerAuth flag
            // decides: "1" means SQL Server authentication, and anything else means Windows
            // authentication.
            AuthenticationType? dbAuthType = DbAuthTypeHelper.GetAuthenticationType(dataCollectionInstallSettings.DbAuth);
            if (!dbAuthType.HasValue)
            {
                dbAuthType = dataCollectionInstallSettings.SqlServerAuth == "1" ? AuthenticationType.SqlServerAuth : AuthenticationType.WindowsAuth;
            }

            AccountType accountType = DbAuthTypeHelper.GetAccountType(dataCollectionInstallSettings.DbAccountType);
            string fqHostName = Utilities.GetFqHostName();
            bool serviceAccountSelected = !(!string.IsNullOrWhiteSpace(dataCollectionInstallSettings.ServiceLoginRadio) && string.Compare(dataCollectionInstallSettings.ServiceLoginRadio, "1") == 0);
            string domainName = IfNullString(dataCollectionInstallSettings.DomainName, Utilities.GetUserDomainName());
            string domainUser = IfNullString(dataCollectionInstallSettings.DomainUserName, Utilities.GetUserName());
            string domainPassword = IfNullString(DbCustomAction.CustomActionHelper.Decrypt(dataCollectionInstallSettings.DomainUserPassword),
                DataCollectionInstallerDefault.DomainUserPassword);

            AuthenticationType validDbAuthType = dbAuthType.Value;
            AccountType validAccountType = accountType;
            // False only when a domain account is used and SqlServerAuth is not "1". Example:
            // login "1" gives true whatever SqlServerAuth is, and login "0" with SqlServerAuth
            // blank gives false. SetInstallProperties stores the inverse as IsWindowAuth.
            bool sqlServerAuth = useDomainAccount && (string.IsNullOrWhiteSpace(dataCollectionInstallSettings.SqlServerAuth) || string.Compare(dataCollectionInstallSettings.SqlServerAuth, "1") != 0) ?
                false : true;

            // Product metrics are passed as false here. BeDbTimeoutSec and DbOdbcDriver are passed
            // without a blank fallback, while the app server path below does apply one.
            SetInstallProperties(
                fqHostName,
                serviceAccountSelected,
                domainName,
                domainUser,
                domainPassword,
                validDbAuthType,
                validAccountType,
                sqlServerAuth,
                IfNullString(dataCollectionInstallSettings.SqlServer, Utilities.GetFqHostName()),
                IfNullString(dataCollectionInstallSettings.SqlInstance, DataCollectionInstallerDefault.SqlInstance),
                IfNullString(dataCollectionInstallSettings.SqlDatabase, DataCollectionInstallerDefault.SqlDatabase),
                IfNullString(dataCollectionInstallSettings.SqlUser, DataCollectionInstallerDefault.SqlUser),
                IfNullString(DbCustomAction.CustomActionHelper.Decrypt(dataCollectionInstallSettings.SqlPassword), DataCollectionInstallerDefault.SqlPassword),
                httpUiPort,
                dataMoverPort,
                GetSiteOption(appServerInstallSettings != null ? appServerInstallSettings.HttpRadio : AppServerInstallerDefault.HttpRadio),
                appServerInstallSettings != null ? IfNullString(appServerInstallSettings.HttpVirtualDirectory, string.Empty) : AppServerInstallerDefault.HttpVirtualDirectory,
                IfNullString(dataCollectionInstallSettings.InstallDirectory, string.Empty),
                appServerInstallSettings != null ? IfNullString(appServerInstallSettings.InstallDirectory, string.Empty) : string.Empty,
                false,
                dataCollectionInstallSettings.BeDbTimeoutSec,
                dataCollectionInstallSettings.DbOdbcDriver,
               selrifenPort);


            return true;
        }

        //Update properties based on AppServer settings with DCS also being the same
        private bool UpdatePropertiesBasedOnAppServer(AppServerInstallSettings appServerInstallSettings, DataCollectionInstallSettings dataCollectionInstallSettings)
        {
            // Without app server settings the method returns false and leaves every property as it
            // was.
            if (appServerInstallSettings == null)
            {
                return false;
            }

            bool useDomainAccount = !(!string.IsNullOrWhiteSpace(appServerInstallSettings.ServiceLoginRadio) && string.Compare(appServerInstallSettings.ServiceLoginRadio, "1") == 0);

            int httpUiPort;
            if (!Int32.TryParse(appServerInstallSettings.HttpUiPort, out httpUiPort))
            {
                httpUiPort = AppServerInstallerDefault.HttpUiPort;
            }

            int dataMoverPort;
            if (!Int32.TryParse(appServerInstallSettings.DataMoverApiPort, out dataMoverPort))
            {
                dataMoverPort = AppServerInstallerDefault.DataMoverApiPort;
            }
            int selrifenPort;
            if (!Int32.TryParse(appServerInstallSettings.SelrifenApiPort, out selrifenPort))
            {
                selrifenPort = AppServerInstallerDefault.SelrifenApiPort;
            }
            // True unless ProductMetricsOptIn is exactly "0". It is inverted again below, so
            // DoNotStoreProductMetrics ends up true only for "0". Example: "0" gives true, while
            // "1" or blank give false.
            bool doNotStoreProductMetrics = !(!string.IsNullOrWhiteSpace(appServerInstallSettings.ProductMetricsOptIn) && string.Compare(appServerInstallSettings.ProductMetricsOptIn, "0") == 0);

            // Decrypted once and shared by all three account calls below. Without DCS settings, or
            // with a blank decryption result, it is an empty string.
            string dcsRdcSecret = dataCollectionInstallSettings != null ? IfNullString(DbCustomAction.CustomActionHelper.DecryptRdcSecret(dataCollectionInstallSettings.RdcSecret), "") : "";

            //DCS Installer is same Account for AppServer

            if (dataCollectionInstallSettings != null)
            {
                // With DCS settings, the data collection account gets its own login, credentials,
                // RDC mode and URL.
                SetServiceAccountSettings(
                   DataCollectionService,
                   !(!string.IsNullOrWhiteSpace(dataCollectionInstallSettings.ServiceLoginRadio) && string.Compare(dataCollectionInstallSettings.ServiceLoginRadio, "1") == 0),
                    IfNullString(dataCollectionInstallSettings.DomainName, Utilities.GetUserDomainName()),
                    IfNullString(dataCollectionInstallSettings.DomainUserName, Utilities.GetUserName()),
                    IfNullString(DbCustomAction.CustomActionHelper.Decrypt(dataCollectionInstallSettings.DomainUserPassword), DataCollectionInstallerDefault.DomainUserPassword),
                     IfNullString(dataCollectionInstallSettings.RdcMode, "") == "1", IfNullString(dataCollectionInstallSettings.RestUrl, ""), dcsRdcSecret);

            }
            else
            {
                // Without DCS settings, the data collection account copies the app server login
                // and credentials, with default RDC mode and URL.
                SetServiceAccountSettings(
                  DataCollectionService,
                  !(!string.IsNullOrWhiteSpace(appServerInstallSettings.ServiceLoginRadio) && string.Compare(appServerInstallSettings.ServiceLoginRadio, "1") == 0),
                   IfNullString(appServerInstallSettings.DomainName, Utilities.GetUserDomainName()),
                   IfNullString(appServerInstallSettings.DomainUserName, Utilities.GetUserName()),
                   IfNullString(DbCustomAction.CustomActionHelper.Decrypt(appServerInstallSettings.DomainUserPassword), AppServerInstallerDefault.DomainUserPassword),
                    DataCollectionInstallerDefault.IsRdcMode, DataCollectionInstallerDefault.RestUrl, dcsRdcSecret);
            }

            SetServiceAccountSettings(
                AppServerService,
                !(!string.IsNullOrWhiteSpace(appServerInstallSettings.ServiceLoginRadio) && string.Compare(appServerInstallSettings.ServiceLoginRadio, "1") == 0),
                IfNullString(appServerInstallSettings.DomainName, Utilities.GetUserDomainName()),
                IfNullString(appServerInstallSettings.DomainUserName, Utilities.GetUserName()),
                IfNullString(DbCustomAction.CustomActionHelper.Decrypt(appServerInstallSettings.DomainUserPassword), AppServerInstallerDefault.DomainUserPassword),
                 DataCollectionInstallerDefault.IsRdcMode, DataCollectionInstallerDefault.RestUrl, dcsRdcSecret);

            // The same fallback as in the DCS path: DbAuth first, then the SqlServerAuth flag "1"
            // versus anything else.
            AuthenticationType? dbAuthType = DbAuthTypeHelper.GetAuthenticationType(appServerInstallSettings.DbAuth);
            if (!dbAuthType.HasValue)
            {
                dbAuthType = appServerInstallSettings.SqlServerAuth == "1" ? AuthenticationType.SqlServerAuth : AuthenticationType.WindowsAuth;
            }

            AccountType accountType = DbAuthTypeHelper.GetAccountType(appServerInstallSettings.DbAccountType);
            string fqHostName = Utilities.GetFqHostName();
            bool serviceAccountSelected = !(!string.IsNullOrWhiteSpace(appServerInstallSettings.ServiceLoginRadio) && string.Compare(appServerInstallSettings.ServiceLoginRadio, "1") == 0);
            string domainName = IfNullString(appServerInstallSettings.DomainName, Utilities.GetUserDomainName());
            string domainUser = IfNullString(appServerInstallSettings.DomainUserName, Utilities.GetUserName());
            string domainPassword = IfNullString(DbCustomAction.CustomActionHelper.Decrypt(appServerInstallSettings.DomainUserPassword), AppServerInstallerDefault.DomainUserPassword);

            AuthenticationType validDbAuthType = dbAuthType.Value;
            AccountType validAccountType = accountType;
            // Same rule as in the DCS path, but based on the app server login and SqlServerAuth
            // values.
            bool sqlServerAuth = useDomainAccount && (string.IsNullOrWhiteSpace(appServerInstallSettings.SqlServerAuth) || string.Compare(appServerInstallSettings.SqlServerAuth, "1") != 0) ?
                false : true;
            string sqlServerName = IfNullString(appServerInstallSettings.SqlServer, Utilities.GetFqHostName());
            string sqlInstance = IfNullString(appServerInstallSettings.SqlInstance, AppServerInstallerDefault.SqlInstance);
            string databaseName = IfNullString(appServerInstallSettings.SqlDatabase, AppServerInstallerDefault.SqlDatabase);
            string sqlUser = IfNullString(appServerInstallSettings.SqlUser, AppServerInstallerDefault.SqlUser);
            string sqlPassword = IfNullString(DbCustomAction.CustomActionHelper.Decrypt(appServerInstallSettings.SqlPassword), AppServerInstallerDefault.SqlPassword);
            int iisPort = httpUiPort;
            int apiPort = dataMoverPort;
            IisSiteOption siteOption = GetSiteOption(appServerInstallSettings.HttpRadio);
            string virtualDirectory = IfNullString(appServerInstallSettings.HttpVirtualDirectory, string.Empty);
            string dataCollectionInstallFolder = dataCollectionInstallSettings != null ? IfNullString(dataCollectionInstallSettings.InstallDirectory, string.Empty) : string.Empty;
            string appServerInstallFolder = IfNullString(appServerInstallSettings.InstallDirectory, string.Empty);
            // Undoes the inversion above. This is the value that SetInstallProperties stores.
            bool doNotStoreProductMetricsResult = !doNotStoreProductMetrics;
            // Without DCS settings, or with a blank timeout, the default seconds value is used as
            // text.
            string btDbTimeout = dataCollectionInstallSettings == null ? DataCollectionInstallerDefault.BeDbTimeoutSeconds.ToString() : IfNullString(dataCollectionInstallSettings.BeDbTimeoutSec, DataCollectionInstallerDefault.BeDbTimeoutSeconds.ToString());



            SetInstallProperties(
                fqHostName,
                serviceAccountSelected,
                domainName,
                domainUser,
                domainPassword,
                validDbAuthType,
                validAccountType,
                sqlServerAuth,
                sqlServerName,
                sqlInstance,
                databaseName,
                sqlUser,
                sqlPassword,
                iisPort,
                apiPort,
                siteOption,
                virtualDirectory,
                dataCollectionInstallFolder,
                appServerInstallFolder,
                doNotStoreProductMetricsResult,
                btDbTimeout,
                dataCollectionInstallSettings != null ? IfNullString(dataCollectionInstallSettings.DbOdbcDriver, string.Empty) : DataCollectionInstallerDefault.DbOdbcDriver,
                selrifenPort);

            return true;
        }

        /// <summary>
        /// Matching ignores surrounding whitespace and case. Example: " HTTPS " gives Https,
        /// "port80" gives VirtualDirectory, and blank or any other text gives Default.
        /// </summary>
        private IisSiteOption GetSiteOption(string selectionString)
        {
            if (string.IsNullOrWhiteSpace(selectionString))
            {
                return IisSiteOption.Default;
            }

            selectionString = selectionString.Trim().ToLower();
            switch (selectionString)
            {
                case "https":
                    return IisSiteOption.Https;

                case "port80":
                    return IisSiteOption.VirtualDirectory;

                default:
                    return IisSiteOption.Default;
            }
        }

        /// <summary>
        /// The inverse of GetSiteOption, so a stored value reads back as the same option. Example:
        /// VirtualDirectory gives "port80", which GetSiteOption turns back into VirtualDirectory.
        /// </summary>
        private string GetHttpRadioString(IisSiteOption iisSiteOption)
        {
            switch (iisSiteOption)
            {
                case IisSiteOption.Default:
                    return "default";

                case IisSiteOption.Https:
                    return "https";

                case IisSiteOption.VirtualDirectory:
                    return "port80";

                default:
                    return "default";
            }
        }

        //This is the fall back method: Only when some properties were not found in registry.
        private bool SetInputBasedOnDefaultSettings(bool isDataCollectionInstall)
        {
            string serviceLoginRadio = isDataCollectionInstall ? DataCollectionInstallerDefault.ServiceLoginRadio : AppServerInstallerDefault.ServiceLoginRadio;
            bool useDomainAccount = !(!string.IsNullOrWhiteSpace(serviceLoginRadio) && string.Compare(serviceLoginRadio, "1") == 0); // Local System is the default
            // The SQL authentication value comes from the same installer defaults as the login
            // value, so the rule below sees a matching pair.
            string sqlSeverAuthValue = isDataCollectionInstall ? DataCollectionInstallerDefault.SqlServerAuth : AppServerInstallerDefault.SqlServerAuth;

            SetServiceAccountSettingsWithDefault(DataCollectionService, true);
            SetServiceAccountSettingsWithDefault(AppServerService, false);

            AuthenticationType? dbAuthType = DbAuthTypeHelper.GetAuthenticationType(isDataCollectionInstall ? DataCollectionInstallerDefault.DbAuthenticationType : AppServerInstallerDefault.DbAuthenticationType);
            if (!dbAuthType.HasValue)
            {
                dbAuthType = sqlSeverAuthValue == "1" ? AuthenticationType.SqlServerAuth : AuthenticationType.WindowsAuth;
            }

            AccountType accountType = DbAuthTypeHelper.GetAccountType(isDataCollectionInstall ? DataCollectionInstallerDefault.DbAccountType : AppServerInstallerDefault.DbAccountType);
            string fqHostName = Utilities.GetFqHostName();
            bool serviceAccountSelected = useDomainAccount;
            string domainName = Utilities.GetUserDomainName();
            string domainUser = Utilities.GetUserName();
            string domainPassword = isDataCollectionInstall ? DataCollectionInstallerDefault.DomainUserPassword : AppServerInstallerDefault.DomainUserPassword;
            AuthenticationType validDbAuthType = dbAuthType.Value;
            AccountType validAccountType = accountType;
            bool sqlServerAuth = useDomainAccount && (string.IsNullOrWhiteSpace(sqlSeverAuthValue) || string.Compare(sqlSeverAuthValue, "1") != 0) ? false : true;
            string sqlServerName = Utilities.GetFqHostName();
            string sqlInstance = isDataCollectionInstall ? DataCollectionInstallerDefault.SqlInstance : AppServerInstallerDefault.SqlInstance;
            string databaseName = isDataCollectionInstall ? DataCollectionInstallerDefault.SqlDatabase : AppServerInstallerDefault.SqlDatabase;
            string sqlUser = isDataCollectionInstall ? DataCollectionInstallerDefault.SqlUser : AppServerInstallerDefault.SqlUser;
            string sqlPassword = isDataCollectionInstall ? DataCollectionInstallerDefault.SqlPassword : AppServerInstallerDefault.SqlPassword;
            // IIS ports, site option and virtual directory always come from the app server
            // defaults, because only the app server uses IIS here.
            int iisPort = AppServerInstallerDefault.HttpUiPort;
            int apiPort = AppServerInstallerDefault.DataMoverApiPort;

            IisSiteOption siteOption = GetSiteOption(AppServerInstallerDefault.HttpRadio);
            string virtualDirectory = AppServerInstallerDefault.HttpVirtualDirectory;
            // Folders are left empty so that InitializeFolderProperties, which runs after this,
            // puts them on the preferred drives.
            string dataCollectionInstallFolder = string.Empty;
            string appServerInstallFolder = string.Empty;
            bool doNotStoreProductMetrics = false;
            string btDbTimeout = DataCollectionInstallerDefault.BeDbTimeoutSeconds.ToString();

            SetInstallProperties(
                fqHostName,
                serviceAccountSelected,
                domainName,
                domainUser,
                domainPassword,
                validDbAuthType,
                validAccountType,
                sqlServerAuth,
                sqlServerName,
                sqlInstance,
                databaseName,
                sqlUser,
                sqlPassword,
                iisPort,
                apiPort,
                siteOption,
                virtualDirectory,
                dataCollectionInstallFolder,
                appServerInstallFolder,
                doNotStoreProductMetrics,
                btDbTimeout,
                DataCollectionInstallerDefault.DbOdbcDriver,
                AppServerInstallerDefault.SelrifenApiPort);


            return true;
        }

        /// <summary>
        /// Whitespace counts as missing too. Example: " " with default "x" gives "x". Without a
        /// second argument the fallback is an empty string.
        /// </summary>
        private string IfNullString(string stringValue, string defaultValue = "")
        {
            return string.IsNullOrWhiteSpace(stringValue) ? defaultValue : stringValue;
        }

        /// <summary>
        /// The single place that writes the common, database, IIS and folder values. The three
        /// Update and Set paths above all end here. It always returns true, and every caller
        /// ignores the result.
        /// </summary>
        private bool SetInstallProperties(
            string fqHostName,
            bool serviceAccountSelected,
            string domainName,
            string domainUser,
            string domainPassword,
            AuthenticationType dbAuthenticationType,
            AccountType dbAccountType,
            bool sqlServerAuth,
            string sqlServerName,
            string sqlInstance,
            string databaseName,
            string sqlUser,
            string sqlPassword,
            int httpPort,
            int DataMoverApiPort,
            IisSiteOption siteOption,
            string virtualDirectory,
            string dataCollectionInstallFolder,
            string appServerInstallFolder,
            bool doNotStoreProductMetrics,
            string beDbTimeout,
            string dbOdbcDriver,
            int selrifenApiPort)
        {
            // Setting common properties
            FqHostName = fqHostName;

            // Set Database Properties
            DatabaseProperties.DbAuthentication = dbAuthenticationType;
            // The database connection reuses the domain account given here, stored in its own
            // ServiceAccount along with an encrypted copy of the password.
            DatabaseProperties.DbAccountType = dbAccountType;
            // Stored as the inverse of sqlServerAuth. Example: sqlServerAuth true gives
            // IsWindowAuth false.
            DatabaseProperties.IsWindowAuth = !sqlServerAuth;
            DatabaseProperties.ServiceAccount.DomainName = domainName;
            DatabaseProperties.ServiceAccount.UserName = domainUser;
            DatabaseProperties.ServiceAccount.Password = domainPassword;
            DatabaseProperties.ServiceAccount.EncryptedPassword = DbCustomAction.CustomActionHelper.Encrypt(domainPassword);
            DatabaseProperties.SqlServerName = sqlServerName;
            DatabaseProperties.SqlInstance = sqlInstance;
            DatabaseProperties.DatabaseName = databaseName;
            DatabaseProperties.SqlUserName = sqlUser;
            DatabaseProperties.SqlPassword = sqlPassword;
            // The SQL password is kept both plain and encrypted. The plain one goes to
            // GetDatabaseConnectionSettings, and the encrypted one is written back to the
            // settings.
            DatabaseProperties.EncryptedSqlPassword = DbCustomAction.CustomActionHelper.Encrypt(sqlPassword);

            // Set IIS Properties
            IisProperties.HttpPort = httpPort;
            IisProperties.DataMoverApiPort = DataMoverApiPort;
            IisProperties.SelrifenApiPort = selrifenApiPort;
            IisProperties.SiteOption = siteOption;
            IisProperties.VirtualDirectory = virtualDirectory;
            // Setting Install folder properties
            FolderProperties.DataCollection = dataCollectionInstallFolder;
            // Folders are overwritten here even with empty strings. The blank check in
            // InitializeFolderProperties only helps because it runs after this.
            FolderProperties.AppServer = appServerInstallFolder;
            DoNotStoreProductMetrics = doNotStoreProductMetrics;
            BeDbTimeout = beDbTimeout;
            DbOdbcDriver = dbOdbcDriver;
            return true;
        }

        /// <summary>
        /// Entry point after GetInstance. Both and DataCollectorOnly prefer the data collection
        /// settings, and any other option prefers the app server settings. The other settings
        /// object is used when the preferred one is null, and defaults are used when both are null.
        /// The method always returns true, and results from the chosen path are not checked.
        /// </summary>
        public bool InitializeInstallProperties(
            InstallOption installOption,
            DbCustomAction.DataCollectionInstallSettings dataCollectionInstallSettings,
            DbCustomAction.AppServerInstallSettings appServerInstallSettings)
        {
            if (installOption == InstallOption.Both || installOption == InstallOption.DataCollectorOnly)
            {
                if (dataCollectionInstallSettings != null)
                {
                    UpdatePropertiesBasedOnDcs(dataCollectionInstallSettings, appServerInstallSettings);
                }
                else if (appServerInstallSettings != null)
                {
                    UpdatePropertiesBasedOnAppServer(appServerInstallSettings, dataCollectionInstallSettings);
                }
                else
                {
                    SetInputBasedOnDefaultSettings(true);
                }
            }
            else
            {
                if (appServerInstallSettings != null)
                {
                    UpdatePropertiesBasedOnAppServer(appServerInstallSettings, dataCollectionInstallSettings);
                }
                else if (dataCollectionInstallSettings != null)
                {
                    UpdatePropertiesBasedOnDcs(dataCollectionInstallSettings, appServerInstallSettings);
                }
                else
                {
                    SetInputBasedOnDefaultSettings(false);
                }
            }

            // Must come after the chosen path, because that path may have reset the folders to
            // empty strings.
            this.InitializeFolderProperties();

            return true;
        }

        /// <summary>
        /// Built from the plain passwords in DatabaseProperties. It gives meaningful values only
        /// after InitializeInstallProperties has filled that group.
        /// </summary>
        public DbCustomAction.DbUtils.DatabaseConnectionSettings GetDatabaseConnectionSettings()
        {
            return DbCustomAction.DbUtils.DatabaseConnectionSettings.GetInstance(
                this.DatabaseProperties.DbAuthentication,
                this.DatabaseProperties.DbAccountType,
                this.DatabaseProperties.SqlServerName,
                this.DatabaseProperties.SqlInstance,
                this.DatabaseProperties.DatabaseName,
                this.DatabaseProperties.ServiceAccount.DomainName,
                this.DatabaseProperties.ServiceAccount.UserName,
                this.DatabaseProperties.ServiceAccount.Password,
                this.DatabaseProperties.SqlUserName,
                this.DatabaseProperties.SqlPassword);
        }

        //Update DataCollection install settings for storing into registry
        private void UpdateDataCollectionSettings(DataCollectionInstallSettings dataCollectionInstallSettings)
        {
            if (dataCollectionInstallSettings == null)
            {
                return;
            }

            dataCollectionInstallSettings.InstallDirectory = this.FolderProperties.DataCollection;
            // "0" for a domain account and "1" for local system. Both read back as the right
            // choice because only "1" means local system.
            dataCollectionInstallSettings.ServiceLoginRadio = DataCollectionService.DomainAccountSelected ? "0" : "1";
            // A domain account is written as domain and user joined by a backslash. Example:
            // domain "CORP" and user "svc" give "CORP\svc". Otherwise the local system constant is
            // written.
            dataCollectionInstallSettings.ServiceAccount = DataCollectionService.DomainAccountSelected ?
                $"{DataCollectionService.DomainName}\\{DataCollectionService.UserName}" : DbCustomAction.Constants.LocalSystem;

            dataCollectionInstallSettings.DomainName = DataCollectionService.DomainName;
            dataCollectionInstallSettings.DomainUserName = DataCollectionService.UserName;
            dataCollectionInstallSettings.DomainUserPassword = DataCollectionService.EncryptedPassword;

            dataCollectionInstallSettings.DbAuth = ((int)this.DatabaseProperties.DbAuthentication).ToString();
            dataCollectionInstallSettings.DbAccountType = ((int)this.DatabaseProperties.DbAccountType).ToString();
            // This flag is derived from the authentication enum through IsIntegratedDbAuth, not
            // from IsWindowAuth, so both stored forms agree with DbAuth.
            dataCollectionInstallSettings.SqlServerAuth = DbAuthTypeHelper.IsIntegratedDbAuth(this.DatabaseProperties.DbAuthentication) ? "0" : "1";
            dataCollectionInstallSettings.SqlServer = this.DatabaseProperties.SqlServerName;
            dataCollectionInstallSettings.SqlInstance = this.DatabaseProperties.SqlInstance;
            dataCollectionInstallSettings.SqlDatabase = this.DatabaseProperties.DatabaseName;
            dataCollectionInstallSettings.SqlUser = this.DatabaseProperties.SqlUserName;
            dataCollectionInstallSettings.SqlPassword = this.DatabaseProperties.EncryptedSqlPassword;

            dataCollectionInstallSettings.BeDbTimeoutSec = this.BeDbTimeout;

            dataCollectionInstallSettings.DbOdbcDriver = this.DbOdbcDriver;
            dataCollectionInstallSettings.RdcMode = this.DataCollectionService.IsRdcMode ? "1" : "0";
            dataCollectionInstallSettings.RestUrl = this.DataCollectionService.RestUrl;
            dataCollectionInstallSettings.RdcSecret = this.DataCollectionService.RdcEncryptedSecret;

            // The installer service fields copy the data collection account: the same REST URL,
            // user, domain and encrypted password.
            dataCollectionInstallSettings.IsInstallInstallerService = DataCollectionService.IsInstallInstallerService ? "1" : "0";
            dataCollectionInstallSettings.InstallerServiceRestUrl = DataCollectionService.RestUrl;
            dataCollectionInstallSettings.InstallerServiceUserName = DataCollectionService.UserName;

            dataCollectionInstallSettings.InstallerServiceDomainName = DataCollectionService.DomainName;
            dataCollectionInstallSettings.InstallerServicePassword = DataCollectionService.EncryptedPassword;

            // Taken from FolderProperties.RDCFileUpload, which no method in this class sets.
            dataCollectionInstallSettings.RDCFileUploadPath = this.FolderProperties.RDCFileUpload;
        }

        //Saves DataCollection install settings to registry
        public void StoreDcsInstallSettings(DataCollectionInstallSettings dataCollectionInstallSettings)
        {
            if (dataCollectionInstallSettings == null)
            {
                return;
            }

            this.UpdateDataCollectionSettings(dataCollectionInstallSettings);
            string errorMessage;

            // A failed save is only logged, and only when a message came back. The steps below
            // still run.
            if (!DbCustomAction.InstallationSettings.SaveDcsLlcInstallSettingToRegistry(dataCollectionInstallSettings, out errorMessage))
            {
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    InstallerProcess.WriteToInstallerLog($"Error while saving install settings to registry: {errorMessage}");
                }
            }

            // RDC mode is read from the registry, and this reflects the save above when that save
            // succeeded.
            bool IsRDCMode = DbCustomAction.InstallationSettings.GetDataCollectionInstallSettingsFromRegistry().RdcMode == "1";

            // The installation GUID and host name are written to the local machine registry
            // whatever the save result was.
            DbCustomAction.RegistryHelper.SetLocalMachineRegistryValue(DbCustomAction.DalneNoRegistryKey.InstallGuidRegKey, this.InstallationGuid);
            DbCustomAction.RegistryHelper.SetLocalMachineRegistryValue(DbCustomAction.DalneNoRegistryKey.LocalHostRegKey, this.FqHostName);

            //Grant Full Access on this folder to IIS_IUSRS in the non-RDC mode
            if (!IsRDCMode)
            {
                // Not wrapped in try/catch, unlike the snapshot grant below, so an exception here
                // leaves this method.
                Common.Utils.GrantFolderFullPermissionToIIS_IUSRS(dataCollectionInstallSettings.RDCFileUploadPath);
            }

            //Grant Fullaccess once rdcfileupload and snapshotpaths are configured.
            DbCustomAction.DbUtils.DbHelper dbHelper = DbCustomAction.DbUtils.DbHelper.GetInstance(DbCustomAction.InstallationSettings.GetDatabaseConnectionSettings(DbCustomAction.InstallationSettings.GetDataCollectionInstallSettingsFromRegistry()), IsRDCMode, out errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                InstallerProcess.WriteToInstallerLog($"Error while getting DbHelper instance: {errorMessage}");

            }

            if (!IsRDCMode && dbHelper != null)
            {
                // Looks up the snapshot directory configured for this host. The same errorMessage
                // variable is reused, so the checks below refer to this lookup.
                string snapshotDirectory = dbHelper.GetConfigParamForDCS("SnapshotDirectory", FqHostName, out errorMessage);
                if (string.IsNullOrEmpty(errorMessage) && !string.IsNullOrEmpty(snapshotDirectory))
                {
                    // An exception from the grant is logged and ignored, so one bad path does not
                    // end the install.
                    try
                    {
                        Common.Utils.GrantFolderFullPermissionToIIS_IUSRS(snapshotDirectory);
                    }
                    catch (Exception e)
                    {
                        InstallerProcess.WriteToInstallerLog($"Error while granting permission for IIS_IUSRS on {snapshotDirectory}: {e.Message}");
                    }

                }

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    InstallerProcess.WriteToInstallerLog($"Error while getting SnapshotDirectory: {errorMessage}");
                }
            }
        }

        /// <summary>
        /// Copies the in-memory properties into the app server settings object, with ports as
        /// decimal text and passwords in encrypted form.
        /// </summary>
        private void UpdateAppServerSettings(AppServerInstallSettings appServerInstallSettings)
        {
            if (appServerInstallSettings == null)
            {
                return;
            }

            appServerInstallSettings.InstallDirectory = folderProperties.AppServer;
            // Stored as the inverse flag. Example: DoNotStoreProductMetrics true gives "0", which
            // UpdatePropertiesBasedOnAppServer reads back as true.
            appServerInstallSettings.ProductMetricsOptIn = DoNotStoreProductMetrics ? "0" : "1";

            // Writes "2" instead of the "0" used for data collection. On reading back, only "1"
            // means local system, so either value still means domain account.
            appServerInstallSettings.ServiceLoginRadio = AppServerService.DomainAccountSelected ? "2" : "1"; // DCS does not support other username/password
            appServerInstallSettings.ServiceAccount = AppServerService.DomainAccountSelected ?
                $"{AppServerService.DomainName}\\{AppServerService.UserName}" : DbCustomAction.Constants.LocalSystem;

            appServerInstallSettings.DomainName = AppServerService.DomainName;
            appServerInstallSettings.DomainUserName = AppServerService.UserName;
            appServerInstallSettings.DomainUserPassword = AppServerService.EncryptedPassword;

            appServerInstallSettings.DbAuth = ((int)this.DatabaseProperties.DbAuthentication).ToString();
            appServerInstallSettings.DbAccountType = ((int)this.DatabaseProperties.DbAccountType).ToString();
            appServerInstallSettings.SqlServerAuth = DbAuthTypeHelper.IsIntegratedDbAuth(this.DatabaseProperties.DbAuthentication) ? "0" : "1";
            appServerInstallSettings.SqlServer = this.DatabaseProperties.SqlServerName;
            appServerInstallSettings.SqlInstance = this.DatabaseProperties.SqlInstance;
            appServerInstallSettings.SqlDatabase = this.DatabaseProperties.DatabaseName;
            appServerInstallSettings.SqlUser = this.DatabaseProperties.SqlUserName;
            appServerInstallSettings.SqlPassword = this.DatabaseProperties.EncryptedSqlPassword;

            // Written through GetHttpRadioString, so GetSiteOption turns it back into the same
            // option on the next load.
            appServerInstallSettings.HttpRadio = this.GetHttpRadioString(this.IisProperties.SiteOption);
            appServerInstallSettings.HttpUiPort = this.IisProperties.HttpPort.ToString();
            appServerInstallSettings.DataMoverApiPort = this.IisProperties.DataMoverApiPort.ToString();
            appServerInstallSettings.SelrifenApiPort = this.IisProperties.SelrifenApiPort.ToString();
            appServerInstallSettings.HttpVirtualDirectory = this.IisProperties.VirtualDirectory;
        }

        /// <summary>
        /// Updates and then saves. Unlike the data collection path, the error message from the save
        /// is neither checked nor logged, and no GUID or host name is written to the registry.
        /// </summary>
        public void StoreAppServerInstallSettings(AppServerInstallSettings appServerInstallSettings)
        {
            if (appServerInstallSettings == null)
            {
                return;
            }

            UpdateAppServerSettings(appServerInstallSettings);

            string errorMessage;
            DbCustomAction.InstallationSettings.SaveAppServerLlcInstallSettingToRegistry(appServerInstallSettings, out errorMessage);
        }

    }
}
