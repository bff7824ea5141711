using System.Data;
using System.Data.Common;

namespace DAL
{
    /// <summary>
    /// Properties of connection 
    /// </summary>
    public struct ConnectionProperties
    {
        public string Server { get; set; }
        /// <summary>
        /// Null leaves the Port key out of the connection string.
        /// </summary>
        public int? PortNumber { get; set; }
        public string Database { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Always written as Connect Timeout; it is 0 when never set, since this is a struct.
        /// </summary>
        public int ConnectionTimeout { get; set; }
        public string HostName { get; set; }
        public bool winAuth { get; set; }
    }

    /// <summary>
    /// Representation of OdbcConnection(just because it is sealed in .net) with base class usage(DbConnection !) 
    /// (to allow uniform usage of connection with all derrived connections from Odb
    /// </summary>
    public class OdbcConnection
    {
        /// <summary>
        /// Any DbConnection can be wrapped. Null is allowed and makes IsValid false.
        /// </summary>
        public OdbcConnection(DbConnection dbConnection)
        {
            Connection = dbConnection;
        }
        public DbConnection Connection { get; private set; }

        public bool IsValid()
        {
            return Connection != null;
        }

        /// <summary>
        /// Does nothing when no connection is wrapped.
        /// </summary>
        public void Close()
        {
            if (IsValid())
            {
                Connection.Close();
            }
        }

        public ConnectionState State
        {
            get
            {
                // Reports Broken when no connection is wrapped.
                return (IsValid()) ? Connection.State : ConnectionState.Broken;
            }
        }
    }
}
