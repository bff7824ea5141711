/*
 * Holds the answers gathered for an application server install as a Json.NET-serializable object,
 * with small helpers that turn stored fields into values a caller needs. GetDomainUser and
 * GetSqlServerAndInstance build backslash-joined names, while GetHttpPort and GetHttpsEnabled both
 * match HttpRadio against the radio constants to choose a port and an HTTPS flag. Every value,
 * ports included, is a string, and nothing is validated here.
 */
using Newtonsoft.Json;

namespace DbCustomAction
{
    public class AppServerInstallSettings
    {
        /// <summary>
        /// These are the values HttpRadio is compared with, and the switch comparison is exact and
        /// case-sensitive.
        /// </summary>
        public const string RadioDefault = "default";
        public const string RadioHttps = "https";
        public const string RadioPort80 = "port80";
        public const string Port80 = "80";


        [JsonProperty]
        public string InstallDirectory { get; set; }

        [JsonProperty]
        public string ProductMetricsOptIn { get; set; }

        /// <summary>
        /// Returns ProductMetricsOptIn as stored, with no inversion or conversion.
        /// </summary>
        public string ProductMetricsOptOutSelection()
        {
            return this.ProductMetricsOptIn;
        }

        [JsonProperty]
        public string ServiceLoginRadio { get; set; }

        [JsonProperty]
        public string ServiceAccount { get; set; }

        [JsonProperty]
        public string DomainName { get; set; }

        [JsonProperty]
        public string DomainUserName { get; set; }

        /// <summary>
        /// For example DomainName "CORP" and DomainUserName "svc" give "CORP\svc". A null part
        /// becomes empty text, so a missing domain gives "\svc".
        /// </summary>
        public string GetDomainUser()
        {
            return $"{this.DomainName}\\{this.DomainUserName}";
        }

        [JsonProperty]
        public string DomainUserPassword { set; get; }
        private string DomainPasswordClear { set; get; }

        [JsonProperty]
        public string SqlServerAuth { get; set; }
        [JsonProperty]
        public string DbAuth { get; set; }
        [JsonProperty]
        public string DbAccountType { get; set; }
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
        private string SqlPasswordClear { set; get; }

        public string GetSqlServerAndInstance()
        {
            // Omits the backslash when SqlInstance is empty, so the server's default instance is
            // used.
            if (string.IsNullOrEmpty(this.SqlInstance))
            {
                return this.SqlServer;
            }
            // For example SqlServer "db01" and SqlInstance "SQLEXPRESS" give "db01\SQLEXPRESS".
            return $"{this.SqlServer}\\{this.SqlInstance}";
        }

        [JsonProperty]
        public string HttpUiPort { get; set; }

        [JsonProperty]
        public string DataMoverApiPort { get; set; }
        [JsonProperty]
        public string SelrifenApiPort { get; set; }

        [JsonProperty]
        public string HttpRadio { set; get; }

        /// <summary>
        /// Only "port80" yields the fixed "80". "default", "https", null and any unknown value all
        /// fall back to HttpUiPort.
        /// </summary>
        public string GetHttpPort()
        {
            var vars = this.HttpRadio;
            switch (vars)
            {
                case RadioDefault: return this.HttpUiPort;
                case RadioHttps: return this.HttpUiPort;
                case RadioPort80: return Port80;
                default: return this.HttpUiPort;
            }
        }

        /// <summary>
        /// True only when HttpRadio is exactly "https". The other radio values, null and anything
        /// unknown return false.
        /// </summary>
        public bool GetHttpsEnabled()
        {
            var vars = this.HttpRadio;
            switch (vars)
            {
                case RadioDefault: return false;
                case RadioHttps: return true;
                case RadioPort80: return false;
                default: return false;
            }
        }

        [JsonProperty]
        public string HttpVirtualDirectory { set; get; }

    }
}
