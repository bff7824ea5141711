/*
 * Gives the data collection installer its session property names. Most fields copy their value
 * from CommonInstallerSessionName, so both installers read the same properties. The rest are
 * literals used only through this class: the install directory, database timeout, ODBC driver,
 * provider, REST URLs and the RDC secret. The copies are taken when this class is initialized, and
 * the common class is initialized first if it has not been already. Renaming a property in the
 * common class therefore changes it here too, and the literal fields must be edited here directly.
 */
namespace DbCustomAction
{
    public static class DataCollectionInstallerSessionName
    {
        /// <summary>
        /// INSTALLDIR is the conventional Windows Installer property for the main installation
        /// folder.
        /// </summary>
        public static readonly string InstallDir = "INSTALLDIR";

        public static readonly string ServiceLoginRadio = CommonInstallerSessionName.ServiceLoginRadio;
        public static readonly string ServiceAccount = CommonInstallerSessionName.ServiceAccount;
        //username
        public static readonly string ServiceDomain = CommonInstallerSessionName.ServiceDomain;
        public static readonly string ServiceUser = CommonInstallerSessionName.ServiceUser;
        public static readonly string ServiceDomainUser = CommonInstallerSessionName.ServiceDomainUser;
        //password
        public static readonly string ServiceUserPassword = CommonInstallerSessionName.ServiceUserPassword;
        public static readonly string ServiceUserEncryptedPassword = CommonInstallerSessionName.ServiceUserEncryptedPassword;

		//authentication for DCS
		public static readonly string SqlAuthType = CommonInstallerSessionName.SqlAuthType;
        public static readonly string DbAuthType = CommonInstallerSessionName.DbAuthType;
        public static readonly string DbAccountType = CommonInstallerSessionName.DbAccountType;
		//sql
		public static readonly string SqlServer = CommonInstallerSessionName.SqlServer;
        public static readonly string SqlInstance = CommonInstallerSessionName.SqlInstance;
        public static readonly string SqlServerAndInstance = CommonInstallerSessionName.SqlServerAndInstance;
        public static readonly string SqlDatabase = CommonInstallerSessionName.SqlDatabase;
        public static readonly string SqlUser = CommonInstallerSessionName.SqlUser;
		//password
		public static readonly string SqlPassword = CommonInstallerSessionName.SqlPassword;
        public static readonly string SqlEncryptedPassword = CommonInstallerSessionName.SqlEncryptedPassword;
        /// <summary>
        /// From here to RdcEncryptedSecret, the values are literals of this class rather than
        /// copies of common names.
        /// </summary>
        public static readonly string BeDbTimeoutSec = "BE_DB_TIMEOUT_SEC";
        public static readonly string DbWin = "DBWIN";

        public static readonly string InstallationGuid = "INSTALLATIONGUID";
        public static readonly string BeDcsStatus = "DUSSTATUS";
        public static readonly string MasterDcs = "MASTER_DCS";
        public static readonly string DbOdbcDriver = "DB_ODBC_DRIVER";
		public static readonly string DatabaseProvider = "DATABASE_PROVIDER";
		public static readonly string RestUrl = "REST_URL";
		/// <summary>
		/// RdcSecret holds the clear value and RdcEncryptedSecret its encrypted form.
		/// CustomActionHelper handles these with EncryptRdcSecret and DecryptRdcSecret, whose key
		/// differs from the one used for the service and SQL passwords.
		/// </summary>
		public static readonly string RdcSecret = "RDC_SECRET";
		public static readonly string RdcEncryptedSecret = "RDC_ENCRYPTED_SECRET";

		// installer service
		public static readonly string IsInstallInstallerService = CommonInstallerSessionName.IsInstallInstallerService;
		public static readonly string InstallerServiceServiceAccount = CommonInstallerSessionName.InstallerServiceServiceAccount;
		public static readonly string InstallerServicePassword = CommonInstallerSessionName.InstallerServicePassword;
		public static readonly string InstallerServiceEncryptedPassword = CommonInstallerSessionName.InstallerServiceEncryptedPassword;
		public static readonly string InstallerServiceRestUrl = CommonInstallerSessionName.InstallerServiceRestUrl;
		public static readonly string InstallerServiceInstallFolder = CommonInstallerSessionName.InstallerServiceInstallFolder;
		public static readonly string InstallerServicePollDBIntervalSeconds = CommonInstallerSessionName.InstallerServicePollDBIntervalSeconds;
		public static readonly string RDCFileUploadPath = CommonInstallerSessionName.RDCFileUploadPath;
	}
}
