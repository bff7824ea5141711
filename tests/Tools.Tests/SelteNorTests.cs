using System;
using System.Data;
using AppServer.Tests;
using Xunit;

namespace Tools.Tests
{
    public class SelteNorTests
    {
        // 083's DCS metrics rollup (-d) through the running server: with PMDCSMetricsRollupEnabled False the server
        // answers Disabled, which the tool reports, ending with 0.
        [Fact]
        public void SelteNor_runs_the_dcs_metrics_rollup_on_the_running_server()
        {
            using (var server = new AppServerRunner())
            {
                AppServerRunner.Exec("INSERT INTO zparams (paramname, paramvalue) VALUES ('PMDCSMetricsRollupEnabled', 'False')", CommandType.Text);
                try
                {
                    var (code, output) = ToolRunner.Run("083_SelteNor", "SelteNor.exe", "-1 -d", 120000, ("MONO_REGISTRY_PATH", server.RegistryRoot));
                    Assert.True(code == 0, output + "\n--- server ---\n" + server.Output);
                    Assert.Contains("DCS Metrics rollup is disabled and did not run.", output);
                }
                finally
                {
                    AppServerRunner.Exec("DELETE FROM zparams WHERE paramname = 'PMDCSMetricsRollupEnabled'", CommandType.Text);
                }
            }
        }

        // 083's three jobs enabled, through the running server, on a report run, a failed request and a backup job of
        // 2026-11-30: -d and -b write the requests' and backup products' rollups, -t the report runs' rollup and mails the
        // rollup reports (SmtpReceiver) to the metrics recipient.
        [Fact]
        public void SelteNor_writes_the_product_metrics_rollups_and_mails_the_telemetry()
        {
            using (var smtp = new SmtpReceiver())
            {
                var settings = new[] { ("PMDCSMetricsRollupEnabled", "True"), ("PMBackupProductStatisticsRollupEnabled", "True"),
                    ("PMTelemetryEnabled", "True"), ("FeedbackRecipientEmail", "metrics@test.local"), ("EmailServer", "127.0.0.1"),
                    ("EmailPort", smtp.Port.ToString()), ("EmailFromEmail", "selrifen@test.local"), ("EmailFromName", "Selrifen"),
                    ("EmailSendAnon", "true"), ("StartTLS", "false") };
                foreach (var (name, value) in settings)
                    AppServerRunner.Exec("DELETE FROM zparams WHERE paramname = @n; INSERT INTO zparams (paramname, paramvalue) VALUES (@n, @v)",
                        CommandType.Text, ("@n", name), ("@v", value));
                int serverId = AppServerRunner.Insert("INSERT INTO servers (serverfqname, product_id) VALUES ('seltenor.test', -183)");
                AppServerRunner.Exec("INSERT INTO backupjobs (server_id, client_id, target_id, level_id, joblocaldatetime, bytecount, jobstatus) " +
                    "VALUES (@s, -183, 1, 1, '2026-11-30 01:00', 100, 1); " +
                    "INSERT INTO zrequests (server_id, commandtype_id, statuscode, daterequested) SELECT @s, commandtype_id, 2, '2026-11-30' FROM zcommandtypes WHERE commandtype = 'Storage'; " +
                    "INSERT INTO zreportdata (start_time, user_sid, reportderivedtype_guid, action_type) VALUES ('2026-11-30 10:00', 'S-1-183', 'db48690d-f2e1-437f-be3e-14db6c4cd379', 'View')",
                    CommandType.Text, ("@s", serverId));
                try
                {
                    using (var server = new AppServerRunner())
                    {
                        foreach (var (flag, done) in new[] { ("-d", "DCS Metrics rollup has been run successfully"),
                            ("-b", "Backup product statistics rollup has been run successfully"), ("-t", "Metrics telemetry has been run successfully") })
                        {
                            var (code, output) = ToolRunner.Run("083_SelteNor", "SelteNor.exe", "-1 " + flag, 120000, ("MONO_REGISTRY_PATH", server.RegistryRoot));
                            Assert.True(code == 0 && output.Contains(done), output + "\n--- server ---\n" + server.Output);
                        }
                        Assert.Equal("1 1", AppServerRunner.Exec("SELECT CONCAT(requestcount, ' ', failedcount) FROM pmdcsmetrics m JOIN zcommandtypes t " +
                            "ON t.commandtype_id = m.commandtype_id WHERE rollupdate = '2026-11-30' AND t.commandtype = 'Storage'", CommandType.Text));
                        Assert.Equal("1 1 1 100", AppServerRunner.Exec("SELECT CONCAT(servercount, ' ', clientcount, ' ', jobcount, ' ', bytecount) " +
                            "FROM pmbackupproductstatistics WHERE rollupdate = '2026-11-30' AND product_id = -183", CommandType.Text));
                        Assert.Equal("1 1", AppServerRunner.Exec("SELECT CONCAT(runcount, ' ', usercount) FROM pmreportdatarollup WHERE rollupdate = '2026-11-30' " +
                            "AND reportderivedtype_guid = 'db48690d-f2e1-437f-be3e-14db6c4cd379'", CommandType.Text));
                        Assert.True(smtp.Received.Task.Wait(30000), "no mail");
                        Assert.Contains("RCPT TO:<metrics@test.local>", smtp.Received.Task.Result);
                        string zip = SmtpReceiver.DecodedAttachments(smtp.Received.Task.Result);
                        Assert.Contains("Report Usage Rollup.csv", zip);
                        Assert.Contains("Backup Product Statistics.csv", zip);
                    }
                }
                finally
                {
                    AppServerRunner.Exec("DELETE FROM backupjobs WHERE server_id = @s; DELETE FROM zrequests WHERE server_id = @s; DELETE FROM servers WHERE server_id = @s; " +
                        "DELETE FROM zreportdata WHERE user_sid = 'S-1-183'; DELETE FROM pmdcsmetrics WHERE rollupdate = '2026-11-30'; " +
                        "DELETE FROM pmbackupproductstatistics WHERE product_id = -183; DELETE FROM pmreportdatarollup WHERE rollupdate = '2026-11-30'",
                        CommandType.Text, ("@s", serverId));
                    foreach (var (name, _) in settings) AppServerRunner.Exec("DELETE FROM zparams WHERE paramname = @n", CommandType.Text, ("@n", name));
                }
            }
        }
    }
}
