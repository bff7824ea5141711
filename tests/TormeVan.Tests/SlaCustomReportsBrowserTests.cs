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
    /// The SLA profiles' and the custom SQL reports' screens in a browser (headless Chromium), as an administrator works
    /// them: a profile added through its steps, edited, another archived, the profile given to two clients in their
    /// properties wizard, a recalculation asked for; a custom SQL report added, opened, its SQL edited, deleted.
    /// </summary>
    [Collection("TormeVanSite")]
    public sealed class SlaCustomReportsBrowserTests : IDisposable
    {
        private readonly SiteFixture _site;
        private readonly ChromeDriver _browser;
        private readonly WebDriverWait _wait;

        public SlaCustomReportsBrowserTests(SiteFixture site)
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
        public void SlaProfilesAndCustomSqlReportsAreWorkedOnTheirScreens()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), profile = "Gold " + tag, archived = "Bronze " + tag, report = "Zones " + tag;
            string[] zones = { "zone-a-" + tag, "zone-b-" + tag, "zone-c-" + tag };
            int product = new Random().Next(100000, 1000000);
            _site.Server.Execute("INSERT INTO backupproducts (product_id, productname, displayname) VALUES (@id, @name, @name)", new SqlParameter("@id", product), new SqlParameter("@name", "Sla" + product));
            _site.Server.Execute("INSERT INTO servers (serverfqname, product_id) VALUES (@name, @id)", new SqlParameter("@name", "srv-" + tag), new SqlParameter("@id", product));
            foreach (string client in new[] { "first-" + tag, "second-" + tag })
                _site.Server.Execute("INSERT INTO clients (server_id, clientfqname) SELECT server_id, @client FROM servers WHERE serverfqname = @name",
                    new SqlParameter("@name", "srv-" + tag), new SqlParameter("@client", client));
            _site.Server.Execute("INSERT INTO zonetypes (zonetypename, zonetypedesc, cardinality) VALUES (@type, 'sla test', 0)", new SqlParameter("@type", "Sites " + tag));
            foreach (string zone in zones)
                _site.Server.Execute("INSERT INTO zones (zonename, fqzonename, zonetype_id) SELECT @zone, @zone, zonetype_id FROM zonetypes WHERE zonetypename = @type",
                    new SqlParameter("@zone", zone), new SqlParameter("@type", "Sites " + tag));
            _site.Server.Execute("INSERT INTO slaprofile (slaprofilename, slaprofile_guid) VALUES (@name, UUID())", new SqlParameter("@name", archived));

            SignIn();

            // SLA profiles: added through its steps (name, an error that fails it, full backups daily on weekdays).
            OpenAction("<Action Name=\"SLAConfig\" Title=\"SLA Profiles\" Command=\"ShowView\" ViewName=\"SLAConfig\" Group=\"\">" +
                "<Params><Param Name=\"ReportGUID\" Value=\"73e5ab37-1948-451a-bd27-1b992c3a1f86\" /></Params></Action>");
            ToolbarButton("AddSLAProfile").Click();
            InFrame(() => Visible("[id$=_tbName]").SendKeys(profile));
            Step("Errors");
            InFrame(() => Visible("[id$=_cb05]").Click());
            Step("Requirements");
            InFrame(() =>
            {
                Choose(Visible("[id$=_FullSlaTypeDropDown]"), "Daily");
                var days = _wait.Until(b => b.FindElements(By.CssSelector("div.Visible [id$=_FullDailyDaysCheckboxList] input")).Where(e => e.Displayed).ToList() is var l && l.Count == 7 ? l : null);
                foreach (IWebElement day in days.Skip(1).Take(5))
                    day.Click();
                // The backup window turned on: its hour lists open, the start chosen two hours after the end.
                Visible("[id$=_EnableBackupWindowCheckbox]").Click();
                _wait.Until(b => Visible("[id$=_BackupWindowStartDropdown]").Enabled);
                Visible("[id$=_BackupWindowStartDropdown]").FindElements(By.TagName("option"))[2].Click();
            });
            Finish();
            _wait.Until(b => Row(profile) != null);
            Assert.Equal(2, Convert.ToInt32(_site.Server.Scalar("SELECT (windowstarthour - windowendhour + 24) % 24 FROM slaprofile WHERE slaprofilename = @name", new SqlParameter("@name", profile))));
            Assert.Equal(16, Convert.ToInt32(_site.Server.Scalar("SELECT errormask FROM slaprofile WHERE slaprofilename = @name", new SqlParameter("@name", profile))));
            Assert.Equal("2,62,1", _site.Server.Scalar("SELECT CONCAT(r.calc_type, ',', r.days_mask, ',', r.levels_mask) FROM slaprofile_rule r " +
                "JOIN slaprofile p ON p.slaprofile_id = r.slaprofile_id WHERE p.slaprofilename = @name", new SqlParameter("@name", profile)));

            // Edited: its steps show what it holds; a description given.
            Row(profile).FindElement(By.CssSelector("input.cbox")).Click();
            ToolbarButton("EditSLAProfile").Click();
            InFrame(() => { IWebElement name = Visible("[id$=_tbName]"); _wait.Until(b => name.GetAttribute("value") == profile); Visible("[id$=_tbDescription]").SendKeys("four nines"); });
            Step("Errors");
            InFrame(() => _wait.Until(b => Visible("[id$=_cb05]").Selected));
            Step("Requirements");
            Finish();
            _wait.Until(b => Row(profile) != null && Row(profile).Text.Contains("four nines"));
            Assert.Equal(16, Convert.ToInt32(_site.Server.Scalar("SELECT errormask FROM slaprofile WHERE slaprofilename = @name", new SqlParameter("@name", profile))));

            // Another archived: no longer listed, kept.
            Row(archived).FindElement(By.CssSelector("input.cbox")).Click();
            ToolbarButton("ArchiveSLAProfile").Click();
            InFrame(() => _wait.Until(b => b.FindElements(By.CssSelector("div.Visible span")).Any(s => s.Text.Contains(archived))));
            Finish();
            _wait.Until(b => Row(profile) != null && Row(archived) == null);
            Assert.Equal(1, Convert.ToInt32(_site.Server.Scalar("SELECT isarchived FROM slaprofile WHERE slaprofilename = @name", new SqlParameter("@name", archived))));

            // A recalculation asked for: a pending SLA calculation request.
            ToolbarButton("RunSLACalculation").Click();
            _wait.Until(b => Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zrequests r JOIN zcommandtypes t ON t.commandtype_id = r.commandtype_id " +
                "WHERE t.commandtype = 'SLACalculation' AND r.statuscode = 3")) == 1);

            // Given to two clients in their properties wizard's SLA profile step.
            OpenAction("<Action Name=\"OperationsBackupClients\" Title=\"Backup Clients\" Command=\"ShowView\" ViewName=\"OperationsBackupClients\" Group=\"\">" +
                "<Params><Param Name=\"ReportGUID\" Value=\"5395db6d-df41-473c-b0bf-d0d89e08f963\" /></Params></Action>");
            _wait.Until(b => Row("first-" + tag) != null && Row("second-" + tag) != null);
            Row("first-" + tag).FindElement(By.CssSelector("input.cbox")).Click();
            Row("second-" + tag).FindElement(By.CssSelector("input.cbox")).Click();
            ToolbarButton("ClientProperties").Click();
            Step("SLA Profile");
            InFrame(() =>
            {
                IWebElement label = _wait.Until(b => b.FindElements(By.XPath("//div[@class='Visible']//label[text()='" + profile + "']")).FirstOrDefault());
                label.Click();
                return _wait.Until(b => { try { return !label.Displayed && false; } catch (StaleElementReferenceException) { return true; } });
            });
            Finish();
            Assert.Equal(2, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM clients c JOIN slaprofile p ON p.slaprofile_id = c.slaprofile_id " +
                "WHERE p.slaprofilename = @name AND c.clientfqname LIKE @clients", new SqlParameter("@name", profile), new SqlParameter("@clients", "%-" + tag))));

            // A custom SQL report picking two zones: added, listed; opened from its name, its grid shows those zones.
            string customReports = "<Action Name=\"AdminCustomSQLDefinitions\" Title=\"Custom SQL Reports\" Command=\"ShowView\" ViewName=\"AdminCustomSQLDefinitions\" Group=\"\">" +
                "<Params><Param Name=\"ReportGUID\" Value=\"2da2cf6f-a2f3-4872-829f-905a8b226621\" /></Params></Action>";
            OpenAction(customReports);
            ToolbarButton("AddCustomReport").Click();
            InFrame(() =>
            {
                Visible("[id$=_ReportName]").SendKeys(report);
                Visible("[id$=_ReportSQL]").SendKeys("SELECT zonename FROM zones WHERE zonename IN ('" + zones[0] + "', '" + zones[1] + "')");
            });
            Finish();
            _wait.Until(b => Row(report)).FindElement(By.TagName("a")).Click();
            _wait.Until(b => b.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).Select(r => r.Text).OrderBy(t => t).SequenceEqual(zones.Take(2)));

            // Its SQL edited (the third zone), then deleted.
            OpenAction(customReports);
            _wait.Until(b => Row(report)).FindElement(By.CssSelector("input.cbox")).Click();
            ToolbarButton("EditCustomReport").Click();
            InFrame(() =>
            {
                IWebElement sql = Visible("[id$=_ReportSQL]");
                _wait.Until(b => sql.GetAttribute("value").Contains(zones[1]));
                sql.Clear();
                sql.SendKeys("SELECT zonename FROM zones WHERE zonename = '" + zones[2] + "'");
            });
            Finish();
            Assert.Equal("SELECT zonename FROM zones WHERE zonename = '" + zones[2] + "'",
                _site.Server.Scalar("SELECT reportinterface FROM zrfx_reportderivedtype WHERE reportdisplaytype = @name", new SqlParameter("@name", report)));
            _wait.Until(b => Row(report)).FindElement(By.CssSelector("input.cbox")).Click();
            ToolbarButton("DeleteCustomReports").Click();
            _wait.Until(b => Row(report) == null);
            Assert.Equal(0, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zrfx_reportderivedtype WHERE reportdisplaytype = @name", new SqlParameter("@name", report))));
        }

        private void SignIn()
        {
            _browser.Navigate().GoToUrl(new Uri(_site.Address, "Login.aspx"));
            _browser.FindElement(By.Id("TxtUser")).SendKeys(AppServerFixture.AdminName);
            _browser.FindElement(By.Id("TxtPassword")).SendKeys(SiteFixture.Password);
            _browser.FindElement(By.Id("BtnLogin")).Click();
            _wait.Until(b => b.FindElements(By.CssSelector("[data-id=LeftNavContainer] a")).Any());
        }

        /// <summary>Opens a screen behind the licence by its action, as its menu link's toolbar button does (ToolbarButtonClick), once the page's postback ended.</summary>
        private void OpenAction(string action) => _wait.Until(b => (bool)((IJavaScriptExecutor)b).ExecuteScript(
            "if (Sys.WebForms.PageRequestManager.getInstance().get_isInAsyncPostBack()) return false; " +
            "ToolbarButtonClick('', '', arguments[0], null, 'False', 'False'); return true;", Uri.EscapeDataString(action)));

        private IWebElement ToolbarButton(string action) =>
            _wait.Until(b => b.FindElements(By.CssSelector("a[data-action=" + action + "]")).FirstOrDefault(a => a.Displayed));

        /// <summary>The grid's row that holds a text.</summary>
        private IWebElement Row(string text) =>
            _browser.FindElements(By.CssSelector("#MasterTable tr.jqgrow")).FirstOrDefault(r => r.Text.Contains(text));

        /// <summary>The wizard's active step's element (in the pop-up's frame).</summary>
        private IWebElement Visible(string selector) =>
            _wait.Until(b => b.FindElements(By.CssSelector("div.Visible " + selector)).FirstOrDefault(e => e.Displayed));

        /// <summary>Runs in the pop-up's frame (once it shows), then back on the main page.</summary>
        private T InFrame<T>(Func<T> action)
        {
            _browser.SwitchTo().Frame(_wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup iframe")).FirstOrDefault(f => f.Displayed)));
            try { return action(); }
            finally { _browser.SwitchTo().DefaultContent(); }
        }

        private void InFrame(System.Action action) => InFrame(() => { action(); return true; });

        /// <summary>A list's option chosen by its text, as a click chooses it.</summary>
        private void Choose(IWebElement list, string text) => _wait.Until(b => list.FindElements(By.TagName("option")).FirstOrDefault(o => o.Text == text)).Click();

        /// <summary>The wizard's step by its link above the pop-up.</summary>
        private void Step(string title) =>
            _wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup .wizard-steps a")).FirstOrDefault(a => a.Text == title)).Click();

        /// <summary>The wizard's Finish; the pop-up closes.</summary>
        private void Finish()
        {
            _wait.Until(b => b.FindElements(By.CssSelector("#SelrifenPopup [data-button=wibtnFinish]")).FirstOrDefault(e => e.Displayed)).Click();
            _wait.Until(b => !b.FindElement(By.Id("SelrifenPopup")).Displayed);
        }
    }
}
