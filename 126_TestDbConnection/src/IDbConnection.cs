/*
 * Contract per connection kind: build a connection string, wrap a connection from it, report its
 * type.
 */
namespace TestDbConnection
{
    internal interface IDbConnection
    {
        TestDBConnection GetDBConnection(string connectionString);

        string GetConnectionString(ConnectionProperties connectionProperties);

        ConnectionType GetConnectionType();
    }
}
