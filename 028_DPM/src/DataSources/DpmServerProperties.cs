/*
 * Holds the connection settings for a backup server's SQL database. UserName and Password read
 * back only under Windows authentication and read as empty otherwise, while the values stored are
 * kept.
 */
using Selrifen.ManagedAPI;

namespace DPM.DataSources
{
    public class DpmServerProperties
    {
        public string BackupServerName { get; set; }
        public string SqlInstance { get; set; }

        private string _userName;
        public string UserName
        {
            get => Impersonate ? _userName : string.Empty;
            set => _userName = value;
        }

        private string _password;
        public string Password
        {
            get => Impersonate ? _password : string.Empty;
            set => _password = value;
        }

        public Authentication DatabaseAuthentication { get; set; }

        public string SqlDatabaseName { get; set; }

        /// <summary>
        /// Derived on each read, so changing DatabaseAuthentication at once changes what the
        /// credential getters return.
        /// </summary>
        public bool Impersonate => DatabaseAuthentication == Authentication.Windows;
    }
}
