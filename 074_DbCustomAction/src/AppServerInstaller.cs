/*
 * Holds the constants an installer custom action shares: Windows Installer session property names,
 * default dialog values, registry key paths, service names and a SQL template. A small helper
 * turns stored auth type and account type strings into enum values. Every class holds only static
 * readonly fields, so each value is fixed once its class is initialised and is only read by other
 * code. Several session names are read from CommonInstallerSessionName rather than written as
 * literals. The registry classes build their paths by joining strings onto a shared prefix, so
 * changing a prefix moves every key built on it.
 */
using Common;
using Microsoft.Deployment.WindowsInstaller;
using System;
using System.Data.Sql;
using System.Security.Principal;

namespace DbCustomAction
{
    //Installation Inputs
    public static class AppServerInstallerSessionName
    {
        //Installation common properties
        public static readonly string InstallDir = "TARGETDIR";

        //Product Metrics section radio buttons
        public static readonly string ProductMetricsOptOutCombo = "PRODUCTMETRICS_OPTOUT_COMBO";
        /// <summary>
        /// PRODUCTMETRICS_OPTOUT_COMBO and PRODUCTMETRICS_OPT_IN are two separate installer
        /// properties. AppServerInstallerDefault has a field with this same name, and it holds "1",
        /// the same text as Constants.One.
        /// </summary>
        public static readonly string ProductMetricsOptIn = "PRODUCTMETRICS_OPT_IN";

        //Service Login Account section radio buttons
        public static readonly string ServiceLoginRadio = CommonInstallerSessionName.ServiceLoginRadio;
        /// <summary>
        /// This field and the service and SQL entries after it are not literals. Each takes its
        /// value from the matching CommonInstallerSessionName field when this class is initialised,
        /// so to rename a property you change it in that class and both classes still agree.
        /// </summary>
        public static readonly string ServiceAccount = CommonInstallerSessionName.ServiceAccount;
        public static readonly string ServiceDomain = CommonInstallerSessionName.ServiceDomain;
        public static readonly string ServiceUser = CommonInstallerSessionName.ServiceUser;
        public static readonly string ServiceDomainUser = CommonInstallerSessionName.ServiceDomainUser;
        public static readonly string ServiceUserPassword = CommonInstallerSessionName.ServiceUserPassword;
        public static readonly string ServiceUserEncryptedPassword = CommonInstallerSessionName.ServiceUserEncryptedPassword;
        //Database Authentication section
        public static readonly string SqlAuthType = CommonInstallerSessionName.SqlAuthType;
        public static readonly string SqlServer = CommonInstallerSessionName.SqlServer;
        public static readonly string SqlInstance = CommonInstallerSessionName.SqlInstance;
        public static readonly string SqlServerAndInstance = CommonInstallerSessionName.SqlServerAndInstance;
        public static readonly string SqlDatabase = CommonInstallerSessionName.SqlDatabase;
        public static readonly string SqlUser = CommonInstallerSessionName.SqlUser;
        public static readonly string SqlPassword = CommonInstallerSessionName.SqlPassword;
        public static readonly string SqlEncryptedPassword = CommonInstallerSessionName.SqlEncryptedPassword;
        //Web Server Configuration section
        public static readonly string HttpUiPort = "UI_TCP_PORT_NUMBER";
        /// <summary>
        /// Installer properties are strings, so these port properties carry text. The numeric port
        /// defaults are ints in AppServerInstallerDefault: HttpUiPort is 8086 and DataMoverApiPort
        /// is 8443.
        /// </summary>
        public static readonly string DataMoverApiPort = "DATAMOVER_API_PORT_NUMBER";
        /// <summary>
        /// HttpPort here and SelrifenSiteHostname below use the same property names as
        /// SelrifenApiInstallerVariableKeys.PortNumber and IisHostName. Reading or setting either
        /// field therefore reaches one shared installer property.
        /// </summary>
        public static readonly string HttpPort = "TCP_PORT_NUMBER";
        public static readonly string HttpRadio = "HTTP_RADIO";
        public static readonly string HttpUiVirtualDirectory = "UI_HTTP_VIRTUAL_DIR";
        public static readonly string HttpVirtualDirectory = "HTTP_VIRTUAL_DIR";
        public static readonly string EnabledHttps = "ENABLED_HTTPS";
        public static readonly string CreateVirtualDirectory = "CREATE_VIR_DIR";
        public static readonly string SelrifenSiteHostname = "IIS_HOST_NAME";
        /// <summary>
        /// The APP_SETTINGS_* names differ from the ServiceLoginRadio, SqlAuthType and HttpRadio
        /// names, so they are distinct installer properties from those.
        /// </summary>
        public static readonly string AppServiceLoginRadio = "APP_SETTINGS_SERVICELOGIN";
        public static readonly string AppSqlServerAuthRadio = "APP_SETTINGS_SQLSERVER_AUTH";
        public static readonly string AppHttpRadio = "APP_SETTINGS_HTTP";

        /// <summary>
        /// CONNECTION_STRING is defined here as a literal, unlike the REST API entries below, which
        /// all come from CommonInstallerSessionName.
        /// </summary>
        public static readonly string ConnectionString = "CONNECTION_STRING";
        public static readonly string RestApiHost = CommonInstallerSessionName.RestApiHost;
        public static readonly string RestApiPort = CommonInstallerSessionName.RestApiPort;
        /// <summary>
        /// This takes its value from CommonInstallerSessionName.RestApiPDestFolder, whose name
        /// differs from this field's name, so search for both names when tracing the property.
        /// </summary>
        public static readonly string RestApiDestFolder = CommonInstallerSessionName.RestApiPDestFolder;
        public static readonly string RestApiUser = CommonInstallerSessionName.RestApiUser;
        public static readonly string RestApiDomain = CommonInstallerSessionName.RestApiDomain;
        public static readonly string RestApiPassword = CommonInstallerSessionName.RestApiPassword;
    }

    /// <summary>
    /// Gives installer property names for the API install. TCP_PORT_NUMBER and IIS_HOST_NAME repeat
    /// values already in AppServerInstallerSessionName. INSTALLFOLDER is a different property from
    /// AppServerInstallerSessionName.InstallDir, which is TARGETDIR.
    /// </summary>
    public static class SelrifenApiInstallerVariableKeys
    {
        public static readonly string InstallFolder = "INSTALLFOLDER";
        public static readonly string IisHostName = "IIS_HOST_NAME";
        public static readonly string PortNumber = "TCP_PORT_NUMBER";
        public static readonly string AppPoolUser = "APP_POOL_USER";
        public static readonly string AppPoolPassword = "APP_POOL_PASSWORD";
        public static readonly string AppPoolDomain = "APP_POOL_DOMAIN";
        public static readonly string AppPoolCustomUser = "APP_POOL_CUSTOM_USER";
    }

    //Installation Defaults
    public static class AppServerInstallerDefault
    {
        /// <summary>
        /// Defaults that fill dialog properties are strings, and port defaults are ints, so a
        /// caller must convert the int ports before storing them as installer properties.
        /// </summary>
        public static readonly string ProductMetricsOptIn = "1";
        public static readonly string ServiceLoginRadio = "2";
        public static readonly string ServiceAccount = string.Empty;
        public static readonly string DomainName = string.Empty;
        public static readonly string DomainUserName = string.Empty;
        public static readonly string DomainUserPassword = string.Empty;
        /// <summary>
        /// "0" is the same text as Constants.WinAuth. Passed to
        /// DbAuthTypeHelper.GetAuthenticationType it gives (AuthenticationType)0. DbAccountType "0"
        /// passed to GetAccountType gives (AccountType)0.
        /// </summary>
        public static readonly string DbAuthenticationType = "0";
        public static readonly string DbAccountType = "0";
        public static readonly string SqlServerAuth = "0";
        public static readonly string SqlServer = String.Empty;
        public static readonly string SqlInstance = String.Empty;
        public static readonly string SqlDatabase = "Selrifen";
        public static readonly string SqlUser = "sa";
        public static readonly string SqlPassword = string.Empty;
        public static readonly string HttpRadio = "default";  //IIS Default Site
        public static readonly int HttpUiPort = 8086;
        public static readonly string HttpVirtualDirectory = string.Empty;
        /// <summary>
        /// Port80 and Constants.DefaultSitePort both hold 80 but are separate fields, so changing
        /// one leaves the other unchanged.
        /// </summary>
        public static readonly int Port80 = 80;
        public static readonly int DataMoverApiPort = 8443;
        public static readonly int SelrifenApiPort = 3127;
    }

    //Installation Defaults
    public static class DataCollectionInstallerDefault
    {
        /// <summary>
        /// Repeats the app server's service login and SQL defaults with the same values, then adds
        /// values used only for data collection. The two classes are independent, so a shared
        /// default has to be changed in both.
        /// </summary>
        public static readonly string ServiceLoginRadio = "2";
        public static readonly string ServiceAccount = string.Empty;
        public static readonly string DomainName = string.Empty;
        public static readonly string DomainUserName = string.Empty;
        public static readonly string DomainUserPassword = string.Empty;
        public static readonly string DbAuthenticationType = "0";
        public static readonly string DbAccountType = "0";
        public static readonly string SqlServerAuth = "0";
        public static readonly string SqlServer = String.Empty;
        public static readonly string SqlInstance = String.Empty;
        public static readonly string SqlDatabase = "Selrifen";
        public static readonly string SqlUser = "sa";
        public static readonly string SqlPassword = string.Empty;
        /// <summary>
        /// Unlike the string defaults around it, this is an int and IsRdcMode is a bool, so callers
        /// must convert them before writing them to installer properties or the registry.
        /// </summary>
        public static readonly int BeDbTimeoutSeconds = 600;
        public static readonly string DbOdbcDriver = String.Empty;
        public static readonly bool IsRdcMode = false;
        public static readonly string RestUrl = String.Empty;
        public static readonly string RdcSecret = String.Empty;
    }

    //Registry keys
    public static class SelrifenRegistryKey
    {
        /// <summary>
        /// Relative to HKEY_LOCAL_MACHINE and under WOW6432Node, unlike HKLM_SelrifenDcsRegPrefix,
        /// which carries the hive name and no WOW6432Node segment; the two forms must not be mixed
        /// when building paths.
        /// </summary>
        public static readonly string SelrifenDcsInstallKey = $"{string.Empty}{@"SOFTWARE\WOW6432Node\DalneNo\DCS\Install"}";
        /// <summary>
        /// Interpolating string.Empty adds no characters, so the value is just the verbatim
        /// literal. BeDbTimeoutRegKey is built by appending to it.
        /// </summary>
        public static readonly string SelrifenDcsOptionsKey = $"{string.Empty}{@"SOFTWARE\WOW6432Node\DalneNo\DCS\Options"}";
        /// <summary>
        /// Ends in a backslash so the keys below can append Options\ or Install\ paths directly.
        /// For example, InstallLocationRegKey becomes
        /// HKEY_LOCAL_MACHINE\SOFTWARE\DalneNo\DCS\Install\Location.
        /// </summary>
        public static readonly string HKLM_SelrifenDcsRegPrefix = @"HKEY_LOCAL_MACHINE\SOFTWARE\DalneNo\DCS\";

        public static readonly string WinAuthRegKey = $"{HKLM_SelrifenDcsRegPrefix}Options\\DbWindowsAuthentication";
        public static readonly string InstallGuidRegKey = $"{HKLM_SelrifenDcsRegPrefix}Options\\InstallationGUID";

        public static readonly string InstallLocationRegKey = $"{HKLM_SelrifenDcsRegPrefix}Install\\Location";
        public static readonly string ServiceLoginRadioRegKey = $"{HKLM_SelrifenDcsRegPrefix}Install\\ServiceLoginRadio";
        public static readonly string ServiceAccountRegKey = $"{HKLM_SelrifenDcsRegPrefix}Install\\ServiceAccount";
        public static readonly string DomainRegKey = $"{HKLM_SelrifenDcsRegPrefix}Install\\DomainName";
        public static readonly string DomainUserRegKey = $"{HKLM_SelrifenDcsRegPrefix}Install\\DomainUser";
        public static readonly string DomainPasswordRegKey = $"{HKLM_SelrifenDcsRegPrefix}Install\\DomainPassword";
        public static readonly string SqlAuthTypeRegKey = $"{HKLM_SelrifenDcsRegPrefix}Install\\SqlAuthType";
        public static readonly string DbAuthTypeRegKey = $"{HKLM_SelrifenDcsRegPrefix}Install\\DbAuthType";
        public static readonly string ServerNameRegKey = $"{HKLM_SelrifenDcsRegPrefix}Install\\ServerName";
        public static readonly string InstanceRegKey = $"{HKLM_SelrifenDcsRegPrefix}Install\\Instance";
        public static readonly string DatabaseNameRegKey = $"{HKLM_SelrifenDcsRegPrefix}Install\\DatabaseName";
        public static readonly string DatabaseProviderRegKey = $"{HKLM_SelrifenDcsRegPrefix}Install\\DatabaseProvider";
        public static readonly string LocalHostRegKey = $"{HKLM_SelrifenDcsRegPrefix}Install\\LocalHostName";
        public static readonly string userRegKey = $"{HKLM_SelrifenDcsRegPrefix}Install\\UserName";
        public static readonly string userPasswordRegKey = $"{HKLM_SelrifenDcsRegPrefix}Install\\UserPassword";
        /// <summary>
        /// Built from the relative WOW6432Node install key, not the HKLM prefix, so unlike its
        /// neighbours it has no hive name. Its value is
        /// SOFTWARE\WOW6432Node\DalneNo\DCS\Install\DbMsSqlOdbcDriver.
        /// </summary>
        public static readonly string BeDbMsSqlOdbcDriverRegKey = $"{SelrifenDcsInstallKey}" + @"\DbMsSqlOdbcDriver";
        /// <summary>
        /// This field and the next both end in DbTimeoutSec. This one carries the hive name and has
        /// no WOW6432Node segment; the next is relative and includes WOW6432Node. On 64-bit Windows
        /// these are different registry locations, so use the one that matches how the reading code
        /// opens the registry.
        /// </summary>
        public static readonly string HKLM_BeDbTimeoutRegKey = $"{HKLM_SelrifenDcsRegPrefix}Options\\DbTimeoutSec";
        public static readonly string BeDbTimeoutRegKey = $"{SelrifenDcsOptionsKey}" + @"\DbTimeoutSec";
        /// <summary>
        /// The InstallerService keys are relative and under WOW6432Node. The account and password
        /// entries append to the Install key, while the CentralDCSUrl entry appends to the Options
        /// key.
        /// </summary>
        public static readonly string InstallerServiceInstallKey = $"{string.Empty}{@"SOFTWARE\WOW6432Node\DalneNo\InstallerService\Install"}";
        public static readonly string InstallerServiceOptionsKey = $"{string.Empty}{@"SOFTWARE\WOW6432Node\DalneNo\InstallerService\Options"}";
        public static readonly string InstallerServiceAccount = $"{InstallerServiceInstallKey}" + @"\ServiceAccount";
        public static readonly string InstallerServiceEncryptedPassword = $"{InstallerServiceInstallKey}" + @"\Password";
        public static readonly string InstallerServiceRestUrl = $"{InstallerServiceOptionsKey}" + @"\CentralDCSUrl";
        /// <summary>
        /// Carries the hive name like the DCS keys above, so it cannot be joined onto the relative
        /// WOW6432Node keys.
        /// </summary>
        public static readonly string RDCFileUploadPath = $"{HKLM_SelrifenDcsRegPrefix}Install\\RDCFileUploadPath";
    }

    /// <summary>
    /// Relative paths with no hive name and no WOW6432Node segment. They run parallel to the
    /// hive-qualified DCS entries in SelrifenRegistryKey. Only this class has a DbAccountType
    /// entry, and it has no Location, service login or timeout entries.
    /// </summary>
    public static class DcsRegistryKey
    {
        public static readonly string DcsRegPrefix = @"SOFTWARE\DalneNo\DCS\";
        public static readonly string DomainRegKey = $"{DcsRegPrefix}" + @"Install\DomainName";
        public static readonly string DomainUserRegKey = $"{DcsRegPrefix}" + @"Install\DomainUser";
        public static readonly string DomainPasswordRegKey = $"{DcsRegPrefix}" + @"Install\DomainPassword";
        public static readonly string SqlAuthTypeRegKey = $"{DcsRegPrefix}" + @"Install\SqlAuthType";
        public static readonly string DbAuthTypeRegKey = $"{DcsRegPrefix}" + @"Install\DbAuthType";
        public static readonly string DbAccountTypeRegKey = $"{DcsRegPrefix}" + @"Install\DbAccountType";
        public static readonly string ServerNameRegKey = $"{DcsRegPrefix}" + @"Install\ServerName";
        public static readonly string InstanceRegKey = $"{DcsRegPrefix}" + @"Install\Instance";
        public static readonly string DatabaseNameRegKey = $"{DcsRegPrefix}" + @"Install\DatabaseName";
        public static readonly string DatabaseProviderRegKey = $"{DcsRegPrefix}" + @"Install\DatabaseProvider";
        public static readonly string LocalHostRegKey = $"{DcsRegPrefix}" + @"Install\LocalHostName";

        public static readonly string userRegKey = $"{DcsRegPrefix}" + @"Install\UserName";
        public static readonly string userPasswordRegKey = $"{DcsRegPrefix}" + @"Install\UserPassword";
    }

    /// <summary>
    /// Relative WOW6432Node paths for each component, each built as a prefix plus a segment, with
    /// every prefix ending in a backslash. For example, AppServerRegistryInstallSettings is
    /// SOFTWARE\WOW6432Node\DalneNo\AppServer\Install\Settings.
    /// </summary>
    public static class DalneNoRegistryKey
    {
        //Prefix key for DalneNo application
        public static readonly string DalneNoPrefix = @"SOFTWARE\WOW6432Node\DalneNo\";

        //AppServer Settings
        public static readonly string AppServerPrefix = $"{DalneNoPrefix}AppServer\\";
        public static readonly string AppServerInstallSettingsRegKey = $"{AppServerPrefix}Install\\";
        public static readonly string AppServerRegistryInstallSettings = $"{AppServerInstallSettingsRegKey}Settings";

        //DataCollection Settings
        public static readonly string DataCollectionPrefix = $"{DalneNoPrefix}DataCollection\\";
        public static readonly string DataCollectionInstallSettingsRegKey = $"{DataCollectionPrefix}Install\\";
        public static readonly string DataCollectionRegistryInstallSettings = $"{DataCollectionInstallSettingsRegKey}Settings";
        /// <summary>
        /// Uses the same DbMsSqlOdbcDriver name as SelrifenRegistryKey.BeDbMsSqlOdbcDriverRegKey,
        /// but sits under DataCollection\Install instead of DCS\Install.
        /// </summary>
        public static readonly string DataCollectionRegistryInstallDbOdbcDriver = $"{DataCollectionInstallSettingsRegKey}DbMsSqlOdbcDriver";

        //DCS Settings
        public static readonly string DcsPrefix = $"{DalneNoPrefix}DCS\\";
        public static readonly string DcsInstallRegKey = $"{DcsPrefix}Install\\";
        /// <summary>
        /// RestUrl and RdcSecret have matching empty defaults in DataCollectionInstallerDefault.
        /// </summary>
        public static readonly string DcsInstallRestUrlRegKey = $"{DcsInstallRegKey}RestUrl";
        public static readonly string DcsInstallRdcSecretRegKey = $"{DcsInstallRegKey}RdcSecret";
       
        //InstallerService Settings
        public static readonly string InstallerServicePrefix = $"{DalneNoPrefix}InstallerService\\";
        public static readonly string InstallerServiceSettingsRegKey = $"{InstallerServicePrefix}Install\\";
        public static readonly string InstallerServiceOptionsRegKey = $"{InstallerServicePrefix}Options\\";

        /// <summary>
        /// These three are bare names, not paths, so any code that uses them must join them to a
        /// key itself.
        /// </summary>
        public static readonly string OldSettingsName = @"OldSettings";
        public static readonly string UpgradedName = @"Upgraded";
        public static readonly string InstalledName = @"Installed";

        /// <summary>
        /// Sits under the DataCollection install key, not under DCS like
        /// SelrifenRegistryKey.InstallGuidRegKey.
        /// </summary>
        public static readonly string InstallGuidRegKey = $"{DataCollectionInstallSettingsRegKey}" + "InstallationGUID";
        /// <summary>
        /// Sits under DataCollection\Install, while SelrifenRegistryKey and DcsRegistryKey both
        /// keep a LocalHostName entry under DCS\Install.
        /// </summary>
        public static readonly string LocalHostRegKey = $"{DataCollectionInstallSettingsRegKey}" + "LocalHostName";

        /// <summary>
        /// This is a third InstallationGUID location, under AppServer\Install, alongside the
        /// DataCollection one above and the DCS Options one in SelrifenRegistryKey.
        /// </summary>
        public static readonly string AppServerInstallGuidRegKey = $"{AppServerInstallSettingsRegKey}" + "InstallationGUID";
    }
    //Selrifen Installer constants
    public static class Constants
    {
        /// <summary>
        /// 30 * 60 is 1800, which equals 30 minutes only if the consumer reads the value as
        /// seconds.
        /// </summary>
        public static readonly int TransactionCommandTimeOut = 30 * 60; //30 minutes
        /// <summary>
        /// String forms of 0 and 1. WinAuth below is the same "0", so comparing a stored value
        /// against either one gives the same result.
        /// </summary>
        public static readonly string Zero = "0";
        public static readonly string One = "1";
        public static readonly string MasterTable = "master";
        public static readonly string WinAuth = "0";
        public static readonly string Custom = "Custom";
        public static readonly string TrueStr = "true";
        public static readonly string FalseStr = "false";
        /// <summary>
        /// WindowsServicesHelper starts and stops the first two names as a group, stops the
        /// deprecated name only when stopping, and handles the app service name on its own.
        /// </summary>
        public static readonly string SelrifenDataCollectionServiceName = "PrismDataCollection";
        public static readonly string LordeToServiceName = "LordeToService";
        public static readonly string DeprecatedLordeToServiceName = "SelrifenDDServiceWithAccount";
        public static readonly string SelrifenAppServiceName = "PelroRix";
        public static readonly string EmptyDatabaseName = "EmptyDatabase";
        public static readonly string DefaultDataCollectionFolder = @"DataCollection";
        public static readonly string DefaultAppServerFolder = @"Application";
        public static readonly int DefaultSitePort = 80;
        /// <summary>
        /// Holds one string.Format placeholder, placed right after enabledyesno =, so the argument
        /// text becomes the SQL value as written. The WHERE clause matches a single schedule group
        /// by its full name, so that literal must stay exactly as it is.
        /// </summary>
        public static readonly string UpdateProductMetricScheduleSql = @"UPDATE zschedulegroup SET enabledyesno = {0} WHERE groupname = 'Auto Monthly Telemetry: A7E95323-50D8-4488-AA39-E03F2BC5FD4F' ";
        public static readonly string LocalSystem = "LocalSystem";

    }

    /// <summary>
    /// Converts between stored strings and the AuthenticationType and AccountType enums, and tests
    /// an AuthenticationType against single members.
    /// </summary>
    public static class DbAuthTypeHelper
    {
        public static bool IsAzureActiveDirectoryAuth(AuthenticationType authenticationType)
        {
            return authenticationType == AuthenticationType.AzureActiveDirectoryPassword;
        }

        public static bool IsIntegratedDbAuth(AuthenticationType authenticationType)
        {
            return authenticationType == AuthenticationType.WindowsAuth;
        }

        /// <summary>
        /// Accepts only the whole numbers 0, 1 or 2 and casts them straight to the enum, so
        /// AuthenticationType must use those numeric values. For example, "2" gives
        /// (AuthenticationType)2, while "3", "-1", "abc", null or blank input all give null.
        /// </summary>
        public static AuthenticationType? GetAuthenticationType(string authTypeStr)
        {
            int authId;
            // int.TryParse with its default style also accepts surrounding whitespace and a
            // leading sign, so " 1 " and "+1" both parse to 1. IsNullOrWhiteSpace rejects only
            // input that is entirely blank.
            if (!string.IsNullOrWhiteSpace(authTypeStr) && int.TryParse(authTypeStr, out authId) && (authId > -1 && authId < 3))
            {
                return (AuthenticationType)authId;
            }
            return null;
        }

        /// <summary>
        /// Unlike GetAuthenticationType, this never returns null. Any value other than 0 or 1,
        /// including null, falls back to AccountType.MinValue, so bad input and that member look
        /// the same to the caller.
        /// </summary>
        public static AccountType GetAccountType(string accountTypeStr)
        {
            int accId;
            if (!string.IsNullOrWhiteSpace(accountTypeStr) && accountTypeStr != string.Empty && int.TryParse(accountTypeStr, out accId) && (accId >= 0 && accId <= 1))
            {
                return (AccountType)accId;
            }
            return AccountType.MinValue;
        }
    }
}
