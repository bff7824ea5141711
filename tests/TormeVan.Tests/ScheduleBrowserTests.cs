using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using AppServer.Tests;
using Common.Enums;
using Entities;
using Entities.Reports;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Support.UI;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>
    /// Schedules and saved reports in a browser, as a user works them: an e-mail schedule of the report shown made from its
    /// toolbar, run now, all schedules paused and resumed from Scheduled Report Management's toolbar, and a saved report's
    /// owner reassigned from the Saved Reports screen's toolbar through its wizard.
    /// </summary>
    [Collection("TormeVanSite")]
    public sealed class ScheduleBrowserTests : IDisposable
    {
        private readonly SiteFixture _site;
        private readonly ChromeDriver _browser;
        private readonly WebDriverWait _wait;

        public ScheduleBrowserTests(SiteFixture site)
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

        [Fact]
        public void ReportIsScheduledRunPausedAndResumedAndASavedReportIsReassigned()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), name = "Zones mail " + tag, group = "Mornings " + tag, saved = "Owned zones " + tag;
            _site.Server.Execute("INSERT INTO zschedulegroups (groupname, frequency, startminute) VALUES (@name, 1, 390)", new SqlParameter("@name", group));
            _site.Server.AsAdmin(c => c.SaveReport(new SavedReport
            {
                reportderivedtype_id = c.GetReportByGUID(new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379")).Id,
                reportderivedtype_guid = new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379"),
                savedreport_name = saved, savedreport_guid = Guid.NewGuid(), AccessSettings = 3, SchedulePriority = ESchedulePriority.Normal,
                criteria = new Dictionary<string, QueryCriteriaItem>(),
            }, false));
            object paused = _site.Server.Scalar("SELECT paramvalue FROM zparams WHERE paramname = 'PauseAllSchedules' AND hostnode_id IS NULL");
            try
            {
                _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
                _browser.FindElement(By.Id("TxtUser")).SendKeys(AppServerFixture.AdminName);
                _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
                _browser.FindElement(By.Id("BtnLogin")).Click();
                _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());

                // The Zones Administration report's toolbar: Schedule opens the e-mail schedule dialog, Save stores the schedule.
                _browser.Navigate().GoToUrl(new Uri(_site.Address, "Default.aspx#&&TargetView=CustomReportViewAction&&Ticket=5b0c3c1e-7f43-4f4b-9a53-1f3d1c0b7a21"));
                Click("[data-id=TopToolbarContainer] [data-action=ScheduleReport]");
                _wait.Until(b => b.FindElement(By.CssSelector("#SelrifenScheduleDialog[data-loaded=true]")));
                Type(".schedule-name", name);
                Click(".schedule-group option[value='" + _site.Server.Scalar("SELECT schedule_id FROM zschedulegroups WHERE groupname = @name", new SqlParameter("@name", group)) + "']");
                Type(".schedule-recipients", "ops@example.test");
                Type(".schedule-subject", "Zones each morning");
                _browser.FindElement(By.CssSelector(".save-schedule")).Click();
                _wait.Until(b => !b.FindElements(By.Id("SelrifenScheduleDialog")).Any());
                Assert.Equal("ops@example.test", _site.Server.Scalar("SELECT s.emails FROM zrfx_emailingschedule s JOIN zcommandobjectschedule c ON c.commandobject_id = s.commandobject_id " +
                    "JOIN zschedulegroups g ON g.schedule_id = c.schedule_id WHERE s.emailingschedule_name = @name AND g.groupname = @group", new SqlParameter("@name", name), new SqlParameter("@group", group)));
                int schedule = Convert.ToInt32(_site.Server.Scalar("SELECT commandobject_id FROM zrfx_emailingschedule WHERE emailingschedule_name = @name", new SqlParameter("@name", name)));

                // Scheduled Report Management (licensed: opened by its action, as a toolbar button does): the schedule's row
                // chosen, Run Now queues a request for it; Pause/Resume pauses all schedules, then resumes them.
                OpenAction("<Action Name=\"OperationsScheduledReportManagement\" Title=\"Scheduled Report Management\" Command=\"ShowView\" ViewName=\"OperationsScheduledReportManagement\" Group=\"\">" +
                    "<Params><Param Name=\"ReportGUID\" Value=\"a7eaae8e-7f38-4b1f-b461-9b53fb186c3f\" /></Params></Action>");
                ClickRow(name);
                Click("a[data-action=RunScheduledReports]");
                _wait.Until(b => _site.Server.Scalar("SELECT r.request_id FROM zrequests r JOIN zcommandtypes t ON t.commandtype_id = r.commandtype_id " +
                    "WHERE r.commandobject_id = @id AND t.commandtype = 'BeReportGen'", new SqlParameter("@id", schedule)) != null);
                Click("a[data-action=PauseResumeAllSchedules]");
                _wait.Until(b => b.FindElement(By.CssSelector("a[data-action=PauseResumeAllSchedules]")).Text == "Resume All Schedules");
                Assert.Equal("TRUE", _site.Server.Scalar("SELECT paramvalue FROM zparams WHERE paramname = 'PauseAllSchedules' AND hostnode_id IS NULL"));
                Click("a[data-action=PauseResumeAllSchedules]");
                _wait.Until(b => b.FindElement(By.CssSelector("a[data-action=PauseResumeAllSchedules]")).Text == "Pause All Schedules");
                Assert.Equal("FALSE", _site.Server.Scalar("SELECT paramvalue FROM zparams WHERE paramname = 'PauseAllSchedules' AND hostnode_id IS NULL"));

                // Saved Reports (licensed, likewise): the saved report chosen, Reassign Owner opens its wizard, whose owner list
                // gives it to another user.
                OpenAction("<Action Name=\"SavedReports\" Title=\"Saved Reports\" Command=\"ShowView\" ViewName=\"SavedReports\" Group=\"\">" +
                    "<Params><Param Name=\"ReportGUID\" Value=\"791d651f-70da-419a-9f7e-ffa7f2926296\" /></Params></Action>");
                ClickRow(saved);
                Click("a[data-action=ReAssignSavedReportOwner]");
                _browser.SwitchTo().Frame(_wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup iframe")).FirstOrDefault(f => f.Displayed)));
                _wait.Until(b => b.FindElements(By.CssSelector("[id$=_OwnerList] option")).FirstOrDefault(o => o.Text == AppServerFixture.ReaderName)).Click();
                _browser.SwitchTo().DefaultContent();
                _browser.FindElement(By.CssSelector("#SelrifenPopup [data-button=wibtnFinish]")).Click();
                _wait.Until(b => !b.FindElement(By.Id("SelrifenPopup")).Displayed);
                Assert.Equal(AppServerFixture.ReaderSid, _site.Server.Scalar("SELECT u.sid FROM zrfx_savedreport r JOIN zwebusers u ON u.user_id = r.user_id WHERE r.savedreport_name = @name",
                    new SqlParameter("@name", saved)));
            }
            finally
            {
                _site.Server.Execute("UPDATE zparams SET paramvalue = @value WHERE paramname = 'PauseAllSchedules' AND hostnode_id IS NULL", new SqlParameter("@value", paused ?? "FALSE"));
            }
        }

        /// <summary>Opens an action on the main page as the client script's toolbar buttons do (ToolbarButtonClick).</summary>
        private void OpenAction(string action) =>
            ((IJavaScriptExecutor)_browser).ExecuteScript("ToolbarButtonClick('', '', arguments[0], null, 'False', 'False');", Uri.EscapeDataString(action));

        private void Click(string selector) =>
            _wait.Until(b => b.FindElements(By.CssSelector(selector)).FirstOrDefault(e => e.Displayed)).Click();

        private void Type(string selector, string text)
        {
            IWebElement box = _browser.FindElement(By.CssSelector(selector));
            box.Clear();
            box.SendKeys(text);
        }

        /// <summary>Chooses the grid's row that holds the text (its check box).</summary>
        private void ClickRow(string text) =>
            _wait.Until(b => b.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).FirstOrDefault(r => r.Text.Contains(text))).FindElement(By.CssSelector("input.cbox")).Click();
    }
}
