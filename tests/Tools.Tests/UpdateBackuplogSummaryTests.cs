using System.Data;
using Xunit;

namespace Tools.Tests
{
    public class UpdateBackuplogSummaryTests
    {
        // 129 through the running server: the summary gets a row per client and day of the job log, counting the
        // jobs that succeeded, partly succeeded and failed, and the bytes.
        [Fact]
        public void PrUpdateLogsSummary_sums_the_job_log_per_client_and_day()
        {
            using (var server = new AppServerRunner())
            {
                const string jobs = "INSERT INTO backupjobs (server_id, client_id, target_id, level_id, joblocaldatetime, bytecount, jobstatus) VALUES " +
                    "(-129, -129, 1, 1, '2026-12-01 01:00', 100, 1), (-129, -129, 1, 1, '2026-12-01 13:00', 50, 0), (-129, -129, 1, 1, '2026-12-02 01:00', 70, 0.5)";
                AppServerRunner.Exec(jobs, CommandType.Text);
                try
                {
                    var (code, output) = ToolRunner.Run("129_UpdateBackuplogSummary", "PrUpdateLogsSummary.exe", "-1", 120000,
                        ("MONO_REGISTRY_PATH", server.RegistryRoot));
                    Assert.True(code == 0, output + "\n--- server ---\n" + server.Output);
                    Assert.Equal("2 1 0 1 150", AppServerRunner.Exec("SELECT CONCAT(jobcount, ' ', successcount, ' ', partialcount, ' ', failedcount, ' ', bytecount) " +
                        "FROM backuplogsummary WHERE client_id = -129 AND summarydate = '2026-12-01'", CommandType.Text));
                    Assert.Equal("1 0 1 0 70", AppServerRunner.Exec("SELECT CONCAT(jobcount, ' ', successcount, ' ', partialcount, ' ', failedcount, ' ', bytecount) " +
                        "FROM backuplogsummary WHERE client_id = -129 AND summarydate = '2026-12-02'", CommandType.Text));
                }
                finally
                {
                    AppServerRunner.Exec("DELETE FROM backupjobs WHERE client_id = -129; DELETE FROM backuplogsummary WHERE client_id = -129", CommandType.Text);
                }
            }
        }

        // The same through the ported procedure, which the server runs with BackuplogUpdateSummaryRollup False.
        [Fact]
        public void PrUpdateLogsSummary_sums_the_job_log_through_the_ported_procedure()
        {
            AppServerRunner.Exec("DELETE FROM zparams WHERE paramname = 'BackuplogUpdateSummaryRollup'; " +
                "INSERT INTO zparams (paramname, paramvalue) VALUES ('BackuplogUpdateSummaryRollup', 'False')", CommandType.Text);
            AppServerRunner.Exec("INSERT INTO backupjobs (server_id, client_id, target_id, level_id, joblocaldatetime, bytecount, jobstatus) VALUES " +
                "(-183, -183, 1, 1, '2026-12-03 01:00', 40, 1), (-183, -183, 1, 1, '2026-12-03 02:00', 2, 0.5)", CommandType.Text);
            try
            {
                using (var server = new AppServerRunner())
                {
                    var (code, output) = ToolRunner.Run("129_UpdateBackuplogSummary", "PrUpdateLogsSummary.exe", "-1", 120000,
                        ("MONO_REGISTRY_PATH", server.RegistryRoot));
                    Assert.True(code == 0, output + "\n--- server ---\n" + server.Output);
                    Assert.Equal("2 1 1 0 42", AppServerRunner.Exec("SELECT CONCAT(jobcount, ' ', successcount, ' ', partialcount, ' ', failedcount, ' ', bytecount) " +
                        "FROM backuplogsummary WHERE client_id = -183 AND summarydate = '2026-12-03'", CommandType.Text));
                }
            }
            finally
            {
                AppServerRunner.Exec("DELETE FROM backupjobs WHERE client_id = -183; DELETE FROM backuplogsummary WHERE client_id = -183; " +
                    "DELETE FROM zparams WHERE paramname = 'BackuplogUpdateSummaryRollup'", CommandType.Text);
            }
        }
    }
}
