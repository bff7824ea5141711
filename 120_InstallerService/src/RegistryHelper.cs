/*
 * Loads installer settings from registry values once, in the static constructor, and exposes them
 * as read-only static properties for the rest of the service. Each value comes from
 * DataMoverUtils.GetKeyValueFromRegistry, with subkey paths built from the constants below. Folder
 * paths gain a trailing backslash, the poll interval is converted to milliseconds, and domain
 * credentials are read only when domain login is selected. Because loading happens on first use of
 * the class, later registry changes are not seen until the process restarts.
 */
using Selrifen.RestSql.Common;
using Common;
using Microsoft.Win32;

namespace InstallerService
{
    public class RegistryHelper
    {
        /// <summary>
        /// Subkey paths passed unchanged to GetKeyValueFromRegistry, paired with the value names
        /// that follow.
        /// </summary>
        internal const string DCS_INSTALL = @"DCS\Install";
        internal const string DCS_OPTIONS = @"DCS\Options";
        /// <summary>
        /// The trailing backslash lets INSTALL or OPTIONS be appended directly, giving
        /// InstallerService\Install and InstallerService\Options.
        /// </summary>
        internal const string INSTALLER_SERVICE = @"InstallerService\";
        internal const string INSTALL = "Install";
        internal const string OPTIONS = "Options";
        internal const string POLL_DB_INTERVAL = "PollDBIntervalSeconds";
        internal const string LOCATION = "Location";
        internal const string VERSION = "Version";
        internal const string INSTALLATION_GUID = "InstallationGUID";

        //For domain login
        internal const string BE_SVC_DOMAIN = "DomainName";            
        internal const string BE_SVC_USERNAME = "DomainUser";              
        internal const string SVC_ENCRYPTED_PASSWORD = "DomainPassword";
        internal const string BE_LOCALFQDN = "LocalHostName";

        /// <summary>
        /// Same value name as LOCATION.
        /// </summary>
        internal const string INSTALLDIR = "Location";                         
        internal const string BE_SVC_USER = "ServiceAccount";
        internal const string BESERVICELOGIN_RADIOBOX = "ServiceLoginRadio";

        internal const string DUSSTATUS = "SetupBEdusstatus";
        internal const string DATABASE_PROVIDER = "DatabaseProvider";
        internal const string REST_URL = "RestUrl";
        internal const string RDC_ENCRYPTED_SECRET = "RdcSecret";
        internal const string RDC_FILE_UPLOAD_PATH = "RDCFileUploadPath";

        public static string DataCollectionFolder { get; private set; }
        public static string InstallerServiceFolder { get; private set; }
        /// <summary>
        /// Held in milliseconds, ready to pass to Task.Delay.
        /// </summary>
        public static int PollDBInterval { get; private set; }
        public static string Version { get; private set; }
        public static string InstallationGuid { get; private set; }
        public static string DomainName { get; private set; }
        public static string DomainUser { get; private set; }
        /// <summary>
        /// Kept exactly as read from the registry; nothing in this class transforms it.
        /// </summary>
        public static string DomainPassword { get; private set; }
        public static string LocalHostName { get; private set; }
        public static string ServiceAccount { get; private set; }
        public static string ServiceLoginRadio { get; private set; }
        public static string DusStatus { get; private set; }
        public static string DatabaseProvider { get; private set; }
        public static string RestUrl { get; private set; }
        public static string RdcSecret { get; private set; }
        public static string RdcFileUploadPath { get; private set; }

        static RegistryHelper()
        {
            DataCollectionFolder = DataMoverUtils.GetKeyValueFromRegistry(DCS_INSTALL, LOCATION);
            // The separator lets callers join file names by plain concatenation; an empty or
            // missing value is left as it is.
            if (!string.IsNullOrEmpty(DataCollectionFolder) && !DataCollectionFolder.EndsWith('\\'))
            {
                DataCollectionFolder = DataCollectionFolder + "\\";
            }

            InstallerServiceFolder = DataMoverUtils.GetKeyValueFromRegistry($@"{INSTALLER_SERVICE}{INSTALL}", LOCATION);
            if (!string.IsNullOrEmpty(InstallerServiceFolder) && !InstallerServiceFolder.EndsWith('\\'))
            {
                InstallerServiceFolder = InstallerServiceFolder + "\\";
            }

            Version = DataMoverUtils.GetKeyValueFromRegistry($@"{INSTALLER_SERVICE}{INSTALL}", VERSION);

            string pollDBIntervalString = DataMoverUtils.GetKeyValueFromRegistry($@"{INSTALLER_SERVICE}{OPTIONS}", POLL_DB_INTERVAL);
            Int32 pollDBIntervalInt;
            // A missing or non-numeric value falls back to 3 seconds. For example, "10" gives
            // 10000 ms and "abc" gives 3000 ms; zero and negative numbers parse and are used
            // unchanged.
            if (String.IsNullOrEmpty(pollDBIntervalString) || !Int32.TryParse(pollDBIntervalString, out pollDBIntervalInt))
            {
                pollDBIntervalInt = 3; // default 3 seconds
            }
            PollDBInterval = pollDBIntervalInt * 1000;

            InstallationGuid = DataMoverUtils.GetKeyValueFromRegistry(DCS_OPTIONS, INSTALLATION_GUID);

            ServiceLoginRadio = DataMoverUtils.GetKeyValueFromRegistry(DCS_INSTALL, BESERVICELOGIN_RADIOBOX);
            // Only the exact string "2" selects domain login. Otherwise DomainUser and
            // DomainPassword are empty, though DomainName is still read.
            var useDomainLogin = ServiceLoginRadio == "2";
            DomainName = DataMoverUtils.GetKeyValueFromRegistry(DCS_INSTALL, BE_SVC_DOMAIN);
            DomainUser = useDomainLogin ? DataMoverUtils.GetKeyValueFromRegistry(DCS_INSTALL, BE_SVC_USERNAME) : String.Empty;
            DomainPassword = useDomainLogin ? DataMoverUtils.GetKeyValueFromRegistry(DCS_INSTALL, SVC_ENCRYPTED_PASSWORD) : String.Empty;
            LocalHostName = DataMoverUtils.GetKeyValueFromRegistry(DCS_INSTALL, BE_LOCALFQDN);
            ServiceAccount = DataMoverUtils.GetKeyValueFromRegistry(DCS_INSTALL, BE_SVC_USER);
            DusStatus = DataMoverUtils.GetKeyValueFromRegistry(DCS_OPTIONS, DUSSTATUS);
            DatabaseProvider = DataMoverUtils.GetKeyValueFromRegistry(DCS_INSTALL, DATABASE_PROVIDER);
            RestUrl = DataMoverUtils.GetKeyValueFromRegistry(DCS_INSTALL, REST_URL);
            RdcSecret = DataMoverUtils.GetKeyValueFromRegistry(DCS_INSTALL, RDC_ENCRYPTED_SECRET);
            RdcFileUploadPath = DataMoverUtils.GetKeyValueFromRegistry(DCS_INSTALL, RDC_FILE_UPLOAD_PATH);
        }
    }
}
