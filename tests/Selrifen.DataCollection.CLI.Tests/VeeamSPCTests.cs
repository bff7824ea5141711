using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running VeeamSPC (057) against the SQL Server stand-in (stubs/SqlServer over the local
    /// MariaDB), which holds the VSPC database of a Service Provider Console 5 as TestData/VeeamSPC/vspc.sql makes it
    /// (schema VeeamBR as a MariaDB database). Snapshot dates are milliseconds since 1970 (UTC).
    /// </summary>
    public class VeeamSPCTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static int Run(LocalRun run, int port, string task, string user = "vspc", string password = "vspc-secret", string tenants = "")
        {
            return run.Cli(task, "-s", "vspc01", "-e", "VeeamSPC", "-from", From, "-to", To, "-properties", run.Properties(
                ("SQLServerName", "127.0.0.1"), ("SQLInstance", "," + port), ("SQLDatabase", "VSPC"), ("DatabaseAuthentication", "SQL"),
                ("Username", user), ("Password", password), ("Companies", tenants)));
        }

        private static LocalRun Start(out int port)
        {
            var run = new LocalRun();
            run.MariaDb(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "VeeamSPC", "vspc.sql")));
            port = run.StartSqlServer();
            return run;
        }

        [Fact]
        public void Test_connection_logs_in_to_the_vspc_database_and_fails_on_a_wrong_password_or_no_user()
        {
            using (var run = Start(out int port))
            {
                Assert.True(Run(run, port, "-tc") == 0, run.Output);
                Assert.Contains("VeeamSPC: Finished testing connection, connected.", run.Output);

                Assert.Equal(1, Run(run, port, "-tc", password: "wrong"));
                Assert.Contains("SqlException: Login failed for user 'vspc'.", run.Output);

                Assert.Equal(1, Run(run, port, "-tc", user: ""));
                Assert.Contains("Exception: VeeamSPC: User name is empty!", run.Output);
            }
        }

        /// <summary>
        /// The job sessions ending in the window (less 4 hours) become one job each: the full backup of web01, the failed
        /// incremental of file01 with its failure message; the session of 20 February is left out.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_job_sessions_of_the_window_per_vm()
        {
            using (var run = Start(out int port))
            {
                Assert.True(Run(run, port, "-b") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "session-10|web01|Web servers|Full|1709254800000|600000|2147483648|0",
                    "session-11|file01|File servers|Incremental|1709258400000|300000|0|1",
                }, run.Query("SELECT key, clientname, policyname, canonicallevel, startdate, jobduration, bytecount, errorcount FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[] { "session-11|1|MBOC004|Error: Backing up object \"file01\" failed: the disk is locked" },
                    run.Query("SELECT jobkey, errorcount, proprietaryerrorcode, messagetext FROM backupevent WHERE errorcount > 0"));
                Assert.Equal(new[] { "file01|Fabrikam", "laptop01|Contoso", "web01|Contoso" },
                    run.Query("SELECT clientname, contact FROM client ORDER BY clientname"));
                Assert.Equal(new[] { "5.0.1.5000" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }

        /// <summary>A Service Provider Console 6 (vspc6.sql over the same rows) is read through its own tables.</summary>
        [Fact]
        public void Backup_log_of_a_version_6_console_holds_the_job_sessions_of_the_window()
        {
            using (var run = Start(out int port))
            {
                run.MariaDb(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "VeeamSPC", "vspc6.sql")));
                Assert.True(Run(run, port, "-b") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "session-10|web01|Web servers|Full|1709254800000|600000|2147483648|0",
                    "session-11|file01|File servers|Incremental|1709258400000|300000|0|1",
                }, run.Query("SELECT key, clientname, policyname, canonicallevel, startdate, jobduration, bytecount, errorcount FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[] { "file01|Fabrikam", "laptop01|Contoso", "web01|Contoso" },
                    run.Query("SELECT clientname, contact FROM client ORDER BY clientname"));
            }
        }

        [Fact]
        public void The_tenants_setting_keeps_only_the_clients_and_jobs_of_those_companies()
        {
            using (var run = Start(out int port))
            {
                Assert.True(Run(run, port, "-b", tenants: "Contoso") == 0, run.Output);
                Assert.Equal(new[] { "web01" }, run.Query("SELECT clientname FROM backupjob"));
                Assert.Equal(new[] { "laptop01", "web01" }, run.Query("SELECT clientname FROM client ORDER BY clientname"));
            }
        }

        [Fact]
        public void The_tenants_setting_matches_the_company_names_in_any_letter_case()
        {
            using (var run = Start(out int port))
            {
                Assert.True(Run(run, port, "-b", tenants: "contoso") == 0, run.Output);
                Assert.Equal(new[] { "web01" }, run.Query("SELECT clientname FROM backupjob"));
            }
        }

        /// <summary>The policy query picks the company table (no Organization table here) and selects it through EXEC (@execSql).</summary>
        [Fact]
        public void Policy_collection_lists_the_companies_of_the_database()
        {
            using (var run = Start(out int port))
            {
                Assert.True(Run(run, port, "-p") == 0, run.Output);
                Assert.Equal(new[] { "1|Contoso", "2|Fabrikam" }, run.Query("SELECT option_name, option_value FROM policy_info_options ORDER BY option_name"));
            }
        }

        [Fact]
        public void Policy_collection_plays_back_the_company_list_as_a_policy_with_one_option_a_company()
        {
            using (var run = new LocalRun())
            {
                // The capture as the plugin's capture mode writes it: veeamcapture.db in the task's snapshot folder.
                string capture = Path.Combine(run.TaskFolder("veeamspc", "vspc01", "policy"), "veeamcapture.db");
                using (var sqlite = Process.Start(new ProcessStartInfo("sqlite3",
                    $"\"{capture}\" \"CREATE TABLE company (ID integer, Name text); INSERT INTO company VALUES (1, 'Contoso'), (2, 'Fabrikam');\"")
                    { UseShellExecute = false }))
                    sqlite.WaitForExit();

                Assert.True(run.Cli("-p", "-s", "vspc01", "-e", "veeamspc", "-properties", run.Properties(
                    ("SQLServerName", "127.0.0.1"), ("Username", "vspc"), ("CaptureMode", "Playback"))) == 0, run.Output);
                Assert.Equal(new[] { "company|companyList|a list of companies" },
                    run.Query("SELECT policy_id, policy_name, policy_description FROM policy_info"));
                Assert.Equal(new[] { "1|Contoso", "2|Fabrikam" }, run.Query("SELECT option_name, option_value FROM policy_info_options ORDER BY option_name"));
            }
        }
    }
}
