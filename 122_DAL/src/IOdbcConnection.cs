/*
 * Internal contract that builds an ODBC connection string and returns an OdbcConnection for one.
 */
namespace DAL
{
    internal interface IOdbcConnection
    {
        OdbcConnection GetOdbcConnection(string connectionString);

        string GetConnectionString(ConnectionProperties connectionProperties);
    }
}
