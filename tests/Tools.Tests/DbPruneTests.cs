using System;
using System.Data;
using System.IO;
using Xunit;

namespace Tools.Tests
{
    public class DbPruneTests
    {
        // 146 through the running server: support log captures older than BoSupLogCaptureRetentionDays lose their
        // file and row, and with DailyLogRetentionEnabled the job log loses the days older than DailyLogRetentionDays;
        // newer ones stay.
        [Fact]
        public void DbPrune_prunes_old_log_captures_and_backup_jobs()
        {
            string folder = ToolRunner.NewTempFolder();
            string oldZip = Path.Combine(folder, "old.zip"), newZip = Path.Combine(folder, "new.zip");
            File.WriteAllText(oldZip, "old");
            File.WriteAllText(newZip, "new");
            using (var server = new AppServerRunner())
            {
                AppServerRunner.Exec("INSERT INTO zlogcapture (request_id, logcapturefilename, capturedatetime) VALUES (-146, @old, @oldDate), (-146, @new, @newDate); " +
                    "INSERT INTO backupjobs (server_id, client_id, target_id, level_id, joblocaldatetime) VALUES (-146, -146, 1, 1, @oldDate), (-146, -146, 1, 1, @newDate); " +
                    "INSERT INTO zparams (paramname, paramvalue) VALUES ('BoSupLogCaptureRetentionDays', '5'), ('DailyLogRetentionEnabled', 'True'), ('DailyLogRetentionDays', '30')",
                    CommandType.Text, ("@old", oldZip), ("@new", newZip), ("@oldDate", DateTime.Now.AddDays(-40)), ("@newDate", DateTime.Now.AddDays(-1)));
                try
                {
                    var (code, output) = ToolRunner.Run("146_PrPrune", "DbPrune.exe", "-1", 120000, ("MONO_REGISTRY_PATH", server.RegistryRoot));
                    Assert.True(code == 0, output + "\n--- server ---\n" + server.Output);
                    Assert.False(File.Exists(oldZip));
                    Assert.True(File.Exists(newZip));
                    Assert.Equal(newZip, AppServerRunner.Exec("SELECT GROUP_CONCAT(logcapturefilename) FROM zlogcapture WHERE request_id = -146", CommandType.Text));
                    Assert.Equal(1, Convert.ToInt32(AppServerRunner.Exec("SELECT COUNT(*) FROM backupjobs WHERE client_id = -146", CommandType.Text)));
                    Assert.Equal(0, Convert.ToInt32(AppServerRunner.Exec("SELECT COUNT(*) FROM backupjobs WHERE client_id = -146 AND joblocaldatetime < @d",
                        CommandType.Text, ("@d", DateTime.Now.AddDays(-30)))));
                }
                finally
                {
                    AppServerRunner.Exec("DELETE FROM zlogcapture WHERE request_id = -146; DELETE FROM backupjobs WHERE client_id = -146; " +
                        "DELETE FROM zparams WHERE paramname IN ('BoSupLogCaptureRetentionDays', 'DailyLogRetentionEnabled', 'DailyLogRetentionDays')", CommandType.Text);
                    Directory.Delete(folder, true);
                }
            }
        }
    }
}
