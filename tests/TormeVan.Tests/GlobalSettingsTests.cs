using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>Global settings: the SQL connection, e-mail (SMTP) and report pages (SelrifenUI.asmx Get/Save...Settings).</summary>
    [Collection("TormeVanSite")]
    public class GlobalSettingsTests
    {
        private readonly SiteFixture _site;

        public GlobalSettingsTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void SqlSettingsShowTheServersDatabaseAndEmailSettingsAreSavedAndReadBack()
        {
            _site.SignInAsAdmin();

            // The application server's own connection, read back as the SQL settings page shows it, and saved unchanged.
            var sql = (Dictionary<string, object>)_site.Call("GetSqlServerSettings");
            string database = (System.Environment.GetEnvironmentVariable("APPSERVER_TEST_SQL") ?? "127.0.0.1,1433;Selrifen").Split(';')[1];
            Assert.Equal(database, sql["DbName"]);
            Assert.Equal(false, sql["WindowsAuth"]);
            // The password never comes back, and saving the mask keeps the stored one.
            Assert.Equal("**********", sql["Password"]);
            string stored = new SqlConnectionStringBuilder(_site.Server.AsAdmin(c => c.GetSQLServerSettings())).Password;
            _site.Call("SaveSqlServerSettings", new { settings = sql });
            Assert.Equal(stored, new SqlConnectionStringBuilder(_site.Server.AsAdmin(c => c.GetSQLServerSettings())).Password);

            _site.Call("SaveEmailGeneralSettings", new
            {
                settings = new
                {
                    Server = "127.0.0.1", Port = 2525, SendAnon = true, AccountName = "", Password = "**********",
                    SenderEmail = "selrifen@example.test", SenderName = "Selrifen", RequireSSL = false, UseStartTLS = false,
                    UseReportUrl = false, ReportUrl = "", TestEmailRecipient = "admin@example.test", Authentication = "1",
                    ClientSecret = "**********",
                },
            });
            var email = (Dictionary<string, object>)_site.Call("GetEmailGeneralSettings");
            Assert.Equal("127.0.0.1", email["Server"]);
            Assert.Equal(2525, email["Port"]);
            Assert.Equal(true, email["SendAnon"]);
            Assert.Equal("selrifen@example.test", email["SenderEmail"]);
            // The password never comes back.
            Assert.Equal("**********", email["Password"]);
        }

        /// <summary>
        /// The Global Settings wizard (FramePage.aspx): its SQL step opens with the application server's log settings
        /// (AppServerLogger.config beside the server) and Finish saves what the step holds.
        /// </summary>
        [Fact]
        public void GlobalSettingsWizardSavesItsSqlStep()
        {
            string packages = "/tmp/selrifen-packages-" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
            object before = _site.Server.Scalar("SELECT paramvalue FROM zparams WHERE paramname = 'AutoDebugFilePath' AND hostnode_id IS NULL");
            _site.SignInAsAdmin();
            var window = new SiteWindow(_site);
            Assert.Null(window.Open(SiteWindow.DashboardAction).Error);
            string action = SiteWindow.WizardAction("AdminGeneralSettings", "EditGeneralSettingsWizard", "Edit");
            Assert.Null(window.Open(action).Error);
            try
            {
                SiteFixture.Response finish = window.FinishWizard(action, "", new Dictionary<string, string> { ["txtPackagePath"] = packages });
                Assert.Contains("ClosePopupDialogAndResetView", finish.Body);
                Assert.Equal(packages, _site.Server.Scalar("SELECT paramvalue FROM zparams WHERE paramname = 'AutoDebugFilePath' AND hostnode_id IS NULL"));
            }
            finally
            {
                _site.Server.Execute("UPDATE zparams SET paramvalue = @value WHERE paramname = 'AutoDebugFilePath' AND hostnode_id IS NULL",
                    new System.Data.SqlClient.SqlParameter("@value", before ?? System.DBNull.Value));
            }
        }

        /// <summary>
        /// Global Settings -> Reports: the settings saved are read back; the backup day's start is kept as the hour it
        /// names (the sixth choice, 6 PM yesterday, is hour 18).
        /// </summary>
        [Fact]
        public void ReportSettingsAreSavedAndReadBack()
        {
            _site.SignInAsAdmin();
            var before = (Dictionary<string, object>)_site.Call("GetReportGeneralSettings");
            // The time zones to choose from (TimeZone criterion), without the logical "Backup Server Time" (0).
            var zones = ((IEnumerable)before["TimeZones"]).Cast<Dictionary<string, object>>().ToList();
            Assert.Contains(zones, z => (string)z["Name"] == "GMT");
            Assert.DoesNotContain(zones, z => Equals(z["Id"], 0));
            object timeZone = zones.Last()["Id"];
            try
            {
                var settings = new Dictionary<string, object>(before)
                {
                    ["TimeZoneId"] = timeZone, ["BackupDayIndex"] = 5, ["InactiveDays"] = 20, ["DateFormat"] = "DD/MM",
                    ["AutoLoadReportEnabled"] = false, ["UseNewLookInEmailAndExports"] = false, ["CustomView"] = "",
                };
                _site.Call("SaveReportGeneralSettings", new { settings });

                var after = (Dictionary<string, object>)_site.Call("GetReportGeneralSettings");
                Assert.Equal(timeZone, after["TimeZoneId"]);
                Assert.Equal(5, after["BackupDayIndex"]);
                Assert.Equal("6 PM Yesterday", ((IEnumerable)after["BackupDayNames"]).Cast<object>().ElementAt(5));
                Assert.Equal("18", _site.Server.Scalar("SELECT paramvalue FROM zparams WHERE paramname = 'DateBoundaryHour' AND hostnode_id IS NULL"));
                Assert.Equal(20, after["InactiveDays"]);
                Assert.Equal("DD/MM", after["DateFormat"]);
                Assert.Equal(false, after["AutoLoadReportEnabled"]);
                Assert.Equal(false, after["UseNewLookInEmailAndExports"]);
                Assert.Equal("default", after["CustomView"]);
            }
            finally
            {
                _site.Call("SaveReportGeneralSettings", new { settings = before });
            }
        }
    }
}
