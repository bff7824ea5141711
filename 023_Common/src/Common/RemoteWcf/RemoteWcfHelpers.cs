/*
 * Reads database and domain settings from two registry keys under HKLM, Options and Install, and
 * turns them into a SQL Server connection string, domain login details and a WCF endpoint address
 * fetched from the database. For most values the Options entry wins and the Install entry is used
 * when the Options value is null or empty; the SQL user name and password come only from Install.
 * The three reading methods return string.Empty, or an unfilled DomainLoginInformation, when
 * either key can't be opened. GetEndpointAddressUri chains the other two: it builds the connection
 * string and then queries, impersonating the domain user when the auth type is 0.
 */
using Common.Crypto;
using Microsoft.Win32;
using System;
using System.Data.SqlClient;
using System.Text;

namespace Common.RemoteWcf
{
    public class RemoteWcfHelpers
    {
        /// <summary>
        /// Both keys must open even though the value may come from only one of them. The result is
        /// null when neither key holds RDCFileUploadPath.
        /// </summary>
        public static string GetRDCFileUploadPath()
        {
            RegistryKey optionsKey = GetRegistryKey("Options");
            if (optionsKey == null)
                return string.Empty;
            RegistryKey installKey = GetRegistryKey("Install");
            if (installKey == null)
                return string.Empty;
            var rdcFileUploadPath = (string)optionsKey.GetValue("RDCFileUploadPath");
            if (string.IsNullOrEmpty(rdcFileUploadPath))
                rdcFileUploadPath = (string)installKey.GetValue("RDCFileUploadPath");
            return rdcFileUploadPath;
        }

        /// <summary>
        /// An empty result here happens only when a key is missing. If both keys exist but their
        /// values are absent, a non-empty string with empty server or database fields is still
        /// built.
        /// </summary>
        public static string GetConnectionString()
        {
            RegistryKey optionsKey = GetRegistryKey("Options");
            if (optionsKey == null)
                return string.Empty;

            RegistryKey installKey = GetRegistryKey("Install");
            if (installKey == null)
                return string.Empty;

            var dbServerName = (string)optionsKey.GetValue("ServerName");

            if (string.IsNullOrEmpty(dbServerName))
                dbServerName = (string)installKey.GetValue("ServerName");

            var dbName = (string)optionsKey.GetValue("DatabaseName");

            if (string.IsNullOrEmpty(dbName))
                dbName = (string)installKey.GetValue("DatabaseName");

            var dbInstance = (string)optionsKey.GetValue("Instance");

            if (string.IsNullOrEmpty(dbInstance))
                dbInstance = (string)installKey.GetValue("Instance");

            // A leading comma marks a port rather than a named instance. For example, server "db1"
            // with instance ",1433" gives "db1,1433", and with instance "SQLEXPRESS" gives
            // "db1\SQLEXPRESS".
            if (!string.IsNullOrEmpty(dbInstance))
            {
                string seperator = dbInstance[0] == ',' ? "" : @"\";
                dbServerName = $"{dbServerName}{seperator}{dbInstance}";
            }

            // The credentials are read only from Install. They are passed even for integrated
            // security, where the builder ignores them.
            var userName = GetUserName(installKey);
            var password = GetUserPassword(installKey);
            var dbAuthType = GetDbAuthType(installKey, optionsKey);
            return GetConnectionString(dbServerName, dbName, dbAuthType, userName, password);
        }

        /// <summary>
        /// Fills the same Options-then-Install fallback for the domain name, user and password that
        /// impersonation uses.
        /// </summary>
        public static DomainLoginInformation GetDomainLoginInformation()
        {
            var result = new DomainLoginInformation();

            RegistryKey optionsKey = GetRegistryKey("Options");
            if (optionsKey == null)
                return result;
            RegistryKey installKey = GetRegistryKey("Install");
            if (installKey == null)
                return result;

            result.DomainName = (string)optionsKey.GetValue("DomainName");
            if (string.IsNullOrEmpty(result.DomainName))
                result.DomainName = (string)installKey.GetValue("DomainName");

            result.DomainUser = (string)optionsKey.GetValue("DomainUser");
            if (string.IsNullOrEmpty(result.DomainUser))
                result.DomainUser = (string)installKey.GetValue("DomainUser");

            result.DomainPassword = (string)optionsKey.GetValue("DomainPassword");
            if (string.IsNullOrEmpty(result.DomainPassword))
                result.DomainPassword = (string)installKey.GetValue("DomainPassword");

            // The stored password is AES-encrypted, so it is decrypted here only when one was
            // found.
            if (!string.IsNullOrEmpty(result.DomainPassword))
            {
                result.DomainPassword = AESEncryption.Decrypt(result.DomainPassword, "ENCRYPTION_KEY_PLACEHOLDER");
            }

            int dbAuthType = GetDbAuthType(installKey, optionsKey);
            // Impersonation is wanted only for Windows authentication (type 0). Types 1 and 2 both
            // leave it false.
            result.IsIntegratedSecurity = dbAuthType == 0;
            return result;
        }

        private static string GetUserName(RegistryKey registryKey)
        {
            return (string)registryKey.GetValue("UserName");
        }

        private static string GetUserPassword(RegistryKey registryKey)
        {
            return AESEncryption.Decrypt((string)registryKey.GetValue("UserPassword"), "ENCRYPTION_KEY_PLACEHOLDER");
        }

        /// <summary>
        /// Gives 0 (Windows), 1 (SQL login) or 2 (directory password), taken from Install's
        /// DbAuthType. A value that is blank, not an integer or outside 0..2, such as "3", falls
        /// back to the Options flag.
        /// </summary>
        private static int GetDbAuthType(RegistryKey installKey, RegistryKey optionsKey)
        {
            var dbAuthTypeText = (string)installKey.GetValue("DbAuthType");
            if (string.IsNullOrWhiteSpace(dbAuthTypeText))
            {
                return GetSqlAuthType(optionsKey);
            }
            if (!int.TryParse(dbAuthTypeText, out int dbAuth))
            {
                return GetSqlAuthType(optionsKey);
            }
            if (dbAuth <0 || dbAuth > 2)
            {
                return GetSqlAuthType(optionsKey);
            }
            return dbAuth;
        }

        private static int GetSqlAuthType(RegistryKey optionsKey)
        {
            var dbAuthType = (string)optionsKey.GetValue("DbWindowsAuthentication");
            // The comparison ignores case, so "True" and "TRUE" select Windows authentication. A
            // missing or any other value gives SQL authentication.
            if (dbAuthType != null && dbAuthType.ToLower() == "true")
                return 0;
            else
                return 1; //sql auth type
        }
        private static string GetConnectionString(string dbServerName, string dbName, int dbAuthType, string userName, string password)
        {
            // From GetDbAuthType only 2 reaches the else branch, which gives a directory-password
            // string.
            if (dbAuthType == 0 || dbAuthType == 1)
            {
                return GetSqlServerConnectionString(dbServerName, dbName, dbAuthType == 0, userName, password);
            }
            else
            {
                return GetAzureActiveDirectoryConnectionString(dbServerName, dbName, false, userName, password);
            }
        }
        /// <summary>
        /// This form carries no timeout or pooling keywords, unlike the SQL Server form. The caller
        /// always passes integratedSecurity false, so the user and password are appended.
        /// </summary>
        private static string GetAzureActiveDirectoryConnectionString(string dbServerName, string dbName, bool integratedSecurity, string userName, string password)
        {
            var sb = new StringBuilder();
            sb.Append("Server=" + dbServerName);
            sb.Append(";Database=" + dbName);

            if (!integratedSecurity)
            {
                sb.Append(";Authentication=Active Directory Password;User Id=" + userName + ";Password=" + password);
            }
            return sb.ToString();

        }
        private static string GetSqlServerConnectionString(string dbServerName, string dbName, bool integratedSecurity, string userName, string password)
        {
            if (integratedSecurity)
            {
                // Both forms fix Connect Timeout at 1800 seconds and a pool of 1000. DbHelper's
                // command helpers reuse that timeout as the command timeout.
                return $"Data Source={dbServerName};Initial Catalog={dbName};Integrated Security=true;Connect Timeout=1800;Pooling=true;Max Pool Size=1000;";
            }
            else
            {
                return $"Data Source={dbServerName};Initial Catalog={dbName};Integrated Security=false;Connect Timeout=1800;Pooling=true;Max Pool Size=1000;User Id={userName};Password={password};";
            }
        }

        private static RegistryKey GetRegistryKey(string selrifenPath)
        {
            // OpenSubKey with one argument opens read-only. The Wow6432Node path covers values
            // that a 32-bit installer wrote on 64-bit Windows.
            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey($@"SOFTWARE\DalneNo\DCS\{selrifenPath}");
            if (registryKey == null)
                registryKey = Registry.LocalMachine.OpenSubKey($@"SOFTWARE\Wow6432Node\DalneNo\DCS\{selrifenPath}");
            return registryKey;
        }

        /// <summary>
        /// Runs a single lookup in the zparams table to read the stored WCF endpoint.
        /// </summary>
        public static string GetEndpointAddressUri()
        {
            var connectionString = GetConnectionString();
            var domainLoginInformation = GetDomainLoginInformation();

            var endpointUri = string.Empty;
            Action action = () =>
            {
                using (var connection = new SqlConnection(connectionString))
                {
                    SqlCommand cmd = new SqlCommand(string.Format("SELECT paramvalue FROM dbo.zparams WHERE paramname = '{0}'", "WcfEndpointUri"), connection);
                    try
                    {
                        connection.Open();
                        // ExecuteScalar yields null when no row matches, so the method then
                        // returns null rather than an empty string.
                        endpointUri = (string)cmd.ExecuteScalar();
                    }
                    catch (SqlException)
                    {
                        throw;
                    }
                }

            };
            // The lambda assigns the captured endpointUri, so the value set inside the
            // impersonated call is what the method returns.
            if (domainLoginInformation.IsIntegratedSecurity)
            {
                Standard.BaseDAL.Impersonation.DoImpersonation(domainLoginInformation.DomainName, domainLoginInformation.DomainUser, domainLoginInformation.DomainPassword, action);
            }
            else
            {
                action.Invoke();
            }
            return endpointUri;
        }
    }
}
