using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running AcronisCyberProtect (135) against HttpStub standing in for the Cyber Protect console
    /// (TestData/AcronisCyberProtect): the HTML login chain ending in the X-Apigw-Session cookie, two pages of completed
    /// activities, the in-progress activities, resources, a replication plan with its tasks, and the backup plans the
    /// retention rules come from. The stub answers activities only for the window of 2024-03-01 (UTC epoch seconds).
    /// </summary>
    public class AcronisCyberProtectTests
    {
        private static int Run(LegacyRun run, string task, string from = "2024-03-01T00:00:00Z", string password = "secret-1",
            string url = null, params (string, string)[] more)
        {
            var properties = new System.Collections.Generic.List<(string, string)>
            {
                ("AcronisCyberProtectBaseURL", url ?? "https://127.0.0.1:" + run.Port), ("UserName", "admin"), ("Password", password),
            };
            properties.AddRange(more);
            return run.Cli(task, "-s", "acp", "-e", "AcronisCyberProtect", "-from", from, "-to", "2024-03-02T00:00:00Z",
                "-properties", run.Properties(properties.ToArray()));
        }

        [Fact]
        public void Test_connection_passes_through_the_login_chain_and_fails_on_a_wrong_password_or_a_url_without_protocol()
        {
            using (var run = new LegacyRun("AcronisCyberProtect"))
            {
                Assert.True(Run(run, "-tc") == 0, run.Output);
                Assert.Contains("Test connection successful.", run.Output);

                Assert.Equal(1, Run(run, "-tc", password: "wrong"));
                Assert.Contains("TestConnectionException: Acronis Cyber Protect Console URL or credential is invalid.", run.Output);

                Assert.Equal(1, Run(run, "-tc", url: "127.0.0.1:" + run.Port));
                Assert.Contains("'Acronis Cyber Protect Base URL' does not contain 'http' or 'https' protocol", run.Output);
            }
        }

        /// <summary>
        /// A job per activity of both pages plus the replication plan's task: cluster VM resources name the client, a
        /// SQL database resource the target; levels from the context's BackupType (0 full, 3 incremental, 4
        /// differential) or "replicate" policies; error and warning codes give their error sets; bytes are left out of
        /// an errored job; expiry from the plan's first matching rule counted from completion; the activity without a
        /// machine name is dropped.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_activities_of_both_pages_and_the_replication_task_with_their_plans_rules()
        {
            using (var run = new LegacyRun("AcronisCyberProtect"))
            {
                Assert.True(Run(run, "-b") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "web01.acme.local|Daily VMs|Daily VMs|Every day 10:00|Incremental|1709287200000|1800000|1073741824|10737418240||1710498600000|101",
                    "db01|SalesDB|SQL Full|Sundays|Full|1709294400000|300000|||1024|1710158700000|102",
                    "fs01|Files plan|Files plan||Differential|1709301600000|3600000|2048|4096|128||103",
                    "fs01|Files plan|Replicate to DR|Replication schedule|Archive Replication|1709316000000|1200000|||||301",
                }, run.Query("SELECT clientname, targetname, policyname, schedulename, levelname, startdate, jobduration, bytecount, " +
                             "bytes_protected, errorset, expirationdate, groupsession FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[]
                {
                    "web01.acme.local|0|0|N/A web01 - Completed with status ok",
                    "db01|1|20250646|N/A SalesDB - Completed with status Access to the database was denied",
                    "fs01|1|9765393|N/A N/A - Completed with status Some files were skipped",
                    "fs01|0|0|N/A N/A - Completed with status ok",
                }, run.Query("SELECT b.clientname, e.errorcount, e.proprietaryerrorcode, e.messagetext FROM backupevent e " +
                             "JOIN backupjob b ON b.key = e.jobkey ORDER BY b.startdate"));
                Assert.Equal(new[] { "web01.acme.local|admin", "db01|admin", "fs01|carol" },
                    run.Query("SELECT clientname, clientdescription FROM client"));
            }
        }

        /// <summary>Started activities run, paused ones are pending; the schedule name is the context's comment.</summary>
        [Fact]
        public void In_progress_jobs_hold_the_started_and_paused_activities()
        {
            using (var run = new LegacyRun("AcronisCyberProtect"))
            {
                Assert.True(Run(run, "-ip") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "web01.acme.local|Daily VMs|Running|Incremental|Daily backup|1709330400000|1709416800000|100",
                    "db01|SQL Full|Pending|Full||1709334000000||",
                }, run.Query("SELECT clientname, targetname, status, proprietarylevel, schedulename, startdatetime, expirationdate, bytecount " +
                             "FROM backupjob_inprogress ORDER BY startdatetime"));
            }
        }

        /// <summary>
        /// The request's window is the run's, moved back by the activity look back: a window starting at 02:00 with a
        /// two hours look back asks for the activities of 2024-03-01; without it, nothing is found and nothing is written.
        /// </summary>
        [Fact]
        public void Backup_log_asks_for_the_window_moved_back_by_the_look_back()
        {
            using (var run = new LegacyRun("AcronisCyberProtect"))
            {
                Assert.True(Run(run, "-b", from: "2024-03-01T02:00:00Z") == 0, run.Output);
                Assert.Contains("ZERO Backup Jobs", run.Output);
                Assert.Equal(new[] { "0" }, run.Query("SELECT COUNT(*) FROM backupjob"));
            }
            using (var run = new LegacyRun("AcronisCyberProtect"))
            {
                Assert.True(Run(run, "-b", from: "2024-03-01T02:00:00Z", more: ("ActivityLookBack", "Hours2")) == 0, run.Output);
                Assert.Equal(new[] { "4" }, run.Query("SELECT COUNT(*) FROM backupjob"));
            }
        }
    }
}
