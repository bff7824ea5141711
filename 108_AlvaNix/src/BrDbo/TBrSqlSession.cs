/*
 * Manages one SQL Server connection for the program. A private settings record gathers server,
 * instance, database, credentials, timeout and authentication mode from the global options, and
 * query criteria can override them. UpdateConnectionSettings builds a fresh record on each call
 * and swaps it in only when it compares different, disposing the old record and its connection.
 * WaitQueryConnect refreshes the settings, opens the connection on first use and returns a new
 * TBrQuery bound to that shared connection.
 */
using System.Linq;
using System.Security;
using System.Data.SqlClient;

using AlvaNix.Common;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;

namespace AlvaNix.BrDbo
{
    public class TBrSqlSession : TBcInterfacedComponent, IBrDbSessionFactory
    {
        /// <summary>
        /// A settings record that also owns the connection opened from it; disposing the record
        /// disposes that connection.
        /// </summary>
        private class ConnectionSetting : System.IDisposable, System.IComparable<ConnectionSetting>
        {
            public string DbServerName { get; set; }
            public string DbInstance { get; set; }
            public string DatabaseName { get; set; }

            public string DbUserName { get; set; }
            public System.Security.SecureString DbUserPassword { get; set; }

            public int DbTimeoutSeconds { get; set; }
            public bool UseWindowsAuthentication { get; set; }

            public TBrConnection Connection { get; private set; }

            /// <summary>
            /// The finalizer path releases the connection as well, for records that are dropped
            /// without Dispose.
            /// </summary>
            ~ConnectionSetting()
            {
                Dispose(false);
            }

            public void Dispose()
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                // DisposeObject's result is assigned back to the property, the same release
                // pattern the query class uses.
                Connection = Connection.DisposeObject();
            }

            /// <summary>
            /// Compares the settings one at a time in a fixed order: server, instance, database,
            /// user, password, timeout, then Windows authentication. The first nonzero result
            /// decides. A result of 0 means every setting matched, and UpdateConnectionSettings
            /// then keeps the existing connection.
            /// </summary>
            public int CompareTo(ConnectionSetting other)
            {
                int result = 0;

                result = DbServerName.CompareReference(other.DbServerName);
                if (result == 0)
                {
                    result = DbInstance.CompareReference(other.DbInstance);
                    if (result == 0)
                    {
                        result = DatabaseName.CompareReference(other.DatabaseName);
                        if (result == 0)
                        {
                            result = DbUserName.CompareReference(other.DbUserName);
                            if (result == 0)
                            {
                                result = DbUserPassword.CompareReference(other.DbUserPassword);
                                if (result == 0)
                                {
                                    result = DbTimeoutSeconds.CompareReference(other.DbTimeoutSeconds);
                                    if (result == 0)
                                    {
                                        result = UseWindowsAuthentication.CompareReference(other.UseWindowsAuthentication);
                                    }
                                }
                            }
                        }
                    }
                }
 
                return result;
            }

            /// <summary>
            /// User name and password never go into the string; with SQL authentication, Open
            /// passes them separately through SqlCredential.
            /// </summary>
            public string ConnectionString()
            {
                SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder();

                // A null program name becomes an empty application name rather than being passed
                // as null.
                connectionBuilder.ApplicationName = BrGlobalVariables.Product.ProgramName ?? string.Empty;

                if (System.String.IsNullOrWhiteSpace(DbInstance))
                {
                    connectionBuilder.DataSource = DbServerName ?? string.Empty;
                }
                else
                {
                    connectionBuilder.DataSource = $"{DbServerName}\\{DbInstance}";
                }

                connectionBuilder.InitialCatalog = DatabaseName ?? string.Empty;

                // A zero or negative timeout leaves the builder's default connect timeout in
                // place.
                if (DbTimeoutSeconds > 0)
                {
                    connectionBuilder.ConnectTimeout = DbTimeoutSeconds;
                }

                // Integrated security is only ever switched on here, so with SQL authentication
                // the builder keeps its default.
                if (UseWindowsAuthentication)
                {
                    connectionBuilder.IntegratedSecurity = true;
                }

                return connectionBuilder.ToString();
            }

            /// <summary>
            /// Creates the connection only once; later calls while Connection is set do nothing, so
            /// every query made from this record shares it.
            /// </summary>
            public void Open()
            {
                if (Connection == null)
                {
                    string connectionString = ConnectionString();

                    if (UseWindowsAuthentication)
                    {
                        Connection = new TBrConnection(connectionString);
                    }
                    else
                    {
                        // SqlCredential requires the SecureString password to be read-only, so the
                        // option or criteria value must arrive in that form.
                        SqlCredential credential = new SqlCredential(DbUserName, DbUserPassword);

                        Connection = new TBrConnection(connectionString, credential);
                    }

                    // The same timeout becomes the connection's command timeout, so one setting
                    // bounds both connecting and each command.
                    if (DbTimeoutSeconds > 0)
                        Connection.CommandTimeout = DbTimeoutSeconds;
                }
            }
        }

        /// <summary>
        /// The current settings and their connection; replaced as a whole when the settings change.
        /// </summary>
        private ConnectionSetting _connectionSetting;

        public TBrSqlSession(TComponent owner)
            :base(owner)
        {
            // Settings are read from the global options at construction.
            UpdateConnectionSettings();
        }

        /// <summary>
        /// Each call builds a complete new record from the global option values, and any criteria
        /// keys that carry a value then override them one by one. For example, a criteria
        /// DbTimeoutSeconds of "30" replaces the option value with 30 via ToInteger.
        /// </summary>
        public void UpdateConnectionSettings(IBrQueryCriteriaSet qc = null)
        {
            // build from existing option values
            ConnectionSetting newSetting = new ConnectionSetting()
            {
                DbServerName = BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.DbServerName),
                DbInstance = BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.DbInstance),
                DatabaseName = BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.DatabaseName),

                DbUserName = BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.DbUserName),
                DbUserPassword = BrGlobalVariables.GetOptionValue<SecureString>(TBrOptionCode.DbPassword),

                DbTimeoutSeconds = BrGlobalVariables.GetOptionValue<int>(TBrOptionCode.DbTimeoutSeconds),
                UseWindowsAuthentication = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.DbUseWindowsAuthentication),
            };

            // override with supplied query criteria
            if (qc != null)
            {
                // Criteria keys without a value leave the option value unchanged. Criteria naming
                // only a database therefore still use the configured server and credentials.
                qc.IfHasValue(TBrQueryCriteriaCode.DbServerName, s => { newSetting.DbServerName = s; });
                qc.IfHasValue(TBrQueryCriteriaCode.DbInstance, s => { newSetting.DbInstance = s; });
                qc.IfHasValue(TBrQueryCriteriaCode.DatabaseName, s => { newSetting.DatabaseName = s; });

                qc.IfHasValue(TBrQueryCriteriaCode.DbUserName, s => { newSetting.DbUserName = s; });
                // Criteria values arrive as strings, so the password, timeout and authentication
                // flag are converted to the record's types.
                qc.IfHasValue(TBrQueryCriteriaCode.DbUserPassword, s => { newSetting.DbUserPassword = s.ToSecureString(); });

                qc.IfHasValue(TBrQueryCriteriaCode.DbTimeoutSeconds, s => { newSetting.DbTimeoutSeconds = s.ToInteger(); });
                qc.IfHasValue(TBrQueryCriteriaCode.DbUseWindowsAuthentication, s => { newSetting.UseWindowsAuthentication = s.ToBoolean(); });
            }

            // only close/dispose the existing connection if it is necessary
            if (_connectionSetting.CompareReference(newSetting) != 0)
            {
                // The old record is disposed, closing its connection, before the new one takes its
                // place. When the settings are equal, the new record has never opened a
                // connection, so it is simply dropped and the open connection stays.
                _connectionSetting = _connectionSetting.DisposeObject();
                _connectionSetting = newSetting;
            }
        }

        //-----------------------------------------------
        // Blocks on the current execution context, which
        // can be on a UI thread.
        //-----------------------------------------------
        public IBrQuery WaitQueryConnect(IBrQueryCriteriaSet qc = null)
        {
            // Settings are rechecked on every call, so changed options or criteria take effect
            // before the connection is opened.
            UpdateConnectionSettings(qc);

            // ensure there is an existing connection
            _connectionSetting.Open();

            // create a separate query object that can be shared across tasks
            return new TBrQuery(_connectionSetting.Connection);
        }
    }
}
