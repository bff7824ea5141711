namespace BLL.RegistryHelper
{
    ///<summary>
    /// The Registry Key that contains the paths and other configurations used by the mapper
    /// </summary>
    public class RegistrySelrifenInstallationDTO
    {
        /// <summary>
        /// The installation directory ex: C:\Program Files (x86)\Selrifen\AppServer
        /// </summary>
        public string InstallDirectory { get; set; }

        /// <summary>
        /// Opt-in to Product Metrics collection (True/False)
        /// </summary>
        public string ProductMetricsOptIn { get; set; }

        /// <summary>
        /// These values are kept as raw strings from the installer JSON, and none of them is parsed
        /// or validated here.
        /// </summary>
        public string ServiceLoginRadio { get; set; }

        public string ServiceAccount { get; set; }

        public string DomainName { get; set; }

        public string DomainUserName { get; set; }

        /// <summary>
        /// Credentials are held here exactly as stored in the registry.
        /// </summary>
        public string DomainUserPassword { get; set; }

        public string SqlServerAuth { get; set; }

        public string DbAuth { get; set; }

        public string DbAccountType { get; set; }

        public string SqlServer { get; set; }

        public string SqlInstance { get; set; }

        public string SqlDatabase { get; set; }
        
        public string SqlUser { get; set; }

        public string SqlPassword { get; set; }

        public string HttpUiPort { get; set; }

        public string DataMoverApiPort { get; set; }

        public string SelrifenApiPort { get; set; }

        /// <summary>
        /// GetConfiguration normalizes the value "default" to "http".
        /// </summary>
        public string HttpRadio { get; set; }

        public string HttpVirtualDirectory { get; set; }
    }
}
