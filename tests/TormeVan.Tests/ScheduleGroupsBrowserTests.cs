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
    /// The schedule groups' and scheduled actions' screens in a browser (headless Chromium), as a user works them: a
    /// group added, its days edited and another deleted from the Schedules toolbar; a server's scheduled update run now.
    /// </summary>
    [Collection("TormeVanSite")]
    public sealed class ScheduleGroupsBrowserTests : IDisposable
    {
        private readonly SiteFixture _site;
        private readonly ChromeDriver _browser;
        private readonly WebDriverWait _wait;

        public ScheduleGroupsBrowserTests(SiteFixture site)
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
            _wait.IgnoreExceptionTypes(typeof(StaleElementReferenceException), typeof(NoSuchElementException), typeof(NoSuchFrameException));
        }

        public void Dispose() => _browser.Quit();

        [Fact]
        public void ScheduleGroupsAddedEditedDeletedAndAnActionRunNow()
        {
            // A group to delete, and a server whose backup update runs on a group of its own and ran once.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), added = "Nightly " + tag, other = "Other " + tag, server = "sched-" + tag;
            int product = new Random().Next(100000, 1000000);
            _site.Server.Execute("INSERT INTO zschedulegroups (groupname, timezone_id) VALUES (@other, 76), (@runs, 76)",
                new SqlParameter("@other", other), new SqlParameter("@runs", "Runs " + tag));
            _site.Server.Execute("INSERT INTO backupproducts (product_id, productname, displayname) VALUES (@id, @name, @name)", new SqlParameter("@id", product), new SqlParameter("@name", "Sched" + product));
            _site.Server.Execute("INSERT INTO servers (serverfqname, product_id) VALUES (@name, @id)", new SqlParameter("@name", server), new SqlParameter("@id", product));
            _site.Server.Execute("INSERT INTO zschedulecommand (server_id, commandtype_id, schedule_id) SELECT s.server_id, t.commandtype_id, g.schedule_id " +
                "FROM servers s, zcommandtypes t, zschedulegroups g WHERE s.serverfqname = @name AND t.commandtype = 'BackupActivity' AND g.groupname = @runs",
                new SqlParameter("@name", server), new SqlParameter("@runs", "Runs " + tag));
            _site.Server.Execute("INSERT INTO zrequests (server_id, commandtype_id, username, statuscode) SELECT server_id, commandtype_id, 'scheduler', 0 FROM zschedulecommand " +
                "WHERE server_id = (SELECT server_id FROM servers WHERE serverfqname = @name)", new SqlParameter("@name", server));

            SignIn();
            // Schedules is licensed (LicenseFeatureRules): opened by its action, as a toolbar button opens one.
            OpenAction("<Action Name=\"OperationsSchedules\" Title=\"Schedules\" Command=\"ShowView\" ViewName=\"OperationsSchedules\" Group=\"\">" +
                "<Params><Param Name=\"ReportGUID\" Value=\"12fad80a-e842-46dd-8bd5-11f64e9655ad\" /></Params></Action>");
            _wait.Until(b => Row(other) != null);

            // Add: a weekly group on Monday and Wednesday.
            Toolbar("AddSchedule");
            InFrame(() =>
            {
                _wait.Until(b => b.FindElements(By.CssSelector("[id$=_txtName]")).FirstOrDefault(e => e.Displayed)).SendKeys(added);
                _browser.FindElement(By.CssSelector("[id$=_rWeekly]")).Click();
                Day("Monday").Click();
                Day("Wednesday").Click();
                return true;
            });
            Finish();
            _wait.Until(b => Row(added)?.Text.Contains("Mon, Wed") == true);
            Assert.Equal(5, Weekly(added));

            // Edit: the group chosen opens on its days; Monday taken away, Friday added.
            Row(added).FindElement(By.CssSelector("input.cbox")).Click();
            Toolbar("EditSchedule");
            InFrame(() =>
            {
                _wait.Until(b => b.FindElements(By.CssSelector("[id$=_txtName]")).FirstOrDefault(e => e.Displayed)?.GetAttribute("value") == added);
                Day("Monday").Click();
                Day("Friday").Click();
                return true;
            });
            Finish();
            _wait.Until(b => Row(added)?.Text.Contains("Wed, Fri") == true);
            Assert.Equal(20, Weekly(added));

            // Delete: the other group chosen is gone.
            Row(other).FindElement(By.CssSelector("input.cbox")).Click();
            Toolbar("DeleteSchedules");
            _wait.Until(b => Row(other) == null);
            Assert.Null(_site.Server.Scalar("SELECT schedule_id FROM zschedulegroups WHERE groupname = @name", new SqlParameter("@name", other)));

            // Scheduled Actions: the server's update chosen and run now is queued again (a pending request of the admin's).
            OpenAction("<Action Name=\"OperationsScheduledActions\" Title=\"Scheduled Actions\" Command=\"ShowView\" ViewName=\"OperationsScheduledActions\" Group=\"\">" +
                "<Params><Param Name=\"ReportGUID\" Value=\"9e3a849f-67f6-42ca-8c33-b6c0118b2b45\" /></Params></Action>");
            _wait.Until(b => Row(server)).FindElement(By.CssSelector("input.cbox")).Click();
            Toolbar("RunScheduledActionNow");
            _wait.Until(b => Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zrequests r JOIN servers s ON s.server_id = r.server_id " +
                "WHERE s.serverfqname = @name AND r.statuscode = 3 AND r.username = @user", new SqlParameter("@name", server), new SqlParameter("@user", AppServerFixture.AdminName))) == 1);
        }

        private void SignIn()
        {
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
            _browser.FindElement(By.Id("TxtUser")).SendKeys(AppServerFixture.AdminName);
            _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
            _browser.FindElement(By.Id("BtnLogin")).Click();
            _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());
        }

        private void OpenAction(string action) =>
            ((IJavaScriptExecutor)_browser).ExecuteScript("ToolbarButtonClick('', '', arguments[0], null, 'False', 'False');", Uri.EscapeDataString(action));

        private void Toolbar(string action) =>
            _wait.Until(b => b.FindElements(By.CssSelector("a[data-action=" + action + "]")).FirstOrDefault(a => a.Displayed)).Click();

        /// <summary>The grid's row that holds a text.</summary>
        private IWebElement Row(string text) =>
            _browser.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).FirstOrDefault(r => r.Text.Contains(text));

        /// <summary>A day's box of the schedule step, once its week panel shows.</summary>
        private IWebElement Day(string day) =>
            _wait.Until(b => b.FindElements(By.CssSelector("[id$=_cblDayOfWeeks] label")).FirstOrDefault(l => l.Displayed && l.Text == day));

        private int Weekly(string group) =>
            Convert.ToInt32(_site.Server.Scalar("SELECT weekly FROM zschedulegroups WHERE groupname = @name", new SqlParameter("@name", group)));

        /// <summary>The wizard's Finish; the pop-up closes.</summary>
        private void Finish()
        {
            _wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup [data-button=wibtnFinish]")).FirstOrDefault(e => e.Displayed)).Click();
            _wait.Until(b => !b.FindElement(By.Id("SelrifenPopup")).Displayed);
        }

        /// <summary>Runs in the pop-up's frame (once it shows), then back on the main page.</summary>
        private T InFrame<T>(Func<T> action)
        {
            _browser.SwitchTo().Frame(_wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup iframe")).FirstOrDefault(f => f.Displayed)));
            try { return action(); }
            finally { _browser.SwitchTo().DefaultContent(); }
        }
    }
}
