/*
 * Lists connection kinds numbered from one; the default zero names none.
 */
namespace TestDbConnection
{
    public enum ConnectionType
    {
        SqlNative = 1,
        SqlOdbc = 2,
        SqlAnywhere = 3,
        AzureActiveDirectoryPassword = 4,
        AzureActiveDirectoryIntegrated = 5
    }
}
