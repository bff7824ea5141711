using System;
using System.IO;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running MSSQL (052 MSSQLNative) against the SQL Server stand-in (stubs/SqlServer over the local
    /// MariaDB), which holds msdb as TestData/MSSQL/msdb.sql makes it.
    /// </summary>
    public class MSSQLNativeTests
    {
        [Fact]
        public void Test_connection_logs_in_to_msdb_and_fails_on_a_wrong_password()
        {
            using (var run = new LocalRun())
            {
                run.MariaDb(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "MSSQL", "msdb.sql")));
                int port = run.StartSqlServer();
                Func<string, int> testConnection = password => run.Cli("-tc", "-s", "sql01", "-e", "MSSQL", "-properties", run.Properties(
                    ("SQLServerName", "127.0.0.1"), ("SQLInstance", "," + port), ("DatabaseAuthentication", "SQL"),
                    ("Username", "collector"), ("Password", password)));

                Assert.True(testConnection("sql-secret") == 0, run.Output);
                Assert.Contains("MSSQL: Finished testing connection, connected.", run.Output);

                Assert.Equal(1, testConnection("wrong"));
                Assert.Contains("SqlException: Login failed for user 'collector'.", run.Output);
            }
        }
    }
}
