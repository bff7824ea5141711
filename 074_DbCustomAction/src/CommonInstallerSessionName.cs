/*
 * Holds the Windows Installer session property names that the custom actions use as keys, plus a
 * few short command-line switch strings. All are static readonly strings, and the per-installer
 * name classes copy from them. Helpers such as GetSessionKeyValue and SetSessionKeyValue take
 * these names as the key argument. Installer property names are case-sensitive, so each value must
 * match the installer's own spelling exactly.
 */
namespace DbCustomAction
{
	/// <summary>
	/// Because the fields are static readonly rather than const, other assemblies read the current
	/// value at run time instead of compiling the literal into themselves.
	/// </summary>
	public static class CommonInstallerSessionName
	{
		public static readonly string ServiceLoginRadio = "BESERVICELOGIN_RADIOBOX";
		public static readonly string ServiceAccount = "SERVICE_ACCOUNT";
		//username
		public static readonly string ServiceDomain = "BE_SVC_DOMAIN";
		public static readonly string ServiceUser = "BE_SVC_USERNAME";
		public static readonly string ServiceDomainUser = "BE_SVC_USER";
		//password
		public static readonly string ServiceUserPassword = "BE_SVC_PSWD";
		public static readonly string ServiceUserEncryptedPassword = "SVC_ENCRYPTED_PASSWORD";

		//authentication for DCS
		public static readonly string SqlAuthType = "IS_SQLSERVER_AUTHENTICATION";
		public static readonly string DbAuthType = "IS_SQL_DB_AUTHENTICATION";
		public static readonly string DbAccountType = "IS_CURRENT_USER_ACCOUNT_TYPE";
		//sql
		public static readonly string SqlServer = "BE_SQLSERVER_SERVER";
		public static readonly string SqlInstance = "BE_SQLSERVER_INSTANCE";
		/// <summary>
		/// This is a separate property from SqlServer and SqlInstance, so setting one of the three
		/// does not fill the others.
		/// </summary>
		public static readonly string SqlServerAndInstance = "IS_SQLSERVER_SERVER";
		public static readonly string SqlDatabase = "IS_SQLSERVER_DATABASE";
		public static readonly string SqlUser = "IS_SQLSERVER_USERNAME";
		//password
		public static readonly string SqlPassword = "IS_SQLSERVER_PASSWORD";
		public static readonly string SqlEncryptedPassword = "IS_ENCRYPTED_PASSWORD";

		// installer service
		public static readonly string IsInstallInstallerService = "IS_INSTALL_INSTALLER_SERVICE";
		public static readonly string InstallerServiceServiceAccount = "INSTALLER_SERVICE_SERVICE_ACCOUNT";
		public static readonly string InstallerServicePassword = "INSTALLER_SERVICE_PASSWORD";
		public static readonly string InstallerServiceEncryptedPassword = "INSTALLER_SERVICE_ENCRYPTED_PASSWORD";
		public static readonly string InstallerServiceRestUrl = "INSTALLER_SERVICE_REST_URL";
		public static readonly string InstallerServiceInstallFolder = "INSTALLER_SERVICE_INSTALLFOLDER";
		public static readonly string InstallerServicePollDBIntervalSeconds = "INSTALLER_SERVICE_POLL_DB_INTERVAL_SECONDS";
		public static readonly string RDCFileUploadPath = "RDC_FILE_UPLOAD_PATH";

		/// <summary>
		/// These six values are short dash switches, not upper-case property names like the rest of
		/// the class.
		/// </summary>
		public static readonly string RestApiHost = "-q";
		public static readonly string RestApiPort = "-p";
		public static readonly string RestApiPDestFolder = "-d";
		public static readonly string RestApiUser = "-u";
		public static readonly string RestApiDomain = "-m";
		public static readonly string RestApiPassword = "-w";

		public static readonly string DatabaseExists = "BEDBEXISTS";
		public static readonly string DatabaseVersion = "BEDBVERSION";
		public static readonly string DatabaseMajorVersion = "BEDBEXISTS_MAJVER";
		public static readonly string DatabaseMinorVersion = "BEDBEXISTS_MINVER";
		public static readonly string DatabaseMinorMinorVersion = "BEDBEXISTS_MINMINVER";
		public static readonly string DatabaseMasterExists = "BEDBEXISTS_MASTER";

		public static readonly string LocalFqDomainName = "BE_LOCALFQDN";
		public static readonly string IamMaster = "BE_IAMMASTER";
		public static readonly string HostInZInstalls = "BE_FQDNINZINSTALLS";
		/// <summary>
		/// This name starts with an underscore and is in mixed case, so it must be used exactly as
		/// spelled.
		/// </summary>
		public static readonly string IsSetupTypeMin = "_IsSetupTypeMin";
		/// <summary>
		/// CustomActionData is the property Windows Installer uses to hand data to deferred custom
		/// actions, which cannot read other session properties directly.
		/// </summary>
		public static readonly string CustomActionData = "CustomActionData";
	}
}
