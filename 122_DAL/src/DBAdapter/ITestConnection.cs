/*
 * Single-method contract for checking a database connection, reporting the result as a bool.
 */
namespace DAL.DBAdapter
{
    public interface ITestConnection
    {
        bool TestDBConnection();
    }
}
