using Selrifen.RestSqlProvider;
using System.Xml.Serialization;

namespace DbCustomAction.DbUtils
{
    /// <summary>
    /// Common used database connection settings
    /// </summary>
    public class DatabaseConnectionSettings
    {
        public bool SqlAuth { get; protected set; }
        public AuthenticationType DbAuthentication { get; protected set; }
        /// <summary>
        /// DB server name (IP, valid server name, '.' for current server name, "(local)" for local sql server)
        /// </summary>
        public string SqlServerAndInstance { get; protected set; }
        /// <summary>
        /// Only needs to provide value to register a custom action with custom data
        /// </summary>
        public string SqlDB { get; protected set; }
        public string DomainUser { get; protected set; }
        public string DomainPassword { get; protected set; }
        public string SqlUser { get; protected set; }
        public string SqlPassword { get; protected set; }
        public string Domain { get; protected set; }
        public string DomainUserName { get; protected set; }
        public AccountType DbAccountType { get; protected set; }

        private DatabaseConnectionSettings() { }

        private DatabaseConnectionSettings(AuthenticationType dbAuthentication,
            AccountType dbAccountType,
            string sqlServer,
            string sqlInstance,
            string sqlDB,
            string domain, string domainUser, string domainPassword,
            string sqlUser, string sqlPassword)
        {
            // The server name and optional instance are joined as "server\instance"; an empty or
            // blank instance leaves the server name alone, e.g. "db01" plus "SQL1" gives
            // "db01\SQL1".
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(sqlServer);
            if (!string.IsNullOrWhiteSpace(sqlInstance))
            {
                stringBuilder.Append($"\\{sqlInstance}");
                this.SqlServerAndInstance = $"{sqlServer}\\{sqlInstance}";
            }
            // This assignment runs last and is the value that stays, so the builder result is what
            // callers see.
            this.SqlServerAndInstance = stringBuilder.ToString();

            stringBuilder.Clear();
            // DomainUser stays null when no domain user is given, which later fails Windows-auth
            // validation in DatabaseUtil.
            if (!string.IsNullOrWhiteSpace(domainUser))
            {
                if (!string.IsNullOrWhiteSpace(domain))
                {
                    stringBuilder.Append($"{domain}\\");
                }
                stringBuilder.Append($"{domainUser}");
                this.DomainUser = stringBuilder.ToString();
            }
            DbAuthentication = dbAuthentication;
            DbAccountType = dbAccountType;
            SqlDB = sqlDB;
            SqlUser = sqlUser;
            SqlPassword = sqlPassword;
            DomainPassword = domainPassword;
            Domain = domain;
            DomainUserName = domainUser;     
        }

        /// <summary>
        /// Get Authentication type from authentication string or sqlauth
        /// </summary>
        /// <param name="dbAuth">"WindowsAuth" or "SqlServerAuth"</param>
        /// <param name="sqlAuth">
        /// <para>1 - SQL auth</para>
        /// <para>0 - Windows auth</para>
        /// </param>
        /// <returns></returns>
        private static AuthenticationType GetAuthenticationType(string dbAuth, bool sqlAuth)
        {
            // A recognised dbAuth string takes priority; the sqlAuth flag is only the fallback
            // when dbAuth gives no type.
            AuthenticationType? type = DbAuthTypeHelper.GetAuthenticationType(dbAuth);
            if (type != null)
            {
                return (AuthenticationType)type;
            }

            if (!sqlAuth)
            {
                return AuthenticationType.WindowsAuth;
            }
            else
            {
                return AuthenticationType.SqlServerAuth;
            }
        }

        /// <summary>
        /// Will return null if failed to create connection settings
        /// </summary>
        /// <param name="sqlAuth">
        /// <para>1 - SQL auth</para>
        /// <para>0 - Windows auth</para>
        /// </param>
        /// <param name="sqlServer">DB server name (IP, valid server name, '.' for current server name, "(local)" for local sql server)</param>
        /// <param name="sqlDB">Only needs to provide value to register a custom action with custom data</param>
        /// <param name="domainUser"></param>
        /// <param name="domainPassword"></param>
        /// <param name="sqlUser"></param>
        /// <param name="sqlPassword"></param>
        /// <returns></returns>        
        public static DatabaseConnectionSettings GetInstance(string sqlAuth, string dbAuth, string dbAccountType,
            string sqlServer,
            string sqlInstance,
            string sqlDB,
            string domain, string domainUser, string domainPassword,
            string sqlUser, string sqlPassword)
        {
            DatabaseConnectionSettings ret = null;
            // Only the exact strings "0" and "1" are accepted for sqlAuth; anything else,
            // including blank, returns null.
            if (!string.IsNullOrWhiteSpace(sqlAuth))
            {
                if (sqlAuth.CompareTo("0") == 0 || sqlAuth.CompareTo("1") == 0)
                {
                    ret = new DatabaseConnectionSettings(
                        GetAuthenticationType(dbAuth, sqlAuth.CompareTo("1") == 0),
                         DbAuthTypeHelper.GetAccountType(dbAccountType),
                        sqlServer, sqlInstance, sqlDB, domain, domainUser, domainPassword, sqlUser, sqlPassword);
                }
            }
            return ret;
        }

        /// <summary>
        /// Will return null if failed to create connection settings
        /// </summary>
        /// <param name="dbAuthenticationType"></param>
        /// <param name="sqlServer">DB server name (IP, valid server name, '.' for current server name, "(local)" for local sql server)</param>
        /// <param name="sqlDB">Only needs to provide value to register a custom action with custom data</param>
        /// <param name="domainUser"></param>
        /// <param name="domainPassword"></param>
        /// <param name="sqlUser"></param>
        /// <param name="sqlPassword"></param>
        /// <returns></returns>
        public static DatabaseConnectionSettings GetInstance(AuthenticationType dbAuthenticationType, AccountType dbAccountType,
            string sqlServer,
            string sqlInstance,
            string sqlDB,
            string domain, string domainUser, string domainPassword,
            string sqlUser, string sqlPassword)
        {
            DatabaseConnectionSettings ret = null;

            // This overload requires both a server and a database name and returns null when
            // either is blank, unlike the string-based overload.
            if (string.IsNullOrWhiteSpace(sqlServer) || string.IsNullOrWhiteSpace(sqlDB))
            {
                return ret;
            }

            ret = new DatabaseConnectionSettings(dbAuthenticationType, dbAccountType,
                sqlServer, sqlInstance, sqlDB, domain, domainUser, domainPassword, sqlUser, sqlPassword);

            return ret;
        }
    }
}
