/*
 * Wraps a DbConnection that may be null, so Open and Close silently do nothing and State reports
 * Broken when none was given.
 */
using System.Data;
using System.Data.Common;

namespace TestDbConnection
{
    public class TestDBConnection
    {
        public TestDBConnection(DbConnection dbConnection)
        {
            Connection = dbConnection;
        }

        #region Properties

        public DbConnection Connection { get; private set; }

        #endregion

        /// <summary>
        /// Checks only for null, not whether the connection can open.
        /// </summary>
        public bool IsValid()
        {
            return Connection != null;
        }

        public void Open()
        {
            if (IsValid())
                Connection.Open();
        }

        public void Close()
        {
            if (IsValid())
                Connection.Close();
        }

        /// <summary>
        /// Callers can read State alone to detect a missing connection, without calling IsValid
        /// first.
        /// </summary>
        public ConnectionState State
        {
            get
            {
                if (IsValid())
                    return Connection.State;
                else
                    return ConnectionState.Broken;
            }
        }
    }
}
