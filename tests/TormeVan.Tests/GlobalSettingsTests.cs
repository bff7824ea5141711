using System.Collections.Generic;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>Global settings: the SQL connection and e-mail (SMTP) pages (SelrifenUI.asmx Get/Save...Settings).</summary>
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
            _site.Call("SaveSqlServerSettings", new { settings = sql });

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
    }
}
