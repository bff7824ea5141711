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
    /// <summary>
    /// The Backup Jobs view (the Reports space's ReportBackupJobs, 195_backup_jobs_report.sql) in headless Chromium: its
    /// grid of jobs, and each criteria control of its Backup Details report (241_backup_jobs_criteria.sql) set and Run.
    /// </summary>
    [Collection("TormeVanSite")]
    public sealed class BackupJobsViewTests : IDisposable
    {
        private readonly SiteFixture _site;
        private readonly ChromeDriver _browser;
        private readonly WebDriverWait _wait;
        private string _tag;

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
        // disabled): its grid lists the jobs; each criterion set, Run leaves the rows (or their shape) it calls for.
        [Fact]
        public void BackupJobsViewShowsItsGridOfJobsAsItsCriteriaSay()
        {
            // Client a fails with error set 24 on three days (two targets, Full); b succeeds (Incremental) but for an earlier
            // attempt today (between midnight and now), its zero-byte job today, and yesterday's job in its ignore range; c's one job is 20 days old.
            _tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Server.Execute("INSERT INTO servers (serverfqname, product_id) VALUES (@name, 0)", new SqlParameter("@name", "jobs-srv-" + _tag));
            foreach (string client in new[] { "a", "b", "c" })
                _site.Server.Execute("INSERT INTO clients (server_id, clientfqname) SELECT server_id, @client FROM servers WHERE serverfqname = @name",
                    new SqlParameter("@name", "jobs-srv-" + _tag), new SqlParameter("@client", "jobs-" + client + "-" + _tag));
            foreach (string target in new[] { "/data-", "/logs-" })
                _site.Server.Execute("INSERT INTO backuptargets (targetname) VALUES (@target)", new SqlParameter("@target", target + _tag));
            _site.Server.Execute("INSERT INTO levels (canonicallevelname) VALUES ('Full'); INSERT INTO levels (canonicallevelname) VALUES ('Incremental')");
            _site.Server.Execute("IF NOT EXISTS (SELECT 1 FROM zerrorsets WHERE errorset_id = 24) INSERT INTO zerrorsets (errorset_id, errorsetname) VALUES (24, 'Media errors')");
            void Job(string client, string target, string level, int minutesAgo, double bytes, double status, int errorset, int errors) =>
                _site.Server.Execute("INSERT INTO backuplog (server_id, client_id, target_id, level_id, jobdatetime, bytecount, jobstatus, errorset, errorcount) " +
                    "SELECT c.server_id, c.client_id, t.target_id, (SELECT MAX(level_id) FROM levels WHERE canonicallevelname = @level), DATEADD(minute, -@minutes, GETUTCDATE()), @bytes, @status, @errorset, @errors " +
                    "FROM clients c, backuptargets t WHERE c.clientfqname = @client AND t.targetname = @target",
                    new SqlParameter("@client", "jobs-" + client + "-" + _tag), new SqlParameter("@target", target + _tag), new SqlParameter("@level", level),
                    new SqlParameter("@minutes", minutesAgo), new SqlParameter("@bytes", bytes), new SqlParameter("@status", status),
                    new SqlParameter("@errorset", errorset), new SqlParameter("@errors", errors));
            foreach (int daysAgo in new[] { 0, 1, 2 })
            {
                Job("a", "/data-", "Full", 24 * 60 * daysAgo, 2048, 0, 1 << 23, 1);
                Job("a", "/logs-", "Full", 24 * 60 * daysAgo, 2048, 0, 1 << 23, 1);
                Job("b", "/data-", "Incremental", 24 * 60 * daysAgo, 1024, 1, 0, 0);
            }
            Job("b", "/data-", "Incremental", (int)DateTime.UtcNow.TimeOfDay.TotalMinutes / 2, 512, 0, 0, 2);
            Job("b", "/logs-", "Incremental", 0, 0, 1, 0, 0);
            Job("c", "/data-", "Full", 24 * 60 * 20, 4096, 1, 0, 0);
            _site.Server.Execute("INSERT INTO zignorerange (ignorestartdatetime, ignoreenddatetime) VALUES (DATEADD(hour, -30, GETUTCDATE()), DATEADD(hour, -18, GETUTCDATE())); " +
                "INSERT INTO backupclientignore (client_id, ignorerange_id, backupstartdatetime, backupenddatetime) " +
                "SELECT client_id, (SELECT MAX(ignorerange_id) FROM zignorerange), DATEADD(hour, -30, GETUTCDATE()), DATEADD(hour, -18, GETUTCDATE()) FROM clients WHERE clientfqname = @client",
                new SqlParameter("@client", "jobs-b-" + _tag));

            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
            _browser.FindElement(By.Id("TxtUser")).SendKeys(AppServerFixture.AdminName);
            _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
            _browser.FindElement(By.Id("BtnLogin")).Click();
            _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());
            // Failed Backup Jobs (its saved report's link): its hidden criterion AnyFailures, the last 7 days' failed jobs only.
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Default.aspx#&&TargetView=CustomReportViewAction&&Ticket=5a7c9e1b-3d5f-4b7d-9f1a-2c4e6a8b0d13"));
            _wait.Until(b => Rows().Any());
            Assert.All(Rows(), r => Assert.EndsWith("Failed", r));
            Assert.Equal(7, Rows().Length);
            // The view in a new window (a window keeps the criteria of each report it showed).
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Default.aspx"));
            _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());

            ((IJavaScriptExecutor)_browser).ExecuteScript("ToolbarButtonClick('', '', arguments[0], null, 'False', 'False');", Uri.EscapeDataString(
                "<Action Name=\"ReportBackupJobs\" Title=\"Backup Jobs\" Command=\"ShowView\" ViewName=\"ReportBackupJobs\" Group=\"\">" +
                "<Params><Param Name=\"ReportGUID\" Value=\"900149b2-d52a-48b3-a648-9a7010109999\" /></Params></Action>"));
            // The last 7 days' jobs, but those in an ignore range.
            _wait.Until(b => Rows().Length == 10);
            Assert.DoesNotContain(Rows(), r => r.Contains("jobs-c-"));

            // The date range: from-to the day of c's job.
            Option("DateOptions", "From - to");
            Click(Find("[id$=_rbFromTo]"));
            string day = DateTime.UtcNow.AddDays(-20).ToString("yyyy-MM-dd");
            Type(Find("[id$=_startDatePicker]"), day);
            Type(Find("[id$=_endDatePicker]"), day);
            Assert.All(Run(1), r => Assert.Contains("jobs-c-", r));
            Option("DateOptions", "Last X days");
            Click(Find("[id$=_rbLastDays]"));

            // The client name filter; the watchlist (b moved to it, then back); the targets included and excluded.
            Type(Criterion("Backup Client Filter", "input"), "jobs-a-*");
            Assert.All(Run(6), r => Assert.Contains("jobs-a-", r));
            Type(Criterion("Backup Client Filter", "input"), "");
            Click(Criterion("Watched Clients", "select[1]/option[text()='jobs-b-" + _tag + "']"));
            Assert.All(Run(4), r => Assert.Contains("jobs-b-", r));
            Click(Criterion("Watched Clients", "select[2]/option[text()='jobs-b-" + _tag + "']"));
            Type(Criterion("Targets", "input"), "/*-" + _tag);
            Type(Criterion("Targets", "input[2]"), "/logs-" + _tag);
            Assert.All(Run(6), r => Assert.Contains("/data-", r));
            Type(Criterion("Targets", "input"), "");
            Type(Criterion("Targets", "input[2]"), "");

            // The levels: Incremental ticked.
            Click(Criterion("Backup Levels", "label[text()='Incremental']"));
            Assert.All(Run(4), r => Assert.Contains("Incremental", r));
            Click(Criterion("Backup Levels", "label[text()='Incremental']"));

            // The attempts: b's earlier one today goes.
            Click(Criterion("Backup Attempts", "label[text()='Last attempt of the day']"));
            Assert.DoesNotContain(Run(9), r => r.Contains(" 512 "));
            Click(Criterion("Backup Attempts", "label[text()='All attempts']"));

            // The ignored jobs included: b's yesterday's.
            Click(Criterion("Include Ignored Items", "input[@type='checkbox']"));
            Run(11);
            Click(Criterion("Include Ignored Items", "input[@type='checkbox']"));

            // The bytes in KB.
            Option("CriteriaControlValue", "KB");
            Assert.Contains(Run(10), r => r.Contains("jobs-a-") && r.Contains(" 2 1 "));
            Option("CriteriaControlValue", "Bytes");

            // The error set always green: a's failed jobs successful; then normal.
            Click(_wait.Until(b => b.FindElement(By.XPath("//td[text()='Media errors']/following-sibling::td[1]//input"))));
            Assert.All(Run(10).Where(r => r.Contains("jobs-a-")), r => Assert.EndsWith("Successful", r));
            Click(_wait.Until(b => b.FindElement(By.XPath("//td[text()='Media errors']/following-sibling::td[2]//input"))));

            // Zero bytes without errors successful for the levels ticked: Incremental unticked, b's zero-byte job failed.
            Click(Criterion("Zero bytes with zero errors is successful for", "label[text()='Incremental']"));
            Assert.Contains(Run(10), r => r.Contains("jobs-b-") && r.Contains(" 0 0 Failed"));
            Click(Criterion("Zero bytes with zero errors is successful for", "label[text()='Incremental']"));

            // The targets failed on 3 backup days in a row: a's.
            Option("ConsecutiveCount", "3");
            Assert.All(Run(6), r => Assert.Contains("jobs-a-", r));
            Option("ConsecutiveCount", "Any");

            // Grouped by client: a row a client, its jobs counted.
            Click(Criterion("Group By", "select[1]/option[text()='Client']"));
            Assert.Contains(Run(2), r => r.StartsWith("jobs-a-" + _tag + " 12288 6 6"));
            Click(Criterion("Group By", "select[1]/option[text()='None']"));
        }

        /// <summary>The grid's rows of this test's jobs (the tag's).</summary>
        private string[] Rows() =>
            _browser.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).Select(r => r.Text).Where(t => t.Contains(_tag)).ToArray();

        /// <summary>Run: the report read again with the criteria set; its rows of this test's jobs, once there are count.</summary>
        private string[] Run(int count)
        {
            IWebElement grid = Find("#MasterTable");
            Click(Find("[id$=_RunReportButton]"));
            _wait.Until(b => { try { return !grid.Displayed && false; } catch (StaleElementReferenceException) { return true; } });
            _wait.Until(b => Rows().Length == count);
            return Rows();
        }

        private IWebElement Find(string css) => _wait.Until(b => b.FindElements(By.CssSelector(css)).FirstOrDefault(e => e.Displayed));

        /// <summary>An element of a criterion (by its title): the first of xpath after it.</summary>
        private IWebElement Criterion(string title, string xpath) =>
            _wait.Until(b => b.FindElements(By.XPath("//*[text()='" + title + "']/following::" + xpath)).FirstOrDefault());

        private void Option(string id, string text) => Click(_wait.Until(b => b.FindElements(By.XPath("//select[contains(@id, '_" + id + "')]/option[text()='" + text + "']")).FirstOrDefault()));

        private static void Click(IWebElement element) => element.Click();

        private static void Type(IWebElement box, string text)
        {
            box.Clear();
            if (text.Length > 0) box.SendKeys(text);
        }
    }
}
