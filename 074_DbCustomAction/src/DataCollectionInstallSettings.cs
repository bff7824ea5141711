/*
 * Holds the settings for a data collection install as a Json.NET-serializable object, combining
 * service login, SQL Server connection and remote data collection fields. GetDomainUser and
 * GetSqlServerAndInstance derive backslash-joined names from the stored parts, and the four
 * installer service values marked JsonIgnore live only in memory.
 */
using Newtonsoft.Json;

namespace DbCustomAction
{
    public class DataCollectionInstallSettings
    {
        [JsonProperty]
        public string InstallDirectory { get; set; }

        [JsonProperty]
        public string ServiceLoginRadio { set; get; }

        [JsonProperty]
        public string ServiceAccount { get; set; }

        [JsonProperty]
        public string DomainName { get; set; }

        [JsonProperty]
        public string DomainUserName { get; set; }

        /// <summary>
        /// Joins with a backslash, so "CORP" and "collector" give "CORP\collector". Null parts
        /// become empty text.
        /// </summary>
        public string GetDomainUser()
        {
            return $"{this.DomainName}\\{this.DomainUserName}";
        }

        [JsonProperty]
        public string DomainUserPassword { set; get; }
        private string DomainPasswordClear { set; get; }
        [JsonProperty]
        public string SqlServerAuth { set; get; }
        [JsonProperty]
        public string DbAuth { get; set; }
        [JsonProperty]
        public string DbAccountType { set; get; }
        [JsonProperty]
        public string SqlServer { get; set; }
        [JsonProperty]
        public string SqlInstance { get; set; }
        [JsonProperty]
        public string SqlDatabase { get; set; }
        [JsonProperty]
        public string SqlUser { get; set; }
        [JsonProperty]
        public string SqlPassword { set; get; }
        /// <summary>
        /// The timeout is kept as text like the other fields, and no parsing or range check happens
        /// here.
        /// </summary>
        [JsonProperty]
        public string BeDbTimeoutSec { set; get; }
        private string SqlPasswordClear { set; get; }

        /// <summary>
        /// This property has no JsonProperty attribute, but under Json.NET's default opt-out
        /// handling a public property is still serialized.
        /// </summary>
        public string DbOdbcDriver { get; set; }

        /// <summary>
        /// Omits the backslash when SqlInstance is empty, so the server's default instance is used.
        /// </summary>
        public string GetSqlServerAndInstance()
        {
            if (string.IsNullOrEmpty(this.SqlInstance))
            {
                return this.SqlServer;
            }
            // For example "db01" and "INST1" give "db01\INST1".
            return $"{this.SqlServer}\\{this.SqlInstance}";
        }

        [JsonProperty]
        public string RdcMode { set; get; }

        [JsonProperty]
        public string RestUrl { set; get; }

        [JsonProperty]
        public string RdcSecret { set; get; }

        [JsonProperty]
        public string IsInstallInstallerService { set; get; }

        [JsonProperty]
        public string RDCFileUploadPath { set; get; }

        /// <summary>
        /// JsonIgnore keeps these installer service values, including the password, out of
        /// serialized output and leaves them unset when reading JSON.
        /// </summary>
        [JsonIgnore]
        public string InstallerServiceRestUrl { set; get; }

        [JsonIgnore]
        public string InstallerServiceUserName { set; get; }

        [JsonIgnore]
        public string InstallerServiceDomainName { set; get; }

        [JsonIgnore]
        public string InstallerServicePassword { set; get; }
    }
}
