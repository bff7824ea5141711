using System;
using System.Data.SqlClient;
using System.Linq;
using AppServer.Tests;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Support.UI;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>The Backup Jobs view (the Reports space's ReportBackupJobs, 195_backup_jobs_report.sql) in headless Chromium.</summary>
    [Collection("TormeVanSite")]
    public sealed class BackupJobsViewTests : IDisposable
    {
        private readonly SiteFixture _site;
        private readonly ChromeDriver _browser;
        private readonly WebDriverWait _wait;

        public BackupJobsViewTests(SiteFixture site)
        {
            _site = site;
            var options = new ChromeOptions { BinaryLocation = "/usr/bin/chromium" };
            options.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--disable-quic", "--no-first-run", "--disable-background-networking",
                "--disable-component-update", "--disable-sync", "--window-size=1280,1000",
                "--user-data-dir=" + System.IO.Path.Combine(System.IO.Path.GetTempPath(), "tormevan-browser-" + Guid.NewGuid().ToString("N")));
            var service = ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver");
            service.HideCommandPromptWindow = true;
            _browser = new ChromeDriver(service, options, TimeSpan.FromMinutes(5));
            _wait = new WebDriverWait(_browser, TimeSpan.FromMinutes(3));
            _wait.IgnoreExceptionTypes(typeof(StaleElementReferenceException));
        }

        public void Dispose() => _browser.Quit();

        // Opened by its action, as a toolbar button opens it (without a licence key the menu holds no report and its link is
        // disabled): its grid lists a backup job.
        [Fact]
        public void BackupJobsViewShowsItsGridOfJobs()
        {
            string client = "jobs-client-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Server.Execute("INSERT INTO servers (serverfqname, product_id) VALUES (@name, 0); " +
                "INSERT INTO clients (server_id, clientfqname) VALUES (SCOPE_IDENTITY(), @name); " +
                "INSERT INTO backuptargets (targetname) VALUES ('/data'); " +
                "INSERT INTO levels (canonicallevelname) VALUES ('Full'); " +
                "INSERT INTO backuplog (server_id, client_id, target_id, level_id, jobdatetime, bytecount) " +
                "SELECT c.server_id, c.client_id, (SELECT MAX(target_id) FROM backuptargets), (SELECT MAX(level_id) FROM levels), GETUTCDATE(), 1024 FROM clients c WHERE c.clientfqname = @name",
                new SqlParameter("@name", client));

            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
            _browser.FindElement(By.Id("TxtUser")).SendKeys(AppServerFixture.AdminName);
            _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
            _browser.FindElement(By.Id("BtnLogin")).Click();
            _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());
            ((IJavaScriptExecutor)_browser).ExecuteScript("ToolbarButtonClick('', '', arguments[0], null, 'False', 'False');", Uri.EscapeDataString(
                "<Action Name=\"ReportBackupJobs\" Title=\"Backup Jobs\" Command=\"ShowView\" ViewName=\"ReportBackupJobs\" Group=\"\">" +
                "<Params><Param Name=\"ReportGUID\" Value=\"900149b2-d52a-48b3-a648-9a7010109999\" /></Params></Action>"));
            _wait.Until(b => b.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).Any(r => r.Text.Contains(client)));
        }
    }
}
