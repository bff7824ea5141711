/*
 * Holds the database connection choices made during install, together with the SQL credentials and
 * a nested service-account settings object. Authentication and account type keep assigned values
 * in nullable private properties, so each getter can tell an explicit assignment apart from a
 * default.
 */
using DbCustomAction;

namespace InstallerBootStrapper.Helpers
{
    public class DatabaseInstallProperties
    {

        public string SqlServerName { get; set; }

        public string SqlInstance { get; set; }

        public string DatabaseName { get; set; }

        /// <summary>
        /// Appends a backslash and the instance only when SqlInstance is non-blank: server "db01"
        /// with instance "SQL1" gives "db01\SQL1", while a null, empty or whitespace instance gives
        /// just "db01".
        /// </summary>
        public string SqlServerAndInstance => $"{SqlServerName}{(string.IsNullOrWhiteSpace(SqlInstance) ? string.Empty : $"\\{SqlInstance}")}";



        /// <summary>
        /// When nothing was assigned, the first read derives the value from IsWindowAuth and stores
        /// it. After that read, changing IsWindowAuth has no effect unless DbAuthentication is set
        /// again.
        /// </summary>
        public AuthenticationType DbAuthentication
        {
            get
            {
                if (RawAuthenticationType.HasValue)
                {
                    return RawAuthenticationType.Value;
                }

                RawAuthenticationType = IsWindowAuth ? AuthenticationType.WindowsAuth : AuthenticationType.SqlServerAuth;

                return RawAuthenticationType.Value;
            }
            set => RawAuthenticationType = value;
        }

        /// <summary>
        /// Falls back to CurrentAccount until a value is assigned. Unlike DbAuthentication, the
        /// fallback is not cached.
        /// </summary>
        public AccountType DbAccountType
        {
            get
            {
                if (RawAccountType.HasValue)
                {
                    return RawAccountType.Value;
                }

                return AccountType.CurrentAccount;
            }
            set => RawAccountType = value;
        }

        /// <summary>
        /// Null means not assigned yet; the public getters above decide what to return in that
        /// case.
        /// </summary>
        private AuthenticationType? RawAuthenticationType { get; set; }
        private AccountType? RawAccountType { get; set; }

        public bool IsWindowAuth { get; set; }



        /// <summary>
        /// Created with the object and exposed read-only, so callers fill in its properties rather
        /// than replacing it.
        /// </summary>
        private ServiceAccountInstallProperties serviceAccount = new ServiceAccountInstallProperties();
        public ServiceAccountInstallProperties ServiceAccount => serviceAccount;

        public string SqlUserName { get; set; }

        public string SqlPassword { get; set; }

        public string EncryptedSqlPassword { get; set; }

        public bool CreatedDatabase { get; set; }

        public bool IsMaster { get; set; }



    }
}
